/*
 * Checks the flag chosen from the system language on first start and kept after a restart. It also
 * checks the mapping of languages to region codes, the wrap-around and fallback lookups of asset
 * tables, and how ArrayEx grows arrays and reads past their end.
 */
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    static string[] FlagNames()
    {
        Click("Settings");
        Click("Flags");
        // Opens settings and the flag grid, then returns the flag buttons' names in their order in
        // the hierarchy.
        return System.Array.ConvertAll(FlagGrid.ins.GetComponentsInChildren<FlagButton>(), f => f.name);
    }

    [Fact]
    public void FirstStartTakesTheFlagFromTheSystemLanguageOnceAndKeepsItAfterARestart()
    {
        // The language must be set before the first boot so that the start picks the Spain flag
        // from it.
        Application.systemLanguage = SystemLanguage.Spanish;
        Menu();
        Assert.Equal(new[] { "000", "United States", "Spain" }, FlagNames());
        Assert.Equal("Spain", SettingsWindow.ins.flag.text);
        Click("Effects");
        Assert.Empty(StandIn.errors);

        StandIn.Reset();
        // The second boot reads the saved "ESP" flag and the Effects setting that was switched
        // off. The 500 cash and the closed popup show that first-start bonuses do not repeat.
        Menu();
        Assert.Equal("ESP", Player.playerSave.flag);
        Assert.False(SettingsWindow.ins.effects.status);
        Assert.Equal("500", MnUiMain.ins.cashLabel.text);
        Assert.False(MnPopup.ins.window.activeSelf);
    }

    [Fact]
    public void RegionsFollowTheLanguageAndAFlagMissingFromTheAtlasKeepsTheWorldFlag()
    {
        Assert.Equal("ESP", SystemLanguage.Basque.ToRegionCodeISO3());
        Assert.Equal("CHN", SystemLanguage.ChineseTraditional.ToRegionCodeISO3());
        // 200 is outside the enum's named values and maps to "000".
        Assert.Equal("000", ((SystemLanguage)200).ToRegionCodeISO3());

        Application.systemLanguage = SystemLanguage.Japanese;
        Menu();
        FlagNames();
        // Japanese is not among the grid's flags, so the saved flag stays "000" and the label
        // reads World.
        Assert.Equal("000", Player.playerSave.flag);
        Assert.Equal("World", SettingsWindow.ins.flag.text);
    }

    [Fact]
    public void TablesWrapBothWaysAndFallBackToTheFirstEntryForAnUnknownId()
    {
        Boot();
        DBM0 colors = MnAssets.ins.dbColors;
        Assert.Equal("Red", colors.GetByIndex(4).assetName);
        Assert.Equal("Black", colors.GetByOrder(1).assetName);
        // GetByOrder(1) called twice gives Black, then White, so each call steps from the entry
        // last returned.
        Assert.Equal("White", colors.GetByOrder(1).assetName);
        Assert.Equal("White", colors.GetByID(9).assetName);
        // After GetByID(9) gives White, GetByOrder(-1) steps back to Black.
        Assert.Equal("Black", colors.GetByOrder(-1).assetName);
        Assert.Equal("Legend", MnAssets.ins.dbParts.GetByID(0, 17).assetName);

        DBS0 regions = MnAssets.ins.dbRegions;
        Assert.Equal("Spain", regions.GetByName("ESP").assetName);
        Assert.Equal("World", regions.GetByOrder(1).assetName);
        // An unknown name such as "FRA" falls back to the first entry, World.
        Assert.Equal("World", regions.GetByName("FRA").assetName);
        Assert.Equal("United States", regions.GetByID(1).assetName);
        Assert.Equal("Spain", regions.GetByOrder(-2).assetName);

        DB0 cars = MnAssets.ins.carSaves;
        Assert.Equal(17, cars.GetByID(17).id);
        Assert.Equal(1, cars.GetByIndex(19).id);
        // An unknown id of 100 falls back to id 0. GetByIndex(19) wraps to id 1, and id 255 gives
        // the last asset, the same one that GetByOrder(-1) reaches.
        Assert.Equal(0, cars.GetByID(100).id);
        Assert.Same(cars.assets[cars.assets.Length - 1], cars.GetByOrder(-1));
        Assert.Same(cars.assets[cars.assets.Length - 1], cars.GetByID(255));
    }

    [Fact]
    public void ArrayWritesGrowKeepingTheOldItemsAndReadsPastTheEndGiveDefaults()
    {
        bool[] owned = null;
        // Set grows a null array to fit the index. Writing index 4 gives length 5 and keeps the
        // true at index 1.
        ArrayEx.Set(ref owned, 1, true);
        ArrayEx.Set(ref owned, 4, true);
        Assert.Equal(new[] { false, true, false, false, true }, owned);
        Assert.False(owned.Get(9));
        // Get past the end returns false. A negative index leaves the length at 5.
        ArrayEx.Set(ref owned, -1, true);
        Assert.Equal(5, owned.Length);

        AssetMain[] saves = { new AssetMain { id = 7 } };
        // IncreseLenght adds two slots, keeps id 7 first, and fills the new slots with non-null
        // items. FindIndex then finds the third item at index 2.
        ArrayEx.IncreseLenght(ref saves, 2);
        Assert.Equal(7, saves[0].id);
        Assert.All(saves, s => Assert.NotNull(s));
        // Get on a null array still returns a non-null item.
        Assert.NotNull(((AssetMain[])null).Get(0));
        Assert.Equal(2, saves.FindIndex(s => s.id == 0 && s != saves[1]));
    }
}
