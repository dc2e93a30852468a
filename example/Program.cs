// The example plays Unity's part: it hands the stand-in engine the scene builder, starts in the
// intro scene, turns the commands typed on standard input into the input Unity would deliver, and
// after each command prints what a player would see. Usage: dotnet run --project example [-- --data DIR]
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text. Main installs Scenes.Build as the scene builder, loads the intro,
/// runs one frame and prints the state. After that, each input line is echoed after "&gt; ", run
/// through Execute, and followed by the state again. Execute turns a command into input values
/// (mouse position and button, device orientation) or into direct calls (pointer handlers,
/// SendMessage, onClick), and advances time through PlayerLoop. Tap and Click refuse what a player
/// could not reach, judging this only from a CanvasGroup flag and a RectTransform's offsetMax.x.
/// Print finds objects by their scene names and writes out positions, open portals, volumes, shown
/// icons and the text of each shown panel.
/// </summary>
public static class Program
{
    private static readonly string[] PANEL_NAMES = { "InfoPanel", "DialogPanel", "QuestionPanel", "StatsPanel", "MainMenuPanel" };

    public static void Main(string[] args)
    {
        // With the invariant culture, float.Parse reads "2.5" and ToString writes "0.220" with a
        // dot whatever the machine's locale; both the commands and the tests' expected output
        // depend on this.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length == 2 && args[0] == "--data") Application.persistentDataPath = args[1];
        SceneManager.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene(Scenes.INTRO_SCENE_NAME);
        PlayerLoop.Frame();
        Print();
        string line;
        // The loop ends at end of input, or before the next line is read once
        // Application.quitRequested is set, so commands after a quitting one never run.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // quit is checked before the echo, so it adds no block to the output.
            if (words[0] == "quit") break;
            // The "> " prefix starts each command's block; the tests split the whole output on a
            // newline followed by it, so block 0 is the start and block i follows the i-th
            // command.
            Console.WriteLine("> " + line.Trim());
            string refusal = Execute(words);
            if (refusal != null) Console.WriteLine(refusal);
            Print();
        }
    }

    // Runs one command; returns a line that says why it was refused, or null.
    private static string Execute(string[] words)
    {
        switch (words[0]) {
            case "wait" when words.Length == 2:
                PlayerLoop.Run(float.Parse(words[1]));
                return null;
            case "hold" when words.Length == 4:
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f);
                // The button counts as held only while Run advances time and is released before
                // the command ends, so no later command sees it held.
                Input.mouseButtonHeld = true;
                PlayerLoop.Run(float.Parse(words[3]));
                Input.mouseButtonHeld = false;
                return null;
            case "tap" when words.Length > 1:
                // Joining the remaining words lets names with spaces, such as Portale Castello
                // Buonconsiglio, be tapped; runs of spaces collapse to one.
                return Tap(string.Join(" ", words, 1, words.Length - 1));
            case "click" when words.Length == 3:
                return Click(words[1], words[2]);
            case "turn" when words.Length == 2 && (words[1] == "portrait" || words[1] == "landscape"):
                Input.deviceOrientation = words[1] == "portrait" ? DeviceOrientation.Portrait : DeviceOrientation.LandscapeLeft;
                PlayerLoop.Frame();
                return null;
            // Commands with the wrong number of words, or turn with any other word, also end here.
            default:
                return "unknown command; use wait S, hold X Y S, tap NAME, click PANEL B, turn portrait|landscape or quit";
        }
    }

    // A short press: pointer events and OnClick for an icon, OnMouseDown/OnMouseUp for a world object.
    private static string Tap(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null) return "refused: no object named " + name;
        Button button = target.GetComponent<Button>();
        if (button == null) {
            target.SendMessage("OnMouseDown");
            PlayerLoop.Run(0.1f);
            target.SendMessage("OnMouseUp");
        } else {
            // An icon is refused while its CanvasGroup is not interactable, while it is parked off
            // screen, or while BackgroundPanel is on screen, so no tap reaches an icon under an
            // open panel.
            if (!IconShown(target) || OnScreen(GameObject.Find("BackgroundPanel"))) return "refused: " + name + " is not shown or a panel covers it";
            target.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
            PlayerLoop.Run(0.1f);
            target.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
            button.onClick.Invoke();
        }
        PlayerLoop.Frame();
        return null;
    }

    private static string Click(string panelName, string letter)
    {
        GameObject panel = GameObject.Find(panelName);
        if (panel == null || Array.IndexOf(PANEL_NAMES, panelName) < 0 || !OnScreen(panel)) return "refused: " + panelName + " is not on screen";
        Transform buttonObject = panel.transform.Find("ButtonsPanel").Find("ButtonsPanelButton" + letter);
        if (buttonObject == null) return "refused: " + panelName + " has no button " + letter;
        Button button = buttonObject.GetComponent<Button>();
        if (!button.interactable) return "refused: button " + letter + " of " + panelName + " is not interactable";
        // Unlike Tap, no time or frame passes here, so the state printed next shows only what the
        // listeners changed at once; later effects need a wait.
        button.onClick.Invoke();
        return null;
    }

    private static bool OnScreen(GameObject uiObject)
    {
        // A UI object counts as off screen only when offsetMax.x is exactly 9999; any other value
        // counts as on screen. The cast needs a RectTransform, which Scenes.Child gives every
        // canvas object.
        return ((RectTransform) uiObject.transform).offsetMax.x != 9999f;
    }

    private static bool IconShown(GameObject icon)
    {
        return icon.GetComponent<CanvasGroup>().interactable && OnScreen(icon);
    }

    private static void Print()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name + ", screen " + Screen.orientation);
        GameObject player = GameObject.Find("Player");
        if (player != null) {
            Animator animator = player.GetComponent<Animator>();
            Console.WriteLine("player: " + Show(player.transform.position) + ", rotation " + Show(player.transform.rotation.eulerAngles)
                + (animator != null && animator.GetBool("runAnimation") ? ", running" : string.Empty)
                + "; camera: " + Show(Camera.main.transform.position));
        }
        foreach (string portalName in Constants.DECODE_PORTAL_DISTANCE.Keys) {
            GameObject portal = GameObject.Find(portalName);
            if (portal != null && portal.GetComponent<Animator>().GetBool("runAnimation")) Console.WriteLine("open: " + portalName);
        }
        GameObject main = GameObject.Find("MainAudioSource"), wind = GameObject.Find("VentoAudioSource");
        if (main != null) Console.WriteLine("volume: " + main.GetComponent<AudioSource>().volume.ToString("0.000")
            + (wind != null ? ", wind " + wind.GetComponent<AudioSource>().volume.ToString("0.000") : string.Empty));
        foreach (string iconName in new[] { "MainMenuIcon", "StatsIcon" }) {
            GameObject icon = GameObject.Find(iconName);
            if (icon != null && IconShown(icon)) Console.WriteLine("icon: " + iconName);
        }
        foreach (string panelName in PANEL_NAMES) {
            GameObject panel = GameObject.Find(panelName);
            if (panel == null || !OnScreen(panel)) continue;
            Console.WriteLine("panel: " + panelName + " (alpha " + panel.GetComponent<CanvasGroup>().alpha.ToString("0.00") + ")");
            PrintChildren(panel.transform);
        }
    }

    private static void PrintChildren(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++) {
            Transform child = parent.GetChild(i);
            Button button = child.GetComponent<Button>();
            Text text = child.GetComponent<Text>();
            if (button != null) {
                string name = child.gameObject.name;
                // Prints the last letter of the button's name and the label of its first child;
                // for example ButtonsPanelButtonB labelled Sì gives "  [B] Sì". The disabled
                // colour is added only when the ColorBlock differs from Button's default, and this
                // is how the tests read an answer's marking.
                Console.WriteLine("  [" + name.Substring(name.Length - 1) + "] " + child.GetChild(0).GetComponent<Text>().text
                    + (button.interactable ? string.Empty : " (not interactable)")
                    + (button.colors.Equals(ColorBlock.defaultColorBlock) ? string.Empty : " colour " + Show(button.colors.disabledColor)));
            } else if (child.childCount > 1 && child.GetChild(0).childCount > 1) {
                // columns side by side: print them row by row
                for (int row = 0; row < child.GetChild(0).childCount; row++) {
                    string cells = string.Empty;
                    // Rows are counted from the first column, and each column is read at that row.
                    // The statistics table, two columns of six texts, therefore prints six lines
                    // that pair a place with its result.
                    for (int column = 0; column < child.childCount; column++) cells += "  " + child.GetChild(column).GetChild(row).GetComponent<Text>().text;
                    Console.WriteLine(" " + cells);
                }
            } else {
                if (text != null && text.text.Length > 0) Console.WriteLine("  " + text.text.Replace("\n", "\n  "));
                PrintChildren(child);
            }
        }
    }

    private static string Show(Vector3 v)
    {
        return "(" + v.x.ToString("0.00") + ", " + v.y.ToString("0.00") + ", " + v.z.ToString("0.00") + ")";
    }

    private static string Show(Color c)
    {
        // Each channel is scaled to 0–255, rounded and written as two hex digits, and alpha is
        // dropped. Math.Round rounds halves to even, so 0.5 × 255 = 127.5 becomes 128, written
        // "80".
        return "#" + ((int) Math.Round(c.r * 255)).ToString("X2") + ((int) Math.Round(c.g * 255)).ToString("X2") + ((int) Math.Round(c.b * 255)).ToString("X2");
    }
}
