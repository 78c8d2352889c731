/*
 * The start: loads the scene, then plays the engine's part from standard input, one command a line
 * (frames, clicks, touches, drags, contacts, network, quitting), and prints what each command
 * changed on screen. README lists the commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads one command per line from standard input, turns it into engine events on the scene, and
/// after each command prints only the parts of the screen that changed.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per simulated frame; "wait 0.5" becomes 0.5 / 0.02 = 25 calls to Host.Frame, and
    /// "wait 1" becomes 50.
    /// </summary>
    const float FrameTime = 0.02f;

    public static int Main()
    {
        Scene.Load();
        // One frame runs before the first snapshot, so what the components set up in that frame
        // already shows in the first printout.
        Host.Frame(FrameTime);
        // Keeps the previous snapshot so that later commands can print only the lines that differ
        // from it.
        List<string> shown = State();
        shown.ForEach(Console.WriteLine);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splits off only the command word, so any spaces inside the argument stay part of it;
            // the second piece can keep leading blanks, which is why the argument is trimmed again
            // below.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string arg = words.Length > 1 ? words[1].Trim() : "";
            // A bad number or an unknown command raises FormatException and echoes the line with
            // "?"; the state is still compared afterwards, and any other exception ends the
            // program.
            try
            {
                // Run returns false only for "quit", and the loop then ends at once without
                // printing a state.
                if (!Run(words[0], arg)) return 0;
            }
            catch (FormatException)
            {
                Console.WriteLine("? " + line);
            }
            Host.Flush();
            List<string> now = State();
            // Enumerable.Except is a set difference, so equal lines print once and lines that
            // disappeared are not reported; "state" prints every line instead.
            foreach (string entry in words[0] == "state" ? now : now.Except(shown)) Console.WriteLine(entry);
            if (words[0] == "state") Console.WriteLine("calls: " + string.Join("; ", Host.Calls));
            shown = now;
        }
        return 0;
    }

    /// <summary>
    /// Maps one command word to clicks, pointer events, drags, contacts, frames or network changes,
    /// and returns false only when the program should stop.
    /// </summary>
    static bool Run(string command, string arg)
    {
        WICGameManager manager = WICGameManager.Instance;
        switch (command)
        {
            case "wait":
                // Math.Round rounds half to even, so a duration whose frame count is exactly x.5
                // goes to the nearest even number of frames.
                int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameTime);
                for (int i = 0; i < frames; i++) Host.Frame(FrameTime);
                break;
            case "click":
                SettingButton item = Item(arg);
                // An item tag clicks the purchase button that fits the item's group; any other
                // argument clicks the first object with a Button whose name starts with it.
                Button button = item != null ? PurchaseButton(item) : Matches(arg).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
                if (!Host.Click(button)) Console.WriteLine("(nothing to click: " + arg + ")");
                // Clicks and up/down steps run one frame even when nothing was clicked, so effects
                // that wait for the next update still show.
                Host.Frame(FrameTime);
                break;
            case "up":
            case "down":
                // Up and down need an item tag; any other argument raises FormatException and is
                // echoed with "?".
                SettingButton tuned = Item(arg) ?? throw new FormatException();
                if (!Host.Click(command == "up" ? tuned.upBtn : tuned.downBtn)) Console.WriteLine("(disabled)");
                Host.Frame(FrameTime);
                break;
            case "press":
            case "release":
                // No frame runs here, so a press and a release can bracket a "wait" that holds the
                // pointer down.
                foreach (GameObject o in Targets(arg)) Host.Pointer(o, command == "press" ? "OnPointerDown" : "OnPointerUp");
                break;
            case "scroll":
                Host.Drag(GameObject.Find("ScrollView").GetComponent<ScrollRect>(), float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "hit":
                // First throws when no object carries the tag; that exception is not a
                // FormatException, so Main does not catch it.
                GameObject striker = Tooth();
                foreach (GameObject o in Matches(arg)) Host.Contact(o, "OnCollisionEnter2D", striker, striker.transform.position);
                break;
            case "grind":
                GameObject gear = manager.leftGear.gameObject;
                GameObject tooth = Tooth();
                foreach (GameObject o in Matches(arg))
                {
                    // Each matching object is pressed against both the left gear and a tooth for
                    // at most 250 frames (5 s). The loop stops early once Unity's overloaded ==
                    // reports the object destroyed.
                    for (int i = 0; i < 250 && o != null; i++)
                    {
                        Host.Contact(o, "OnCollisionStay2D", gear, o.transform.position);
                        Host.Contact(o, "OnCollisionStay2D", tooth, o.transform.position);
                        Host.Frame(FrameTime);
                    }
                }
                break;
            case "exit":
                GameObject barrier = GameObject.Find("ExitBarrier");
                foreach (GameObject o in Matches(arg)) Host.Contact(o, "OnTriggerExit2D", barrier, o.transform.position);
                break;
            case "offline":
            case "online":
                // A frame follows the change so the game can notice the new reachability before
                // the next printout.
                Application.internetReachability = command == "offline" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                Host.Frame(FrameTime);
                break;
            case "state":
                break;
            case "quit":
                Host.Quit();
                Console.WriteLine("saved and quit");
                return false;
            default:
                throw new FormatException();
        }
        return true;
    }

    /// <summary>
    /// This is a prefix match: "Brick" matches both Brick10(Clone) and Brick20(Clone), in the order
    /// Host.Objects gives.
    /// </summary>
    static GameObject[] Matches(string name)
    {
        return Host.Objects.Where(o => o.name.StartsWith(name)).ToArray();
    }

    /// <summary>
    /// An item tag picks that one settings item; otherwise every object whose name starts with the
    /// argument is picked.
    /// </summary>
    static GameObject[] Targets(string nameOrTag)
    {
        SettingButton item = Item(nameOrTag);
        return item != null ? new[] { item.gameObject } : Matches(nameOrTag);
    }

    static GameObject Tooth()
    {
        return Host.Objects.First(o => o.tag == "RightTooth");
    }

    public static SettingButton Item(string tag)
    {
        ItemTag itemTag;
        // The tag may be given with or without its prefix: "Booster2" fails the first parse, and
        // "ItemTagBooster2" then succeeds. Enum.TryParse also takes numbers, so an argument like
        // "3" is read as an item tag.
        if (!Enum.TryParse(tag, out itemTag) && !Enum.TryParse("ItemTag" + tag, out itemTag)) return null;
        // Returns null until the settings list holds an item with this tag.
        return Host.Objects.Select(o => o.GetComponent<SettingButton>()).FirstOrDefault(b => b != null && b.item.tag == itemTag);
    }

    public static Button PurchaseButton(SettingButton item)
    {
        // Boosters are bought by video and multipliers with diamonds; upgrades and shop items use
        // the upgrade button.
        switch (item.item.group)
        {
            case Group.GroupBooster: return item.videoBtn;
            case Group.GroupMultipliers: return item.diamonBtn;
            default: return item.upgradeBtn;
        }
    }

    static string Shown(GameObject o)
    {
        // activeInHierarchy is false when any parent is inactive, so a label inside a hidden view
        // counts as hidden.
        return o != null && o.activeInHierarchy ? "shown" : "hidden";
    }

    /// <summary>What the screen shows, one entry a line.</summary>
    static List<string> State()
    {
        WICGameManager manager = WICGameManager.Instance;
        PlayerData data = manager.playerData;
        List<string> state = new List<string>();
        state.Add("level: " + manager.lvlTxt.text + ", level-up button " + (manager.lvlUpBtn.interactable ? "lit" : "dim"));
        state.Add(string.Format(CultureInfo.InvariantCulture, "exp: {0:0.##} (bar {1:0.00})", data.exp, manager.progressBar.progress));
        state.Add("money: " + manager.moneyLbl.text + " (" + manager.subMoneyLbl.text + ")");
        state.Add("diamonds: " + data.diamonds + " (label " + GameObject.Find("DiamondText")?.GetComponent<Text>().text + ")");
        state.Add("multiplier: x" + data.multiplier + ", badge " + Shown(manager.multiplierBtn.gameObject) + " \"" + manager.multiplierText.text + "\", alert " + Shown(GameObject.Find("MultiplierAlert")));
        state.Add(string.Format(CultureInfo.InvariantCulture, "booster: x{0} for {1}s", data.booster, data.boosterTime));
        GearScript left = manager.leftGear;
        // Scene.Gear gives each gear three children (Donut, Core, Mask) before any tooth, so teeth
        // are the children from index 3 on. The scale comes from the first tooth, or 0 when there
        // is none.
        state.Add(string.Format(CultureInfo.InvariantCulture, "gears: {0} teeth a gear at scale {1}, turning {2:0.#} and {3:0.#} deg/s, rim {4}, mask {5}; conveyor speed {6}",
            left.transform.childCount - 3, left.transform.childCount > 3 ? left.transform.GetChild(3).localScale.x : 0,
            left.GetComponent<Rigidbody2D>().angularVelocity, manager.rightGear.GetComponent<Rigidbody2D>().angularVelocity,
            left.donutOutside.color == Color.red ? "red" : "white", Shown(left.mask.gameObject), manager.bottomSurface.speed));
        // Spawned root objects are grouped by name, for example three bricks become
        // "Brick10(Clone) x3". They are sorted so the line stays the same when nothing changed and
        // is then left out of the diff.
        state.Add("on screen: " + string.Join(", ", Host.Objects.Where(o => o.transform.parent == null && o.name.Contains("(Clone)"))
            .GroupBy(o => o.name).OrderBy(g => g.Key).Select(g => g.Key + " x" + g.Count())));
        CBonusView popup = Host.Objects.Select(o => o.GetComponent<CBonusView>()).FirstOrDefault(v => v != null);
        // Only the popup labels that are active are joined. The double button reads "none" when it
        // is hidden, otherwise "on" or "off" by whether it is interactable.
        state.Add(popup == null ? "popup: none" : "popup: " + string.Join(" | ", new[] { popup.titleLbl, popup.contentLbl, popup.moneyLbl }
            .Where(t => t.gameObject.activeSelf).Select(t => t.text)) + ", double " + (popup.doubleCollectBtn.gameObject.activeSelf ? (popup.doubleCollectBtn.interactable ? "on" : "off") : "none"));
        Image ring = manager.bonusBtn.GetComponent<CBonusBtn>().indicator;
        state.Add(string.Format(CultureInfo.InvariantCulture, "bonus button: {0} (ring {1:0.00})", Shown(manager.bonusBtn.gameObject), ring.fillAmount));
        Transform alert = GameObject.Find("TabBar").GetComponent<TabSelectController>().currentAlertDialog;
        state.Add(string.Format(CultureInfo.InvariantCulture, "alert: {0} \"{1}\" at x {2:0}, mark at x {3:0}", Shown(alert.gameObject), alert.Find("Message").GetComponent<Text>().text, alert.position.x, alert.Find("Mark").position.x));
        state.Add("options: " + Shown(manager.optionsView.gameObject));
        TabSelectController tabs = GameObject.Find("TabBar").GetComponent<TabSelectController>();
        // A tab counts as selected when its label is yellow. Scene gives each tab its label as its
        // only child and creates it white.
        state.Add("tab: " + string.Join(", ", tabs.TabButtons.Where(b => b.transform.GetChild(0).GetComponent<Text>().color == Color.yellow).Select(b => b.name)));
        state.Add(string.Format(CultureInfo.InvariantCulture, "list: at x {0:0}", GameObject.Find("Content").GetComponent<RectTransform>().anchoredPosition.x));
        foreach (SettingButton item in Host.Objects.Select(o => o.GetComponent<SettingButton>()).Where(b => b != null))
        {
            Button buy = PurchaseButton(item);
            // VideoBtn has no "Text" child, so the price lookup gives null and the bracket shows
            // "video".
            Text price = buy.transform.Find("Text")?.GetComponent<Text>();
            // The tag name without its "ItemTag" prefix matches the argument that Item accepts.
            // The down/up part appears only while the up button is active.
            state.Add("  " + item.item.tag.ToString().Substring("ItemTag".Length) + ": " + item.titleLabel.text + " " + (item.valueLabel.gameObject.activeSelf ? item.valueLabel.text : "") + " " + item.unitLabel.text
                + " [" + (price != null ? price.text : "video") + (buy.interactable ? "" : ", disabled") + "]"
                + (item.upBtn.gameObject.activeSelf ? " down " + (item.downBtn.interactable ? "on" : "off") + " up " + (item.upBtn.interactable ? "on" : "off") : ""));
        }
        return state;
    }
}
