using UnityEngine;

/// <summary>
/// Marks the hierarchy of the second worm (the Y-worm), index 1 in GameController.
/// </summary>
public class Player2 : MonoBehaviour {
}
