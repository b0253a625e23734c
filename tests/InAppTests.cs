/*
 * Each test first runs EngineHost.Reset, which clears prefs and resources. It then builds a bare
 * object named InAppControl holding Core_InAppControlSc, with three predefined packs (500 gems,
 * 100 gems, 2000 souls) and empty loaded and character lists. The tests call the pack lookups,
 * pass a store listing through ReciveList_Android, or hand a purchase to ResivedTransaction and
 * read the stored counters back with IntEnc. The object's name matters because
 * CommercialController and Supersonic.Agent find their target with
 * GameObject.Find("InAppControl").
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// First-commit in-app rules of Core_InAppControlSc: pack lookup, store listing typing, crediting.
public class InAppTests
{
    static InAppEntry Pack(string sku, InAppType type, int value)
    {
        // Only the SKU, type and value are set; every other entry field keeps its default.
        return new InAppEntry { AndroidReferenceId = sku, Type = type, Value = value };
    }

    static Core_InAppControlSc Iac()
    {
        EngineHost.Reset();
        Core_InAppControlSc iac = new GameObject("InAppControl").AddComponent<Core_InAppControlSc>();
        iac.PredefinedInAppList = new List<InAppEntry> {
            Pack("gems_500", InAppType.Gems, 500), Pack("gems_100", InAppType.Gems, 100), Pack("soul_2000", InAppType.Souls, 2000) };
        iac.LoadedInAppList = new List<InAppEntry>();
        iac.CharactersInApp = new List<InAppEntry>();
        return iac;
    }

    static GoogleProductTemplate Product(string sku, string title)
    {
        // Each product's description is built from its SKU, so an entry shows which product it
        // came from, and every product has the same price text.
        return new GoogleProductTemplate { SKU = sku, title = title, description = "d " + sku, price = "0,99 EUR" };
    }

    // No pack bigger than the largest, none of a type not sold: -100.
    [Fact]
    public void NoFittingPackGivesMinus100()
    {
        Core_InAppControlSc iac = Iac();
        iac.LoadedInAppList.AddRange(iac.PredefinedInAppList);
        // The largest gem pack is 500, so no pack is larger than 500 and the lookup returns -100.
        Assert.Equal(-100, iac.GetMoreThenValue(500, InAppType.Gems));
        // The list holds no Character pack, so the closest-value lookup also returns -100.
        Assert.Equal(-100, iac.GetClosestToValue(1, InAppType.Character));
    }

    [Fact]
    public void ListingKeepsKnownPacksSortedAndMakesCharacters()
    {
        Core_InAppControlSc iac = Iac();
        iac.ReciveList_Android(new List<GoogleProductTemplate> {
            Product("soul_2000", "Soul Pile (Spirit Run)"), Product("gems_500", "Gem Chest (Spirit Run)"),
            Product("gems_100", "Gem Pouch (Spirit Run)"), Product("gems_999", "Unknown Pack"),
            Product("char_fox", "Fox Spirit") });
        Assert.True(iac.InAppReady);
        // Only the three predefined SKUs stay, in neither the listing's nor the predefined order,
        // and gems_999 is dropped.
        Assert.Equal(new[] { "gems_100", "gems_500", "soul_2000" },
            iac.LoadedInAppList.ConvertAll(e => e.AndroidReferenceId).ToArray());
        // The title loses its part in parentheses but keeps the space before it, so "Gem Pouch
        // (Spirit Run)" becomes "Gem Pouch ".
        Assert.Equal("Gem Pouch ", iac.LoadedInAppList[0].Description);
        Assert.Equal("d gems_100", iac.LoadedInAppList[0].SubDescription);
        Assert.Equal("0,99 EUR", iac.LoadedInAppList[0].DisplayPrice);
        Assert.Equal(InAppType.Souls, iac.LoadedInAppList[2].Type);
        // char_fox becomes the one character entry, while gems_999 ends up in neither list.
        Assert.Single(iac.CharactersInApp);
        Assert.Equal(InAppType.Character, iac.CharactersInApp[0].Type);
        Assert.Equal("char_fox", iac.CharactersInApp[0].AndroidReferenceId);
    }

    [Fact]
    public void PaidSoulPackCreditsSouls()
    {
        Core_InAppControlSc iac = Iac();
        // A SceneControl object with Core_SesStatControlSc is added, and LoadScene awakes both
        // components before the purchase arrives.
        new GameObject("SceneControl").AddComponent<Core_SesStatControlSc>();
        EngineHost.LoadScene();
        iac.LoadedInAppList.AddRange(iac.PredefinedInAppList);
        iac.ResivedTransaction(new GooglePurchaseTemplate { SKU = "soul_2000" });
        // The soul pack adds 2000 to the stored souls and leaves gems at 0; the second argument of
        // DeSerializeFromStr is the value used when nothing is stored.
        Assert.Equal(0, IntEnc.DeSerializeFromStr("Player_Gems", 0).GetValue());
        Assert.Equal(2000, IntEnc.DeSerializeFromStr("Player_Souls", 0).GetValue());
    }
}
