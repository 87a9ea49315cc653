// Stand-in for the Unity engine, which can't be had here: time, keys, sound, console, levels and UI.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime => deltaTime;
	}

	public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Host.Keys.Contains(key);
	}

	/// <summary>
	/// Stands for Unity's console: messages are printed on standard output.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static void LoadLevel(int level) => Host.Load(level);
	}

	/// <summary>
	/// Stands for the speakers: playing prints the sound's name.
	/// </summary>
	public class AudioSource : Component
	{
		public void Play() => Console.WriteLine("Sound: " + gameObject.name);
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
	}
}
