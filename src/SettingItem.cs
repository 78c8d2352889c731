/*
 * Describes one entry in the settings list. ContentList uses group to place the entry under its
 * spacer and tab, and shows alert, after localization, while the button is pressed.
 */
using System;
using UnityEngine;

[Serializable]
public struct SettingItem
{
    public Group group;
    public ItemTag tag;
    public string title;
    public string unit;
    public string alert;
    public string value;
    public ulong reqMoney;

    public SettingItem(Group group, ItemTag tag, string title, string unit, string alert, string value, ulong reqMoney)
    {
        this.group = group;
        this.tag = tag;
        this.title = title;
        this.unit = unit;
        this.alert = alert;
        this.value = value;
        this.reqMoney = reqMoney;
    }
}
