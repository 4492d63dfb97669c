using UnityEngine;
using Xunit;

public class CityTests : Game {
    [Fact]
    public void EnteringSpawnsTheSavedCarBehindTheLastMissionsMarker() {
        Enter(5, "PlayerNo=1", "buyCar2=1", "AudioVolume=0", "Quality=Low");
        var marker = Find("mission 5").transform.position;
        Assert.Equal("Car 2", Car().name);
        Assert.Equal(marker + new Vector3(0, 1, -10), Car().position);
        Assert.Equal(0, Car().eulerAngles.y);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(RenderingPath.Forward, Find("Camera").GetComponent<Camera>().renderingPath);
        Assert.True(AdmobManager.instance.IsinterstitialReady());
        Run("drive mission 5");
        Assert.Equal("72", Text("Speed"));
    }

    [Fact]
    public void BriefingShowsTheMissionAndGoAfterSevenSeconds() {
        Enter(5, "StarM5=2");
        Run("drive mission 5");
        Assert.Contains("sound: mission assign", output.ToString());
        Assert.False(Car().GetComponent<RCC_CarControllerV3>().engineRunning);
        Run("wait 2");
        Assert.Equal("5", Text("Mission"));
        Assert.Equal("Race three rivals to the finish.", Text("Description"));
        Assert.True(Shown("2 stars"));
        Assert.False(Shown("Go"));
        Run("wait 7");
        Assert.True(Shown("Go"));
        Assert.Equal("4", Saved("LastMissionplayed"));
    }

    [Fact]
    public void AbortClosesTheBriefingAndKeepsTheSpawnMission() {
        Enter(5);
        Run("drive mission 6", "wait 3");
        Assert.False(Shown("3 stars"));
        Run("tap Abort", "wait 7");
        Assert.False(Shown("Briefing"));
        Assert.True(Shown("Minimap"));
        Assert.True(Car().GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.Equal("4", Saved("LastMissionplayed"));
    }

    [Fact]
    public void GoStartsTheMission() {
        Begin(5);
        Assert.True(Shown("mission 5 environment"));
        Assert.True(Shown("Arrow"));
        Assert.True(Car().GetComponent<RCC_CarControllerV3>().engineRunning);
        Assert.False(Shown("mission 1"));
        Assert.Null(AdmobManager.instance.banner);
    }

    [Fact]
    public void CompletingPaysCashKeepsTheBestStarsAndMovesOn() {
        Begin(1, "StarM1=3", "Game Won=4", "Cash=50");
        Run("wait 45", "drive finish", "wait 1");
        Assert.True(Shown("Mission complete/1 star"));
        Assert.False(Shown("Mission complete/3 stars"));
        Assert.Equal("You won 100", Text("Won"));
        Assert.Equal("150", Saved("Cash"));
        Assert.Equal("3", Saved("StarM1"));
        Assert.Equal("1", Saved("LastMissionplayed"));
        Assert.True(Shown("Rate us/Ask"));
        Assert.True(Shown("Loading ad"));
        Run("wait 2");
        Assert.Contains("interstitial: shown", output.ToString());
        Run("wait 1");
        Assert.False(Shown("Loading ad"));
    }

    [Fact]
    public void FailingThenContinueOrRestart() {
        Begin(7);
        Run("wait 61");
        Assert.True(Shown("Mission failed"));
        Assert.Contains("sound: mission failed", output.ToString());
        Assert.Equal("6", Saved("LastMissionplayed"));
        Run("tap Continue");
        Assert.False(Shown("mission 7 environment"));
        Assert.False(Shown("Mission failed"));
        Assert.True(Car().GetComponent<RCC_CarControllerV3>().engineRunning);
        Run("drive mission 7", "wait 9", "tap Go", "wait 60", "move 0 0 0 Car 1", "tap Restart_Mission");
        Assert.True(Shown("Black screen"));
        Run("wait 1.5");
        Assert.Equal(Find("mission 7").transform.position + new Vector3(0, 0, -10), Car().position);
        Run("wait 1");
        Assert.False(Shown("Black screen"));
    }

    [Fact]
    public void PauseStopsTimeAndRespawnsPutTheCarBehindAMarker() {
        Enter(1);
        Run("tap Pause_Resume");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Run("tap Pause_Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        var third = Find("mission 3").transform.position;
        Car().position = third + new Vector3(30, 0, 0);
        Run("tap Pause_Resume", "tap respawn_for_Pause", "wait 1.5");
        Assert.Equal(third + new Vector3(0, 0, -10), Car().position);
        Assert.True(Car().GetComponent<RCC_CarControllerV3>().engineRunning);
        Run("tap respawn_for_FallingInWater");
        Assert.Equal(Find("mission 1").transform.position + new Vector3(0, 0, -10), Car().position);
        Car().rotation = Quaternion.Euler(40, 90, 20);
        Run("tap ResetCar");
        Assert.Equal(new Vector3(0, 90, 0), Car().eulerAngles);
    }

    [Fact]
    public void CheckCameraFlipsTheQualityAndKeepsIt() {
        Enter(1);
        Run("tap Pause_Resume", "tap Check_Camera");
        Assert.Equal("Low", Text("Quality"));
        Assert.Equal(Color.green, Find("Quality").GetComponent<UnityEngine.UI.Text>().color);
        Assert.Equal(RenderingPath.Forward, Find("Camera").GetComponent<Camera>().renderingPath);
        Assert.Equal("Low", Saved("Quality"));
        Run("tap Check_Camera");
        Assert.Equal("High", Text("Quality"));
        Assert.Equal(Color.red, Find("Quality").GetComponent<UnityEngine.UI.Text>().color);
        Assert.Equal(RenderingPath.DeferredLighting, Find("Camera").GetComponent<Camera>().renderingPath);
    }

    [Fact]
    public void RateUsPopupAnswers() {
        Begin(1, "Game Won=4");
        Run("drive finish", "wait 1", "tap Rate_us_popup_yes");
        Assert.False(Shown("Rate us/Ask"));
        Assert.True(Shown("Rate us/Rate/close_Rate_us_popup"));
        Run("tap close_Rate_us_popup");
        Assert.False(Shown("Rate us"));
        Begin(1, "Game Won=4");
        Run("drive finish", "wait 1", "tap Rate_us_popup_NoThanks");
        Assert.Equal("1", Saved("Stop Popup"));
        Assert.False(Shown("Rate us"));
        Begin(20, "Stop Popup=1");
        Run("drive police stop", "wait 2.1", "move 0 0 0 police", "wait 0.1", "drive EndPoint", "wait 1");
        Assert.True(Shown("Rate us/Rate"));
        Assert.False(Shown("Rate us/Rate/close_Rate_us_popup"));
        Run("tap RateUs");
        Assert.Equal("2", Saved("Stop Popup"));
        Assert.False(Shown("Rate us"));
        Assert.Contains("open: https://play.google.com/store/apps/details?id=", output.ToString());
    }

    [Fact]
    public void BackKeyQuitPanelAndLeaving() {
        Enter(1);
        Run("key escape");
        Assert.True(Shown("Quit panel"));
        Assert.Equal(0, Time.timeScale);
        Run("key escape");
        Assert.False(Shown("Quit panel"));
        Assert.Equal(1, Time.timeScale);
        Run("tap Pause_Resume", "key escape");
        Assert.False(Shown("Pause"));
        Assert.Equal(1, Time.timeScale);
        Run("tap Pause_Resume", "tap Back_to_Garage", "wait 0.1");
        Assert.True(Shown("Main menu"));
        Enter(1);
        Run("key escape", "tap Quit_Yes");
        Assert.True(Application.quit);
    }
}
