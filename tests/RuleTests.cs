/*
 * The tests push the game into edge cases by setting its static fields directly, placing boards by
 * hand or feeding raw touches, then check the exact numbers that follow: type caps, score digits,
 * the time cap, timed states, combo charge, throw cooldowns, ad rotations, localised sprites and
 * the promo choice. Each begins with Boot, so preferences and singletons start clean.
 */
using System.Linq;
using NendUnityPlugin.Common;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	static Board BoardOf(string name) { return Get<Board>(name); }

	static void Wrap(string board)
	{
		// One frame at x 181 is what these tests count as one wrap of the board around its lane;
		// the board's own update sees it there and may change its type.
		Place(board, 181);
		Player.RunFrame(Host.FrameTime);
	}

	/// <summary>How many of that many wraps of the bottom board leave it special.</summary>
	static int Specials(int wraps)
	{
		int specials = 0;
		for (int i = 0; i < wraps; i++)
		{
			Wrap(Bottom);
			specials += BoardOf(Bottom).boardType == Board.BoardType.Normal ? 0 : 1;
		}
		return specials;
	}

	[Fact]
	public void SpecialBoards_KeepToTheirCaps_AndTurnNormalOnTheNextWrap()
	{
		Boot();
		StartRound();
		Global_FT.BoardCount_Wide = 2;
		Global_FT.BoardCount_Slow = 2;
		Global_FT.BoardCount_Time = 2;
		Global_FT.BoardCount_Super = 1;
		// With every count already at its cap, 300 wraps give no special board and leave the
		// counts as they were.
		Assert.Equal(0, Specials(300));
		Assert.Equal(new[] { 2, 2, 2, 1 }, new[] { Global_FT.BoardCount_Wide, Global_FT.BoardCount_Slow, Global_FT.BoardCount_Time, Global_FT.BoardCount_Super });

		// Forcing a Wide type shows the other side: the next wrap turns it Normal and lowers the
		// Wide count from 2 to 1.
		BoardOf(Bottom).boardType = Board.BoardType.Wide;
		Wrap(Bottom);
		Assert.Equal(Board.BoardType.Normal, BoardOf(Bottom).boardType);
		Assert.Equal(1, Global_FT.BoardCount_Wide);
		Assert.Equal("Normal", Clip(Bottom));

		Global_FT.BoardCount_Wide = Global_FT.BoardCount_Slow = Global_FT.BoardCount_Time = Global_FT.BoardCount_Super = 0;
		// Zero counts free every type again, so some wraps must turn special, yet at most half of
		// them do.
		Assert.InRange(Specials(300), 1, 150);
	}

	[Fact]
	public void Goal_ShowsEachDigitOfTheScore()
	{
		Boot();
		StartRound();
		Global_FT.GameScore = 12200;
		Host.Tap(480, 400);
		Host.Wait(1);
		// 12200 plus the 100 of this goal gives 12300, which the digit clips show from ones to
		// ten-thousands as 0, 0, 3, 2, 1.
		Assert.Equal(new[] { "0", "0", "3", "2", "1" }, new[] { 1, 10, 100, 1000, 10000 }.Select(i => Clip("Score_Number" + i)));
		Assert.Equal("SCORE: 12300", Label("Label - Score"));
	}

	[Fact]
	public void TimeBoard_AddsTenSeconds_CappedAt60()
	{
		Boot();
		StartRound();
		// 55 plus the board's 10 s would be 65, so the clock is held at 60; the range allows for
		// time running between goal and wait end.
		Main.fTimeLeft = 55;
		BoardOf(Bottom).boardType = Board.BoardType.Time;
		Host.Tap(480, 400);
		Host.Wait(1);
		Assert.InRange(Main.fTimeLeft, 59.5f, 60f);
		Assert.InRange(Get("TimeBar").transform.localScale.x, 9.9f, 10f);
		Assert.Equal(Board.BoardType.Normal, BoardOf(Bottom).boardType);
	}

	[Fact]
	public void WideSuperAndSlowBoards_StartTheirStates_WhichEndAfterTenSeconds()
	{
		Boot();
		StartRound();
		BoardOf(Top).boardType = Board.BoardType.Wide;
		BoardOf(Middle).boardType = Board.BoardType.Super;
		BoardOf(Bottom).boardType = Board.BoardType.Slow;
		Aim(Top, Middle, Bottom);
		ThrowStrongest();
		Host.Wait(1.7f);
		Assert.True(Global_FT.bWideState && Global_FT.bSuperState && Global_FT.bSlowState);
		// Wide state moves the left ring's collider centre to -8, and slow state halves the top
		// board's speed: 10 units a second against the job tests' 20.
		Assert.Equal(-8f, Get("RingLeft").GetComponent<BoxCollider>().center.x);
		float x = Get(Top).transform.position.x;
		Host.Wait(1);
		Assert.Equal(x + 10, Get(Top).transform.position.x, 1);
		Assert.Equal("Wide_Rim", RimOf(Top).CurrentClip.name);

		Host.Wait(9);
		Assert.False(Global_FT.bWideState || Global_FT.bSuperState || Global_FT.bSlowState);
		Assert.Equal(0f, Get("RingLeft").GetComponent<BoxCollider>().center.x);
		Assert.Equal("Normal_Rim", RimOf(Top).CurrentClip.name);
	}

	[Fact]
	public void ComboCharge_NeedsTwoGoals_AndBoomNeedsAFullCharge()
	{
		Boot();
		StartRound();
		Host.Tap(480, 400);
		// A single goal scores 100 but charges nothing and shows no combo: a charge takes at least
		// two goals from one throw.
		Host.Wait(2);
		Assert.Equal(100, Global_FT.GameScore);
		Assert.Equal(0, Global_FT.boom_count);
		Assert.False(Active("Label - Combo"));

		Aim(Middle, Bottom);
		ThrowStrongest();
		Host.Wait(2);
		Assert.Equal(5, Global_FT.boom_count);
		Assert.Equal("COMBO x2", Label("Label - Combo"));
		Host.Wait(1);
		Assert.False(Active("Label - Combo"));

		int balls = Balls();
		// With only 5 of the charge the Boom click changes neither the charge nor the number of
		// balls.
		Host.Click("BoomBtn");
		Host.Wait(0.5f);
		Assert.Equal(5, Global_FT.boom_count);
		Assert.Equal(balls, Balls());
	}

	[Fact]
	public void Throws_WaitOutTheirCooldown_AndClampTheTapHeight()
	{
		Boot();
		StartRound();
		Host.Tap(480, 620);
		// Near the top of the screen the expected speed uses 73.5 where a tap at 400 uses 56.
		Assert.Equal(270f * 73.5f / 73, GameObject.Find("Ball").GetComponent<Rigidbody>().velocity.y, 1);
		// Taps 0.5 s and 1 s after the first throw: only the second is past the 1 s cooldown, so
		// one throw is counted.
		Assert.Equal(1, Throws(() => { Host.Wait(0.5f); Host.Tap(480, 400); Host.Wait(0.5f); Host.Tap(480, 400); }));

		Global_FT.bSuperState = true;
		// time_super is set so the super state lasts through the waits; with it on, two taps 0.2 s
		// apart both throw.
		Global_FT.time_super = 10;
		Host.Wait(1);
		Assert.Equal(2, Throws(() => { Host.Tap(480, 400); Host.Wait(0.2f); Host.Tap(480, 400); }));
	}

	static int Throws(System.Action action)
	{
		return System.Text.RegularExpressions.Regex.Matches(Output(action), "ypos :").Count;
	}

	[Fact]
	public void Touches_InTheBottomThird_OrHeld_DoNotThrow()
	{
		Boot();
		Application.isEditor = false;
		StartRound();
		// y 100 is in the bottom third named by the test, and a Stationary touch is a held one, so
		// only the final Began touch at 400 throws.
		Touch(TouchPhase.Began, 100);
		Assert.Equal(0, Balls());
		Touch(TouchPhase.Stationary, 400);
		Assert.Equal(0, Balls());
		Touch(TouchPhase.Began, 400);
		Assert.Equal(1, Balls());
	}

	static void Touch(TouchPhase phase, float y)
	{
		Player.SetInput(Vector3.zero, false, new Touch { phase = phase, position = new Vector2(480, y) });
		Player.RunFrame(Host.FrameTime);
	}

	[Fact]
	public void GameOver_ComesOnce_AndShowsTheBestScoreWhenNotBeaten()
	{
		Boot("en-US", ("HIGHSCORE", 500));
		StartRound();
		Global_FT.GameScore = 100;
		EndRound();
		Assert.True(Active("Label - Best Score"));
		Assert.Equal("BEST SCORE: 500", Label("Label - Best Score"));
		Assert.False(Active("Label - Highscore"));
		Assert.Equal(500, PlayerPrefs.GetInt("HIGHSCORE", 0));
		var ad = Main.full_banner_state;
		Main.GameOver();
		Assert.Equal(ad, Main.full_banner_state);
	}

	[Fact]
	public void AdRotations_InJapanAndElsewhere_AndNoneForPremium()
	{
		Boot("ja-JP");
		// In Japanese the banner starts with NEND and each HideBanner steps to the next network,
		// coming back to NEND after four.
		Assert.Equal(MainManager.BannerState.NEND, Main.banner_state);
		Assert.True(NendUtils.GetBannerComponent("NendAdBanner").Shown);
		Assert.Equal(new[] { MainManager.BannerState.IMOBILE, MainManager.BannerState.AMOAD, MainManager.BannerState.ADMOB, MainManager.BannerState.NEND },
			Enumerable.Range(0, 4).Select(i => { Main.HideBanner(); return Main.banner_state; }));
		Assert.Equal(new[] { MainManager.RectAdState.FIVE, MainManager.RectAdState.NEND, MainManager.RectAdState.IMOBILE, MainManager.RectAdState.ADMOB },
			Enumerable.Range(0, 4).Select(i => { Main.HideRectAd(); return Main.rect_ad_state; }));
		Assert.Equal(new[] { MainManager.FullBannerState.ADMOB, MainManager.FullBannerState.NEND, MainManager.FullBannerState.FIVE },
			Enumerable.Range(0, 3).Select(i => { Main.ShowFullAd(); return Main.full_banner_state; }));

		Boot();
		Assert.Equal(new[] { MainManager.FullBannerState.APPLOVIN, MainManager.FullBannerState.CHARTBOOST, MainManager.FullBannerState.ADMOB },
			Enumerable.Range(0, 3).Select(i => { Main.ShowFullAd(); return Main.full_banner_state; }));
		Main.HideBanner();
		Main.HideRectAd();
		Main.ShowBanner();
		Main.ShowRectangleAd();
		Assert.Equal(MainManager.BannerState.ADMOB, Main.banner_state);
		Assert.Equal(MainManager.RectAdState.ADMOB, Main.rect_ad_state);

		Boot("en-US", ("PREMIUM", 1));
		Assert.False(Main.bAdInited);
		Main.HideBanner();
		Main.ShowFullAd();
		Assert.Equal(MainManager.BannerState.NEND, Main.banner_state);
		Assert.Equal(MainManager.FullBannerState.IMOBILE, Main.full_banner_state);
	}

	[Fact]
	public void Localisation_JapaneseAndTurkish()
	{
		Boot("ja-JP");
		Assert.Equal("menu_Japanese", Get<UISprite>("title").spriteName);
		Assert.Equal("start_Japanese", Get<UISprite>("btn_start").spriteName);
		Assert.Equal("moregames_ja", Get<UISprite>("btn_more").spriteName);
		Assert.Equal("frame1_japanese", Get<UISprite>("info 1").spriteName);
		Assert.Equal("", Label("Label - Info Text"));
		Assert.StartsWith("スーパー", Main.strShare);

		Boot("tr-TR");
		Assert.Equal("menu_Turkish", Get<UISprite>("title").spriteName);
		Assert.Equal("noads_tr", Get<UISprite>("btn_noads").spriteName);
		Assert.Equal("share_tr", Get<UISprite>("03_play").spriteName);
		Assert.Equal(25, Get<UILabel>("Label - Info Text").fontSize);
		Assert.Equal("SKOR: 0", Label("Label - Score"));
		Assert.Equal("YUKSEK SKOR !", Label("Label - Highscore"));
	}

	[Fact]
	public void PromoPanel_NeverPicksTheLastShownOrThisGame_CloseOpensNoLink_AndAFailedDownloadShowsNothing()
	{
		WithPromoServer(() =>
		{
			// Of three games the first is this one: after the second, only the third may come.
			for (int i = 0; i < 8; i++)
			{
				// Eight boots must all pick index 2, the only game that is neither this one nor
				// the last shown.
				Boot("en-US", ("LAST_IDX", 1));
				Assert.Equal(2, PlayerPrefs.GetInt("LAST_IDX", -1));
			}
			Assert.Equal("https://apps.example/android/fruit_drop", Main.strAWASURL);
			Host.Wait(5.1f);
			Assert.DoesNotContain("OpenURL", Output(() => Host.Click("btn_awas_close")));
			Assert.False(Active("AWAS"));
			Assert.True(Active("btn_start"));
		});
		// Where no game is both another one and not the last shown, the choice takes what there is.
		WithPromoServer(() =>
		{
			// The boot runs in a task with a 10 s limit, so a choice that never ends fails the
			// test instead of hanging it.
			Assert.True(System.Threading.Tasks.Task.Run(() => Boot("en-US", ("LAST_IDX", 1))).Wait(10000));
			// Of two games, one is this game and the other was shown last, so the last shown one,
			// a1, is taken.
			Assert.Equal("a1", Main.strAWASURL);
		}, "{\"games\":[{\"image\":\"super_basketball\",\"android\":\"a0\"},{\"image\":\"tower_stack\",\"android\":\"a1\"}]}");
		WithPromoServer(() =>
		{
			Assert.True(System.Threading.Tasks.Task.Run(() => Boot()).Wait(10000));
			Assert.Equal("a0", Main.strAWASURL);
		}, "{\"games\":[{\"image\":\"super_basketball\",\"android\":\"a0\"}]}");
		// Outside WithPromoServer the proxy is port 9 on the local machine, so no download is
		// expected to succeed and no panel to appear within 6 s.
		Boot();
		Host.Wait(6);
		Assert.False(Main.bAWASReady);
		Assert.False(Active("AWAS"));
		Assert.True(Active("title"));
	}

	[Fact]
	public void SoundSettings_AreReadBackAfterARestart()
	{
		Boot();
		Host.Click("btn_settings");
		Host.Click("toggle_on");
		Host.Click("toggle_on2");
		Host.Click("btn_settings_close");
		StartRound();
		Host.Click("pause");
		Host.Click("btn_replay");
		Host.Wait(0.1f);
		Assert.False(Main.bMusic);
		Assert.False(Main.bSound);
		Assert.Equal(0f, Get<AudioSource>("SoundSource1").volume);
		Assert.Equal("toggle_off", Get<UISprite>("toggle_on2").spriteName);
		Host.Click("btn_start");
		// Music set off before the restart leaves the BGM silent when the next round starts.
		Assert.Equal(0f, Get<AudioSource>("BGM").volume);
	}
}
