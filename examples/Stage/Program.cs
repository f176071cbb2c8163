// The console host: dotnet run --project examples/Stage -- Stage01, then one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const string usage = "commands: tap NAME | drag NAME DX DY | call OBJECT METHOD [ARG...] | wait SECONDS | pause | resume | show";

	public static void Main(string[] args)
	{
		// With no argument the Stage01 scene is loaded, and its state is printed once before any
		// command is read.
		StageHost.Load(args.Length > 0 ? args[0] : "Stage01");
		Console.Write(StageHost.Show());
		string line;
		// ReadLine gives null at end of input, so a piped list of commands ends the run.
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			// Each command is echoed before its output, so a transcript pairs them.
			Console.WriteLine("> " + line);
			try
			{
				Run(words);
			}
			catch (Exception e)
			{
				// A bad command only prints its message and the loop goes on. A missing word
				// throws IndexOutOfRangeException and a bad number throws FormatException; an
				// inner exception's message is shown in place of its wrapper's.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	static void Run(string[] words)
	{
		switch (words[0])
		{
			case "tap":
				StageHost.Tap(words[1]);
				break;
			case "drag":
				StageHost.Drag(words[1], Number(words[2]), Number(words[3]));
				break;
			case "call":
				var result = StageHost.Call(words[1], words[2], words.Skip(3).ToArray());
				// A coroutine method returns an IEnumerator, which is not printed.
				if (result != null && !(result is System.Collections.IEnumerator))
				{
					Console.WriteLine("= " + result);
				}
				break;
			case "wait":
				StageHost.Wait(Number(words[1]));
				break;
			case "pause":
			case "resume":
				EngineLoop.SendAll("OnApplicationPause", words[0] == "pause");
				EngineLoop.Frame(StageHost.frame_time);
				break;
			case "show":
				Console.Write(StageHost.Show());
				break;
			default:
				Console.WriteLine(usage);
				break;
		}
	}

	static float Number(string word)
	{
		// Invariant culture, so "0.5" parses the same under any system locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
