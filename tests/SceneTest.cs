using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and empty PlayerPrefs, with what the game prints captured.
/// </summary>
public abstract class SceneTest
{
	readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Engine.Reset();
		Console.SetOut(output);
	}

	/// <summary>The arguments of each printed call of the name, such as "MelrovikAds.getInterestitial".</summary>
	protected string[] Calls(string call)
	{
		return output.ToString().Split('\n').Where(line => line.StartsWith(call + "("))
			.Select(line => line.Trim().Substring(call.Length + 1).TrimEnd(')')).ToArray();
	}

	/// <summary>Registers the example's scenes, loads one and runs its first frame.</summary>
	protected static void Load(string scene)
	{
		Scenes.AddAll();
		Application.LoadLevel(scene);
		Engine.Step();
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
