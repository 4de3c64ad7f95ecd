/*
 * Drives the main menu, level select and shop scenes, reading results from scene names,
 * PlayerPrefs, UI state and the log text gathered in Play.Printed. Ads, analytics and store links
 * are checked only by counting or matching their log lines, and Interstitials counts the
 * interstitials shown. The shop test also fixes prices and how a purchase is refused when coins
 * run short.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The main menu, level select and the shop.
public class MenuTests
{
    /// <summary>
    /// Counts the shows logged in Play.Printed; the pattern holds no regex metacharacters, so it
    /// matches literally.
    /// </summary>
    static int Interstitials()
    {
        return Regex.Matches(Play.Printed, "AdMob: show interstitial").Count;
    }

    [Fact]
    public void StartGameOpensLevelSelect()
    {
        Play.Fresh();
        Play.Start();
        Play.Do("press StartGame");
        Assert.Equal("S2_SelectLevel", Application.loadedLevelName);
        Play.NoException();
    }

    [Fact]
    public void SoundAndMusicAreSavedSwappedAndApplied()
    {
        Play.Fresh();
        Play.Start();
        AudioSource music = Play.Find("GameController").GetComponent<AudioSource>();
        // Pressing SoundOn switches sound off: it saves 0, removes that button and shows an
        // interstitial; MusicOn does the same for music and disables the menu's music source.
        Play.Do("press SoundOn");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Null(Play.Find("SoundOn"));
        Assert.Equal(1, Interstitials());
        Play.Do("press MusicOn");
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.False(music.enabled);
        Assert.Equal(2, Interstitials());
        // Turning both back on saves 1s and restores both buttons, but the count stays at 2, so
        // only switching a setting off shows an interstitial.
        Play.Do("press MusicOff", "press SoundOff");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(music.enabled);
        Assert.NotNull(Play.Find("SoundOn"));
        Assert.NotNull(Play.Find("MusicOn"));
        Assert.Equal(2, Interstitials());
    }

    [Fact]
    public void EscapeAsksToQuit()
    {
        Play.Fresh();
        Play.Start();
        // Escape swaps the main panel for the quit panel and shows an interstitial; No restores
        // the menu without quitting, and only Yes sets Host.Quit.
        Play.Do("key Escape");
        Assert.Null(Play.Find("Panel_MainMenu"));
        Assert.NotNull(Play.Find("Panel_Quit"));
        Assert.Equal(1, Interstitials());
        Play.Do("press No");
        Assert.NotNull(Play.Find("Panel_MainMenu"));
        Assert.Null(Play.Find("Panel_Quit"));
        Assert.False(Host.Quit);
        Play.Do("key Escape", "press Yes");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void StoreButtonsOpenTheirAddresses()
    {
        Play.Fresh();
        Play.Start();
        // Each of the five buttons logs a store address, the test needs five different ones, and
        // the menu scene must still be loaded afterwards.
        Play.Do("press MoreGames", "press RateUs", "press Game1", "press Game2", "press Game3");
        string[] opened = Regex.Matches(Play.Printed, "https://play.google.com/store/\\S+").Select(m => m.Value).ToArray();
        Assert.Equal(5, opened.Distinct().Count());
        Assert.Equal("S1_MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void AdsAndAnalyticsRunInEveryScene()
    {
        Play.Fresh();
        Play.Start();
        // Both scenes create a banner, request and then show it, and log a screen view, so each
        // log line is counted twice.
        Play.Do("press StartGame", "wait 0.1");
        Assert.Equal(2, Regex.Matches(Play.Printed, "AdMob: create banner YOUR_ADMOB_BANNER_UNIT_ID").Count);
        Assert.Equal(2, Regex.Matches(Play.Printed, "AdMob: request banner ad\\s+AdMob: show banner").Count);
        Assert.Equal(2, Regex.Matches(Play.Printed, "GoogleAnalytics: screen").Count);

        // The paid version asks for no interstitial; the free one shows it once it has loaded.
        Play.Do("press Upgrade");
        // The flag is cleared on the shop's Ads object before Back, so leaving logs no
        // interstitial request; the second round trip must log a request and then a show.
        Play.Find("Ads").GetComponent<Ads>().IsFreeVersion = false;
        Play.Do("press Back");
        Assert.DoesNotContain("request interstitial", Play.Printed);
        Play.Do("press Upgrade", "press Back");
        Assert.Matches("AdMob: request interstitial\\s+AdMob: show interstitial", Play.Printed);
    }

    [Fact]
    public void LevelsStayLockedUntilUnlocked()
    {
        Play.Fresh();
        Play.Start();
        Play.Do("press StartGame");
        // Locked buttons are disabled and dimmed: the red channel of the button and the green
        // channel of its inner Image are 50/255, compared to three decimal places.
        for (int level = 2; level <= 4; level++)
        {
            GameObject button = Play.Find("Button_Level" + level);
            Assert.False(button.GetComponent<Button>().enabled);
            Assert.Equal(50 / 255f, button.GetComponent<Image>().color.r, 3);
            Assert.Equal(50 / 255f, button.transform.FindChild("Image").GetComponent<Image>().color.g, 3);
        }
        // Play.Do logs that it cannot press a disabled button, so no description opens.
        Play.Do("press Button_Level2");
        Assert.Contains("No active, enabled button Button_Level2", Play.Printed);
        Assert.Null(Play.Find("Panel_Level2_Description"));

        // Unlocking Scene3State enables only Level3 and resets its tint to white, while 2 and 4
        // stay locked, so each button reads its own scene state.
        PlayerPrefs.SetString("Scene3State", "SceneUnlocked");
        Play.Start("S2_SelectLevel");
        Assert.True(Play.Find("Button_Level3").GetComponent<Button>().enabled);
        Assert.Equal(Color.white.r, Play.Find("Button_Level3").GetComponent<Image>().color.r);
        Assert.False(Play.Find("Button_Level2").GetComponent<Button>().enabled);
        Assert.False(Play.Find("Button_Level4").GetComponent<Button>().enabled);
        Play.Do("press Button_Level3");
        Assert.NotNull(Play.Find("Panel_Level3_Description"));
    }

    [Fact]
    public void DescriptionsChooseTheLevelThatLoads()
    {
        Play.Fresh();
        Play.Start("S2_SelectLevel");
        // No description shown: nothing loads.
        Play.Find("GameController").GetComponent<Gc_SelectLevel>().FncButtonPress("StartGame");
        Play.Do("wait 1");
        Assert.Equal("S2_SelectLevel", Application.loadedLevelName);

        Play.Do("press Button_Level1");
        Assert.NotNull(Play.Find("Panel_Level1_Description"));
        Play.Do("press StartGame");
        // The load bar fills over time: 0.2 s after StartGame it is above its first value but
        // below 1, and within another second the city scene has loaded.
        Image bar = Play.Find("Image_LoadBar").GetComponent<Image>();
        float before = bar.fillAmount;
        Play.Do("wait 0.2");
        Assert.True(bar.fillAmount > before && bar.fillAmount < 1);
        Play.Do("wait 1");
        Assert.Equal("S3_Lvl1_City", Application.loadedLevelName);
        Play.NoException();
    }

    [Fact]
    public void LevelSelectLeadsToShopAndMenu()
    {
        Play.Fresh();
        Play.Start();
        // The music setting made in the menu still holds in level select.
        Play.Do("press MusicOn", "press StartGame");
        Assert.False(Play.Find("GameController").GetComponent<AudioSource>().enabled);
        Play.Do("press Upgrade");
        Assert.Equal("S2b_Accessories", Application.loadedLevelName);
        Play.Start("S2_SelectLevel");
        Play.Do("press MainMenu");
        Assert.Equal("S1_MainMenu", Application.loadedLevelName);
        Play.Start("S2_SelectLevel");
        Play.Do("key Escape");
        Assert.Equal("S1_MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ShopSellsWhatTheCoinsPayFor()
    {
        Play.Fresh();
        // The prices follow from the coin counts: an aid costs 330 - 255 = 75, and armor (raised
        // to 100) plus a strike cost 255 - 5 = 250.
        PlayerPrefs.SetInt("NumberOfCoins", 330);
        Play.Start("S2b_Accessories");
        Assert.Equal("330", Play.Text("Text_Coins"));
        Assert.Equal("0", Play.Text("Text_Med"));
        Play.Do("press Aid");
        Assert.Equal("255", Play.Text("Text_Coins"));
        Assert.Equal("1", Play.Text("Text_Med"));
        Play.Do("press Armor");
        Assert.Equal("100", Play.Text("Text_Armor"));
        Play.Do("press AirStrike");
        Assert.Equal("1", Play.Text("Text_AirStrike"));
        Assert.Equal("5", Play.Text("Text_Coins"));
        // With 5 coins left, all three purchases are refused, and the saved coins, aids, armor and
        // strikes stay the same.
        Play.Do("press AirStrike", "press Aid", "press Armor");
        Assert.Equal(5, PlayerPrefs.GetInt("NumberOfCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumberOfAids"));
        Assert.Equal(100, PlayerPrefs.GetInt("NumberOfArmorStrength"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumberOfAirStrikes"));
        Assert.Equal("1", Play.Text("Text_AirStrike"));
        Play.NoException();
    }

    [Fact]
    public void ShopGoesBack()
    {
        Play.Fresh();
        Play.Start("S2b_Accessories");
        // Back, Escape and MainMenu all leave the shop, but the three exits together show only two
        // interstitials.
        Play.Do("press Back");
        Assert.Equal("S2_SelectLevel", Application.loadedLevelName);
        Assert.Equal(1, Interstitials());
        Play.Start("S2b_Accessories");
        Play.Do("key Escape");
        Assert.Equal("S2_SelectLevel", Application.loadedLevelName);
        Play.Start("S2b_Accessories");
        Play.Do("press MainMenu");
        Assert.Equal("S1_MainMenu", Application.loadedLevelName);
        Assert.Equal(2, Interstitials());
    }
}
