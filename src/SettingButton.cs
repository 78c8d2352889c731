/*
 * Drives one row of a Unity settings list for one SettingItem in one of four groups: boosters,
 * upgrades, multipliers or shop. setup fills the labels and picks which of three buttons acts as
 * the purchase button, and Start then hooks that button's click to OnPurchaseBtnClicked, so setup
 * has to run before Start. Each frame, Update reads the game manager's player data to refresh the
 * shown value, the price and whether the button can be pressed. It also times a held pointer and
 * reports a long press to settingDelegate. A click is routed by item tag to a game manager action,
 * a diamond spend or a store purchase.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RaldaNo.GameObjects.Components;
using RaldaNo.Localisation.Components;
using RaldaNo.Billing.Components;

public class SettingButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerExitHandler
{
	/// <summary>
	/// Seconds the pointer must stay down before Update reports a long press; 0.5 means about
	/// thirty frames at 60 fps.
	/// </summary>
	private const float INTEVAL = 0.5f;
	/// <summary>
	/// Time held so far. OnPointerDown resets it and Update adds Time.deltaTime to it while _isDown
	/// is true.
	/// </summary>
	private float _delay;
	/// <summary>
	/// True between pointer down and pointer up or exit; the long-press timer only runs while it is
	/// set.
	/// </summary>
	private bool _isDown = false;
	/// <summary>
	/// Latches after a long press has been reported so ItemPressed fires once per hold. Only
	/// OnPointerUp clears it, so leaving the button and pressing again without a pointer up does
	/// not fire again.
	/// </summary>
	private bool _invoked = false;

	/// <summary>
	/// The row's data, set by setup. Update and OnPurchaseBtnClicked branch on its group and tag,
	/// and Update writes value and reqMoney back into it every frame.
	/// </summary>
	public SettingItem item;
	public Text titleLabel;
	public Text valueLabel;
	public Text unitLabel;
	public Button downBtn;
	public Button upBtn;
	public Image removeAdImg;
	public Button videoBtn;
	public Button upgradeBtn;
	public Button diamonBtn;
	/// <summary>
	/// Points at one of videoBtn, upgradeBtn or diamonBtn, depending on the group that setup saw.
	/// Every later read of the purchase state goes through this alias.
	/// </summary>
	private Button purchaseBtn;
    /// <summary>
    /// Child named "Text" under the purchase button. setup looks it up for the upgrade, multiplier
    /// and shop groups but not for boosters, and those boosters' Update branch never touches it.
    /// </summary>
    private Text purchaseText;
    /// <summary>
    /// Child named "Image" under the purchase button, looked up only for upgrades and shop.
    /// DisablePurchaseBtn hides it for the max and level labels and shows it beside a price.
    /// </summary>
    private Image purchaseImage;
	/// <summary>
	/// Receives ItemPressed when a hold passes INTEVAL and ItemPressCanceled on every pointer up.
	/// </summary>
	public SettingButtonDelegate settingDelegate;

    /// <summary>
    /// Shared game manager. It owns playerData, which every Update branch reads and the up, down
    /// and purchase actions change.
    /// </summary>
    private WICGameManager _gameManager;

    // Use this for initialization
    void Start()
    {
        // Cached once because Update, UpBtnAction, DownBtnAction and OnPurchaseBtnClicked all
        // reach player data through it.
        _gameManager = Singleton<WICGameManager>.Instance;
        // purchaseBtn is only assigned in setup, so the listener lands on whichever button setup
        // chose. If setup runs again with another group later, the listener stays on the first
        // button.
        purchaseBtn.onClick.AddListener(OnPurchaseBtnClicked);
    }

    // Update is called once per frame
    void Update()
    {
        // Long press
        if (_isDown && !_invoked)
        {
            // Frame time adds up while the pointer is held. For example, at 0.016 s per frame the
            // sum reaches 0.5 on about the 32nd frame.
            _delay += Time.deltaTime;
            if (_delay >= INTEVAL)
            {
                // Fires once per hold. The delegate decides what a long press means for this row.
                settingDelegate.ItemPressed(this);
                // Setting the latch stops the block from running again until OnPointerUp clears
                // it.
                _invoked = true;
            }
        }

        // Update item view
        switch (item.group)
        {
            // Boosters only need their video button gated on network reachability. Checking
            // interactable before writing avoids setting it again each frame when it has not
            // changed.
            case Group.GroupBooster:
        	    if (Application.internetReachability == NetworkReachability.NotReachable)
        	    {
        	    	if (purchaseBtn.interactable) purchaseBtn.interactable = false;
        	    }
        	    else
        	    {
        	    	if (!purchaseBtn.interactable) purchaseBtn.interactable = true;
        	    }
                break;
            // Each upgrade tag follows the same pattern: read its UpgradeData, format the value,
            // resync the cached price, set the up and down buttons where they exist, then decide
            // the purchase state.
            case Group.GroupUpgrades:
                switch (item.tag)
                {
                    case ItemTag.ItemTagUpgraderSpeed:
                        // For speed, the value shown is current speed divided by the reducer's
                        // current value, so the reducer setting changes what this row displays.
                        UpgradeData<int> speedData = _gameManager.playerData.speed;
                        // The cast makes this a float division: current 30 with reducer 4 gives
                        // 7.5 rather than the integer 7.
                        float modifiedSpeed = (float)speedData.current / _gameManager.playerData.reducer.current;
                        // "##.#" keeps one decimal and drops a leading zero, so 7.5 shows as
                        // "7.5", 0.5 as ".5", and 123.45 still shows all its integer digits as
                        // "123.5".
                        item.value = string.Format("{0:##.#}", modifiedSpeed);
                        valueLabel.text = item.value;
                        // item.reqMoney stores the last price written, so the formatted price text
                        // is rebuilt only when the upgrade's price changes.
                        if (item.reqMoney != speedData.reqMoney)
                        {
                            item.reqMoney = speedData.reqMoney;
                            purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                        }

                        // Lowering is allowed only above min and raising only below currentMax.
                        // UpBtnAction and DownBtnAction do not clamp, so these interactable flags
                        // are what keep speed within range.
                        if (speedData.current > speedData.min) downBtn.interactable = true;
                        else downBtn.interactable = false;
                        if (speedData.current < speedData.currentMax) upBtn.interactable = true;
                        else upBtn.interactable = false;

                        // The level check comes before the money check, so a player who lacks both
                        // sees the level label, not the price.
                        if (_gameManager.playerData.level < speedData.reqLv)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_LV, reqLv: speedData.reqLv);
                        }
                        else if (_gameManager.playerData.money < speedData.reqMoney)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: speedData.reqMoney);
                        }
                        else
                        {
                            // The affordable case still calls DisablePurchaseBtn with REQ_MONEY,
                            // because that restores the price layout (image shown, right-aligned
                            // amount) after a level label had replaced it.
                            purchaseBtn.interactable = true;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: speedData.reqMoney);
                        }
                        break;
                    case ItemTag.ItemTagUpgraderPower:
                        UpgradeData<float> powerData = _gameManager.playerData.power;
                        // Power picks the largest unit in which the scaled value is at least 1,
                        // trying divisors of 1e9, 1e6 and 1e3 before the raw value. Unlike speed,
                        // it multiplies by the reducer.
                        float modifiedPower = powerData.current / 1000000000.0f * _gameManager.playerData.reducer.current;
                        // Example: current 2,500,000 with reducer 1 gives 0.0025 here, which is
                        // below 1, so the next step is tried.
                        if (modifiedPower >= 1.0f)
                        {
                            item.unit = I18nManager.__("Upgrade.Power.DescPeta");
                        }
                        else
                        {
                            // Continuing the example, 2,500,000 / 1e6 × 1 = 2.5, which is at least
                            // 1, so the DescTera unit key is used and "2.5" is shown.
                            modifiedPower = powerData.current / 1000000.0f * _gameManager.playerData.reducer.current;
                            if (modifiedPower >= 1.0f)
                            {
                                item.unit = I18nManager.__("Upgrade.Power.DescTera");
                            }
                            else
                            {
                                // Reached only when the value is still below 1 after dividing by
                                // 1e6.
                                modifiedPower = powerData.current / 1000.0f * _gameManager.playerData.reducer.current;
                                if (modifiedPower >= 1.0f)
                                {
                                    item.unit = I18nManager.__("Upgrade.Power.DescGiga");            
                                }
                                else
                                {
                                    // Small values fall through to the base unit with no scaling,
                                    // times the reducer.
                                    modifiedPower = powerData.current * _gameManager.playerData.reducer.current;
                                    item.unit = I18nManager.__("Upgrade.Power.Desc");            
                                }
                            }
                        }

                        
                        // "###.#" gives one decimal with no leading zero. The unit label is
                        // written next because this is the only upgrade whose unit changes at
                        // runtime.
                        item.value = string.Format("{0:###.#}", modifiedPower);
                        valueLabel.text = item.value;
                        unitLabel.text = item.unit;
                        if (item.reqMoney != powerData.reqMoney)
                        {
                            item.reqMoney = powerData.reqMoney;
                            purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                        }
                        // Power has no max state. Its purchase button is gated only by level and
                        // then money.
                        if (_gameManager.playerData.level < powerData.reqLv)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_LV, reqLv: powerData.reqLv);
                        }
                        else if (_gameManager.playerData.money < powerData.reqMoney)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: powerData.reqMoney);
                        }
                        else
                        {
                            purchaseBtn.interactable = true;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: powerData.reqMoney);
                        }
                        break;
                    case ItemTag.ItemTagUpgraderReducer:
                        // The reducer's value is shown as a ratio, so a current of 4 reads "4:1",
                        // the same suffix setup uses.
                        UpgradeData<int> reducerData = _gameManager.playerData.reducer;
                        item.value = reducerData.current.ToString();
                        valueLabel.text = item.value + ":1";
                        if (item.reqMoney != reducerData.reqMoney)
                        {
                            item.reqMoney = reducerData.reqMoney;
                            purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                        }
                        // As with speed, these flags are the only thing keeping the reducer
                        // between min and currentMax when the up and down actions run.
                        if (reducerData.current > reducerData.min) downBtn.interactable = true;
                        else downBtn.interactable = false;
                        if (reducerData.current < reducerData.currentMax) upBtn.interactable = true;
                        else upBtn.interactable = false;
                        if (_gameManager.playerData.level < reducerData.reqLv)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_LV, reqLv: reducerData.reqLv);
                        }
                        else if (_gameManager.playerData.money < reducerData.reqMoney)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: reducerData.reqMoney);
                        }
                        else
                        {
                            purchaseBtn.interactable = true;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: reducerData.reqMoney);
                        }
                        break;
                    case ItemTag.ItemTagUpgraderOre:
                        // Ore quality is shown as a percentage, such as 35 giving "35%".
                        UpgradeData<int> oreQualityData = _gameManager.playerData.oreQuality;
                        item.value = oreQualityData.current.ToString();
                        valueLabel.text = item.value + "%";
                        if (item.reqMoney != oreQualityData.reqMoney)
                        {
                            item.reqMoney = oreQualityData.reqMoney;
                            purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                        }
                        // Ore and the other capped upgrades check currentMax against max first.
                        // Once the cap is reached, the max label wins over the level and money
                        // messages.
                        if (oreQualityData.currentMax >= oreQualityData.max)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.MAX);
                        }
                        else if (_gameManager.playerData.level < oreQualityData.reqLv)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_LV, reqLv: oreQualityData.reqLv);
                        }
                        else if (_gameManager.playerData.money < oreQualityData.reqMoney)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: oreQualityData.reqMoney);
                        }
                        else
                        {
                            purchaseBtn.interactable = true;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: oreQualityData.reqMoney);
                        }
                        break;
                    case ItemTag.ItemTagUpgraderGravity:
                        // Gravity is a float, formatted with "####.#", so 9.81 shows as "9.8".
                        // Gravity has no max check.
                        UpgradeData<float> gravityData = _gameManager.playerData.gravity;
                        item.value = string.Format("{0:####.#}", gravityData.current);
                        valueLabel.text = item.value;
                        if (item.reqMoney != gravityData.reqMoney)
                        {
                            item.reqMoney = gravityData.reqMoney;
                            purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                        }
                        // Same gating order as power: level first, then money.
                        if (_gameManager.playerData.level < gravityData.reqLv)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_LV, reqLv: gravityData.reqLv);
                        }
                        else if (_gameManager.playerData.money < gravityData.reqMoney)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: gravityData.reqMoney);
                        }
                        else
                        {
                            purchaseBtn.interactable = true;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: gravityData.reqMoney);
                        }
                        break;
                    case ItemTag.ItemTagUpgraderTooths:
                        // The tooth count is shown as a plain integer.
                        UpgradeData<int> toothsData = _gameManager.playerData.tooths;
                        item.value = toothsData.current.ToString();
                        valueLabel.text = item.value;
                        if (item.reqMoney != toothsData.reqMoney)
                        {
                            item.reqMoney = toothsData.reqMoney;
                            purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                        }
                        // The max state hides the price image and centers the max text.
                        if (toothsData.currentMax >= toothsData.max)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.MAX);
                        }
                        else if (_gameManager.playerData.level < toothsData.reqLv)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_LV, reqLv: toothsData.reqLv);
                        }
                        else if (_gameManager.playerData.money < toothsData.reqMoney)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: toothsData.reqMoney);
                        }
                        else
                        {
                            purchaseBtn.interactable = true;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: toothsData.reqMoney);
                        }
                        break;
                	case ItemTag.ItemTagUpgraderToothSize:
                		// Tooth size follows the same pattern as tooth count, including the max
                		// check.
                		UpgradeData<int> toothSizeData = _gameManager.playerData.toothSize;
                        item.value = toothSizeData.current.ToString();
                        valueLabel.text = item.value;
                        if (item.reqMoney != toothSizeData.reqMoney)
                        {
                            item.reqMoney = toothSizeData.reqMoney;
                            purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                        }
                        // A reached cap blocks purchase even when level and money would allow it.
                        if (toothSizeData.currentMax >= toothSizeData.max)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.MAX);
                        }
                        else if (_gameManager.playerData.level < toothSizeData.reqLv)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_LV, reqLv: toothSizeData.reqLv);
                        }
                        else if (_gameManager.playerData.money < toothSizeData.reqMoney)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: toothSizeData.reqMoney);
                        }
                        else
                        {
                            purchaseBtn.interactable = true;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: toothSizeData.reqMoney);
                        }
                		break;
                    case ItemTag.ItemTagUpgraderManagement:
                        // The management level is shown as a plain integer. OnPurchaseBtnClicked
                        // also divides the time-warp hours by it.
                        UpgradeData<int> managementData = _gameManager.playerData.management;
                        item.value = managementData.current.ToString();
                        valueLabel.text = item.value;
                        if (item.reqMoney != managementData.reqMoney)
                        {
                            item.reqMoney = managementData.reqMoney;
                            purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                        }
                        // Management has no max check, only level and money.
                        if (_gameManager.playerData.level < managementData.reqLv)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_LV, reqLv: managementData.reqLv);
                        }
                        else if (_gameManager.playerData.money < managementData.reqMoney)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: managementData.reqMoney);
                        }
                        else
                        {
                            purchaseBtn.interactable = true;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: managementData.reqMoney);
                        }
                        break;
                    case ItemTag.ItemTagUpgraderMarketing:
                        // Marketing's value goes through the money formatter, with a cast to ulong
                        // to match its parameter, so it reads like an amount rather than a plain
                        // count.
                        UpgradeData<int> marketingData = _gameManager.playerData.marketing;
                        item.value = CMacros.ConvertMoneyFormat((ulong)marketingData.current);
                        valueLabel.text = item.value;
                        if (item.reqMoney != marketingData.reqMoney)
                        {
                            item.reqMoney = marketingData.reqMoney;
                            purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                        }
                        // Marketing is capped, so the max check runs first.
                        if (marketingData.currentMax >= marketingData.max)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.MAX);
                        }
                        else if (_gameManager.playerData.level < marketingData.reqLv)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_LV, reqLv: marketingData.reqLv);
                        }
                        else if (_gameManager.playerData.money < marketingData.reqMoney)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: marketingData.reqMoney);
                        }
                        else
                        {
                            purchaseBtn.interactable = true;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: marketingData.reqMoney);
                        }
                        break;
                    case ItemTag.ItemTagUpgraderMining:
                        // Mining is shown as "n of 10". The 10 is a fixed part of the text and is
                        // not read from miningData.max.
                        UpgradeData<int> miningData = _gameManager.playerData.mining;
                        item.value = miningData.current.ToString();
                        valueLabel.text = item.value + " of 10";
                        if (item.reqMoney != miningData.reqMoney)
                        {
                            item.reqMoney = miningData.reqMoney;
                            purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                        }
                        if (miningData.currentMax >= miningData.max)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.MAX);
                        }
                        else if (_gameManager.playerData.level < miningData.reqLv)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_LV, reqLv: miningData.reqLv);
                        }
                        else if (_gameManager.playerData.money < miningData.reqMoney)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: miningData.reqMoney);
                        }
                        else
                        {
                            purchaseBtn.interactable = true;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: miningData.reqMoney);
                        }
                        break;
                    case ItemTag.ItemTagUpgraderResearch:
                        // Research is shown as a bonus, such as 5 giving "+5%", the same format
                        // setup uses.
                        UpgradeData<int> researchData = _gameManager.playerData.research;
                        item.value = researchData.current.ToString();
                        valueLabel.text = "+" + item.value + "%";
                        if (item.reqMoney != researchData.reqMoney)
                        {
                            item.reqMoney = researchData.reqMoney;
                            purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                        }
                        // Research is capped, so the max check runs first.
                        if (researchData.currentMax >= researchData.max)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.MAX);
                        }
                        else if (_gameManager.playerData.level < researchData.reqLv)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_LV, reqLv: researchData.reqLv);
                        }
                        else if (_gameManager.playerData.money < researchData.reqMoney)
                        {
                            purchaseBtn.interactable = false;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: researchData.reqMoney);
                        }
                        else
                        {
                            purchaseBtn.interactable = true;
                            DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY, reqMoney: researchData.reqMoney);
                        }
                        break;
                }
        		break;
        	// Multipliers are paid in diamonds, so the button is enabled only when diamonds are at
        	// least the price; equality counts as affordable. OnPurchaseBtnClicked relies on this
        	// check before it subtracts.
        	case Group.GroupMultipliers:
        	    if (_gameManager.playerData.diamonds >= item.reqMoney)
        	    {
        	    	purchaseBtn.interactable = true;
        	    }
        	    else
        	    {
        	    	purchaseBtn.interactable = false;
        	    }
        	    break;
        	// The shop, like boosters, only gates purchases on network reachability and writes
        	// interactable only when it changes.
        	case Group.GroupShop:
        		if (Application.internetReachability == NetworkReachability.NotReachable)
        	    {
        	    	if (purchaseBtn.interactable) purchaseBtn.interactable = false;
        	    }
        	    else
        	    {
        	    	if (!purchaseBtn.interactable) purchaseBtn.interactable = true;
        	    }
        	    break;
        }

    }

    /// <summary>
    /// Sets the purchase button's caption and layout for one of three states. Update calls it every
    /// frame for every upgrade, including the affordable case, which uses REQ_MONEY to put the
    /// price back. The reqLv and reqMoney defaults of 0 are only used when a caller leaves them
    /// out, as the MAX case does.
    /// </summary>
    private void DisablePurchaseBtn(DISABLE_PURCHASE_BTN_TYPE type, uint reqLv = 0, ulong reqMoney = 0)
    {
        switch (type)
        {
            // The max state shows only the localized max text, centered, with no price image.
            case DISABLE_PURCHASE_BTN_TYPE.MAX:
                purchaseImage.gameObject.SetActive(false);
                purchaseText.alignment = TextAnchor.MiddleCenter;
                purchaseText.text = I18nManager.__("Upgrade.Max");
                break;
            // The level requirement is passed as a format argument to the localized text, and the
            // image is hidden so the text can be centered.
            case DISABLE_PURCHASE_BTN_TYPE.REQ_LV:
                purchaseImage.gameObject.SetActive(false);
                purchaseText.alignment = TextAnchor.MiddleCenter;
                purchaseText.text = I18nManager.__("Upgrade.RequireLv", reqLv);
                break;
            // The price state shows the image and right-aligns the amount so it sits beside the
            // image.
            case DISABLE_PURCHASE_BTN_TYPE.REQ_MONEY:
                purchaseImage.gameObject.SetActive(true);
                purchaseText.alignment = TextAnchor.MiddleRight;
                purchaseText.text = CMacros.ConvertMoneyFormat(reqMoney);
                break;
        }
    }

    /// <summary>
    /// Raises the pointer down event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Each new press restarts the hold timer from zero. _invoked is left alone here;
        // OnPointerUp clears it.
        _delay = 0.0f;
        _isDown = true;
    }

    /// <summary>
    /// Raises the pointer up event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerUp(PointerEventData eventData)
    {
        // Clearing both flags lets the next press fire a long press again.
        _isDown = false;
        _invoked = false;
        // Called on every release, whether or not a long press fired, so the delegate can end any
        // press handling it started.
        settingDelegate.ItemPressCanceled();
    }

    /// <summary>
    /// Raises the pointer exit event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the button stops the timer but keeps _invoked set, so a long press already
        // reported is not reported again before a pointer up.
        _isDown = false;
    }

    /// <summary>
    /// Binds this row to an item and sets it up for the item's group. It also assigns purchaseBtn,
    /// which Start needs for its listener and Update needs every frame, so it must run before
    /// either.
    /// </summary>
    public void setup(SettingItem currentItem)
    {
        item = currentItem;
        switch (item.group)
        {
            // Booster rows use white titles, show the value as "x" plus the value, hide both
            // adjust buttons and the remove-ads image, and buy through the video button.
            case Group.GroupBooster:
                titleLabel.text = I18nManager.__(item.title);
                titleLabel.color = Color.white;
                valueLabel.text = "x" + item.value;
                unitLabel.text = I18nManager.__(item.unit);
                upBtn.gameObject.SetActive(false);
                downBtn.gameObject.SetActive(false);
            	removeAdImg.gameObject.SetActive(false);
                // purchaseText and purchaseImage are not looked up here; the booster branch of
                // Update only toggles interactable.
                purchaseBtn = videoBtn;
                videoBtn.gameObject.SetActive(true);
                upgradeBtn.gameObject.SetActive(false);
                diamonBtn.gameObject.SetActive(false);
                break;
            // Upgrade rows use black titles and format the first value with the same per-tag
            // suffixes Update uses, so the first frame matches the later ones.
            case Group.GroupUpgrades:
                titleLabel.text = I18nManager.__(item.title);
                titleLabel.color = Color.black;
                unitLabel.text = I18nManager.__(item.unit);
                // Ratio, percent, "of 10" and "+%" suffixes apply to the reducer, ore, mining and
                // research rows; all others show the raw value.
                if (item.tag == ItemTag.ItemTagUpgraderReducer)
                {
                    valueLabel.text = item.value + ":1";
                }
                else if (item.tag == ItemTag.ItemTagUpgraderOre)
                {
                    valueLabel.text = item.value + "%";
                }
                else if (item.tag == ItemTag.ItemTagUpgraderMining)
                {
                    valueLabel.text = item.value + " of 10";
                }
                else if (item.tag == ItemTag.ItemTagUpgraderResearch)
                {
                    valueLabel.text = "+" + item.value + "%";
                }
                else
                {
                    valueLabel.text = item.value;
                }

                // Only speed and reducer can be adjusted directly. Update then enables or disables
                // these buttons against min and currentMax.
                if (item.tag == ItemTag.ItemTagUpgraderSpeed || item.tag == ItemTag.ItemTagUpgraderReducer)
                {
                    downBtn.gameObject.SetActive(true);
                    upBtn.gameObject.SetActive(true);
                }
                else
                {
                    upBtn.gameObject.SetActive(false);
                    downBtn.gameObject.SetActive(false);
                }

                removeAdImg.gameObject.SetActive(false);
                // Upgrades buy through upgradeBtn. The "Image" and "Text" children must exist
                // under it, or Find returns null and GetComponent fails.
                purchaseBtn = upgradeBtn;
                videoBtn.gameObject.SetActive(false);
                upgradeBtn.gameObject.SetActive(true);
                diamonBtn.gameObject.SetActive(false);
                purchaseImage = purchaseBtn.transform.Find("Image").GetComponent<Image>();
                purchaseText = purchaseBtn.transform.Find("Text").GetComponent<Text>();
                // Writes the first price now. Update replaces it on the first frame with the max,
                // level or price state.
                purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                break;
            // Multiplier rows localize the value itself, not just the title and unit, and buy
            // through the diamond button.
            case Group.GroupMultipliers:
                titleLabel.text = I18nManager.__(item.title);
                titleLabel.color = Color.white;
                valueLabel.text = I18nManager.__(item.value);
                unitLabel.text = I18nManager.__(item.unit);
                upBtn.gameObject.SetActive(false);
                downBtn.gameObject.SetActive(false);
                removeAdImg.gameObject.SetActive(false);
                purchaseBtn = diamonBtn;
                videoBtn.gameObject.SetActive(false);
                upgradeBtn.gameObject.SetActive(false);
                diamonBtn.gameObject.SetActive(true);

                // Only the text child is looked up for this group; the diamond button's image is
                // never touched.
                purchaseText = purchaseBtn.transform.Find("Text").GetComponent<Text>();
                purchaseText.text = CMacros.ConvertMoneyFormat(item.reqMoney);
                break;
            // Shop rows use yellow titles and buy through upgradeBtn, with the price image hidden
            // and the caption centered.
            case Group.GroupShop:
                titleLabel.text = I18nManager.__(item.title);
                titleLabel.color = Color.yellow;
                upBtn.gameObject.SetActive(false);
                downBtn.gameObject.SetActive(false);
                purchaseBtn = upgradeBtn;
                // purchaseBtn is upgradeBtn, so the SetActive(true) on the next line leaves the
                // same object active. videoBtn is not touched in this branch and keeps whatever
                // state it already had.
                purchaseBtn.gameObject.SetActive(false);
                upgradeBtn.gameObject.SetActive(true);
                diamonBtn.gameObject.SetActive(false);
                purchaseImage = purchaseBtn.transform.Find("Image").GetComponent<Image>();
                purchaseImage.gameObject.SetActive(false);
                purchaseText = purchaseBtn.transform.Find("Text").GetComponent<Text>();
                // The remove-ads row hides the value and unit labels and shows the remove-ads
                // image instead. Diamond packs show "x" plus the value with a localized unit.
                if (item.tag == ItemTag.ItemTagShopRemoveAds)
                {
                    valueLabel.gameObject.SetActive(false);
                    unitLabel.gameObject.SetActive(false);
                    removeAdImg.gameObject.SetActive(true);
                    purchaseText.text = I18nManager.__("Shop.RemoveAds.Money");
                    purchaseText.alignment = TextAnchor.MiddleCenter;
                }
                else
                {
                    valueLabel.text = "x" + item.value;
                    unitLabel.text = I18nManager.__(item.unit);
                    removeAdImg.gameObject.SetActive(false);
                    // The price text key is built from reqMoney; for example, reqMoney 100 gives
                    // the key "Shop.Diamonds100.Money".
                    purchaseText.text = I18nManager.__("Shop.Diamonds" + item.reqMoney + ".Money");
                    purchaseText.alignment = TextAnchor.MiddleCenter;
                }
                break;
        }
    }

    /// <summary>
    /// Raises speed or reducer by its adjustStep; other tags do nothing. Range limits come only
    /// from Update disabling upBtn at currentMax.
    /// </summary>
    public void UpBtnAction()
    {
        if (item.tag == ItemTag.ItemTagUpgraderSpeed)
        {
            _gameManager.playerData.speed.current += _gameManager.playerData.speed.adjustStep;
        }
        else if (item.tag == ItemTag.ItemTagUpgraderReducer)
        {
            _gameManager.playerData.reducer.current += _gameManager.playerData.reducer.adjustStep;
        }
    }
    /// <summary>
    /// Lowers speed or reducer by its adjustStep. The only lower bound is Update disabling downBtn
    /// once current reaches min.
    /// </summary>
    public void DownBtnAction()
    {
        if (item.tag == ItemTag.ItemTagUpgraderSpeed)
        {
            _gameManager.playerData.speed.current -= _gameManager.playerData.speed.adjustStep;
        }
        else if (item.tag == ItemTag.ItemTagUpgraderReducer)
        {
            _gameManager.playerData.reducer.current -= _gameManager.playerData.reducer.adjustStep;
        }
    }
    /// <summary>
    /// Runs when the purchase button chosen in setup is clicked and acts on the item's tag. Tags
    /// not listed are ignored.
    /// </summary>
    public void OnPurchaseBtnClicked()
    {
        switch (item.tag)
        {
            // Boosters and upgrades hand off to game manager actions, which carry out the
            // purchase.
            case ItemTag.ItemTagBooster3:
                _gameManager.OnBooster3BtnClieckedAction();
                break;
            case ItemTag.ItemTagBooster2:
                _gameManager.OnBooster2BtnClieckedAction();
                break;
            case ItemTag.ItemTagUpgraderSpeed:
                _gameManager.OnMaxSpeedBtnClickedAction();
                break;
            case ItemTag.ItemTagUpgraderPower:
                _gameManager.OnPowerBtnClickedAction();
                break;
            case ItemTag.ItemTagUpgraderReducer:
                _gameManager.OnMaxReducerBtnClickedAction();
                break;
            case ItemTag.ItemTagUpgraderOre:
                _gameManager.OnOreBtnClickedAction();
                break;
            case ItemTag.ItemTagUpgraderGravity:
                _gameManager.OnGravityBtnClickedAction();
                break;
            case ItemTag.ItemTagUpgraderTooths:
                _gameManager.OnToothCountBtnClickedAction();
                break;
        	case ItemTag.ItemTagUpgraderToothSize:
        		_gameManager.OnToothSizeBtnClickedAction();
        		break;
            case ItemTag.ItemTagUpgraderManagement:
                _gameManager.OnManagementBtnClickedAction();
                break;
            case ItemTag.ItemTagUpgraderMarketing:
                _gameManager.OnMarketingBtnClickedAction();
                break;
            case ItemTag.ItemTagUpgraderMining:
                _gameManager.OnMiningBtnClickedAction();
                break;
            case ItemTag.ItemTagUpgraderResearch:
                _gameManager.OnResearchBtnClickedAction();
                break;
            // Multipliers spend diamonds here, after Update's check that diamonds are at least
            // reqMoney. The cast narrows the ulong price to match the uint diamond count.
            case ItemTag.ItemTagMultiplier2:
                _gameManager.playerData.diamonds -= (uint)item.reqMoney;
                // The multiplier adds up, so buying x2 twice on top of 1 gives 5. The indicator
                // button is then shown with the new total.
                _gameManager.playerData.multiplier += 2;
                _gameManager.multiplierBtn.gameObject.SetActive(true);
                _gameManager.multiplierText.text = "x" + _gameManager.playerData.multiplier;
                break;
            case ItemTag.ItemTagMultiplier12:
                _gameManager.playerData.diamonds -= (uint)item.reqMoney;
                _gameManager.playerData.multiplier += 12;
                _gameManager.multiplierBtn.gameObject.SetActive(true);
                _gameManager.multiplierText.text = "x" + _gameManager.playerData.multiplier;
                break;
            case ItemTag.ItemTagMultiplier72:
                _gameManager.playerData.diamonds -= (uint)item.reqMoney;
                _gameManager.playerData.multiplier += 72;
                _gameManager.multiplierBtn.gameObject.SetActive(true);
                _gameManager.multiplierText.text = "x" + _gameManager.playerData.multiplier;
                break;
            // Time warps also spend diamonds and then open the bonus view with an hour count
            // divided by the management level.
            case ItemTag.ItemTagMultiplier4Hours:
                _gameManager.playerData.diamonds -= (uint)item.reqMoney;
                // Example: management current 2 gives 4.0 / 2 = 2.0, passed as the warp duration.
                // Because the numerator is a float, the division is not truncated.
                _gameManager.ShowBonusView(BONUS_TYPE.TIME_WARP, 4.0f / _gameManager.playerData.management.current, TIME_WARP_TYPE.FOUR_HOURS);
                break;
            case ItemTag.ItemTagMultiplier1Day:
                _gameManager.playerData.diamonds -= (uint)item.reqMoney;
                // 24 hours scaled the same way, so management 3 gives 8.0.
                _gameManager.ShowBonusView(BONUS_TYPE.TIME_WARP, 24.0f / _gameManager.playerData.management.current, TIME_WARP_TYPE.ONE_DAY);
                break;
            case ItemTag.ItemTagMultiplier7Days:
                _gameManager.playerData.diamonds -= (uint)item.reqMoney;
                // 168 hours is seven days, so management 4 gives 42.0.
                _gameManager.ShowBonusView(BONUS_TYPE.TIME_WARP, 168.0f / _gameManager.playerData.management.current, TIME_WARP_TYPE.SEVEN_DAYS);
                break;
            // Shop items start a store purchase by product identifier. What the purchase grants is
            // handled by PaymentManager, not this button.
            case ItemTag.ItemTagShopRemoveAds:
                PaymentManager.BuyProductId("com.valrerix.crusher.removeads");
                break;
            // Each diamond pack maps to its own product identifier string.
            case ItemTag.ItemTagShopDiamonds55:
                PaymentManager.BuyProductId("com.valrerix.crusher.diamonds55");
                break;
            case ItemTag.ItemTagShopDiamonds115:
                PaymentManager.BuyProductId("com.valrerix.crusher.diamonds115");
                break;
            case ItemTag.ItemTagShopDiamonds240:
                PaymentManager.BuyProductId("com.valrerix.crusher.diamonds240");
                break;
            case ItemTag.ItemTagShopDiamonds625:
                PaymentManager.BuyProductId("com.valrerix.crusher.diamonds625");
                break;
            case ItemTag.ItemTagShopDiamonds1300:
                PaymentManager.BuyProductId("com.valrerix.crusher.diamonds1300");
                break;
        }
    }
}
