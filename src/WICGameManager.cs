/*
 * Runs a persistent singleton that holds the player's save data and the main game loop. On startup
 * it loads PlayerData, which may trigger an away-time bonus, then starts two once-a-second
 * coroutines: one shows the bonus button at random intervals, the other spawns bricks and diamonds
 * up to a cap. Collected items feed RaiseMoney and RaiseExp, and the upgrade buttons spend money
 * to change the values in playerData that those paths and the spawner read. Boosters come from
 * rewarded videos through either the Android bridge or a Unity Ads message. In-app purchases
 * arrive as messages, and SaveState writes everything back with an exit timestamp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BayatGames.SaveGameFree;
using BayatGames.SaveGameFree.Serializers;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using RaldaNo.GameObjects.Components;
using RaldaNo.Localisation.Components;
using RaldaNo.Advertisment;
using RaldaNo.Advertisment.UnityAds;
using RaldaNo.Advertisment.UnityAds.Messages;
using RaldaNo.GameStructure;
using RaldaNo.Messaging;
using RaldaNo.Preferences;
using RaldaNo.Billing;
using RaldaNo.Billing.Messages;
using Facebook.Unity;

public class WICGameManager : SingletonPersistant<WICGameManager> {

    #region Types
    public enum DiamondSize {
        Big,
        Normal,
        Small,
    }
    #endregion

    /// <summary>
    /// Its screen position is converted to world space to find where new bricks and diamonds spawn.
    /// </summary>
    public Transform topbar;

    public Text lvlTxt;

    public CProgressBar progressBar;

    public Button lvlUpBtn;

    public Transform optionsView;

    public Button bonusBtn;

    public Transform multiplierBtn;

    public Text multiplierText;
    

    public TextMesh moneyLbl;

    public TextMesh subMoneyLbl;

    public GearScript leftGear;

    public GearScript rightGear;

    public SurfaceEffector2D bottomSurface;

    public GameObject bonusViewPrefab;

    public GameObject brick10Prefab;

    public GameObject brick20Prefab;

    public GameObject brick40Prefab;

    public GameObject brickExploadParticlePrefab;

    public GameObject tooth10Prefab;

    public GameObject diamondPrefab;


    /// <summary>
    /// Holds the most recently opened bonus view; both double-collect reward paths act on it.
    /// </summary>
    CBonusView _currentBonusView;

    public PlayerData playerData;

    [HideInInspector]
    public REWARD_TYPE _rewardType;

    [HideInInspector]
    public int maxBricks = 25;

    [HideInInspector]
    public ArrayList bricksArray = new ArrayList ();

    [HideInInspector]
    public ArrayList particles = new ArrayList ();

    #region Override Functions
    /// <summary>
    /// Preference defaults are written first, then the Facebook SDK is either initialised or, if
    /// that already happened, the activation is recorded directly.
    /// </summary>
    protected override void GameSetup () {
        base.GameSetup ();
        InitPreferences ();

        if (!FB.IsInitialized) {
            // Initialize the Facebook SDK
            FB.Init (InitCallback, OnHideUnity);
        } else {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp ();
        }

    }

    private void InitCallback () {
        if (FB.IsInitialized) {
            // Signal an app activation App Event
            FB.ActivateApp ();
        } else {
            Debug.Log ("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Time.timeScale 0 freezes time-based updates and the WaitForSeconds coroutines while the SDK
    /// covers the game.
    /// </summary>
    private void OnHideUnity (bool isGameShown) {
        if (!isGameShown) {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        } else {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }
    #endregion

    #region Monobehaviour Functions
    /// <summary>
    /// LoadState has to run before the coroutines start because both read playerData.
    /// </summary>
    private void Start () {
        LoadState ();
        StartCoroutine (RandomGetSoldBonus ());
        StartCoroutine (RandomGenerateChances ());

        GameManager.SafeAddListener<RewardVideoCompletedMessage> (OnReceiveUnityAdsRewardVideoMessage);
        GameManager.SafeAddListener<ItemPurchasedMessage> (OnReceiveItemPurchasedMessage);
    }

    /// <summary>
    /// The conveyor speed follows the level in steps of ten, clamped to 1..10. For example, level
    /// 37 gives 3, level 5 gives 0 and so 1, and level 150 gives 15 and so 10.
    /// </summary>
    private void Update () {
        uint boosterLevel = playerData.level / 10;
        if(boosterLevel <= 0){
          boosterLevel = 1;
        }else if(boosterLevel > 10){
          boosterLevel = 10;
        }
        bottomSurface.speed = boosterLevel;
    }

    /// <summary>
    /// exitTime is stamped before serialising so the next LoadState can measure how long the player
    /// was away.
    /// </summary>
    public override void SaveState () {
        base.SaveState ();
        playerData.exitTime = CurrentTimeMillis ();
        ISaveGameSerializer serializer = new SaveGameBinarySerializer ();
        SaveGame.Save<PlayerData> ("PlayerData", playerData, serializer);
    }

    /// <summary>
    /// Reads the same "PlayerData" key that SaveState writes, falling back to a fresh PlayerData
    /// when nothing is stored.
    /// </summary>
    public override void LoadState () {
        base.LoadState ();
        ISaveGameSerializer serializer = new SaveGameBinarySerializer ();
        playerData = SaveGame.Load<PlayerData> ("PlayerData", new PlayerData (), serializer);

        if (playerData != null) {
            UpdateUI ();
            if (!playerData.removeAds) {
                Android_ShowBanner ();
            }

            if (playerData.exitTime > 0) {
                // seconds away
                var delta = (CurrentTimeMillis () - playerData.exitTime) / 1000;
                // Only an absence of at least 30 minutes (1800 s) earns the sleep bonus. The
                // amount passed is hours away divided by management.current; for example, 7200 s
                // away with management 2 gives 7200 / (3600 * 2) = 1.
                if(delta >= 30 * 60) {
                    ShowBonusView(BONUS_TYPE.SLEEP_AMOUNT, (float)delta / (60 * 60 * playerData.management.current), TIME_WARP_TYPE.FOUR_HOURS);
                }
            }
        }
    }

    //convert date time to unix timestamp milliseconds
    private double CurrentTimeMillis () {
        // Both the current time and the 1970 epoch are in local time, so the difference is
        // milliseconds since the epoch as seen on the local clock.
        System.DateTime currentTime = System.DateTime.Now;
        System.DateTime epochStart = System.TimeZone.CurrentTimeZone.ToLocalTime (new System.DateTime (1970, 1, 1, 0, 0, 0, 0));
        System.TimeSpan timeSpan = currentTime.Subtract (epochStart);
        return System.Math.Round (timeSpan.TotalMilliseconds, System.MidpointRounding.AwayFromZero);
    }

    private void OnDestroy () {
        StopAllCoroutines ();
        GameManager.SafeRemoveListener<RewardVideoCompletedMessage> (OnReceiveUnityAdsRewardVideoMessage);
    }

    #endregion

    #region Functions
    private void UpdateUI () {
        UpdateLvlText ();
        UpdateExpProgressBar ();
        UpdateMoneyText ();
    }

    /// <summary>
    /// BOOSTER2 doubles income for 60 s and BOOSTER3 triples it for 180 s. CancelBooster is
    /// scheduled to reset the multiplier afterwards. DOUBLE_REVENUE doubles whatever the open bonus
    /// view is collecting.
    /// </summary>
    public void OnAndroidRewardVideoComplete () {
        switch (_rewardType) {
            case REWARD_TYPE.NONE:
            break;

            case REWARD_TYPE.BOOSTER2:
                playerData.booster = 2;
                playerData.boosterTime = 60;
                Invoke ("CancelBooster", playerData.boosterTime);
                break;

            case REWARD_TYPE.BOOSTER3:
                playerData.booster = 3;
                playerData.boosterTime = 180;
                Invoke ("CancelBooster", playerData.boosterTime);
                break;

            case REWARD_TYPE.DOUBLE_REVENUE:
                _currentBonusView.DoublecCollect ();
                break;

            default:
                break;
        }
    }

    #region Android Functions
    public void Android_SetLevel () {
        // Each Android_ method looks up the current Unity activity through JNI and calls a Java
        // method of the given name on it. The using blocks release the Java references afterwards.
        using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
                jo.Call ("SetLevel", (int) playerData.level);
            }
        }
    }

    public void Android_ShowBanner () {
        using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
                jo.Call ("ShowBanner");
            }
        }
    }

    public void Android_HideBanner () {
        using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
                jo.Call ("HideBanner");
            }
        }
    }

    public void Android_ShowRewardVideo () {
        using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
                jo.Call ("ShowRewardVideo");
            }
        }
    }
    #endregion 

    /// <summary>
    /// Unity Ads equivalent of OnAndroidRewardVideoComplete, except the reward is chosen by the
    /// message's placement instead of _rewardType. Only COMPLETED states grant anything, and the
    /// default placement grants nothing.
    /// </summary>
    private bool OnReceiveUnityAdsRewardVideoMessage (BaseMessage message) {
        RewardVideoCompletedMessage _message = (RewardVideoCompletedMessage) message;
        REWARD_VIDEO_STATE state = _message.m_State;
        switch (state) {
            case REWARD_VIDEO_STATE.COMPLETED:
                if (_message.m_placement == CMacros.kRewardVideoPlacementDefault) {

                } else if (_message.m_placement == CMacros.kRewardVideoPlacementBooster2) {
                    playerData.booster = 2;
                    playerData.boosterTime = 60;
                    Invoke ("CancelBooster", playerData.boosterTime);

                } else if (_message.m_placement == CMacros.kRewardVideoPlacementBooster3) {
                    playerData.booster = 3;
                    playerData.boosterTime = 180;
                    Invoke ("CancelBooster", playerData.boosterTime);

                } else if (_message.m_placement == CMacros.kRewardVideoPlacementBonusCollectDouble) {
                    _currentBonusView.DoublecCollect ();
                }
                break;

            default:
                break;
        }

        return true;
    }

    /// <summary>
    /// Product IDs that match no case are ignored. The remove-ads purchase also hides the banner at
    /// once instead of waiting for the next LoadState check.
    /// </summary>
    private bool OnReceiveItemPurchasedMessage (BaseMessage message) {
        ItemPurchasedMessage _message = (ItemPurchasedMessage) message;
        string productID = _message.ProductID;
        switch (productID) {
            case "com.valrerix.crusher.removeads":
                playerData.removeAds = true;
                Android_HideBanner();
                break;
            case "com.valrerix.crusher.diamonds55":
                playerData.diamonds += 55;
                break;
            case "com.valrerix.crusher.diamonds115":
                playerData.diamonds += 115;
                break;
            case "com.valrerix.crusher.diamonds240":
                playerData.diamonds += 240;
                break;
            case "com.valrerix.crusher.diamonds625":
                playerData.diamonds += 625;
                break;
            case "com.valrerix.crusher.diamonds1300":
                playerData.diamonds += 1300;
                break;
        }
        return true;
    }

    /// <summary>
    /// Defaults are written only when a key is absent, so choices the player has already stored are
    /// kept.
    /// </summary>
    private void InitPreferences () {
        if (!PreferencesFactory.HasKey ("music"))
            PreferencesFactory.SetBool ("music", true);

        if (!PreferencesFactory.HasKey ("remove_ad"))
            PreferencesFactory.SetBool ("remove_ad", false);
    }

    /// <summary>
    /// Counts whole seconds until a random threshold of 25..34 is reached (the integer Random.Range
    /// excludes its upper bound). It then shows the bonus button, resets the count and draws a new
    /// threshold.
    /// </summary>
    IEnumerator RandomGetSoldBonus () {
        float bonusTime = 0f;
        float showTime = 0f;
        bonusTime += Time.deltaTime;
        showTime = UnityEngine.Random.Range (25, 35);
        while (true) {
            if (bonusTime >= showTime) {
                //quang cao mua doi
                bonusBtn.gameObject.SetActive(true);
                //time que ->0
                bonusTime = 0f;
                showTime = UnityEngine.Random.Range (25, 35);
            }
            yield return new WaitForSeconds (1f);
            bonusTime += 1f;
        }
    }

    /// <summary>
    /// Every second, while under maxBricks, one roll is made in [0, 100 + q) where q is
    /// oreQuality.current. With q = 5 the roll is 0..104: 0..4 spawns a diamond, 5..25 spawns a
    /// small and a large brick, 26..65 one small brick, and 66..104 one large brick. Raising ore
    /// quality widens the diamond band.
    /// </summary>
    IEnumerator RandomGenerateChances () {
        while (true) {
            if (bricksArray.Count < maxBricks) {
                int _type = UnityEngine.Random.Range (0, 100 + playerData.oreQuality.current);
                if (_type < playerData.oreQuality.current) {
                    // Kim cuong
                    Camera cam = Camera.main;
                    Vector3 pos = cam.ScreenToWorldPoint (topbar.position);
                    // The spawn point is jittered by up to 1 unit horizontally. The diamond is Big
                    // with 40% chance and Normal otherwise.
                    GenerateDiamond (new Vector3 (pos.x + UnityEngine.Random.Range(-1f, 1f), pos.y, 0), (UnityEngine.Random.Range(0f, 1f) < 0.4 ) ? DiamondSize.Big : DiamondSize.Normal);
                } else if (_type <= playerData.oreQuality.current + 20) {
                    GenerateBrick (true);
                    GenerateBrick (false);
                } else if (_type <= playerData.oreQuality.current + 60) {
                    //1 gach nho
                    GenerateBrick (true);
                } else if (_type <= playerData.oreQuality.current + 100) {
                    //1 gach to
                    GenerateBrick (false);
                }
            }
            yield return new WaitForSeconds (1f);
        }
    }

    /// <summary>
    /// Small bricks use the brick20 prefab and the others brick40. Both spawn at the top bar's
    /// world position with up to 1 unit of horizontal jitter and a random rotation. They are
    /// tracked in bricksArray.
    /// </summary>
    public void GenerateBrick (bool small = false) {
        Camera cam = Camera.main;
        Vector3 pos = cam.ScreenToWorldPoint (topbar.position);
        if (small) {
            GameObject _brick20 = Instantiate(brick20Prefab, transform.parent);
            _brick20.transform.position = new Vector3 (pos.x + UnityEngine.Random.Range (-1f, 1f), pos.y, 0);
            _brick20.transform.rotation = Quaternion.Euler (0, 0, UnityEngine.Random.Range (0f, 360f));
            bricksArray.Add (_brick20);
        } else {
            GameObject _brick40 = Instantiate(brick40Prefab, transform.parent);
            _brick40.transform.position = new Vector3 (pos.x + UnityEngine.Random.Range (-1f, 1f), pos.y, 0);
            _brick40.transform.rotation = Quaternion.Euler (0, 0, UnityEngine.Random.Range (0f, 360f));
            bricksArray.Add (_brick40);
        }
    }

    /// <summary>
    /// Spawns a brick10 within 0.1 units of the given point.
    /// </summary>
    public void GenerateBrick10 (Vector3 pos) {
        GameObject _brick10 = Instantiate(brick10Prefab, transform.parent);
        _brick10.transform.position = new Vector3 (pos.x + UnityEngine.Random.Range (-0.1f, 0.1f), pos.y + UnityEngine.Random.Range (-0.1f, 0.1f), 0);
        _brick10.transform.rotation = Quaternion.Euler (0, 0, UnityEngine.Random.Range (0f, 360f));
    }

    /// <summary>
    /// Like GenerateBrick10 but with the brick20 prefab, and the result is tracked in bricksArray.
    /// </summary>
    public void GenerateBrick20 (Vector3 pos) {
        GameObject _brick20 = Instantiate(brick20Prefab, transform.parent);
        _brick20.transform.position = new Vector3 (pos.x + UnityEngine.Random.Range (-0.1f, 0.1f), pos.y + UnityEngine.Random.Range (-0.1f, 0.1f), 0);
        _brick20.transform.rotation = Quaternion.Euler (0, 0, UnityEngine.Random.Range (0f, 360f));
        bricksArray.Add (_brick20);
    }

    public void GenerateDiamond (Vector3 pos, DiamondSize diamondSize) {
        float width = 0;
        switch (diamondSize) {
            case DiamondSize.Big:
                width = 0.8f;
                break;

            case DiamondSize.Normal:
                width = 0.4f;
                break;

            case DiamondSize.Small:
                width = 0.2f;
                break;

            default:
                break;
        }

        GameObject _diamond = Instantiate(diamondPrefab, transform.parent);
        Diamond diam = _diamond.GetComponent<Diamond> ();
        // The shape comes from the first mining.current entries of this list, since the upper
        // bound is exclusive. For example, mining 3 allows only Triangle, Shuttle and Shuttle2.
        var diams = new List<ShapeType> { ShapeType.Triangle, ShapeType.Shuttle, ShapeType.Shuttle2, ShapeType.Shuttle3,ShapeType.Square, ShapeType.FourTriangleOneSquare, ShapeType.Pentagon,ShapeType.Hexagon, ShapeType.Octagon1, ShapeType.TrueDiamond };
        diam.Type = diams[UnityEngine.Random.Range (0, playerData.mining.current)];
        diam.Width = width;
        _diamond.transform.position = new Vector3 (pos.x + UnityEngine.Random.Range (-0.1f, 0.1f), pos.y + UnityEngine.Random.Range (-0.1f, 0.1f), 0);
        _diamond.transform.rotation = Quaternion.Euler (0, 0, UnityEngine.Random.Range (0f, 360f));
    }

    /// <summary>
    /// Income is booster × (multiplier + 1) × marketing.current; a diamond also multiplies by its
    /// ShapeType's numeric value. For example, booster 2, multiplier 0 and marketing 10 give a
    /// brick worth 2 × 1 × 10 = 20.
    /// </summary>
    public void RaiseMoney (MONEY_TYPE _type, ShapeType diamondType = ShapeType.Triangle) {
        int multiplier = playerData.multiplier + 1;
        switch (_type) {
            case MONEY_TYPE.BRICK:
                playerData.money += playerData.booster * (ulong) multiplier * (ulong) playerData.marketing.current;
                break;
            case MONEY_TYPE.DIAMOND:
                playerData.money += playerData.booster * (ulong) multiplier * (ulong) playerData.marketing.current * (ulong)diamondType;
                break;

            default:
                break;
        }
        UpdateMoneyText ();
    }

    public void RaiseExp () {
        // The exp cap doubles each level: 100 at level 1, 400 at level 3. Exp grows only while
        // below the cap, so the last gain may push it past the cap.
        float cap = Mathf.Pow (2, playerData.level - 1) * 100f;
        if (playerData.exp < cap) {
            // The gain is (1 + r) × (1 + r / 100) for research r; r = 4 gives 5 × 1.04 = 5.2.
            playerData.exp += (1 + playerData.research.current) * (1 + playerData.research.current / 100f);
            UpdateExpProgressBar ();
        }
    }

    public void OnBooster3BtnClieckedAction () {
        _rewardType = REWARD_TYPE.BOOSTER3;
        Android_ShowRewardVideo ();
    }

    public void OnBooster2BtnClieckedAction () {
        _rewardType = REWARD_TYPE.BOOSTER2;
        Android_ShowRewardVideo ();
    }

    /// <summary>
    /// Scheduled via Invoke by the booster rewards; it returns the income multiplier to 1.
    /// </summary>
    private void CancelBooster () {
        playerData.booster = 1;
        playerData.boosterTime = 0;
    }

    /// <summary>
    /// Every upgrade handler follows the same pattern: deduct reqMoney, refresh the money label,
    /// set current to the new currentMax, recompute the next price and bump times, then assign the
    /// updated value back to playerData.
    /// </summary>
    public void OnMaxSpeedBtnClickedAction () {
        var _speed = playerData.speed;
        playerData.money -= _speed.reqMoney;
        UpdateMoneyText ();
        _speed.currentMax = _speed.currentMax + _speed.step;
        _speed.current = _speed.currentMax;
        var _times = _speed.times + 1;
        // Uses the incremented count t. For example, t = 5 gives 2^1 + 50 + 9 = 61.
        _speed.reqMoney = (ulong)(Mathf.Pow(2, _times / 5f) + 10 * _times + 9);
        _speed.times = _speed.times + 1;
        playerData.speed = _speed;
    }

    public void OnPowerBtnClickedAction () {
        var _power = playerData.power;
        playerData.money -= _power.reqMoney;
        UpdateMoneyText ();

        var _times = _power.times + 1;
        // For the first purchase (t = 1), max power is 2 + 1.1 / 2.7 ≈ 2.41 and the next price is
        // 50 + 20 + 1.4 truncated to 71.
        _power.currentMax = 2 + Mathf.Pow (1.1f, _times) * _times / 2.7f;
        _power.current = _power.currentMax;
        _power.reqMoney = (ulong)(_times * 50 + 20 + Mathf.Pow (1.4f, _times));
        _power.times = _power.times + 1;
        playerData.power = _power;
    }

    public void OnMaxReducerBtnClickedAction () {
        var _reducer = playerData.reducer;
        playerData.money -= _reducer.reqMoney;
        UpdateMoneyText ();

        _reducer.currentMax = _reducer.currentMax + _reducer.step;
        _reducer.current = _reducer.currentMax;
        _reducer.step = 1;
        _reducer.reqMoney = _reducer.reqMoney * 70;
        _reducer.moneyStep = _reducer.moneyStep + (ulong)_reducer.moneyStepStep;
        _reducer.times = _reducer.times + 1;
        // Computed after times is incremented; for example, times 1 gives a required level of 21.
        _reducer.reqLv = (uint)(_reducer.times + 1) * 10 + 1;
        playerData.reducer = _reducer;
    }

    public void OnOreBtnClickedAction () {
        var _ore = playerData.oreQuality;
        playerData.money -= _ore.reqMoney;
        UpdateMoneyText ();

        // A higher ore quality directly raises the diamond share in RandomGenerateChances.
        _ore.currentMax++;
        _ore.current = _ore.currentMax;
        _ore.reqMoney = _ore.reqMoney * 6;
        _ore.times = _ore.times + 1;
        playerData.oreQuality = _ore;
    }

    public void OnGravityBtnClickedAction () {
        var _gravity = playerData.gravity;
        playerData.money -= _gravity.reqMoney;
        UpdateMoneyText ();
        // hun is times / 10. It raises both the step growth (0.03 + 0.055 per hun) and the price
        // growth (by a factor of 100 per hun).
        var hun = _gravity.times / 10;
        _gravity.stepStep = 0.03f + 0.055f * hun;
        _gravity.step += _gravity.stepStep;
        _gravity.currentMax = _gravity.currentMax + _gravity.step;
        _gravity.current = _gravity.currentMax;
        // Gravity is applied to the 2D physics world immediately, pointing downward with magnitude
        // current.
        Physics2D.gravity = new Vector2 (0, -_gravity.current);
        _gravity.moneyStepStep = 50 * (_gravity.times) * (int)Mathf.Pow (100, hun);
        // The price increment grows by 50 × times × 100^hun; for example, times 3 with hun 0 adds
        // 150 to moneyStep, and reqMoney then grows by moneyStep.
        _gravity.moneyStep = _gravity.moneyStep + 50 * (ulong)_gravity.times * (ulong)Mathf.Pow (100, hun);
        _gravity.reqMoney += _gravity.moneyStep;
        _gravity.times = _gravity.times + 1;
        playerData.gravity = _gravity;
    }

    public void OnToothCountBtnClickedAction () {
        var _tooth = playerData.tooths;
        playerData.money -= _tooth.reqMoney;
        UpdateMoneyText ();
        _tooth.currentMax++;
        _tooth.current = _tooth.currentMax;
        _tooth.moneyStep += 1;
        _tooth.reqMoney = _tooth.reqMoney * 3;
        // From eight teeth on, each extra tooth needs ten more levels; current 9 gives a required
        // level of 40.
        if (_tooth.current >= 8) {
            _tooth.reqLv = (uint) (30 + 10 * (_tooth.current - 8));
        }
        _tooth.times = _tooth.times + 1;
        playerData.tooths = _tooth;
    }

    public void OnToothSizeBtnClickedAction () {
        var _size = playerData.toothSize;
        playerData.money -= _size.reqMoney;
        UpdateMoneyText ();

        _size.currentMax++;
        _size.current = _size.currentMax;
        _size.moneyStep += 1;
        // The price doubles with each purchase; for example, moneyStep 3 gives 8000.
        _size.reqMoney = (ulong)Mathf.Pow (2, _size.moneyStep) * 1000;
        _size.times = _size.times + 1;
        playerData.toothSize = _size;
    }

    /// <summary>
    /// Management also divides the away-time bonus amount computed in LoadState.
    /// </summary>
    public void OnManagementBtnClickedAction () {
        var _management = playerData.management;
        playerData.money -= _management.reqMoney;
        UpdateMoneyText ();

        _management.currentMax++;
        _management.current = _management.currentMax;
        _management.moneyStep += 1;
        _management.reqMoney = _management.reqMoney * 40;
        _management.times = _management.times + 1;
        playerData.management = _management;
    }

    public void OnMarketingBtnClickedAction () {
        var _marketing = playerData.marketing;
        playerData.money -= _marketing.reqMoney;
        UpdateMoneyText ();

        // Marketing multiplies by ten each time, and RaiseMoney multiplies all income by it.
        _marketing.currentMax = _marketing.currentMax * 10;
        _marketing.current = _marketing.currentMax;
        _marketing.moneyStepStep = _marketing.moneyStepStep * 100;
        _marketing.moneyStep = _marketing.moneyStep + (ulong)_marketing.moneyStepStep;
        _marketing.reqMoney = _marketing.reqMoney * 100;
        _marketing.times = _marketing.times + 1;
        playerData.marketing = _marketing;
    }

    public void OnMiningBtnClickedAction () {
        var _mining = playerData.mining;
        playerData.money -= _mining.reqMoney;
        UpdateMoneyText ();

        // Each level lets GenerateDiamond draw from one more shape in its list.
        _mining.currentMax++;
        _mining.current = _mining.currentMax;
        _mining.reqMoney = _mining.reqMoney * 50;
        _mining.reqLv = _mining.reqLv + 10;
        _mining.times = _mining.times + 1;
        playerData.mining = _mining;
    }

    /// <summary>
    /// Research raises the exp gained per RaiseExp call.
    /// </summary>
    public void OnResearchBtnClickedAction () {
        var _research = playerData.research;
        playerData.money -= _research.reqMoney;
        UpdateMoneyText ();

        _research.currentMax++;
        _research.current = _research.currentMax;
        _research.reqMoney = _research.reqMoney * 3;
        _research.reqLv = _research.reqLv;
        _research.times = _research.times + 1;
        playerData.research = _research;
    }

    public void OnLvlUpBtnClickedAction () {
        // The bonus view opens before the level is incremented. Resetting exp to 0 against the now
        // doubled cap restarts the progress bar from empty.
        ShowBonusView(BONUS_TYPE.LEVEL_UP);
        playerData.level++;
        UpdateLvlText ();
        Android_SetLevel ();
        playerData.diamonds += 1;
        playerData.exp = 0f;
        UpdateExpProgressBar ();
        var parameters = new Dictionary<string, object> ();
        // The Facebook level event reports the new level.
        parameters["fb_level"] = playerData.level;
        FB.LogAppEvent (
            "fb_mobile_level_achieved",
            null,
            parameters);
    }

    public void OnOptionsBtnClickedAction () {
        optionsView.gameObject.SetActive (true);
    }

    public void OnOptionsViewCloseAction () {
        optionsView.gameObject.SetActive (false);
    }

    public void OnBonusBtnClicked () {
        ShowBonusView(BONUS_TYPE.SOLD_BONUS, 1);
    }

    /// <summary>
    /// The bonus view is placed under the GameObject named "Canvas" and kept as _currentBonusView
    /// so a later double-collect reward reaches this view.
    /// </summary>
    public void ShowBonusView(BONUS_TYPE type, float sleepTime = 1f, TIME_WARP_TYPE warpType = TIME_WARP_TYPE.FOUR_HOURS){
      GameObject _canvas = GameObject.Find("Canvas");
      GameObject _bonusview = Instantiate(bonusViewPrefab, _canvas.transform);
      _currentBonusView = _bonusview.GetComponent<CBonusView>();
      _currentBonusView.SetView(type, sleepTime, warpType);
    }

    private void UpdateLvlText () {
        lvlTxt.text = I18nManager.__ ("Level", playerData.level);
    }

    private void UpdateExpProgressBar () {
        float cap = Mathf.Pow (2, playerData.level - 1) * 100f;
        // Progress is the fraction of the current level's exp cap, using the same formula as
        // RaiseExp.
        progressBar.progress = playerData.exp / cap;
    }

    public void UpdateMoneyText () {
        // The "C0" format shows money as currency with no decimal places in the current culture.
        // The second label uses CMacros' own formatting.
        moneyLbl.text = String.Format ("{0:C0}", playerData.money);
        subMoneyLbl.text = CMacros.ConvertMoneyFormat (playerData.money);
    }
    #endregion
}
