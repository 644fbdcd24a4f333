using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the host: a fresh scene for each test, and objects set up as the Inspector would.</summary>
public abstract class Scene
{
	protected Scene() { Engine.Reset(); UnityEngine.Random.InitState(7); }

	protected static GameObject Make(string name, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		return g;
	}

	protected static T Make<T>(string name) where T : Component, new() { return Make(name).AddComponent<T>(); }

	protected static Camera MainCamera(Vector3 position)
	{
		Camera cam = Make<Camera>("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = position;
		return cam;
	}

	protected static Texture2D Picture(int width, int height, Color color)
	{
		Texture2D t = new Texture2D(width, height);
		Fill(t, color);
		return t;
	}

	protected static void Fill(Texture2D t, Color c) { t.SetPixels(Array.ConvertAll(t.GetPixels(), _ => c)); }

	protected static AudioClip Clip(string name, float seconds, int frequency = 8000)
	{
		return AudioClip.Create(name, (int)(seconds * frequency), 1, frequency, false, false);
	}

	/// <summary>What the scripts write to the error output while this runs.</summary>
	protected static string Errors(Action run)
	{
		TextWriter before = Console.Error;
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		try { run(); }
		finally { Console.SetError(before); }
		return errors.ToString();
	}

	/// <summary>A private field's value, where the code keeps its state out of sight.</summary>
	protected static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}
}
