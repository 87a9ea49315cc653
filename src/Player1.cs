using UnityEngine;

/// <summary>
/// Marks the hierarchy of the first worm (the I-worm), index 0 in GameController.
/// </summary>
public class Player1 : MonoBehaviour {
}
