/*
 * Checks the scrolling item list and its tab bar: a spacer precedes each group, a tab snaps its
 * group's spacer to the view's left edge, and dragging moves the highlight to the group in view.
 * The highlighted tab is the one whose label is yellow, and x is read in the list's own space, so
 * 0 means flush left.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ListAndTabsTest : GameTest
{
    static TabSelectController Tabs { get { return Live("TabBar")[0].GetComponent<TabSelectController>(); } }

    static ScrollRect List { get { return Live("ScrollView")[0].GetComponent<ScrollRect>(); } }

    static List<Transform> Children()
    {
        return Enumerable.Range(0, List.content.childCount).Select(List.content.GetChild).ToList();
    }

    static string Highlighted()
    {
        return Tabs.TabButtons.Single(b => b.transform.GetChild(0).GetComponent<Text>().color == Color.yellow).name;
    }

    /// <summary>Where the group's spacer is, from the left edge of the list's view.</summary>
    static float SpacerX(string group)
    {
        // A spacer is a child tagged with the group but without an item button.
        Transform spacer = Children().First(c => c.tag == group && c.GetComponent<SettingButton>() == null);
        return List.transform.InverseTransformPoint(spacer.position).x;
    }

    [Fact]
    public void TheListHasASpacerBeforeEachGroupAndTabsAndDragsHighlightTheGroup()
    {
        Start();
        List<string> expected = new List<string>();
        Group? last = null;
        foreach (SettingItem item in List.content.GetComponent<ContentList>().itemList)
        {
            // last starts null, so the first item always gets a spacer, and another spacer starts
            // wherever the group changes.
            if (item.group != last) expected.Add("spacer " + item.group);
            expected.Add(item.tag.ToString());
            last = item.group;
        }
        Assert.Equal(expected, Children().Select(c => c.GetComponent<SettingButton>() is SettingButton b ? b.item.tag.ToString() : "spacer " + c.tag));
        Assert.Equal("GroupBooster", Highlighted());

        Assert.True(Click("GroupShop"));
        Assert.Equal("GroupShop", Highlighted());
        Assert.Equal(0, SpacerX("GroupShop"), 3);

        Host.Drag(List, 2391);
        Assert.Equal("GroupUpgrades", Highlighted());

        Data.diamonds = 7;
        Wait(FrameTime);
        Assert.Equal("7", Tabs.diamondText.text);
    }

    [Fact]
    public void AListThatStartsWithMultipliersStillSnapsToThem()
    {
        // The scene is loaded without running a frame, so the item order can be changed before the
        // first frame.
        Scene.Load();
        ContentList list = List.content.GetComponent<ContentList>();
        // false sorts before true and OrderBy is stable, so multipliers move to the front and both
        // parts keep their order.
        list.itemList = list.itemList.OrderBy(i => i.group != Group.GroupMultipliers).ToList();
        Host.Frame(FrameTime);
        Assert.Equal("GroupMultipliers", Highlighted());

        // Moving to the shop first makes the multipliers tab a real scroll back.
        Click("GroupShop");
        Assert.True(Click("GroupMultipliers"));
        Assert.Equal(0, SpacerX("GroupMultipliers"), 3);
    }

    [Theory]
    [InlineData("GroupBooster")]
    [InlineData("GroupUpgrades")]
    [InlineData("GroupMultipliers")]
    public void EachTabSnapsItsGroupToTheStartOfTheView(string tab)
    {
        Start();
        Click("GroupShop");

        Assert.True(Click(tab));

        Assert.Equal(tab, Highlighted());
        Assert.Equal(0, SpacerX(tab), 3);
    }
}
