/*
 * Holds constants shared across the game: the design resolution, a disabled-button colour,
 * reward-video placement keys, tag and layer names, and user-data keys. It also has two helpers,
 * one for the screen scale factor and one for abbreviated money text. The tag constants are
 * compared against GameObject tags in collision handlers such as Cuttable's.
 */
using UnityEngine;
public class CMacros
{
    public const float kDesignWidth = 640f;
    public const float kDesignHeight = 960f;
    public const string kButtonDisableColor = "#9B9B9B";
    public const string kRewardVideoPlacementDefault = "rewardVideo";
    public const string kRewardVideoPlacementBooster2 = "booster2";
    public const string kRewardVideoPlacementBooster3 = "booster3";
    public const string kRewardVideoPlacementBonusCollectDouble = "bonus";

    public const string kTagExitBarrier = "ExitBarrier";
    public const string kTagLeftTooth = "LeftTooth";
    public const string kTagRightTooth = "RightTooth";
    public const string kTagLeftGear = "LeftGear";
    public const string kTagRightGear = "RightGear";
    public const string kTagToothThroughLayer = "ToothThroughLayer";
    public const string kTagBrickThroughLayer = "BrickThroughLayer";
    public const string kLayerBrick10 = "Brick10";
    public const string kLayerBrickOther = "BrickOther";
    public const string kLayerDiamond10 = "Diamond10";

    // user data
    public const string kUserSettingsExp = "kUserSettingsExp";
    public const string kUserSettingsMoney = "kUserSettingsMoney";

    // Maths
    public static float CanvasScaler()
    {
        // The result is the actual screen width over the 640 design width. For example, a
        // 1280-pixel-wide screen gives 2.
        return (Screen.width / kDesignWidth);
    }

    /// <summary>
    /// Tests thresholds from largest to smallest and uses the first power of 1000 that money
    /// reaches. It divides by that power and prints at most one decimal with the band's suffix. For
    /// example, 1,500,000 reaches 10^6, becomes 1.5, and prints "1.5m".
    /// </summary>
    public static string ConvertMoneyFormat(ulong money)
    {
        if (money >= Mathf.Pow(10, 24))
        {
            float m = money / Mathf.Pow(10, 24);
            return string.Format("{0:###.#}y", m); // 1000y 
        }
        else if (money >= Mathf.Pow(10, 21))
        {
            float m = money / Mathf.Pow(10, 21);
            return string.Format("{0:###.#}z", m); // 1000z
        }
        else if (money >= Mathf.Pow(10, 18))
        {
            float m = money / Mathf.Pow(10, 18);
            return string.Format("{0:###.#}e", m); // 1000e
        }
        else if (money >= Mathf.Pow(10, 15))
        {
            float m = money / Mathf.Pow(10, 15);
            return string.Format("{0:###.#}p", m); // 1000p
        }
        else if (money >= Mathf.Pow(10, 12))
        {
            float m = money / Mathf.Pow(10, 12);
            return string.Format("{0:###.#}t", m); // 1000t
        }
        else if (money >= Mathf.Pow(10, 9))
        {
            float m = money / Mathf.Pow(10, 9);
            return string.Format("{0:###.#}b", m); // 1000b
        }
        else if (money >= Mathf.Pow(10, 6))
        {
            float m = money / Mathf.Pow(10, 6);
            return string.Format("{0:###.#}m", m); // 1000m
        }
        else if (money >= Mathf.Pow(10, 3))
        {
            float m = money / Mathf.Pow(10, 3);
            return string.Format("{0:###.#}k", m); // 1000k
        }
        else
        {
            // Values under 1000 print as plain integers. The "0" in the format makes zero print as
            // "0" rather than an empty string.
            return string.Format("{0:##0.#}", money); // 1000
        }
    }

}
