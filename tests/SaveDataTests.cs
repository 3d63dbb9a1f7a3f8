/*
 * Checks that a save written by one DataManager is read back by a new one after the engine and the
 * game's static fields are reset, as on a second launch.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests
{
    [Fact]
    public void SavedDataIsReadBackByAFreshDataManager()
    {
        TestEngine.Fresh();
        ConfigDataManager.configFighter = Resources.Load<ConfigFighter>("DataTable/ConfigFighter");
        DataManager first = DataManager.I;
        first.Init(null);
        Assert.True(first.firstLaunch);
        first.AddZeni(1234);
        first.AddDiamond(56);
        first.UnlockNewCharacter(CurrencyType.ZENIE, 0, ConfigDataManager.configFighter.records[5].name);
        first.SaveGameData();

        TestEngine.Restart();
        // Restart clears the game's static fields, this one included, so the fighter table has to
        // be loaded again before Init.
        ConfigDataManager.configFighter = Resources.Load<ConfigFighter>("DataTable/ConfigFighter");
        DataManager second = DataManager.I;
        Assert.NotSame(first, second);
        second.Init(null);
        Assert.False(second.firstLaunch);
        Assert.Equal(first.zeni, second.zeni);
        Assert.Equal(first.diamond, second.diamond);
        Assert.Equal(first.saveData.unlockCharacter, second.saveData.unlockCharacter);
        // Record 0 was never unlocked by hand here, so this checks that the first launch's default
        // unlocks survived the save too.
        Assert.True(second.IsUnlockCharacter(ConfigDataManager.configFighter.records[0].name));
    }
}
