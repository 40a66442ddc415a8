using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game through the host and drives it with frames, clicks and taps.</summary>
public abstract class GameTest
{
	const string NoServer = "http://127.0.0.1:9";
	static string s_Proxy = NoServer;
	public const string Top = "Board_Line1_Top", Middle = "Board_Line2_Middle", Bottom = "Board_Line3_Bottom";

	protected static MainManager Main { get { return MainManager.Instance; } }
	protected static GameObject Get(string name) { return Host.Get(name); }
	protected static T Get<T>(string name) where T : class { return Host.Get(name).GetComponent<T>(); }
	protected static string Label(string name) { return Get<UILabel>(name).text; }
	protected static string Clip(string name) { return Get<tk2dSpriteAnimator>(name).CurrentClip.name; }
	protected static bool Active(string name) { return Get(name).activeInHierarchy; }

	protected static tk2dSpriteAnimator RimOf(string board)
	{
		return GameObject.FindGameObjectsWithTag("Rim").Select(g => g.GetComponent<Rim>()).First(r => r.objBoard == Get(board)).rim_tk2dSprite;
	}

	/// <summary>Starts afresh: no kept objects, only the given preferences, no promo server.</summary>
	protected static void Boot(string culture = "en-US", params (string key, int value)[] prefs)
	{
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		Environment.SetEnvironmentVariable("http_proxy", s_Proxy);
		var manager = UnityEngine.Object.FindObjectOfType(typeof(MainManager)) as MainManager;
		if (manager)
			UnityEngine.Object.DestroyImmediate(manager.gameObject);
		foreach (var global in GameObject.FindGameObjectsWithTag("Global"))
			UnityEngine.Object.DestroyImmediate(global);
		PlayerPrefs.DeleteAll();
		foreach (var (key, value) in prefs)
			PlayerPrefs.SetInt(key, value);
		UM_InAppPurchaseManager.instance.TestAnswersPaid = false;
		UM_GameServiceManager.instance.ConnectionSate = UM_ConnectionState.DISCONNECTED;
		Application.isEditor = true;
		Host.Boot();
	}

	protected static string Output(Action action)
	{
		var writer = new StringWriter();
		var console = Console.Out;
		Console.SetOut(writer);
		try { action(); }
		finally { Console.SetOut(console); }
		return writer.ToString();
	}

	/// <summary>Starts a round and waits out the first throw's 1 s cooldown.</summary>
	protected static void StartRound()
	{
		Host.Click("btn_start");
		Host.Wait(1);
	}

	/// <summary>
	/// Places the named boards so that the strongest throw, made at once, falls through their
	/// goals; the other boards go far from the ball's path.
	/// </summary>
	protected static void Aim(params string[] boards)
	{
		Place(Top, Array.IndexOf(boards, Top) >= 0 ? -22.3f : -170);
		Place(Middle, Array.IndexOf(boards, Middle) >= 0 ? 55.3f : 170);
		Place(Bottom, Array.IndexOf(boards, Bottom) >= 0 ? -92 : -170);
	}

	protected static void Place(string board, float x)
	{
		var t = Get(board).transform;
		t.position = new Vector3(x, t.position.y, t.position.z);
	}

	protected static void ThrowStrongest() { Host.Tap(480, 600); }

	protected static void EndRound()
	{
		Main.fTimeLeft = 0.01f;
		Host.Wait(0.1f);
	}

	protected static int Balls() { return GameObject.FindGameObjectsWithTag("Ball").Length; }

	/// <summary>
	/// Runs the promo server stand-in on a free port for the duration of the action, serving the
	/// given game list in place of its own.
	/// </summary>
	protected static void WithPromoServer(Action action, string games = null)
	{
		var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		var dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "stubs", "promo_server.py")))
			dir = Path.GetDirectoryName(dir);
		string folder = "";
		if (games != null)
		{
			folder = Path.Combine(Path.GetTempPath(), "promo" + port);
			Directory.CreateDirectory(Path.Combine(folder, "AWAS"));
			File.WriteAllText(Path.Combine(folder, "AWAS", "new_games.json"), games);
		}
		using var server = Process.Start(new ProcessStartInfo("python3", $"stubs/promo_server.py {port} {folder}") { WorkingDirectory = dir, RedirectStandardError = true });
		try
		{
			for (int i = 0; i < 100 && !Connects(port); i++)
				System.Threading.Thread.Sleep(50);
			s_Proxy = "http://127.0.0.1:" + port;
			action();
		}
		finally
		{
			server.Kill();
			s_Proxy = NoServer;
		}
	}

	static bool Connects(int port)
	{
		try { using var client = new TcpClient("127.0.0.1", port); return true; }
		catch (SocketException) { return false; }
	}
}
