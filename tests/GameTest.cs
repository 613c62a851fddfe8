/*
 * Every game test starts from a rebuilt scene with PlayerPrefs emptied and the channel flags
 * reset. The tests run one at a time because they share static game state and the console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game anew on the example's scene, on the telecom channel (the day from the local clock)
public abstract class GameTest
{
	protected Scene scene;

	static GameTest()
	{
		// The time server is started once, and its return value becomes the HTTP proxy for every
		// later request.
		Environment.SetEnvironmentVariable("http_proxy", TimeServer.Start());
	}

	protected GameTest()
	{
		Scene.Clear();
		PlayerPrefs.DeleteAll();
		Launcher.CHANNELID = 1;
		Launcher.isPayOpen = true;
		Launcher.isWangXun = true;
		SkiGameManager.m_publishChannelname = "telecom";
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		scene = Scene.Build();
		// The queue is cleared so that no dialog opens unless a test adds one.
		scene.manager.m_kuangList.Clear();
	}

	protected static int Coins
	{
		get { return GameState.GetInt(GameState.CoinCountKey); }
	}

	protected static string Capture(Action action)
	{
		// The console is restored in the finally block, so output goes back to it even when the
		// action throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected void Restart()
	{
		// Unlike the constructor, this keeps PlayerPrefs, so saved progress survives into the new
		// scene.
		Scene.Clear();
		scene = Scene.Build();
		scene.manager.m_kuangList.Clear();
		Host.RunFrame(0.1f);
	}
}
