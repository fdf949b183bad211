using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts each test with no preferences and the store unpaid, and keeps what the game logs.
/// </summary>
public class GameTest : IDisposable {
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter ();

	public GameTest () {
		PlayerPrefs.DeleteAll ();
		Console.SetOut (log);
	}

	public void Dispose () {
		Console.SetOut (console);
		InAppStore.answersPaid = false;
	}

	protected string Log { get { return log.ToString (); } }

	// Commands as the example reads them.
	protected static void Run (params string [] commands) {
		foreach (var command in commands)
			Program.Command (command);
	}

	protected static GameObject Find (string name) { return Engine.objects.Find (o => o.name == name); }
}
