/// <summary>
/// Numbers views with None as -1 and EmptyView as 0, then implicitly up to SpecialEventView as 20;
/// the blank lines only group entries.
/// </summary>
public enum ViewIndex
{
    None = -1,
    EmptyView = 0,
    MenuView,
    ArcadeView,
    VersusView,

    PrepareFightView,
    UnlockFighterView,
    SettingView,
    CreditView,
    PauseView,
    HelpView,
    SelectModeView,
    ShopView,
    RewardView,
    IAPShopView,
    TutorialView,
    CasinoView,

    TournamentChooseFighterView,
    TournamentMainView,
    TournamentRewardView,
    BossModeView,
    SpecialEventView,
}
