/*
 * Looks up the fighter at fighterIndex in the fighter config. When that fighter's name is in the
 * first pack's fighter list, it shows the pack-locked dialog after a choose sound.
 */
using System;

internal sealed class PackFighterChecker
{
    internal int fighterIndex;
    internal VersusView versusView;

    internal void ShowPackLockedDialog()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);

        if (Array.Exists(ShopManager.Pack1_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
        {
            DialogManager.Show(DialogIndex.PackLockedDialog);
        }
    }

    /// <summary>
    /// Compares x with the selected fighter's config name.
    /// </summary>
    internal bool MatchesRecordName(string x)
    {
        // fighterIndex must lie within the config records, or the indexer throws.
        return x == ConfigDataManager.configFighter.records[fighterIndex].name;
    }
}
