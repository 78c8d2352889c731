/*
 * Bonus popup: SetView works out the payout for a bonus type and fills the labels. The player can
 * collect it once, which also plays a video ad except for time-warp. The player can instead ask
 * for a reward video, and DoublecCollect pays double. Every payout adds to the player's money,
 * refreshes the money text, destroys the popup and hides the bonus button.
 */
using UnityEngine;
using UnityEngine.UI;
using RaldaNo.Advertisment.UnityAds.Components;
using RaldaNo.GameObjects.Components;
using RaldaNo.Localisation.Components;

public class CBonusView : MonoBehaviour
{
    public Text titleLbl;
    public Text contentLbl;
    public Text moneyLbl;

    public Button doubleCollectBtn;

    private WICGameManager _gameManager;

    private ulong bonus;
    private BONUS_TYPE _bonusType;

    // Start is called before the first frame update
    void Start()
    {
        _gameManager = Singleton<WICGameManager>.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        // The double option needs a network for its reward video, so it is checked every frame and
        // follows connectivity changes while the popup is open.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            doubleCollectBtn.interactable = false;
        }
        else
        {
            doubleCollectBtn.interactable = true;
        }
    }

    /// <summary>
    /// Set view of UI 
    /// </summary>
    /// <param name="type"></param>
    /// <param name="sleepTime"></param>
    public void SetView(BONUS_TYPE type, float sleepTime, TIME_WARP_TYPE warpType)
    {
        // Fetched again because SetView can run before Start, as when it is called right after
        // Instantiate.
        _gameManager = Singleton<WICGameManager>.Instance;

        _bonusType = type;

        switch (type)
        {
            case BONUS_TYPE.LEVEL_UP:
                // Random.Range with ints excludes the max, so the factor is 10 to 99; for example,
                // 50 at level 3 with marketing 2 pays 300.
                bonus = (ulong)Random.Range(10, 100) * _gameManager.playerData.level * (ulong)_gameManager.playerData.marketing.current;

                titleLbl.text = I18nManager.__("Bonus.LevelUp.Title");
                contentLbl.text = I18nManager.__("Bonus.LevelUp.Content");
                moneyLbl.text = string.Format("{0:C0}", bonus);

                break;
            case BONUS_TYPE.SLEEP_AMOUNT:
                // Twice reqMoney times marketing times level, scaled by sleepTime and truncated;
                // for example, reqMoney 100, marketing 2, level 3 and sleepTime 1.5 give 1200
                // times 1.5, which is 1800.
                bonus = (ulong)((ulong)((long)(_gameManager.playerData.management.reqMoney * 2) *
                       _gameManager.playerData.marketing.current * (long)_gameManager.playerData.level) * sleepTime);

                titleLbl.text = I18nManager.__("Bonus.Away.Title");
                contentLbl.text = I18nManager.__("Bonus.Away.Content");
                moneyLbl.text = string.Format("{0:C0}", bonus);

                break;
            case BONUS_TYPE.SOLD_BONUS:
                // A factor of 100 to 999 times marketing, then times level.
                bonus = (ulong)(Random.Range(100, 1000) * _gameManager.playerData.marketing.current) * _gameManager.playerData.level;

                titleLbl.text = I18nManager.__("Bonus.Sold.Title");
                contentLbl.text = I18nManager.__("Bonus.Sold.Content");
                moneyLbl.text = string.Format("{0:C0}", bonus);

                break;
            case BONUS_TYPE.TIME_WARP:
                bonus = (ulong)((ulong)((long)(_gameManager.playerData.management.reqMoney * 2) *
                       _gameManager.playerData.marketing.current * (long)_gameManager.playerData.level) * sleepTime);

                titleLbl.text = I18nManager.__("Bonus.TimeWarp.Title");
                // Time-warp shows only the title and amount and offers no double collect.
                contentLbl.gameObject.SetActive(false);
                moneyLbl.text = string.Format("{0:C0}", bonus);
                doubleCollectBtn.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Colletbutton OnclickedAction
    /// </summary>
    public void OnCollectBtnClickedAction()
    {
        _gameManager.playerData.money += bonus;
        _gameManager.UpdateMoneyText();

        Destroy(gameObject);
        _gameManager.bonusBtn.gameObject.SetActive(false);

        if (_bonusType != BONUS_TYPE.TIME_WARP)
        {
            // Marks the ad that follows as carrying no reward, unlike the DOUBLE_REVENUE set by
            // the double button.
            _gameManager._rewardType = REWARD_TYPE.NONE;
            UnityAdsManager.ShowVideo();
        }
    }

    public void DoublecCollect()
    {
        _gameManager.playerData.money += bonus * 2;
        _gameManager.UpdateMoneyText();

        Destroy(gameObject);
        _gameManager.bonusBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// DoubleCollectBtnOnClickAction
    /// </summary>
    public void OnDoubleCollecetBtnClickedAction()
    {
        // No money is added here; DoublecCollect makes the double payout by adding bonus times 2.
        _gameManager._rewardType = REWARD_TYPE.DOUBLE_REVENUE;
        _gameManager.Android_ShowRewardVideo();
    }
}
