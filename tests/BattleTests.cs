using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The jobs of the battle (the tutorial match to a KO, the player's moves on the HUD, losing) and the ki and guard rules they rest on.</summary>
public class BattleTests
{
    static readonly string[] Combo = { "press ATK", "wait 0.3", "press ATK", "wait 0.3", "press ATK", "wait 0.3", "press ATK" };

    // From the menu into a training match (the AI stands still), past the help view and the intro.
    static readonly string[] Training = { "wait 3", "call OnStartGame", "wait 1", "call OnSelectMode 3", "call OnGo", "wait 1",
        "call OnP1ChooseDone", "call OnP2ChooseDone", "wait 3", "call OnClose", "wait 5" };

    // From the menu into an arcade match, past the help view.
    static readonly string[] Arcade = { "wait 3", "call OnStartGame", "wait 1", "call OnSelectMode 0", "wait 1", "call OnGo", "wait 1", "call OnFight", "wait 1", "call OnNext", "wait 3", "call OnClose" };

    // Each "show" of a run, from its "Scene" line on.
    static string[] Shows(PlayerRun run) => run.Output.Split("Scene ").Skip(1).ToArray();

    static int Ki(string show, string hub) => int.Parse(Regex.Match(show, hub + "/TXT_KI: (-?\\d+)%").Groups[1].Value);

    // A full bar has fill 1, which show leaves out.
    static float Hp(string show, string hub)
    {
        Match m = Regex.Match(show, hub + "/IMG_HP: fill ([\\d.]+)");
        return m.Success ? float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : 1f;
    }

    static int Hits(string show, string combo)
    {
        Match m = Regex.Match(show, combo + "/ComboText: (\\d+)");
        return m.Success ? int.Parse(m.Groups[1].Value) : 0;
    }

    [Fact]
    public void TutorialMatchOnFirstLaunchEndsWithTheKoAndTheMenuThenTheNextBattleShowsHelpOnce()
    {
        string data = PlayerRun.NewDataFolder();
        var commands = new List<string> { "wait 5", "show" };
        // Rounds of walk in, four-hit combo and teleport attack; the tutorial AI falls within a few, the rest is margin.
        for (int i = 0; i < 12; i++)
            commands.AddRange(new[] { "axis Horizontal 1", "wait 0.4", "axis Horizontal 0" }.Concat(Combo).Concat(new[] { "wait 0.8", "press TELEPORT", "wait 1", "show" }));
        commands.AddRange(new[] { "wait 10", "show" });
        string[] shows = Shows(PlayerRun.Start(data, commands.ToArray()));

        Assert.StartsWith("Battle", shows[0]);
        Assert.Contains("P1Hub/IMG_AVATAR: Goku", shows[0]);
        Assert.Contains("P2Hub/IMG_AVATAR: Vegeta", shows[0]);
        Assert.Contains("Button MenuBtn", shows[0]);
        // The KO ends the fight: the AI's bar is empty and the menu button goes (a bar under 0.005 also shows 0.00).
        int ko = System.Array.FindIndex(shows, s => s.StartsWith("Battle") && Hp(s, "P2Hub") == 0 && !s.Contains("Button MenuBtn"));
        Assert.True(ko > 0, "no KO of the AI in:\n" + string.Join("Scene ", shows));
        Assert.All(shows.Skip(ko).Where(s => s.StartsWith("Battle")), s => Assert.DoesNotContain("Button MenuBtn", s));
        Assert.Contains(shows.Skip(ko), s => s.Contains("Image KOImg: KO") || s.Contains("Image WinImg: Win"));
        Assert.DoesNotContain(shows, s => s.Contains("Image LoseImg"));
        Assert.StartsWith("Main\nView MenuView", shows.Last());

        // The tutorial flag is saved: the second launch opens the menu; its battle holds the intro behind the help view until it is closed.
        string[] toBattle = { "wait 3", "show", "call OnStartGame", "wait 1", "call OnSelectMode 0", "wait 1", "call OnGo", "wait 1", "call OnFight", "wait 1", "call OnNext", "wait 10", "show" };
        string[] second = Shows(PlayerRun.Start(data, toBattle.Concat(new[] { "call OnClose", "wait 5", "show" }).ToArray()));
        Assert.StartsWith("Main\nView MenuView", second[0]);
        Assert.StartsWith("Battle\nView HelpView", second[1]);
        Assert.DoesNotContain("Button MenuBtn", second[1]);
        Assert.StartsWith("Battle\nView EmptyView", second[2]);
        Assert.Contains("Button MenuBtn", second[2]);

        string[] third = Shows(PlayerRun.Start(data, toBattle));
        Assert.StartsWith("Battle\nView EmptyView", third[1]);
        Assert.Contains("Button MenuBtn", third[1]);
    }

    [Fact]
    public void PlayersMovesShowOnTheHud()
    {
        string[] moves = { "show", "press KI", "show", "wait 1", "hold CHARGE 1", "wait 0.2", "show", "axis Horizontal 1", "wait 0.4", "axis Horizontal 0" };
        string[] shows = Shows(PlayerRun.Start(PlayerRun.MenuDataFolder(), Training.Concat(moves).Concat(Combo)
            .Concat(new[] { "wait 0.7", "show", "press TELEPORT", "wait 1", "show", "wait 2", "show" }).ToArray()));

        string start = shows[0], blast = shows[1], charged = shows[2], combo = shows[3], dash = shows[4], later = shows[5];
        Assert.Contains("Button MenuBtn", start);
        Assert.True(Ki(blast, "P1Hub") < Ki(start, "P1Hub"), "a ki blast pays ki");
        Assert.True(Ki(charged, "P1Hub") > Ki(blast, "P1Hub"), "charging raises ki");
        Assert.True(Hp(charged, "P2Hub") < Hp(start, "P2Hub"), "the ki blast hits");
        Assert.True(Hits(combo, "ComboP1") >= 4, "the four-hit combo counts its hits");
        Assert.True(Hp(combo, "P2Hub") < Hp(charged, "P2Hub"));
        Assert.True(Ki(combo, "P1Hub") > Ki(charged, "P1Hub"), "hits raise ki");
        Assert.True(Ki(dash, "P1Hub") < Ki(combo, "P1Hub"), "the teleport pays ki");
        Assert.True(Hits(dash, "ComboP1") > Hits(combo, "ComboP1") && Hp(dash, "P2Hub") < Hp(combo, "P2Hub"), "the dash attack hits");
        Assert.Equal(0, Hits(later, "ComboP1"));
    }

    [Fact]
    public void PlayerWhoDoesNothingLosesAnArcadeMatch()
    {
        var commands = new List<string>(Arcade);
        // The AI takes about 25-40 s; the loop gives it 120 s.
        for (int i = 0; i < 24; i++) commands.AddRange(new[] { "wait 5", "show" });
        commands.AddRange(new[] { "call OnMenu", "wait 3", "show" });
        string[] shows = Shows(PlayerRun.Start(PlayerRun.MenuDataFolder(), commands.ToArray()));

        int ko = System.Array.FindIndex(shows, s => Hp(s, "P1Hub") == 0 && !s.Contains("Button MenuBtn"));
        Assert.True(ko >= 0, "the player was not knocked out in:\n" + string.Join("Scene ", shows));
        Assert.All(shows.Take(shows.Length - 1), s => Assert.True(Hp(s, "P2Hub") > 0));
        Assert.All(shows.Skip(ko).Take(shows.Length - 1 - ko), s => Assert.DoesNotContain("Button MenuBtn", s));
        Assert.Contains(shows.Skip(ko), s => s.Contains("Image KOImg: KO") || s.Contains("Image LoseImg: Lose"));
        Assert.DoesNotContain(shows, s => s.Contains("Image WinImg"));
        string result = shows[shows.Length - 2];
        Assert.StartsWith("Battle\nView RewardView", result);
        Assert.Contains("LBL_TITLE: YOU LOSE", result);
        Assert.Contains("LBL_REWARD: x 0", result);
        Assert.StartsWith("Main\nView SelectModeView", shows.Last());
    }

    [Fact]
    public void AfterALostTutorialTheNextMatchIsAnOrdinaryOne()
    {
        var game = new InProcessGame(PlayerRun.NewDataFolder(), new[] { "wait 5" });
        game.Ko<PlayerControl>();
        game.Do("wait 7", "call OnMenu", "wait 3", "call OnSelectMode 1", "call OnGo", "wait 1", "call OnP1ChooseDone", "call OnP2ChooseDone",
            "call OnNext", "wait 3", "call OnClose", "wait 5");
        game.Ko<NpcControl>();
        string reward = game.Do("wait 7", "show");
        Assert.Contains("View RewardView\n  Text LBL_TITLE: YOU WIN", reward);
        Assert.Contains("LBL_REWARD: x 50\n", reward);
    }

    [Fact]
    public void KiGatesTheMovesAndAChargeFillsTransformsOrLaunchesTheUltimate()
    {
        var moves = new List<string> { "show", "press TELEPORT", "wait 1", "show" };
        for (int i = 0; i < 6; i++) moves.AddRange(new[] { "press KI", "wait 1", "show" });
        moves.AddRange(new[] { "hold CHARGE 4", "wait 0.3", "show", "hold CHARGE 0.1", "wait 2", "show", "hold CHARGE 0.5", "press KI", "show", "wait 6", "show" });
        string[] shows = Shows(PlayerRun.Start(PlayerRun.MenuDataFolder(), Training.Concat(moves).ToArray()));

        // A teleport needs a reeling opponent: nothing happens and no ki is paid.
        Assert.Equal(Ki(shows[0], "P1Hub"), Ki(shows[1], "P1Hub"));
        Assert.Equal(1f, Hp(shows[1], "P2Hub"));
        // Blasts pay 10 each until the ki runs out; a blast without the ki does nothing.
        int[] ki = shows.Skip(2).Take(6).Select(s => Ki(s, "P1Hub")).ToArray();
        Assert.Equal(new[] { 40, 30, 20, 10, 0, 0 }, ki);
        Assert.Equal(Hp(shows[6], "P2Hub"), Hp(shows[7], "P2Hub"));
        // A charge fills ki to the fighter's max (100) and stops there.
        Assert.Equal(100, Ki(shows[8], "P1Hub"));
        // A charge at full ki transforms, paying 50; without the button held ki stays.
        Assert.Equal(50, Ki(shows[9], "P1Hub"));
        // KI during a charge launches the ultimate: it pays 50 and strikes hard.
        float before = Hp(shows[10], "P2Hub");
        Assert.InRange(Ki(shows[10], "P1Hub"), 0, 10);
        Assert.True(Hp(shows[11], "P2Hub") < before - 0.1f, "the ultimate hits hard");
    }

    // A training match in this process, P1 and P2 picked by their slots (0 Goku, 1 Vegeta), the difficulty set before it starts.
    static InProcessGame TrainingGame(int p1, int p2, GameDifficult difficult = GameDifficult.MEDIUM)
    {
        var game = new InProcessGame(PlayerRun.MenuDataFolder(), new[] { "wait 3", "call OnStartGame", "wait 1", "call OnSelectMode 3", "call OnGo", "wait 1" });
        DataManager.I.saveData.gameDifficult = difficult;
        game.Do("click BTN_CHOOSE " + p1, "call OnP1ChooseDone", "click BTN_CHOOSE " + p2, "call OnP2ChooseDone", "wait 3", "call OnClose", "wait 5");
        return game;
    }

    // Charge to full ki, then charge once more at full ki to transform.
    static readonly string[] Transform = { "hold CHARGE 4", "hold CHARGE 0.1", "wait 2" };

    [Fact]
    public void FightersKnockedOutInMidairDriftAwayFromTheOpponentOnEitherSide()
    {
        var game = new InProcessGame(PlayerRun.NewDataFolder(), new[] { "wait 5", "axis Vertical 1", "wait 0.6", "axis Vertical 0" });
        PlayerControl player = game.Fighter<PlayerControl>();
        float x = player._trans.position.x;
        Assert.True(player.isFacingRight && !player.moveHandler.isGrounded);
        game.Ko<PlayerControl>();
        game.Do("wait 1");
        Assert.True(player._trans.position.x < x - 50, "the player drifts left: " + player._trans.position.x);

        game = new InProcessGame(PlayerRun.NewDataFolder(), new[] { "wait 5" });
        NpcControl npc = game.Fighter<NpcControl>();
        npc._trans.position = new UnityEngine.Vector3(-150, 50, 0);
        game.Do("wait 0.1");
        npc.UpdateFacingEnemy();
        x = npc._trans.position.x;
        Assert.True(npc.isFacingRight && !npc.moveHandler.isGrounded);
        game.Ko<NpcControl>();
        game.Do("wait 1");
        Assert.True(npc._trans.position.x < x - 50, "the AI drifts left: " + npc._trans.position.x);
    }

    [Fact]
    public void AnS2VolleyFiresEveryShotForThePlayerAndTheAi()
    {
        // Vegeta's second level fires a volley at a training AI that stands still, so every shot hits.
        var game = TrainingGame(1, 0);
        PlayerControl player = game.Fighter<PlayerControl>();
        NpcControl npc = game.Fighter<NpcControl>();
        game.Do(Transform.Concat(new[] { "hold CHARGE 4", "hold CHARGE 0.5" }).ToArray());
        int hp = npc.HP;
        game.Do("press KI", "wait 4");
        UltimateMoveS2Data volley = player.currentPowerData.ultimateMoveS2Data;
        Assert.Equal(hp - volley.numProjectile * player.GetHitData(HitDataIndexName.ULTIMATE_MOVE_0).dame, npc.HP);

        // The AI as Vegeta, at its second level, fires the same volley at the idle player.
        game = TrainingGame(0, 0);
        player = game.Fighter<PlayerControl>();
        npc = game.Fighter<NpcControl>();
        npc.PowerUpLevel();
        npc.KI = 100;
        hp = player.HP;
        npc.ChangeState(npc.ultimateMoveState);
        game.Do("wait 4");
        Assert.Equal(hp - volley.numProjectile * npc.GetHitData(HitDataIndexName.ULTIMATE_MOVE_0).dame, player.HP);
    }

    [Fact]
    public void LeavingTheS3UltimateInItsChargeWindowEndsTheDashOpening()
    {
        var game = TrainingGame(1, 0);
        PlayerControl player = game.Fighter<PlayerControl>();
        game.Do(Transform.Concat(Transform).Concat(new[] { "hold CHARGE 4", "hold CHARGE 0.5", "press KI", "wait 0.3" }).ToArray());
        Assert.IsType<PlayerUltimateMoveS3State>(player.currentState);
        Assert.True(player.canBeDashAtk);
        // A blocked hit reloads the state, which leaves it.
        player.currentState.ReloadState(null);
        Assert.IsType<PlayerIdleState>(player.currentState);
        Assert.False(player.canBeDashAtk);
    }

    [Fact]
    public void ATransformAtFullHpStaysAtFullHpOnEasyAndHell()
    {
        var game = TrainingGame(0, 0, GameDifficult.EASY);
        game.Do(Transform);
        Assert.Equal(1f, InGameGUI.I.p1Hub.IMG_HP.fillAmount);

        game = TrainingGame(0, 0, GameDifficult.HELL);
        game.Fighter<NpcControl>().PowerUpLevel();
        Assert.Equal(1f, InGameGUI.I.p2Hub.IMG_HP.fillAmount);
    }

    [Fact]
    public void HeldGuardTakesTheArcadeAisHitsWithoutLosingHp()
    {
        // Held from before the fight starts; the same AI knocks out an idle player in 25-40 s.
        PlayerRun run = PlayerRun.Start(PlayerRun.MenuDataFolder(), Arcade.Concat(new[] { "hold BLOCK 40", "show" }).ToArray());
        string show = Shows(run).Last();
        Assert.Contains("Button MenuBtn", show);
        Assert.Equal(1f, Hp(show, "P1Hub"));
        Assert.True(Regex.Matches(run.Log, "Haptic").Count >= 5, "the AI's hits land on the guard");
    }
}
