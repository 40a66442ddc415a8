// The start: builds the "Loading" and "Game" scenes that the scripts look up, runs frames and
// feeds clicks and taps, reading commands from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public const float FrameTime = 1f / 60f;
	static readonly List<GameObject> s_Built = new List<GameObject>();

	public static void Main()
	{
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>Registers the scenes, loads "Loading" and runs until the title screen is up.</summary>
	public static void Boot()
	{
		Physics.gravity = new Vector3(0, -300, 0);
		Player.RegisterScene("Loading", BuildLoading);
		Player.RegisterScene("Game", BuildGame);
		Application.LoadLevel("Loading");
		Wait(0.1f);
	}

	public static void Command(string line)
	{
		var words = line.Trim().Split(' ', 2);
		var arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "click": Click(arg); break;
			case "tap":
				var xy = arg.Split(' ');
				Tap(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
				break;
			case "show": Console.WriteLine(Show(arg)); break;
			case "": break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
			Player.RunFrame(FrameTime);
	}

	/// <summary>Clicks the active object of that name, as NGUI and tk2d deliver it, then runs a frame.</summary>
	public static void Click(string name)
	{
		var go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine("no active object: " + name);
			return;
		}
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		go.GetComponent<tk2dUIItem>()?.SimulateClick();
		Player.RunFrame(FrameTime);
	}

	public static void Tap(float x, float y)
	{
		Player.SetInput(new Vector3(x, y, 0), true);
		Player.RunFrame(FrameTime);
	}

	/// <summary>Any object the host built with that name, active or not.</summary>
	public static GameObject Get(string name)
	{
		return s_Built.FirstOrDefault(g => g && g.name == name);
	}

	public static string Show(string name)
	{
		var go = Get(name);
		if (go == null)
			return name + ": none";
		var text = name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " pos " + go.transform.position + " scale " + go.transform.localScale;
		var label = go.GetComponent<UILabel>();
		var sprite = go.GetComponent<UISprite>();
		var animator = go.GetComponent<tk2dSpriteAnimator>();
		var banner = go.GetComponent<SpriteRenderer>();
		if (label != null)
			text += " label \"" + label.text + "\"";
		if (sprite != null)
			text += " sprite \"" + sprite.spriteName + "\"";
		if (animator != null && animator.CurrentClip != null)
			text += " clip \"" + animator.CurrentClip.name + "\"";
		if (banner != null && banner.sprite != null)
			text += " image " + banner.sprite.texture.width + "x" + banner.sprite.texture.height;
		return text;
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		s_Built.Add(go);
		return go;
	}

	static GameObject Make<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component, new()
	{
		var go = Make(name, parent, x, y);
		go.AddComponent<T>();
		return go;
	}

	static GameObject Sprite(string name, string spriteName, Transform parent = null, float x = 0, float y = 0)
	{
		var go = Make<UISprite>(name, parent, x, y);
		go.GetComponent<UISprite>().spriteName = spriteName;
		return go;
	}

	static T Add<T>(this GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	static void BuildLoading()
	{
		s_Built.Clear();
		Sprite("loading", "loading");
		Make<LoadingScript>("Loading");
	}

	static void BuildGame()
	{
		s_Built.Clear();
		Make<Global_FT>("Global").tag = "Global";
		Make<GameScript>("GameScript").GetComponent<GameScript>().EndSound = (AudioClip)Resources.Load("FX/gameover");
		Make<Camera>("Main Camera");
		Make<AudioSource>("BGM").Add<BGM_FT>();
		Make<AudioSource>("SoundSource");
		for (int i = 1; i <= 12; i++)
			Make<AudioSource>("SoundSource" + i);

		// Title screen.
		Sprite("black", "black");
		Sprite("title", "menu");
		Sprite("penguin", "penguin");
		var info = Make("Infopopup").transform;
		Make<UILabel>("Label - Info Text", info).GetComponent<UILabel>().text = "Tap above the player to shoot.";
		Sprite("info 1", "frame1", info);
		Sprite("btn_start", "start").Add<StartClick>();
		Sprite("btn_more", "moregames").Add<MoreClick>();
		Sprite("btn_settings", "settings").Add<SettingsClick>();
		Sprite("btn_noads", "noads").Add<PurchaseClick>();
		Sprite("btn_restore", "restore").Add<RestoreClick>();
		Sprite("restore_cover", "restore");
		Make("01_home");
		Sprite("03_play", "share");

		// Play HUD and pause.
		Make<UILabel>("Label - Timer", null, 0, 90);
		Make<TweenColor>("clock", null, -20, 90).Add<TweenScale>();
		Make<UILabel>("Label - Score", null, 100, 90);
		Sprite("pause", "pause", null, 140, 90).Add<PauseClick>();
		Sprite("btn_play", "play").Add<ResumeClick>();
		Sprite("btn_replay", "replay").Add<RestartClick>();

		var end = Make("Endpopup").transform;
		Make<UILabel>("Label - Score Text", end);
		Make<UILabel>("Label - End Score", end);
		Make<UILabel>("Label - Best Score", end);
		Make<UILabel>("Label - Highscore", end);
		Make("fx_effect", end);
		Sprite("btn_restart", "restart", end).Add<RestartClick>();
		Sprite("btn_share", "share", end).Add<ShareClick>();
		Sprite("btn_leaderboard", "leaderboard", end).Add<ScoreClick>();

		var settings = Make("Settings").transform;
		Sprite("settings_bg", "settings", settings);
		Sprite("toggle_on", "toggle_on", settings).Add<ToggleButton>();
		Sprite("toggle_on2", "toggle_on", settings).Add<ToggleButton>();
		Sprite("btn_settings_close", "close", settings).Add<SettingsCloseClick>();

		var awas = Make("AWAS").transform;
		Sprite("awas_bg", "newgame", awas);
		Make<SpriteRenderer>("banner", awas);
		Sprite("btn_playnow", "play", awas).Add<AWASClick>();
		Get("btn_playnow").Add<TweenScale>().enabled = false;
		Sprite("btn_awas_close", "close", awas).Add<AWASCloseClick>();

		// In play: bars, boom button, score digits, combo label.
		var ui = Make("UI").transform;
		Make<TimeBar>("TimeBar", ui, -140, -90);
		Make<BoomBar>("BoomBar", ui, -140, -95);
		var boomButton = Make<tk2dUIItem>("BoomBtn", ui, 300, -70);
		for (int i = 1, x = 140; i <= 10000; i *= 10, x -= 8)
			Make<tk2dSpriteAnimator>("Score_Number" + i, ui, x, 80).GetComponent<tk2dSpriteAnimator>().Play("0");
		var combo = Make<UILabel>("Label - Combo", ui, 0, 40);
		combo.SetActive(false);
		Make<GameManager_FT>("GameManager").GetComponent<GameManager_FT>().m_Combo = combo;

		// Three lanes: each board carries a goal trigger between its two rings. A ball thrown from
		// the character rises through the lanes and, falling, scores where a board passes x = 0.
		Lane("Board_Line1_Top", 0, 40, -130);
		Lane("Board_Line2_Middle", 1, 15, 100);
		Lane("Board_Line3_Bottom", 2, -10, -118);

		var prefabs = Make("Prefabs");
		var ball = Make("Ball", prefabs.transform);
		ball.tag = "Ball";
		prefabs.SetActive(false);
		ball.Add<Rigidbody>().isKinematic = true;
		var ballBox = ball.Add<BoxCollider>();
		ballBox.size = new Vector3(4, 4, 100);
		ballBox.enabled = false;
		ball.Add<Ball>().BallSprite = Make("BallSprite", ball.transform);

		var mousePoint = Make("MousePoint");
		var character = Make("Character", null, 0, -75);
		var characterSprite = Make<tk2dSpriteAnimator>("CharacterSprite", character.transform);
		var thrower = character.Add<Character_FT>();
		thrower.ball = ball;
		thrower.mousepoint = mousePoint;
		thrower.objSprite = characterSprite;
		thrower.objCharacter = character;
		thrower.tk2dSprite_char = characterSprite.GetComponent<tk2dSpriteAnimator>();
		thrower.boombtn = boomButton.GetComponent<tk2dUIItem>();
	}

	static void Lane(string name, int index, float y, float x)
	{
		var board = Make<tk2dSpriteAnimator>(name, null, x, y);
		board.Add<Board>().boardIndex = index;
		var goal = Make<tk2dSpriteAnimator>("Rim", board.transform);
		var rimSprite = goal.GetComponent<tk2dSpriteAnimator>();
		Rim(goal, board, rimSprite, 16).isTrigger = true;
		Rim(Make("RingLeft", board.transform, -11), board, rimSprite, 2);
		Rim(Make("RingRight", board.transform, 11), board, rimSprite, 2);
	}

	static BoxCollider Rim(GameObject go, GameObject board, tk2dSpriteAnimator rimSprite, float width)
	{
		go.tag = "Rim";
		var rim = go.Add<Rim>();
		rim.objBoard = board;
		rim.rim_tk2dSprite = rimSprite;
		var box = go.Add<BoxCollider>();
		box.size = new Vector3(width, 2, 100);
		return box;
	}
}
