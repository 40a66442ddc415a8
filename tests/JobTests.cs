/*
 * Each test boots the game afresh with Boot, drives it through the host with clicks, taps and
 * timed waits, then checks widgets, preferences and fields of MainManager and Global_FT by object
 * name. Boot clears preferences and kept objects first, so no test depends on another, while their
 * shared static state is why GameTest turns off parallel runs. StartRound, Aim and EndRound set up
 * the common situations: a round past its first cooldown, boards placed under the strongest throw,
 * and a clock forced to run out.
 */
using UnityEngine;
using Xunit;

/// <summary>One short test for each job that the scripts offer.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void Loading_ShowsTheLanguagesSpriteThenLoadsGame()
	{
		Boot();
		Application.LoadLevel("Loading");
		// LoadLevel only stores the scene name in Player.pendingScene, so nothing switches until a
		// frame is run.
		Player.RunFrame(Host.FrameTime);
		var loading = Get<UISprite>("loading");
		// The sprite is taken before this frame, so the null check below shows that this very
		// object was removed, not that a later lookup failed.
		Player.RunFrame(Host.FrameTime);
		Assert.Equal("loading_English", loading.spriteName);
		Assert.True(loading == null);
		Player.RunFrame(Host.FrameTime);
		Assert.True(Active("title"));
	}

	[Fact]
	public void TitleScreen_ReadsHighScoreAndSettings_StartsAds_HidesHud()
	{
		Boot("en-US", ("HIGHSCORE", 700), ("MUSIC", 0));
		Assert.Equal(700, Main.iHighScore);
		Assert.False(Main.bMusic);
		Assert.Equal(0f, Get<AudioSource>("SoundSource").volume);
		Assert.True(Main.bAdInited);
		Assert.True(SA_Singleton<UM_AdManager>.instance.IsInited);
		Assert.True(Active("btn_noads"));
		foreach (var hud in new[] { "Label - Timer", "Label - Score", "clock", "pause", "UI", "Character", "Endpopup", "Settings", "AWAS" })
			Assert.False(Active(hud), hud);
		Boot("en-US", ("PREMIUM", 1));
		Assert.True(Main.bPremium);
		Assert.False(Active("btn_noads"));
	}

	[Fact]
	public void StartClick_ShowsHudBoardsAndCharacter_StartsClockAndMusic()
	{
		Boot();
		Host.Click("btn_start");
		Assert.False(Active("title"));
		Assert.Equal("60", Label("Label - Timer"));
		foreach (var shown in new[] { "Label - Score", "pause", "UI", Top, Middle, Bottom, "Character" })
			Assert.True(Active(shown), shown);
		Assert.True(Get<AudioSource>("BGM").isPlaying);
		Host.Wait(1);
		Assert.Equal("59", Label("Label - Timer"));
	}

	[Fact]
	public void Tap_ThrowsABallUpwards()
	{
		Boot();
		StartRound();
		Host.Tap(480, 400);
		Assert.Equal(1, Balls());
		// The last argument is the number of decimal places compared, as in the other float checks
		// here.
		Assert.Equal(270f * 56 / 73, GameObject.Find("Ball").GetComponent<Rigidbody>().velocity.y, 1);
		Assert.Equal("Shoot", Clip("CharacterSprite"));
	}

	[Fact]
	public void Boards_MoveAlongTheirLanesAtTheirSpeeds()
	{
		Boot();
		Host.Click("btn_start");
		// Positions are read right after the click, with no time passed, so the differences below
		// are one second of movement: 20, 40 and 60 units, the middle lane going the other way.
		float top = Get(Top).transform.position.x, middle = Get(Middle).transform.position.x, bottom = Get(Bottom).transform.position.x;
		Host.Wait(1);
		Assert.Equal(top + 20, Get(Top).transform.position.x, 1);
		Assert.Equal(middle - 40, Get(Middle).transform.position.x, 1);
		Assert.Equal(bottom + 60, Get(Bottom).transform.position.x, 1);
	}

	[Fact]
	public void Goal_Adds100_ToDigitsAndLabel()
	{
		Boot();
		StartRound();
		Host.Tap(480, 400);
		Host.Wait(1.3f);
		Assert.Equal(100, Global_FT.GameScore);
		Assert.Equal("SCORE: 100", Label("Label - Score"));
		Assert.Equal("1", Clip("Score_Number100"));
		Assert.Equal("0", Clip("Score_Number1000"));
		Assert.Equal("Normal_Rim_Goal", RimOf(Bottom).CurrentClip.name);
	}

	[Fact]
	public void RimHit_PlaysBounceAndNoGoal_ThenIdle()
	{
		Boot();
		StartRound();
		Aim();
		// Aim with no names parks all three boards; the top one is then set 11 units right of its
		// aimed -22.3, so the ball meets the rim instead of the goal.
		Place(Top, -11.3f);
		ThrowStrongest();
		Host.Wait(1.15f);
		Assert.Equal("Normal_Rim_NoGoal", RimOf(Top).CurrentClip.name);
		Assert.Equal(0, Global_FT.GameScore);
		// Half a second more matches the stub animator's ClipLength of 0.5 s, after which the
		// bounce clip has ended.
		Host.Wait(0.5f);
		Assert.Equal("Normal_Rim", RimOf(Top).CurrentClip.name);
	}

	[Fact]
	public void Combo_ChargesTheBoom_AndBoomThrowsTenBalls()
	{
		Boot();
		StartRound();
		// Starting at 95, the charge from this three-goal combo must bring it to 100, the full
		// charge the Boom needs.
		Global_FT.boom_count = 95;
		Aim(Top, Middle, Bottom);
		ThrowStrongest();
		Host.Wait(1.7f);
		Assert.Equal(300, Global_FT.GameScore);
		Host.Wait(0.3f);
		Assert.Equal(100, Global_FT.boom_count);
		Assert.Equal("COMBO x3", Label("Label - Combo"));
		Assert.Equal(129, Get("BoomBtn").transform.position.x);
		int balls = Balls();
		Host.Click("BoomBtn");
		Host.Wait(0.5f);
		Assert.Equal(0, Global_FT.boom_count);
		Assert.Equal(balls + 10, Balls());
		Assert.Equal(300, Get("BoomBtn").transform.position.x);
	}

	[Fact]
	public void Clock_CountsDown_AndGameOverShowsTheEndPopup()
	{
		Boot();
		StartRound();
		Global_FT.GameScore = 400;
		// StartRound has already used one second, so 59.1 more run the 60 s clock out with 0.1 s
		// to spare.
		Host.Wait(59.1f);
		Assert.Equal(0f, Main.fTimeLeft);
		Assert.Equal(0f, Get("TimeBar").transform.localScale.x, 2);
		Assert.True(Active("Endpopup"));
		Assert.Equal("400", Label("Label - End Score"));
		Assert.Equal(400, PlayerPrefs.GetInt("HIGHSCORE", 0));
		Assert.False(Active("UI"));
		Assert.False(Get<AudioSource>("BGM").isPlaying);
		Assert.Equal(MainManager.FullBannerState.APPLOVIN, Main.full_banner_state);
	}

	[Fact]
	public void PauseFreezesTheClock_ResumeRestartsIt()
	{
		Boot();
		StartRound();
		Host.Click("pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("btn_play"));
		Assert.False(Active("Label - Timer"));
		float left = Main.fTimeLeft;
		Host.Wait(3);
		Assert.Equal(left, Main.fTimeLeft);
		Host.Click("btn_play");
		Assert.True(Active("Label - Timer"));
		Assert.False(Active("btn_play"));
		Host.Wait(1);
		Assert.Equal(left - 1, Main.fTimeLeft, 1);
	}

	[Fact]
	public void Restart_ReloadsGame()
	{
		Boot();
		StartRound();
		Global_FT.GameScore = 200;
		// EndRound sets 0.01 s left and waits 0.1 s, so the game is over before the restart click.
		EndRound();
		var oldTitle = Get("title");
		Host.Click("btn_restart");
		Host.Wait(0.1f);
		// oldTitle was taken before the click; its going null while a title is active again shows
		// the scene was reloaded, and the last round's 200 is kept as the high score.
		Assert.True(oldTitle == null);
		Assert.True(Active("title"));
		Assert.False(Active("Endpopup"));
		Assert.Equal(0, Global_FT.GameScore);
		Assert.Equal(200, Main.iHighScore);
	}

	[Fact]
	public void Settings_OpenToggleAndClose()
	{
		Boot();
		Host.Click("btn_settings");
		Assert.True(Active("Settings"));
		Assert.False(Active("title"));
		Host.Click("toggle_on");
		Assert.Equal(0, PlayerPrefs.GetInt("MUSIC", 1));
		Assert.Equal("toggle_off", Get<UISprite>("toggle_on").spriteName);
		Assert.Equal(0f, Get<AudioSource>("SoundSource").volume);
		Host.Click("toggle_on2");
		Assert.Equal(0, PlayerPrefs.GetInt("SOUND", 1));
		Assert.Equal(0f, Global_FT.FX_Volume);
		Assert.Equal(0f, Get<AudioSource>("SoundSource1").volume);
		Host.Click("btn_settings_close");
		Assert.False(Active("Settings"));
		Assert.True(Active("title"));
		Assert.True(Active("btn_noads"));
	}

	[Fact]
	public void MoreGames_OpensTheLanguagesPage()
	{
		Boot();
		Assert.Contains("OpenURL: http://games.selleria.example/app_category/fensazo/", Output(() => Host.Click("btn_more")));
		// ja-JP maps to SystemLanguage.Japanese in the stub, which adds /ja/ to the path.
		Boot("ja-JP");
		Assert.Contains("OpenURL: http://games.selleria.example/ja/app_category/fensazo/", Output(() => Host.Click("btn_more")));
	}

	[Fact]
	public void Leaderboard_ShownWhenSignedIn_ElseAMessage()
	{
		Boot();
		StartRound();
		EndRound();
		Assert.Contains("Message: Game Center Unavailable / Player is not signed in", Output(() => Host.Click("btn_leaderboard")));
		UM_GameServiceManager.instance.ConnectionSate = UM_ConnectionState.CONNECTED;
		Assert.Contains("Leaderboard shown", Output(() => Host.Click("btn_leaderboard")));
	}

	[Fact]
	public void Share_PutsTheScoreInTheText()
	{
		Boot();
		StartRound();
		Global_FT.GameScore = 300;
		EndRound();
		var strOut = Output(() => Host.Click("btn_share"));
		Assert.Matches(@"300 points in [^\n]*https://itunes\.apple\.com/app/", strOut);
	}

	[Fact]
	public void RemoveAds_UnpaidChangesNothing_PaidKeepsPremiumAndReloads()
	{
		Boot();
		// Boot sets TestAnswersPaid to false, so the first purchase fails and leaves every premium
		// sign unchanged.
		Assert.Contains("Product RemoveAds purchase Failed", Output(() => Host.Click("btn_noads")));
		Assert.False(Main.bPremium);
		Assert.False(PlayerPrefs.HasKey("PREMIUM"));
		Assert.True(Active("btn_noads"));
		var title = Get("title");
		UM_InAppPurchaseManager.instance.TestAnswersPaid = true;
		Host.Click("btn_noads");
		Assert.True(Main.bPremium);
		Assert.Equal(1, PlayerPrefs.GetInt("PREMIUM", 0));
		// The title taken before the paid click is gone at once, showing a reload; the 0.1 s wait
		// lets the new scene come up.
		Assert.True(title == null);
		Host.Wait(0.1f);
		Assert.False(Active("btn_noads"));
	}

	[Fact]
	public void Restore_OnlyLogs()
	{
		Boot();
		Get("btn_restore").SetActive(true);
		Assert.Equal("RestoreClick OnClick", Output(() => Host.Click("btn_restore")).Trim());
		Assert.False(Main.bPremium);
	}

	[Fact]
	public void PromoPanel_ShowsTheBanner_PlayNowOpensItsLink()
	{
		// WithPromoServer sets the proxy before Boot copies it into http_proxy, which the stub WWW
		// reads, so the game's downloads reach the local server.
		WithPromoServer(() =>
		{
			Boot();
			Host.Wait(4.5f);
			Assert.False(Active("AWAS"));
			Host.Wait(0.6f);
			Assert.True(Active("AWAS"));
			Assert.False(Active("title"));
			// 480 is the width read from the JPEG frame header by the stub's LoadImageIntoTexture;
			// the pixels are not kept.
			Assert.Equal(480, Get<SpriteRenderer>("banner").sprite.texture.width);
			string link = Main.strAWASURL;
			Assert.StartsWith("https://apps.example/android/", link);
			Assert.Contains("OpenURL: " + link, Output(() => Host.Click("btn_playnow")));
			Assert.False(Active("AWAS"));
			Assert.True(Active("title"));
		});
	}

	[Fact]
	public void AdRotation_PauseResumeAndGameOver()
	{
		Boot();
		// The rotation is checked after each step: boot, pause, resume and game over.
		Assert.Equal(MainManager.BannerState.ADMOB, Main.banner_state);
		StartRound();
		Host.Click("pause");
		Assert.Equal(MainManager.BannerState.NEND, Main.banner_state);
		Assert.Equal(MainManager.RectAdState.ADMOB, Main.rect_ad_state);
		Host.Click("btn_play");
		Assert.Equal(MainManager.RectAdState.FIVE, Main.rect_ad_state);
		Assert.Equal(MainManager.BannerState.ADMOB, Main.banner_state);
		EndRound();
		Assert.Equal(MainManager.FullBannerState.APPLOVIN, Main.full_banner_state);
	}
}
