// The example's scenes, built in code as Unity would load them from the scene files: just the
// objects and components that the scripts look up, are attached to or are wired to. Art and
// sound are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a scene's objects from its name whenever SceneManager calls it as sceneBuilder, as set by
/// Program and by the tests. The intro gets only an animated camera and a fade panel. Every other
/// name gets the same canvas, music source and GameManager object, and then one of two layouts. The
/// map gets a player that moves in x and y, a following camera, and one portal per key of
/// Constants.DECODE_PORTAL_DISTANCE. Any other name gets a level whose player moves only along x,
/// with a question book and an exit. Program finds objects by the names given here, and DataManager
/// is handed the player and camera last, once both exist.
/// </summary>
public static class Scenes
{
    public const string INTRO_SCENE_NAME = "Intro";

    // where each landmark's portal stands on the map; the player starts at (-7.6, 36.7)
    public static readonly Dictionary<string, Vector3> PORTAL_POSITIONS = new Dictionary<string, Vector3>
    {
        {Constants.CASTELLO_BUONCONSIGLIO_SCENE_NAME, new Vector3(-7.6f, 44.7f, 0f)},
        {Constants.CATTEDRALE_SAN_VIGILIO_SCENE_NAME, new Vector3(-7.6f, 28.7f, 0f)},
        {Constants.CHIESA_SAN_PIETRO_E_PAOLO_SCENE_NAME, new Vector3(-1.6f, 36.7f, 0f)},
        {Constants.PALAZZO_PRETORIO_SCENE_NAME, new Vector3(-13.6f, 36.7f, 0f)},
        {Constants.PALAZZO_VESCOVO_SCENE_NAME, new Vector3(-1.6f, 42.7f, 0f)},
        {Constants.PALAZZO_THUN_SCENE_NAME, new Vector3(-13.6f, 30.7f, 0f)}
    };

    public static void Build(string sceneName)
    {
        if (sceneName == INTRO_SCENE_NAME) {
            BuildIntro();
            return;
        }
        BuildCanvas();
        new GameObject("MainAudioSource", typeof(AudioSource));
        GameObject managers = new GameObject("GameManager", typeof(FlowManager), typeof(DataManager), typeof(ParamsManager), typeof(ScreenOrientationManager));
        ParamsManager paramsManager = managers.GetComponent<ParamsManager>();
        // The clips are blank and only their names matter: AudioSource.PlayOneShot prints the
        // name, as in "sound: ui-click at volume 0.50".
        paramsManager.uiClickAudioClip = new AudioClip { name = "ui-click" };
        paramsManager.uiOKAudioClip = new AudioClip { name = "ui-ok" };
        paramsManager.uiKOAudioClip = new AudioClip { name = "ui-ko" };

        GameObject player, camera;
        // Any scene name other than the map's builds a level, so every landmark reached through a
        // portal gets the same level layout.
        if (sceneName == Constants.MAPPA_SCENE_NAME) {
            player = new GameObject("Player", typeof(Rigidbody2D), typeof(MapPlayerController));
            camera = new GameObject("Main Camera", typeof(Camera), typeof(MapCamera));
            camera.GetComponent<Camera>().orthographicSize = 7f;
            camera.GetComponent<MapCamera>().targetObject = player;
            foreach (string portalName in Constants.DECODE_PORTAL_DISTANCE.Keys) {
                GameObject portal = new GameObject(portalName, typeof(Animator), typeof(MapPortal));
                MapPortal mapPortal = portal.GetComponent<MapPortal>();
                // The scene to load is the portal's name without "Portale ", so "Portale Castello
                // Buonconsiglio" loads "Castello Buonconsiglio". That name must also be a key of
                // PORTAL_POSITIONS, or the lookup below throws KeyNotFoundException.
                mapPortal.sceneName = portalName.Substring("Portale ".Length);
                mapPortal.targetObject = player;
                portal.transform.position = PORTAL_POSITIONS[mapPortal.sceneName];
            }
        } else {
            new GameObject("VentoAudioSource", typeof(AudioSource));
            player = new GameObject("Player", typeof(Rigidbody2D), typeof(Animator), typeof(LevelPlayerController));
            player.transform.position = new Vector3(-5f, 0f, 0f);
            // With y frozen, Rigidbody2D.Step zeroes the vertical velocity every step, so the
            // player starting at x = -5 only walks along x.
            player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            camera = new GameObject("Main Camera", typeof(Camera), typeof(LevelCamera));
            camera.GetComponent<Camera>().orthographicSize = 9.2f;
            LevelCamera levelCamera = camera.GetComponent<LevelCamera>();
            levelCamera.targetObject = player;
            levelCamera.leftXEdge = -10f;
            levelCamera.rightXEdge = 20f;
            // The exit at x = -9 triggers within radius 1, so a player walking left from x = -5
            // reaches it once past x = -8, 3 units away.
            new GameObject("QuestionBook", typeof(QuestionBook)).transform.position = new Vector3(15f, 0f, 0f);
            GameObject exit = new GameObject("Portale Uscita", typeof(Collider2D));
            exit.tag = "Livelli Portale";
            exit.transform.position = new Vector3(-9f, 0f, 0f);
            exit.GetComponent<Collider2D>().radius = 1f;
        }
        // With mass 0.05, AddForce adds 20 × force × deltaTime to the velocity. Drag 2 divides the
        // velocity by 1 + 2 × deltaTime each step, for example by 1.04 at 0.02 s.
        player.GetComponent<Rigidbody2D>().mass = 0.05f;
        player.GetComponent<Rigidbody2D>().drag = 2f;
        camera.tag = "MainCamera";
        // A ray from Camera.ScreenPointToRay starts at the camera's z and points along +z, so at z
        // = -10 it meets the z = 0 plane that Physics.Raycast hits, 10 units ahead.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        managers.GetComponent<DataManager>().player = player;
        managers.GetComponent<DataManager>().camera = camera;
    }

    private static void BuildIntro()
    {
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(Animator), typeof(InitCamera));
        camera.tag = "MainCamera";
        camera.GetComponent<Animator>().clipLength = 3f;
        // Both clips last 3 s, and Animator reports End once 3 s have run; the intro test expects
        // the intro at 2.9 s and the map at 3.1 s.
        new GameObject("FadePanel", typeof(RectTransform), typeof(Animator)).GetComponent<Animator>().clipLength = 3f;
    }

    private static void BuildCanvas()
    {
        GameObject canvas = Child("Canvas", null, typeof(UIManager), typeof(AudioSource));
        Child("BackgroundPanel", canvas, typeof(CanvasGroup), typeof(BackgroundPanelManager));

        GameObject info = Panel("InfoPanel", canvas, typeof(InfoPanelManager));
        Label("TextPanelText", Child("TextPanel", info, typeof(LayoutElement)), string.Empty);
        GameObject infoButtons = Child("ButtonsPanel", info, typeof(LayoutElement), typeof(HorizontalLayoutGroup));
        AddButton(infoButtons, "A", "OK", () => info.GetComponent<InfoPanelManager>().ManageAnswer());

        GameObject dialog = Panel("DialogPanel", canvas, typeof(DialogPanelManager));
        Label("TextPanelText", Child("TextPanel", dialog, typeof(LayoutElement)), string.Empty);
        GameObject dialogButtons = Child("ButtonsPanel", dialog, typeof(LayoutElement), typeof(HorizontalLayoutGroup));
        // A is No (answer 1) and B is Sì (answer 2), so the tests start a quiz with click
        // DialogPanel B.
        AddButton(dialogButtons, "A", "No", () => dialog.GetComponent<DialogPanelManager>().ManageAnswer(1));
        AddButton(dialogButtons, "B", "Sì", () => dialog.GetComponent<DialogPanelManager>().ManageAnswer(2));

        GameObject question = Panel("QuestionPanel", canvas, typeof(QuestionPanelManager));
        Label("TextPanelText", Child("TextPanel", question, typeof(LayoutElement)), string.Empty);
        GameObject questionButtons = Child("ButtonsPanel", question, typeof(LayoutElement), typeof(VerticalLayoutGroup));
        for (int i = 1; i <= 4; i++) {
            // index is copied because every lambda would otherwise capture the single loop
            // variable i, and all four buttons would pass 5.
            int index = i;
            AddButton(questionButtons, "ABCD".Substring(i - 1, 1), string.Empty, () => question.GetComponent<QuestionPanelManager>().ManageAnswer(index));
        }

        GameObject stats = Panel("StatsPanel", canvas, typeof(StatsPanelManager));
        Label("TitlePanelText", Child("TitlePanel", stats, typeof(LayoutElement)), "Statistiche");
        GameObject statsText = Child("TextPanel", stats, typeof(LayoutElement), typeof(HorizontalLayoutGroup));
        foreach (string column in new[] { "A", "B" }) {
            GameObject statsColumn = Child("TextPanelPanel" + column, statsText, typeof(LayoutElement));
            foreach (char row in "ABCDEF") Label("TextPanelPanel" + column + "Text" + row, statsColumn, string.Empty);
        }
        GameObject statsButtons = Child("ButtonsPanel", stats, typeof(LayoutElement), typeof(HorizontalLayoutGroup));
        AddButton(statsButtons, "A", "OK", () => stats.GetComponent<StatsPanelManager>().ManageAnswer());

        GameObject menu = Panel("MainMenuPanel", canvas, typeof(MainMenuPanelManager));
        Label("TitlePanelText", Child("TitlePanel", menu, typeof(LayoutElement)), "Menu");
        GameObject menuButtons = Child("ButtonsPanel", menu, typeof(LayoutElement), typeof(VerticalLayoutGroup));
        AddButton(menuButtons, "A", "Continua", () => menu.GetComponent<MainMenuPanelManager>().ManageAnswer(1));
        AddButton(menuButtons, "B", "Azzera", () => menu.GetComponent<MainMenuPanelManager>().ManageAnswer(2));
        AddButton(menuButtons, "C", "Esci", () => menu.GetComponent<MainMenuPanelManager>().ManageAnswer(3));
        Label("FooterPanelText", Child("FooterPanel", menu, typeof(LayoutElement)), string.Empty);

        GameObject menuIcon = Child("MainMenuIcon", canvas, typeof(CanvasGroup), typeof(Button), typeof(UIIconManager));
        menuIcon.GetComponent<Button>().onClick.AddListener(() => menuIcon.GetComponent<UIIconManager>().OpenWindow(1));
        GameObject statsIcon = Child("StatsIcon", canvas, typeof(CanvasGroup), typeof(Button), typeof(UIIconManager));
        statsIcon.GetComponent<Button>().onClick.AddListener(() => statsIcon.GetComponent<UIIconManager>().OpenWindow(2));
    }

    private static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        Type[] types = new Type[components.Length + 1];
        types[0] = typeof(RectTransform);
        // RectTransform goes ahead of the listed components on every UI object, so
        // Program.OnScreen can cast the transform; a null parent leaves the object at the root.
        components.CopyTo(types, 1);
        GameObject child = new GameObject(name, types);
        if (parent != null) child.transform.parent = parent.transform;
        return child;
    }

    private static GameObject Panel(string name, GameObject canvas, Type manager)
    {
        return Child(name, canvas, typeof(VerticalLayoutGroup), typeof(CanvasGroup), manager);
    }

    private static void Label(string name, GameObject parent, string text)
    {
        Child(name, parent, typeof(Text)).GetComponent<Text>().text = text;
    }

    private static void AddButton(GameObject buttonsPanel, string letter, string label, Action onClick)
    {
        GameObject button = Child("ButtonsPanelButton" + letter, buttonsPanel, typeof(Button));
        button.GetComponent<Button>().onClick.AddListener(onClick);
        // The label is the button's only child, which Program.PrintChildren reads as child 0. The
        // button's name ends in its letter, which Click looks up and Print shows in brackets.
        Label("ButtonsPanelButton" + letter + "Text", button, label);
    }
}
