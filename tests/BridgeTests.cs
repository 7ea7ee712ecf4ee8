/*
 * Checks the ExternalAndroidController bridge through the test engine. Each test loads scene 1,
 * drives the shared instance from Inter by direct calls or by running time, and compares the
 * printed lines that start with "Android " against the expected native calls. ClearLog comes
 * before any exact comparison, so output printed during startup does not count.
 */
using System.Linq;
using System.Reflection;
using Xunit;
using GameType = ExternalAndroidController.GameType;

public class BridgeTests : GameTest
{
	[Fact]
	public void Bridge_KeptAcrossScenes_InitsOnce_PushAdOnTheMainMenuOnly()
	{
		UnityEngine.Engine.LoadScene(1);
		ExternalAndroidController bridge = ExternalAndroidController.Inter;
		Assert.Same(bridge, Find<ExternalAndroidController>("ExternalAndroidController"));
		// The bridge found by name in scene 1 must be the same object as Inter, with three
		// first-open entries.
		Assert.Equal(3, bridge.OnFirstOpenScenes.Count);
		UnityEngine.Engine.Run(1);
		Find<CanvasHandler>("Canvas").MainMenu();
		// One and a half seconds after going back to the menu, init must be complete and the push
		// ad shown once and not hidden.
		UnityEngine.Engine.Run(1.5f);
		Assert.Same(bridge, ExternalAndroidController.Inter);
		Assert.True(bridge.InitComplete);
		Assert.Single(Lines("Android showPushAd()"));
		Assert.Empty(Lines("Android hidePushAd()"));
		// Going on to the game must hide the push ad once, while the same bridge and its three
		// entries survive the scene change.
		Find<mainMenuScript>("MainMenu").PlayGame();
		UnityEngine.Engine.Run(1);
		Assert.Equal("Game", Scene);
		Assert.Single(Lines("Android hidePushAd()"));
		Assert.Equal(3, bridge.OnFirstOpenScenes.Count);
	}

	[Fact]
	public void Bridge_SwitchesGiveTheGameTypeAndTheAdRules()
	{
		UnityEngine.Engine.LoadScene(1);
		ExternalAndroidController bridge = ExternalAndroidController.Inter;
		Assert.Equal(GameType.GUANGGAOBAO, bridge.G_gameType);
		// A hb switch of 1 gives HEIBAO, and an ad switch of 0 leaves that type and the ad
		// permission unchanged.
		bridge.SetHbSwitch = 1;
		Assert.Equal(GameType.HEIBAO, bridge.G_gameType);
		bridge.SetAdSwitch = 0;
		Assert.Equal(GameType.HEIBAO, bridge.G_gameType);
		Assert.True(bridge.AllowShowAd);
		ClearLog();
		bridge.ObAd();
		Assert.Equal(new[] { "Android PlayAd(0)" }, Lines("Android "));

		// With both switches at 0 the type becomes SHENHEBAO and ObAd prints only the failure
		// line, with no Android call.
		bridge.SetHbSwitch = 0;
		Assert.Equal(GameType.SHENHEBAO, bridge.G_gameType);
		Assert.False(bridge.AllowShowAd);
		ClearLog();
		bridge.ObAd();
		Assert.Empty(Lines("Android "));
		Assert.Single(Lines("Unity============请求广告失败"));
	}

	[Fact]
	public void Bridge_OddsOf0NeverAnd10Always()
	{
		ExternalAndroidController bridge = ExternalAndroidController.Inter;
		for (int n = 0; n < 4; n++)
		{
			// Set as the Inspector sets a serialized field.
			FieldInfo odds = typeof(ExternalAndroidController).GetField("odds" + n, BindingFlags.NonPublic | BindingFlags.Instance);
			PropertyInfo roll = typeof(ExternalAndroidController).GetProperty("ObOdds" + n);
			foreach (int value in new[] { 0, 10 })
			{
				odds.SetValue(bridge, value);
				// Each of the four rolls is read 50 times, so odds 0 must give false and odds 10
				// true every time.
				Assert.All(Enumerable.Range(0, 50), _ => Assert.Equal(value == 10, (bool)roll.GetValue(bridge)));
			}
		}
	}

	[Fact]
	public void Bridge_PayCustomExitAndChannelCalls()
	{
		UnityEngine.Engine.LoadScene(1);
		ExternalAndroidController bridge = ExternalAndroidController.Inter;
		ClearLog();
		bridge.M_PayCode = ItemId.item1;
		bridge.m_mmF = mmFunc.mmPay;
		bridge.mmHandle();
		bridge.OBLB("7");
		bridge.OBQR("7");
		bridge.ObAd("Banner");
		bridge.UserDefined("share");
		// The int overload returns 0 here while its call is still printed with the argument "2".
		Assert.Equal(0, bridge.UserDefined<int>("score", "2"));
		bridge.Exit();
		Assert.Equal(new[] { "Android order_pay(YOUR_PAYCODE_1)", "Android offical_pay(7)", "Android readly_pay(7)", "Android PlayAd(Banner)",
			"Android share(0)", "Android score(2)", "Android ExitGame()" }, Lines("Android "));
		Assert.Same(bridge.gameObject, bridge.m_target);
		Assert.Equal("xiaomi", bridge.SetTheChannel("xiaomi"));
		Assert.Equal("xiaomi", bridge.TheChannel);
	}

	[Fact]
	public void Bridge_NewDayAndFirstOpenSceneChecks()
	{
		// The constructor cleared PlayerPrefs, so the first check of a key is a new day and a
		// second check is not.
		Assert.True(ExternalAndroidController.isNewDay("login"));
		Assert.False(ExternalAndroidController.isNewDay("login"));
		UnityEngine.Engine.LoadScene(1);
		ExternalAndroidController bridge = ExternalAndroidController.Inter;
		// Index 1 counts as first open only once, while index 0 reports true on every call.
		Assert.True(bridge.GetOnFirstOpenScene(1));
		Assert.False(bridge.GetOnFirstOpenScene(1));
		Assert.True(bridge.GetOnFirstOpenScene(0));
		Assert.True(bridge.GetOnFirstOpenScene(0));
	}
}
