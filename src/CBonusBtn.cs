/*
 * Bonus button that stays visible for ten seconds while its indicator drains, then hides itself;
 * enabling it again restarts the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using RaldaNo.GameObjects.Components;

public class CBonusBtn : MonoBehaviour
{
    private const float LAST_TIME = 10;
    public Image indicator;

    private float startTime;

    private float progress = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (enabled)
        {
            startTime -= Time.deltaTime;
            // Fill is the remaining fraction, so 7.5 s left gives 0.75.
            indicator.fillAmount = startTime / LAST_TIME;
            if (startTime <= 0.0f)
            {
                gameObject.SetActive(false);

                return;
            }
        }
    }

    private void OnEnable()
    {
        startTime = LAST_TIME;
        indicator.fillAmount = 1;
    }

    private void OnDoingUpdateProgress(float val)
    {
        progress = val;
    }
    private void OnCompleteUpdateProgress()
    {
        // The level-up button becomes interactable again only when the last reported progress is
        // about 1.
        if (Mathf.Approximately(progress, 1.0f))
        {
            Singleton<WICGameManager>.Instance.lvlUpBtn.interactable = true;
        }
    }
}
