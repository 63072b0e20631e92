using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's scene on its own prefs file and drives it with the example's commands.
public abstract class AppTest : IDisposable
{
	protected Host host;
	protected StringWriter output = new StringWriter();
	/// <summary>
	/// Each test gets a fresh prefs file, so saved slots never pass between tests; Dispose deletes
	/// it.
	/// </summary>
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	readonly TextWriter console = Console.Out;

	protected masterScript m { get { return host.master; } }

	protected void Start(int width = 1024, bool fullScreen = false)
	{
		// Console output is captured so that tests can search what the app printed.
		Console.SetOut(output);
		host = new Host(width, fullScreen, prefs);
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
			host.Run(command);
	}

	// The screen point of a world point, as "click X Y" takes it.
	protected static string At(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		// Invariant formatting writes a decimal point, which Run's number parsing expects.
		return FormattableString.Invariant($"{p.x} {p.y}");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}
}
