/*
 * Holds the player's saved progress and settings, starting from these defaults. Each upgradable
 * stat is an UpgradeData that bundles its value limits, current value, level requirement and cost
 * values.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerData
{
    public double exitTime;
    public uint diamonds;
    public ulong money;
    public uint level;
    public float exp;
    public uint booster;
    public float boosterTime;
    public int multiplier;
    public bool removeAds;
    public UpgradeData<int> speed;
    public UpgradeData<float> power;
    public UpgradeData<int> reducer;
    public UpgradeData<int> oreQuality;
    public UpgradeData<float> gravity;
    public UpgradeData<int> tooths;
    public UpgradeData<int> toothSize;
    public UpgradeData<int> management;
    public UpgradeData<int> marketing;
    public UpgradeData<int> mining;
    public UpgradeData<int> research;

    public PlayerData()
    {
        exitTime = 0;
        diamonds = 0;
        money = 0;
        level = 1;
        exp = 0;
        booster = 1;
        boosterTime = 0;
        multiplier = 0;
        removeAds = false;
        // Arguments follow UpgradeData's parameter order. For speed this means min 10, max 200,
        // step 1, stepStep 0, currentMax 10, adjustStep 1, current 10, reqLv 0, reqMoney 10,
        // moneyStep 10, moneyStepStep 0 and times 0.
        speed = new UpgradeData<int>(10, 200, 1, 0, 10, 1, 10, 0, 10, 10, 0, 0);
        // power.current starts at 2, the amount Cuttable subtracts from Life on each tooth hit.
        power = new UpgradeData<float>(2, 2000, 0.3f, 0.1f, 2, 0.3f, 2, 0, 20, 50, 0, 0);
        // reducer is the only entry here with a nonzero reqLv, 11.
        reducer = new UpgradeData<int>(1, 100, 1, 0, 1, 1, 1, 11, 216000, 10, 0, 0);
        oreQuality = new UpgradeData<int>(0, 100, 1, 0, 0, 1, 0, 0, 800, 0, 0, 0);
        gravity = new UpgradeData<float>(9.8f, 100, 0.6f, 0.05f, 9.8f, 0, 9.8f, 0, 10000, 0, 50, 0);
        tooths = new UpgradeData<int>(4, 12, 1, 0, 4, 0, 4, 0, 10000, 0, 0, 0);
        toothSize = new UpgradeData<int>(10, 20, 1, 0, 10, 0, 10, 0, 1000, 0, 0, 0);
        management = new UpgradeData<int>(4, 24, 1, 0, 4, 0, 4, 0, 43100, 0, 0, 0);
        marketing = new UpgradeData<int>(1, 10000, 1, 0, 1, 0, 1, 0, 184000, 0, 1, 0);
        mining = new UpgradeData<int>(1, 10, 1, 0, 1, 0, 1, 0, 8700, 0, 0, 0);
        research = new UpgradeData<int>(0, 100, 1, 0, 0, 0, 0, 0, 71, 5, 0, 0);
    }
}
