/*
 * Runs xUnit tests against the main menu scene that Example.Menu builds. Each test steps frames
 * and feeds in clicks, key presses, axes, touches or acceleration. It then checks PlayerPrefs, the
 * recorded ads requests, the level and activity indicator, the quit flags, and the camera's
 * transform. The Scene base constructor runs before this one, so the menu is always built on
 * freshly reset state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
	readonly menu mainMenu;
	readonly SmoothLookAt cameraOrbit;

	public MenuTests()
	{
		// Building the menu already issues the opening ads requests, which is why the ads test
		// checks them before any frame has run.
		mainMenu = Example.Menu();
		cameraOrbit = GameObject.Find("Camera").GetComponent<SmoothLookAt>();
	}

	static void Click(string button)
	{
		GUI.Click("Button " + button);
		Example.Frames(2);
	}

	(string, string, bool) Settings() => (PlayerPrefs.GetString("MusicOn"), PlayerPrefs.GetString("SoundOn"), mainMenu.MenuAudio.activeSelf);

	[Fact]
	public void SettingsStartTrueAndTheirButtonsFlipAndSaveThem()
	{
		Example.Frames(1);
		// With no stored prefs, both settings are saved as "True" on the first frame and the menu
		// audio object is active.
		Assert.Equal(("True", "True", true), Settings());
		Click("musicOn");
		Click("texSoundOn");
		Assert.Equal(("False", "False", false), Settings());
		Click("musicOff");
		Click("texSoundOff");
		Assert.Equal(("True", "True", true), Settings());
	}

	[Theory]
	[InlineData("False", "False")]
	[InlineData("yes", "True")]
	public void AStoredFalseStaysAnythingElseBecomesTrue(string stored, string started)
	{
		PlayerPrefs.SetString("MusicOn", stored);
		PlayerPrefs.SetString("SoundOn", stored);
		Example.Frames(1);
		Assert.Equal((started, started, started == "True"), Settings());
	}

	[Fact]
	public void MissionButtonStartsTheLargeActivityIndicatorAndLoadsLevel1()
	{
		Example.Frames(1);
		Click("missionBtn");
		Assert.Equal((AndroidActivityIndicatorStyle.Large, true, 1), (Handheld.activityIndicatorStyle, Handheld.activityIndicatorStarted, Application.loadedLevel));
	}

	[Fact]
	public void OpeningAsksForAdsAndTheButtonsForMoreAppsAndTheRatePage()
	{
		// The three opening requests come in this order. Each button then appends exactly one more
		// request.
		Assert.Equal(new[] { "InitiateAds", "ShowBannerBC", "ShowAd" }, AdsManager.requests);
		Example.Frames(1);
		Click("texApp");
		Click("texShare");
		Assert.Equal(new[] { "InitiateAds", "ShowBannerBC", "ShowAd", "ShowMore", "ShowRate" }, AdsManager.requests);
	}

	[Fact]
	public void BackKeyOpensTheQuitDialogWithOnlyItsTwoButtons()
	{
		Example.Frames(1);
		Press(KeyCode.Escape);
		// Only buttons are compared, so labels and other drawn items in the dialog are ignored.
		Assert.Equal(new[] { "Button exit", "Button no" }, GUI.drawn.Select(d => d.what).Where(w => w.StartsWith("Button")));
		Click("exit");
		Assert.True(Application.quit);
		Click("no");
		Assert.Contains(GUI.drawn, d => d.what == "Button missionBtn");
		// A first Escape reopens the dialog and a second closes it, leaving isQuit false.
		Press(KeyCode.Escape);
		Press(KeyCode.Escape);
		Assert.False(menu.isQuit);
	}

	[Fact]
	public void CameraOrbitsItsTargetFasterWithRightOrLeft()
	{
		Example.Frames(1);
		// One plain frame turns the yaw to -0.3 degrees, shown as 359.7. With right set, the next
		// frame adds 0.7 degrees and wraps to 0.4. With left set, the following frame takes off
		// 0.7 degrees and returns to 359.7.
		Assert.Equal(359.7f, cameraOrbit.transform.eulerAngles.y, 3);
		cameraOrbit.right = true;
		Example.Frames(1);
		Assert.Equal(0.4f, cameraOrbit.transform.eulerAngles.y, 3);
		cameraOrbit.right = false;
		cameraOrbit.left = true;
		Example.Frames(1);
		Assert.Equal(359.7f, cameraOrbit.transform.eulerAngles.y, 3);
	}

	[Theory]
	[InlineData(-100, false, 15)]
	[InlineData(100, false, 10)]
	[InlineData(0, true, 10)]
	public void CameraDistanceStaysBetweenMinAndMaxUnderScrollAndPinch(float scroll, bool pinch, float distance)
	{
		Input.axes["Mouse ScrollWheel"] = scroll;
		if (pinch)
		{
			Input.touches.Add(new Touch { position = new Vector2(100, 100), deltaPosition = new Vector2(-100, 0) });
			Input.touches.Add(new Touch { position = new Vector2(300, 100), deltaPosition = new Vector2(100, 0) });
		}
		Example.Frames(1);
		Input.axes.Clear();
		Assert.Equal(distance, cameraOrbit.transform.position.magnitude, 3);
	}

	[Fact]
	public void CameraStandsStillWhileTheQuitDialogIsOpenOrWithoutTarget()
	{
		Example.Frames(1);
		var position = cameraOrbit.transform.position;
		menu.isQuit = true;
		Example.Frames(5);
		Assert.Equal(position, cameraOrbit.transform.position);
		menu.isQuit = false;
		cameraOrbit.target = null;
		Example.Frames(5);
		Assert.Equal(position, cameraOrbit.transform.position);
	}

	[Fact]
	public void AccelerometerIsReadThroughTheCalibrationTakenAtStart()
	{
		// The calibration is taken on the first frame from this reading, so reading the same
		// vector back gives straight down the negative z axis.
		Input.acceleration = new Vector3(0, -1, 0);
		Example.Frames(1);
		Near(new Vector3(0, 0, -1), cameraOrbit.getAccelerometer(new Vector3(0, -1, 0)));
	}

	[Fact]
	public void FansTurnWingsSpeedDegreesASecond()
	{
		var wings = GameObject.Find("HeliMenu").GetComponent<HeliMenuWingSpin>();
		Example.Frames(1);
		// Both fans turn 20 degrees in one frame of the 0.02 s step that Scene sets.
		Assert.Equal(20f, wings.backFan.transform.eulerAngles.x, 2);
		Assert.Equal(20f, wings.topfan.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void ShowAdsButtonShowsClick()
	{
		new GameObject("Ads").AddComponent<showAd>();
		Example.Frames(1);
		GUI.Click("Button Show Ads");
		Example.Frames(1);
		Assert.Contains(GUI.drawn, d => d.what == "Label click");
	}
}
