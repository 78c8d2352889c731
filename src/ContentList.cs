/*
 * Builds a horizontal list of SettingButtons from itemList and inserts an empty spacer object
 * before each run of same-group items. Each spacer is tagged with its group name. Tabs and
 * scrolling stay in step both ways: Scroll selects the tab whose spacer has moved past a left
 * threshold, and SelectTab snaps the content so that group's spacer lines up. As the buttons'
 * delegate, it also fills and positions a shared alert dialog while a button is pressed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RaldaNo.Localisation.Components;

public class ContentList : TabDelegate, SettingButtonDelegate
{
    public List<SettingItem> itemList;
    public GameObject prefab;

    public ScrollRect scrollRect;
    public Transform currentAlertDialog;

    /// <summary>
    /// These spacers are the snap targets for SelectTab. Booster spacers are kept only in Blanks,
    /// so SelectTab has no booster target.
    /// </summary>
    private GameObject GroupMultipliersBlank;
    private GameObject GroupShopBlank;
    private GameObject GroupUpgradesBlank;
    /// <summary>
    /// Spacers are stored in creation order. Scroll walks them in this order, so the last
    /// qualifying spacer is the tab left selected.
    /// </summary>
    private List<GameObject> Blanks;

    private RectTransform contentPanel;
    private float alertDialogX;

    public TabSelectController tabController;

    public WICGameManager manager;

    // Start is called before the first frame update
    void Start()
    {
        contentPanel = GetComponent<RectTransform>();
        // The dialog's starting x is saved so each press starts from the same place and the
        // 70-unit shifts do not accumulate.
        alertDialogX = currentAlertDialog.position.x;

        Blanks = new List<GameObject>();

        AddItems();
    }

    private void AddItems()
    {
        // Starting at null makes the first item always open a spacer.
        Group? lastGroup = null;

        for (int i = 0; i < itemList.Count; i++)
        {
            SettingItem item = itemList[i];

            GameObject itemObj = Instantiate(prefab);
            SettingButton btn = itemObj.GetComponent<SettingButton>();
            btn.setup(item);
            btn.settingDelegate = this;

            switch (item.group)
            {
                case Group.GroupBooster:
                    // label color
                    btn.titleLabel.color = Color.white;
                    // A spacer is added only when the group differs from the previous item's. A
                    // group split into two runs gets two spacers, and its field then holds the
                    // later one. Booster spacers are 1 wide and the others 20.
                    if (lastGroup != Group.GroupBooster)
                    {
                        GameObject blank = new GameObject();
                        RectTransform rect = blank.AddComponent(typeof(RectTransform)) as RectTransform;
                        rect.sizeDelta = new Vector2(1, 0);
                        blank.transform.SetParent(transform);
                        Blanks.Add(blank);
                        blank.tag = item.group.ToString();
                    }
                    break;
                case Group.GroupMultipliers:
                    if (lastGroup != Group.GroupMultipliers)
                    {
                        GroupMultipliersBlank = new GameObject();
                        RectTransform rectBlank = GroupMultipliersBlank.AddComponent(typeof(RectTransform)) as RectTransform;
                        rectBlank.sizeDelta = new Vector2(20, 0);
                        GroupMultipliersBlank.transform.SetParent(transform);
                        Blanks.Add(GroupMultipliersBlank);
                        GroupMultipliersBlank.tag = item.group.ToString();
                    }
                    break;
                case Group.GroupShop:
                    if (lastGroup != Group.GroupShop)
                    {
                        GroupShopBlank = new GameObject();
                        RectTransform rectBlank = GroupShopBlank.AddComponent(typeof(RectTransform)) as RectTransform;
                        rectBlank.sizeDelta = new Vector2(20, 0);
                        GroupShopBlank.transform.SetParent(transform);
                        Blanks.Add(GroupShopBlank);
                        GroupShopBlank.tag = item.group.ToString();
                    }
                    break;
                case Group.GroupUpgrades:
                    if (lastGroup != Group.GroupUpgrades)
                    {
                        GroupUpgradesBlank = new GameObject();
                        RectTransform rectBlank = GroupUpgradesBlank.AddComponent(typeof(RectTransform)) as RectTransform;
                        rectBlank.sizeDelta = new Vector2(20, 0);
                        GroupUpgradesBlank.transform.SetParent(transform);
                        Blanks.Add(GroupUpgradesBlank);
                        GroupUpgradesBlank.tag = item.group.ToString();
                    }
                    break;
            }

            lastGroup = item.group;
            // Passing false keeps the prefab's local layout values. The spacers are parented with
            // the default instead.
            itemObj.transform.SetParent(transform, false);
        }

        // The first spacer's tag picks the initial tab. With an empty itemList, Blanks is empty
        // and this index throws.
        tabController.SelectTab(Blanks[0].tag);
    }

    /// <summary>
    /// For each spacer, takes its x in the scrollRect's local space and subtracts vector2.x. Any
    /// result below -180 selects that spacer's tab. For example, a spacer at local x -200 with
    /// vector2.x 0 gives -200 and is selected.
    /// </summary>
    public void Scroll(Vector2 vector2)
    {
        foreach (GameObject blank in Blanks)
        {
            RectTransform rect = blank.GetComponent<RectTransform>();
            float blankXInScrollRect = scrollRect.transform.InverseTransformPoint(rect.position).x;
            float distance = blankXInScrollRect - vector2.x;
            if (distance < -180)
            {
                tabController.SelectTab(blank.tag);
            }
        }
    }

    public void ItemPressed(SettingButton settingButton)
    {
        GameObject messageObj = currentAlertDialog.Find("Message").gameObject;
        // The item's alert string is passed through I18nManager.__ before display.
        messageObj.GetComponent<Text>().text = I18nManager.__(settingButton.item.alert);

        // Putting x back to the saved value first makes the checks below measure from the same
        // base on every press.
        currentAlertDialog.position = new Vector3(alertDialogX, currentAlertDialog.position.y, currentAlertDialog.position.z);
        Vector3 worldPointStart = Camera.main.ScreenToWorldPoint(currentAlertDialog.position);
        Vector3 worldPointEnd = Camera.main.ScreenToWorldPoint(settingButton.transform.position);
        // When the button, with a 0.2 margin, is at least 2.5 world units left of the dialog, the
        // dialog moves 70 left, and the reverse for the right. For example, dialog at 0 and button
        // at -2.4 gives -2.6 <= -2.5, so it shifts left.
        if (worldPointEnd.x - 0.2 <= worldPointStart.x - 2.5)
        {
            currentAlertDialog.transform.position = new Vector3(currentAlertDialog.transform.position.x - 70, currentAlertDialog.transform.position.y, currentAlertDialog.transform.position.z);
        }
        else if (worldPointEnd.x + 0.2 >= worldPointStart.x + 2.5)
        {
            currentAlertDialog.transform.position = new Vector3(currentAlertDialog.transform.position.x + 70, currentAlertDialog.transform.position.y, currentAlertDialog.transform.position.z);
        }

        GameObject marker = currentAlertDialog.Find("Mark").gameObject;
        // Only the marker's x changes, and it is set to the button's screen x so the marker points
        // at the pressed button.
        marker.transform.position = new Vector3(Camera.main.WorldToScreenPoint(worldPointEnd).x, marker.transform.position.y, marker.transform.position.z);

        currentAlertDialog.gameObject.SetActive(true);
    }

    public void ItemPressCanceled()
    {
        currentAlertDialog.gameObject.SetActive(false);
    }

    override public void SelectTab(string tabTag)
    {
        // Enum.Parse throws if the tag is not a Group name.
        Group group = (Group)Enum.Parse(typeof(Group), tabTag);

        // Groups without a spacer field, such as GroupBooster, keep the content itself as the
        // target. SnapTo then computes 0 and returns the content to anchored x 0.
        RectTransform rect = GetComponent<RectTransform>();

        switch (group)
        {
            case Group.GroupMultipliers:
                rect = GroupMultipliersBlank.GetComponent<RectTransform>();
                break;
            case Group.GroupUpgrades:
                rect = GroupUpgradesBlank.GetComponent<RectTransform>();
                break;
            case Group.GroupShop:
                rect = GroupShopBlank.GetComponent<RectTransform>();
                break;
        }

        SnapTo(rect);
    }

    void SnapTo(RectTransform target)
    {
        // Forcing a canvas update makes the layout positions of newly added or moved children
        // current before they are read.
        Canvas.ForceUpdateCanvases();

        // The content's x minus the spacer's x in the scrollRect's space is the spacer's offset
        // inside the content, negated. This makes the result independent of the current scroll.
        // For example, content at -100 with the spacer at 200 gives -300.
        float posX = scrollRect.transform.InverseTransformPoint(contentPanel.position).x - scrollRect.transform.InverseTransformPoint(target.position).x;

        contentPanel.anchoredPosition = new Vector2(posX, contentPanel.anchoredPosition.y);
    }
}
