/*
 * Presents an Image's fill amount as a 0–1 progress value. Every write also sets the level-up
 * button on WICGameManager to interactable only when the bar is full. UpdateProgressAnimate tweens
 * toward a target with iTween, which calls OnDoingUpdateProgress each step and
 * OnCompleteUpdateProgress at the end.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using RaldaNo.GameObjects.Components;

public class CProgressBar : MonoBehaviour
{
    public Image backgroundImage;
    public Image indicator;

    public float progress
    {
        get
        {
            // With no indicator assigned, progress reads as 0 and writes are ignored.
            if (indicator == null) return 0;
            return indicator.fillAmount;
        }
        set
        {
            if (indicator != null)
            {
                indicator.fillAmount = value;
                // Approximately lets a float fill such as 0.9999999 count as full.
                WICGameManager.Instance.lvlUpBtn.interactable = Mathf.Approximately(indicator.fillAmount, 1) ? true : false;
            }
        }
    }


    // Start is called before the first frame update
    void Start()
    {

    }

    #region 动画
    //动画
    void UpdateProgressAnimate(float to)
    {
        Hashtable ht = new Hashtable();
        ht.Add("from", progress);
        ht.Add("to", to);
        ht.Add("time", 0.01f);
        // iTween finds these callbacks by their method-name strings, so renaming either method
        // means changing these strings too.
        ht.Add("onupdate", "OnDoingUpdateProgress");
        ht.Add("oncomplete", "OnCompleteUpdateProgress");
        ht.Add("oncompletetarget", this.gameObject);
        iTween.ValueTo(this.gameObject, ht);
    }

    void OnDoingUpdateProgress(float val)
    {
        progress = val;
    }

    void OnCompleteUpdateProgress()
    {
        if (Mathf.Approximately(progress, 1))
        {
            WICGameManager.Instance.lvlUpBtn.interactable = true;
        }
    }
    #endregion
}
