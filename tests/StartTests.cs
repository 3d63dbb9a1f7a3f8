/*
 * Runs the console player in its own process through the start-up flows, then checks the screens
 * it printed, its log and its saved prefs. Each screen printed by a "show" begins with "Scene ",
 * so the tests split or search the output on that text.
 */
using System.IO;
using Xunit;

/// <summary>The jobs of the start: first launch, the menu, exit, settings, how to play.</summary>
public class StartTests
{
    /// <summary>
    /// Returns the text from the last occurrence of the header to the end, so the check sees the
    /// latest such screen. If the header is absent, the test fails and prints the whole output.
    /// </summary>
    static string Screen(string output, string header)
    {
        int at = output.LastIndexOf(header);
        Assert.True(at >= 0, "no " + header + " in:\n" + output);
        return output.Substring(at);
    }

    [Fact]
    public void FirstLaunchMakesASaveAndGoesIntoTheTutorialMatch()
    {
        string data = PlayerRun.NewDataFolder();
        PlayerRun run = PlayerRun.Start(data, "wait 0.5", "show", "wait 4", "show");
        Assert.Contains("Scene Boot", run.Output);
        Assert.Contains("Scene Battle", run.Output);
        string prefs = File.ReadAllText(Path.Combine(data, "playerprefs.json"));
        // The prefs file keeps game_data as a JSON string inside JSON, which is why the quotes
        // here are escaped.
        Assert.Contains("\\\"unlockCharacter\\\":[\\\"GOKU\\\",\\\"VEGETA\\\"]", prefs);
    }

    [Fact]
    public void LaterLaunchOpensTheMenuAndEscapeAsksToExit()
    {
        string data = PlayerRun.MenuDataFolder();
        PlayerRun run = PlayerRun.Start(data, "wait 3", "show", "key Escape", "show", "call OnCancel", "wait 0.5", "show", "key Escape", "call OnOK", "show");
        string[] shows = run.Output.Split("Scene ");
        // Four shows are sent but only three screens print. Element 0 is the text before the first
        // screen, and the show after OnOK adds nothing.
        Assert.Equal(4, shows.Length);
        Assert.StartsWith("Main\nView MenuView", shows[1]);
        Assert.Contains("Dialog ExitGameDialog", shows[2]);
        Assert.DoesNotContain("Dialog", shows[3]);
        Assert.Contains("Application.Quit", run.Log);
    }

    [Fact]
    public void SettingsAreSavedAndCreditsHelpAndCloseComeBack()
    {
        string data = PlayerRun.MenuDataFolder();
        PlayerRun run = PlayerRun.Start(data, "wait 3", "call OnSetting", "wait 1", "call OnSoundChange", "call OnVibrateChange",
            "call OnCredit", "wait 1", "show", "call OnClose", "wait 1", "call OnControl", "wait 0.5", "show", "call OnBack", "call OnClose", "wait 1", "show");
        Assert.Contains("View CreditView", run.Output);
        // The last SettingView screen is the one printed after OnControl, where a BaseDialog is
        // expected on top.
        Assert.Contains("Dialog BaseDialog", Screen(run.Output, "View SettingView"));
        Assert.Contains("View MenuView", Screen(run.Output, "Scene "));

        // A second launch on the same folder: sound and vibrate were each toggled once and music
        // was left alone, so OFF, ON and OFF are expected.
        PlayerRun again = PlayerRun.Start(data, "wait 3", "call OnSetting", "wait 1", "show");
        string settings = Screen(again.Output, "View SettingView");
        Assert.Contains("LBL_SOUND: OFF", settings);
        Assert.Contains("LBL_MUSIC: ON", settings);
        Assert.Contains("LBL_VIBRATE: OFF", settings);
    }

    [Fact]
    public void HowToPlayStepsThroughItsPagesAndGoesBack()
    {
        PlayerRun run = PlayerRun.Start(PlayerRun.MenuDataFolder(), "wait 3", "call OnHowToPlay", "wait 1", "show", "call OnNext", "show", "call OnPre", "show", "call OnBack", "wait 1", "show");
        string[] shows = run.Output.Split("Scene ");
        Assert.Contains("View TutorialView", shows[1]);
        Assert.NotEqual(shows[1], shows[2]);
        // OnNext changes the page, and OnPre must bring back exactly the first page's text.
        Assert.Equal(shows[1], shows[3]);
        Assert.Contains("View MenuView", shows[4]);
    }
}
