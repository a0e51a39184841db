using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh through the host: a new PlayerPrefs file, the game's statics as
/// at launch, the services object and the menu scene. Commands are the host's typed commands.</summary>
public abstract class GameTest : IDisposable
{
	/// <summary>The statics of GlobalVariables and GameConfigs2015 as at launch, copied before any test runs:
	/// .NET runs a type initializer once only (invoking it again does nothing), so each test puts these back.</summary>
	static readonly (FieldInfo field, object value)[] launchStatics = new[] { typeof(GlobalVariables), typeof(GameConfigs2015) }
		.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToArray();

	static object Copy(object value) => value is IList list ? Activator.CreateInstance(value.GetType(), list) : value;

	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "skate-tests", Guid.NewGuid() + ".txt"));
		Engine.Reset();
		foreach (var (field, value) in launchStatics) field.SetValue(null, Copy(value));
		PlayGameServices.Reset();
		GoogleIAB.setTestPurchasesPaid(false);
		CrossPlatformInputManager.SetAxis("Horizontal", 0);
		CrossPlatformInputManager.SetAxis("Vertical", 0);
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(PlayerPrefs.FilePath);
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>Starts the game; prefs given as key=value pairs are saved before it starts.</summary>
	protected void Launch(params (string key, object value)[] prefs)
	{
		foreach (var (key, value) in prefs)
			if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
		Scenes.Start();
		Run("wait 3");
	}

	protected void Run(params string[] commands)
	{
		foreach (string c in commands) Program.Command(c);
	}

	/// <summary>The host's show lines.</summary>
	protected string[] Show()
	{
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		Run("show");
		Console.SetOut(log);
		return w.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
	}

	protected string Text(string objectName) =>
		Show().FirstOrDefault(l => l.StartsWith("text " + objectName + ": "))?.Substring(("text " + objectName + ": ").Length);

	protected string Scene => Engine.SceneName;
	protected int Coins => PlayerPrefs.GetInt(GlobalVariables._iTotalCoins);
	protected string Log => log.ToString();

	/// <summary>From the menu through loading, level select (at that level) and character selection to the
	/// game's mission screen.</summary>
	protected void PlayLevel(int level)
	{
		Run("click MenuHandler OnButtonClick Play", "wait 4", "swipe " + (level - 1), "wait 1",
			"click LevelSelectHandler OnButtonClick Play", "wait 4", "click CharacterSelectionHandler ButtonClick Play", "wait 4");
	}
}
