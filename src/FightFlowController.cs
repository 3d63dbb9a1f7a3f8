/*
 * Holds four per-round lists of fighter names and starts a player match. Each matcher class holds
 * an index and the controller, and compares a string with that round's list entry at that index,
 * so it can serve as a predicate. WaitAndStartGame starts a match only when canFight is set.
 */
using System.Collections.Generic;

internal sealed class FightFlowController
{
    internal List<string> fighterRound0;
    internal List<string> fighterRound1;
    internal List<string> fighterRound2;
    internal List<string> fighterRound3;
    internal bool canFight;
    internal bool isPlayerAlive;

    internal void WaitAndStartGame()
    {
        // The click sound plays before the canFight check, so a blocked press still gives audio
        // feedback.
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);

        if (!canFight)
            return;

        // The player's fighter index is stored on the game manager before OnPlay and the
        // tournament start call run.
        SingletonMono<GameManager>.I.player = Singleton<TournamentManager>.I.GetPlayerFighterIndex();
        SingletonMono<GameManager>.I.OnPlay();
        Singleton<TournamentManager>.I.PlayerStartNewGame();
    }
}

internal sealed class Round0Matcher
{
    internal int i;
    internal FightFlowController fightFlow;

    internal bool MatchesRound0(string x)
    {
        // i must be a valid index into fighterRound0, or the list indexer throws.
        return x == fightFlow.fighterRound0[i];
    }
}

internal sealed class Round1Matcher
{
    internal int i;
    internal FightFlowController fightFlow;

    internal bool MatchesRound1(string x)
    {
        return x == fightFlow.fighterRound1[i];
    }
}

internal sealed class Round2Matcher
{
    internal int i;
    internal FightFlowController fightFlow;

    internal bool MatchesRound2(string x)
    {
        return x == fightFlow.fighterRound2[i];
    }
}

internal sealed class Round3Matcher
{
    internal int i;
    internal FightFlowController fightFlow;

    internal bool MatchesRound3(string x)
    {
        return x == fightFlow.fighterRound3[i];
    }
}
