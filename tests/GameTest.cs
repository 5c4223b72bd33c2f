// The start every test shares: a clean engine, a fresh GameManager, a temporary save folder and the
// host's assets and scenes. The ad-status endpoint is reached through a proxy on this machine:
// a test that wants answers starts the ad-status server there; otherwise the fetch is refused.
using System;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected const int AdStatusPort = 18099;

	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	static GameTest()
	{
		Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + AdStatusPort);
	}

	protected GameTest()
	{
		GDKSettings.SetAdvertisementsEnabled(true);
		GDKSettings.SetCrossPromoEnabled(false);
		Boot();
	}

	/// <summary>A clean engine and a fresh GameManager, booted on this test's save folder; again, a restart.</summary>
	protected void Boot()
	{
		PlayerLoop.Reset();
		typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		SaveData.Instance = null;
		GameHost.Boot(SaveDir);
	}

	/// <summary>The ad-status server with its records, on the proxy's port; stop it when done.</summary>
	protected static TcpListener StartAdStatusServer()
	{
		return AdStatusServer.Serve(AdStatusPort, Path.Combine(AppContext.BaseDirectory, "records.json"));
	}

	/// <summary>Starts the game at the splash screen and runs it for that long (the main menu by 5 s).</summary>
	protected static string StartGame(float seconds = 5)
	{
		GameHost.Start();
		return Run("wait " + seconds);
	}

	protected static string Run(string command)
	{
		return GameHost.Execute(command);
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	public void Dispose()
	{
		PlayerLoop.Reset();
		if (Directory.Exists(SaveDir))
		{
			Directory.Delete(SaveDir, true);
		}
	}
}
