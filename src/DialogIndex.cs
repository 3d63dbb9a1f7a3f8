/// <summary>
/// Numbers the game's dialogs with explicit values: None is -1 and the rest run from 2 to 36
/// without gaps, leaving 0 and 1 unused. Because every value is set by hand, default(DialogIndex)
/// is 0, which names no member, and a new entry needs its own unused number, such as 37.
/// </summary>
public enum DialogIndex
{
    None = -1,
    MessageDialog = 2,
    ExitGameDialog = 3,
    DailyLoginDialog = 4,
    BuyZeniDialog = 5,
    MessageWithOptionDialog = 6,
    BuyDiamondDialog = 7,
    BuyStarterPackDialog = 8,
    YesNoDialog = 9,
    BoosterDialog = 10,
    AchievementDialog = 11,
    BuyComboPack1Dialog = 12,
    BuyComboPack2Dialog = 13,
    BuyFighterPack1Dialog = 14,
    BuyFighterPack2Dialog = 15,
    BuyFighterPack3Dialog = 16,
    BuyFighterPack4Dialog = 17,
    BuyFighterPack50Dialog = 18,
    BuyFighterPackAllDialog = 19,
    RatingDialog = 20,
    GiftCodeDialog = 21,
    NoelPackDialog = 22,
    NoelGiftDialog = 23,
    BoosterDialogAfterBuyIAP = 24,
    DailyRewardDialog = 25,
    HelpDialog = 26,
    ShowIAPCharacterDialog = 27,
    BuyFighterPack5Dialog = 28,
    BuyFighterPack6Dialog = 29,
    BuyFighterPack7Dialog = 30,
    BuyFighterPack8Dialog = 31,
    PremiumVersionDialog = 32,
    BuyFighterDialog = 33,
    BuyDiamondPackDialog = 34,
    BuyZenniPackDialog = 35,
    PackLockedDialog = 36
}
