using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty saved data, plays the stage through the host, and reads what the
/// stand-ins print.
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

	protected static void Call(string target, string method, params string[] args)
	{
		StageHost.Call(target, method, args);
	}

	protected static void Tap(string name)
	{
		StageHost.Tap(name);
	}

	protected static void Wait(float seconds)
	{
		StageHost.Wait(seconds);
	}

	protected static GameObject Obj(string name)
	{
		return StageHost.Find(name);
	}

	/// <summary>
	/// Taps the item's slot until the item is the one held.
	/// </summary>
	protected static void Select(GameManager game, int item_num)
	{
		int slot = game.item.box_state.IndexOf(item_num);
		Assert.True(slot >= 0, "item " + item_num + " is not held");
		for (int i = 0; i < 2 && !game.item.item_state.StartsWith("Item" + item_num + "_"); i++)
		{
			Call("ui", "BtnItemSelect", "item.item_box_" + slot);
		}
	}

	/// <summary>
	/// Taps each object with time for its press to flash.
	/// </summary>
	protected static void TapAll(params string[] names)
	{
		foreach (var name in names)
		{
			Tap(name);
			Wait(0.2f);
		}
	}
}
