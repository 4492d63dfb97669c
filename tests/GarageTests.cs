/*
 * Drives the garage and menu scenes through scripted taps, key presses and waits, then checks what
 * is shown, the saved settings, the cash and the log output. Each test calls Start, with optional
 * saved values, before running commands. Restart and a second Start show which values persist and
 * which reset.
 */
using UnityEngine;
using Xunit;

public class GarageTests : Game {
    [Fact]
    public void OpensWithTheSavedVehicleCashLockSoundAndSplash() {
        // A saved PlayerNo of 2 shows Vehicle 3, so the saved index counts from zero. An
        // AudioVolume of 0 starts with the sound-off icon.
        Start("PlayerNo=2", "AudioVolume=0");
        Assert.True(Shown("Vehicle 3"));
        Assert.False(Shown("Vehicle 1"));
        Assert.Equal("Cash: 100", Text("Cash"));
        Assert.True(Shown("Sound off"));
        Assert.False(Shown("Sound on"));
        Run("tap MainMenu_to_VehicleSelec");
        Assert.Equal("Price: 1000", Text("Price"));
        // Vehicle 3 is not owned here, so Play stays hidden while its price of 1000 is shown.
        Assert.False(Shown("Play"));
        Assert.Equal("SmartBanner TopLeft", AdmobManager.instance.banner);
        Assert.True(Shown("Splash"));
        // The splash is still up when entering selection and is gone after six seconds.
        Run("wait 6");
        Assert.False(Shown("Splash"));
    }

    [Fact]
    public void NextAndPreviousWrapAroundTheFifteenVehicles() {
        Start();
        // Previous from Vehicle 1 wraps to Vehicle 15, and Next from 15 wraps back to 1.
        Run("tap MainMenu_to_VehicleSelec", "tap Previous");
        Assert.True(Shown("Vehicle 15"));
        Assert.Equal("Price: 4500", Text("Price"));
        Run("tap Next");
        Assert.True(Shown("Vehicle 1"));
        // Vehicle 1 counts as owned without buying, so Play replaces the purchase button.
        Assert.True(Shown("Play"));
        Assert.False(Shown("Purchase_vehical"));
        Run("tap Next");
        Assert.True(Shown("Vehicle 2"));
        Assert.Equal("Price: 500", Text("Price"));
    }

    [Fact]
    public void BuyingTakesThePriceOnlyWhenTheCashCoversIt() {
        Start("Cash=1200");
        // Buying Vehicle 2 for 500 takes 1200 down to 700.
        Run("tap MainMenu_to_VehicleSelec", "tap Next", "tap Purchase_vehical");
        Assert.True(Shown("Play"));
        Assert.Equal("Cash: 700", Text("Cash"));
        // Vehicle 3 costs 1000, which is more than the 700 left, so the message shows and the cash
        // is untouched.
        Run("tap Next", "tap Purchase_vehical");
        Assert.True(Shown("Not enough cash"));
        Assert.Equal("Cash: 700", Text("Cash"));
        Run("wait 1");
        Assert.False(Shown("Not enough cash"));
        // After a restart, Vehicle 2 is still owned and the cash is still 700, so both were saved.
        Restart();
        Run("tap MainMenu_to_VehicleSelec", "tap Next");
        Assert.True(Shown("Play"));
        Assert.Equal("Cash: 700", Text("Cash"));
    }

    [Fact]
    public void PlayLoadsTheCityWithTheChosenVehicle() {
        // buyCar2=1 marks Vehicle 2 as owned, so Play is available on it.
        Start("buyCar2=1");
        Run("tap MainMenu_to_VehicleSelec", "wait 1", "tap Next", "tap Play");
        Assert.True(Shown("Loading bar"));
        Assert.Equal("90%", Text("Percent"));
        Assert.StartsWith("Check minimap", Text("Hint"));
        Run("wait 0.1");
        Assert.Equal("Car 2", Car().name);
        // Vehicle 2 is stored as PlayerNo 1, matching the zero-based index seen above.
        Assert.Equal("1", Saved("PlayerNo"));
    }

    [Fact]
    public void SoundChangeFlipsTheSettingAndClicksFollowIt() {
        Start();
        Run("tap Sound_Change");
        Assert.Equal("0", Saved("AudioVolume"));
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("Sound off"));
        // The log is cleared here, so the next check sees only clicks made while the sound is off.
        output.GetStringBuilder().Clear();
        Run("tap MainMenu_to_VehicleSelec", "tap Next");
        Assert.DoesNotContain("sound: click", output.ToString());
        // Toggling the sound back on restores a listener volume of 1, and clicks are logged again.
        Run("tap VehicleSelec_to_MainMenu", "tap Sound_Change", "tap MainMenu_to_VehicleSelec", "tap Next");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Find("Sound on").activeSelf);
        Assert.Contains("sound: click", output.ToString());
    }

    [Fact]
    public void BackKeyClosesVehicleSelectionThenTogglesTheQuitPanel() {
        Start();
        Run("tap MainMenu_to_VehicleSelec");
        Assert.Contains("banners: reset", output.ToString());
        Run("key escape");
        Assert.True(Shown("Main menu"));
        Assert.False(Shown("Vehicle selection"));
        Run("key escape");
        Assert.True(Shown("Quit panel"));
        Run("key escape");
        Assert.False(Shown("Quit panel"));
        // Once Play has been tapped, the back key no longer opens the quit panel.
        Run("tap MainMenu_to_VehicleSelec", "wait 1", "tap Play");
        var quitPanel = Find("Quit panel");
        Run("key escape");
        Assert.False(quitPanel.activeSelf);
        // A fresh Start resets the scene before the quit button path is checked.
        Start();
        Run("tap Quit", "tap Quit_Yes");
        Assert.True(Application.quit);
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheirPages() {
        Start();
        Run("tap RateUs");
        Assert.Equal("2", Saved("Stop Popup"));
        Assert.Contains("open: https://play.google.com/store/apps/details?id=", output.ToString());
        Run("tap More_Games");
        Assert.Contains("open: https://play.google.com/store/apps/developer?id=", output.ToString());
    }
}
