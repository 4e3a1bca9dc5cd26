using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static and shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a new, empty save folder, and reads what the game printed.</summary>
public abstract class Fresh : IDisposable
{
	private readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	protected Fresh()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
		UserIdManager.user_id = null;
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(Application.persistentDataPath, true);
	}
}
