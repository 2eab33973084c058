using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share PlayerPrefs, the engine's objects and standard output.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    readonly StringWriter output = new StringWriter();

    public MenuTests()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    // What the stand-ins printed since the last call.
    string Printed()
    {
        string printed = output.ToString();
        // Emptying the builder resets the writer, so the next call sees only newer output.
        output.GetStringBuilder().Clear();
        return printed;
    }

    // A new scene with the lines typed in, as a user would.
    static Scene Typed(params string[] lines)
    {
        // Each line goes through Type, so each one also runs a frame and prints the screen.
        Scene scene = new Scene();
        foreach (string line in lines)
        {
            scene.Type(line);
        }
        return scene;
    }

    static bool Overlay()
    {
        // Find returns only objects active in the hierarchy, so a non-null result means the
        // overlay is on screen.
        return GameObject.Find("LoadingScreen") != null;
    }

    [Fact]
    public void MenuStartGrantsPointsOnceAndShowsSavedState()
    {
        MainMenuScript menu = new Scene().Menu;
        // With empty prefs, the first start shows 250 points and a Unity ad; a second start with
        // Total_Points 50 and _Music 1 saved shows 50, no Unity ad, and music muted.
        Assert.Equal("250", menu.money.text);
        Assert.Contains("Unity ad shown", Printed());
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.True(menu.All_Scenes[0].activeSelf && !menu.All_Scenes[1].activeSelf);
        Assert.True(menu.Trucks[0].activeSelf && menu.Controls[0].activeSelf && menu.Music[0].activeSelf);
        Assert.False(menu.bgSound.mute || Overlay());

        PlayerPrefs.SetInt("Total_Points", 50);
        PlayerPrefs.SetInt("_Music", 1);
        menu = new Scene().Menu;
        Assert.Equal("50", menu.money.text);
        string printed = Printed();
        Assert.Contains("AdMob interstitial loaded (False)", printed);
        Assert.DoesNotContain("Unity ad shown", printed);
        Assert.True(menu.Music[1].activeSelf && !menu.Music[0].activeSelf && menu.bgSound.mute);
    }

    [Fact]
    public void ScreenChangesSwapCanvasesWithClickSoundWhileEffectsAreOn()
    {
        Scene scene = new Scene();
        MainMenuScript menu = scene.Menu;
        // Discards what building the scene printed, so the sound checks below see only the clicks.
        Printed();
        foreach (var (line, shown, hidden) in new[] {
            ("MainMenu_to_Settings", menu.Settings_Canvas, menu.MainMenu_Canvas),
            ("Settings_to_MainMenu", menu.MainMenu_Canvas, menu.Settings_Canvas),
            ("MainMenu_to_TruckSelection", menu.TruckSelection_Canvas, menu.MainMenu_Canvas),
            ("TruckSelection_to_MainMenu", menu.MainMenu_Canvas, menu.TruckSelection_Canvas) })
        {
            // Each change must show one canvas, hide the other and play buttonSound while _SoundFX
            // is at its default of 0.
            scene.Type(line);
            Assert.True(shown.activeSelf && !hidden.activeSelf, line);
            Assert.Contains("buttonSound plays", Printed());
        }

        // With _SoundFX at 1, the next click must print no sound at all.
        PlayerPrefs.SetInt("_SoundFX", 1);
        scene.Type("MainMenu_to_LevelSelection");
        Assert.True(menu.LevelSelection_Canvas.activeSelf && !menu.MainMenu_Canvas.activeSelf);
        Assert.DoesNotContain("plays", Printed());
        // The clock moves 2 seconds after the click and the overlay is up; one more second, 3 in
        // all, and it is gone.
        scene.Type("wait 2");
        Assert.True(Overlay());
        scene.Type("wait 1");
        Assert.False(Overlay());
        scene.Type("LevelSelection_to_MainMenu");
        Assert.True(menu.MainMenu_Canvas.activeSelf && !menu.LevelSelection_Canvas.activeSelf);
    }

    [Fact]
    public void BrowsingShowsThePriceOfAnUnownedTruckAndSelectsAnOwnedOne()
    {
        // Truck 1 has price 200 in the Scene's table and is not owned, so it shows the lock and
        // "Price: 200" while Selected_Truck stays 0; a second Right_Click reaches the last truck
        // and hides Right_Button, and two Left_Clicks return to the owned truck 0.
        Scene scene = Typed("MainMenu_to_TruckSelection", "Right_Click");
        MainMenuScript menu = scene.Menu;
        Assert.True(menu.Trucks[1].activeSelf && menu.Vehicle_Lock.activeSelf);
        Assert.Equal("Price: 200", menu.price.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Selected_Truck"));
        scene.Type("Right_Click");
        Assert.False(menu.Right_Button.activeSelf);
        scene.Type("Left_Click");
        scene.Type("Left_Click");
        Assert.True(menu.Trucks[0].activeSelf && !menu.Vehicle_Lock.activeSelf && !menu.Left_Button.activeSelf);
        Assert.Equal("Own", menu.price.text);
    }

    [Fact]
    public void VehicleScreenStartsOnTheSavedTruckAndSavesTheTruckOnShow()
    {
        // Truck 1 is saved as selected and marked as owned through _VehicleLock1.
        PlayerPrefs.SetInt("Selected_Truck", 1);
        PlayerPrefsX.SetBool("_VehicleLock1", true);
        Scene scene = Typed("MainMenu_to_TruckSelection");
        Assert.True(scene.Menu.Trucks[1].activeSelf && scene.Menu.Left_Button.activeSelf);
        scene.Type("TruckSelection_to_MainMenu");
        Assert.Equal(1, PlayerPrefs.GetInt("Selected_Truck"));
        scene.Type("Left_Click");
        Assert.True(scene.Menu.Trucks[0].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Selected_Truck"));
    }

    [Fact]
    public void BuyingDeductsThePriceAndOwnsTheTruck()
    {
        Scene scene = Typed("MainMenu_to_TruckSelection", "Right_Click", "Vehicle_Lock_Click");
        MainMenuScript menu = scene.Menu;
        Assert.True(menu.AreYouSure_Dialog.activeSelf);
        scene.Type("Vehicle_Lock_Click_YES");
        // 250 starting points minus truck 1's price of 200 leaves 50, shown in both money texts.
        Assert.Equal(50, PlayerPrefs.GetInt("Total_Points"));
        Assert.Equal("$ 50", menu.money.text);
        Assert.Equal("You Have $ 50", menu.VehicleSelectionMoney.text);
        Assert.True(PlayerPrefsX.GetBool("_VehicleLock1"));
        Assert.False(menu.Vehicle_Lock.activeSelf || menu.AreYouSure_Dialog.activeSelf);
    }

    [Fact]
    public void BuyingWithTooFewPointsOrSayingNoChangesNothing()
    {
        // Truck 2 costs 500, more than the 250 points, so the buy ends in Insufficient_Money; then
        // truck 1 is tried and refused with NO, so points stay 250.
        Scene scene = Typed("MainMenu_to_TruckSelection", "Right_Click", "Right_Click", "Vehicle_Lock_Click");
        MainMenuScript menu = scene.Menu;
        Assert.True(menu.Insufficient_Money.activeSelf && !menu.AreYouSure_Dialog.activeSelf);
        foreach (string line in new[] { "Insufficient_OK", "Left_Click", "Vehicle_Lock_Click", "Vehicle_Lock_Click_NO" })
        {
            scene.Type(line);
        }
        Assert.False(menu.Insufficient_Money.activeSelf || menu.AreYouSure_Dialog.activeSelf);
        Assert.Equal(250, PlayerPrefs.GetInt("Total_Points"));
        Assert.False(PlayerPrefsX.GetBool("_VehicleLock1") || PlayerPrefsX.GetBool("_VehicleLock2"));
    }

    [Fact]
    public void SettingsCycleWrapAndSaveAndMusicMutes()
    {
        Scene scene = new Scene();
        MainMenuScript menu = scene.Menu;
        foreach (var (line, key, options) in new[] {
            ("Settings_Control", "_Control", menu.Controls),
            ("Settings_SoundFX", "_SoundFX", menu.SoundFX),
            ("Settings_Music", "_Music", menu.Music) })
        {
            // Two presses per setting go 0 to 1 and back to 0, so each two-option setting wraps,
            // and only _Music at 1 mutes bgSound.
            foreach (int option in new[] { 1, 0 })
            {
                scene.Type(line);
                Assert.True(options[option].activeSelf && !options[1 - option].activeSelf, line);
                Assert.Equal(option, PlayerPrefs.GetInt(key));
                Assert.Equal(key == "_Music" && option == 1, menu.bgSound.mute);
            }
        }
    }

    [Fact]
    public void LinksOpenTheirPagesAndRatingHidesTheRateButton()
    {
        Scene scene = Typed("FBLike", "More", "RateUs");
        // Splitting on the marker gives one more piece than its count, so 3 means three opened
        // pages.
        Assert.Equal(3, Printed().Split("Opens https://").Length - 1);
        Assert.True(PlayerPrefs.GetInt("rateopened") > 0);
        Assert.False(scene.Menu.RateUsButton.activeSelf);
        // A new Scene keeps PlayerPrefs, so the rate button stays hidden on the next start too.
        Assert.False(new Scene().Menu.RateUsButton.activeSelf);
    }

    [Fact]
    public void AdTestLoadsAndShowsAnInterstitialAndAUnityAd()
    {
        Scene scene = new Scene();
        Printed();
        scene.Type("AdTestButton");
        string printed = Printed();
        Assert.Contains("AdMob interstitial loaded", printed);
        Assert.Contains("AdMob interstitial shown", printed);
        Assert.Contains("Unity ad shown", printed);
    }

    [Fact]
    public void LevelGridLocksLaterLevelsAndShowsSavedPoints()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 1);
        PlayerPrefs.SetInt("LevelPoints1", 30);
        Scene scene = Typed("MainMenu_to_LevelSelection");
        for (int i = 0; i < 5; i++)
        {
            Transform level = scene.Levels.GetChild(i);
            Assert.Equal(i.ToString(), level.name);
            // With UnlockedLevels 1, levels 0 and 1 are open and levels 2 to 4 have a Lock as
            // their first child; level 1's first child shows its saved 30 points, level 0's shows
            // nothing.
            Assert.Equal(i > 1, level.GetChild(0).name == "Lock");
        }
        Assert.Equal("", scene.Levels.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("30", scene.Levels.GetChild(1).GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void ChoosingAnUnlockedLevelSavesItAndLoadsMainGameButALockLoadsNothing()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 1);
        // Waiting 3 seconds lets the overlay from opening level selection go away, so the overlay
        // checks below test the clicks alone.
        Scene scene = Typed("MainMenu_to_LevelSelection", "wait 3");
        Printed();
        // Level 3 is above UnlockedLevels, so Type clicks its lock, which must load nothing and
        // show no overlay.
        scene.Type("level 3");
        Assert.DoesNotContain("Loads scene", Printed());
        Assert.False(Overlay());
        scene.Type("level 1");
        string printed = Printed();
        Assert.Contains("LevelSelection_Canvas plays", printed);
        Assert.Contains("Loads scene MainGame", printed);
        Assert.Equal(1, PlayerPrefs.GetInt("Selected_Level"));
        Assert.True(Overlay());
    }
}
