using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty saved data and reads what the stand-ins print.
/// </summary>
public abstract class StageTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	protected StageTest()
	{
		PlayerPrefs.DeleteAll();
		EngineLoop.Exceptions.Clear();
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected string Output { get { return output.ToString(); } }

	protected static T Load<T>(string scene_name) where T : GameManager
	{
		StageHost.Load(scene_name);
		return (T)StageHost.game;
	}
}
