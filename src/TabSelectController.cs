/*
 * Drives a tab bar UI. Start lays the bar and its related panels out relative to the bottom bar's
 * on-screen position, and Update refreshes the diamond count every frame from the game manager's
 * player data. A tab click first recolours the labels so only the clicked tab is yellow, then
 * passes the button's tag to the assigned TabDelegate. SelectTab lets other code highlight a tab
 * by tag without notifying the delegate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TabSelectController : MonoBehaviour {

    public Transform BottomBar;

    public Transform SettingContentList;
    public Transform currentAlertDialog;

    public Transform multiplierBtn;

    public Text diamondText;

    public List<Button> TabButtons;

    public TabDelegate tabDelegate;

    #region MonoBehaviour Functions
    /// <summary>
    /// The steps must run in this order because each later position is based on one set just before
    /// it. This bar goes 3 scaled units below the bottom bar's screen point, and the content list
    /// 40 below this bar. The alert dialog sits 20 above the list, and the multiplier button 60
    /// above this bar.
    /// </summary>
    private void Start () {
        Vector3 pos = Camera.main.WorldToScreenPoint (BottomBar.position);
        transform.position = new Vector3 (0, pos.y - 3f * CMacros.CanvasScaler (), transform.position.z);
        SettingContentList.position = new Vector3 (transform.position.x, transform.position.y - 40f * CMacros.CanvasScaler (), SettingContentList.position.z);
        currentAlertDialog.position = new Vector3 (currentAlertDialog.position.x, SettingContentList.position.y + 20f * CMacros.CanvasScaler (), currentAlertDialog.position.z);
        multiplierBtn.position = new Vector3 (multiplierBtn.position.x, transform.position.y + 60f * CMacros.CanvasScaler (), multiplierBtn.position.z);
    }

    void Update () {
        diamondText.text = WICGameManager.Instance.playerData.diamonds.ToString ();
    }
    #endregion

    public void ButtonClicked (Button btn) {
        HighLight (btn);
        Debug.Log ("Click");
        tabDelegate.SelectTab (btn.tag);
    }

    /// <summary>
    /// Assumes each tab button's first child carries its Text label. All labels are reset to white
    /// before the chosen one turns yellow, so exactly one tab stays highlighted.
    /// </summary>
    private void HighLight (Button btn) {
        foreach (Button _btn in TabButtons) {
            Text _txt = _btn.transform.GetChild (0).gameObject.GetComponent (typeof (Text)) as Text;
            _txt.color = Color.white;
        }
        btn.Select ();
        Text txt = btn.transform.GetChild (0).gameObject.GetComponent (typeof (Text)) as Text;
        txt.color = Color.yellow;
    }

    /// <summary>
    /// Only recolours; unlike ButtonClicked it never calls the delegate. If several buttons share
    /// the tag, the last one in the list ends up highlighted.
    /// </summary>
    public void SelectTab(string tabTag){
      foreach (Button _btn in TabButtons) {
            if (_btn.tag == tabTag) {
                HighLight (_btn);
            }
        }
    }

    /// <summary>
    /// Any tag that matches no case falls back to GroupBooster.
    /// </summary>
    private Group tagToGroup (string tag) {
        Group group = Group.GroupBooster;
        switch (tag) {
            case "GroupBooster":
                group = Group.GroupBooster;
                break;
            case "GroupUpgrades":
                group = Group.GroupUpgrades;
                break;
            case "GroupMultipliers":
                group = Group.GroupMultipliers;
                break;
            case "GroupShop":
                group = Group.GroupShop;
                break;
            default:
                break;
        }
        return group;
    }
}
