using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manager of the mainMenu panel
/// </summary>
public class MainMenuPanelManager : MonoBehaviour, UIElement {
    // UI objects
    private GameObject continueTextMesh;
    private GameObject resetTextMesh;
    private GameObject closeTextMesh;

    private UIElementStatusEnum status = UIElementStatusEnum.Idle;
    // local vars
    private UIJobResultEnum result;


    public UIElementStatusEnum getStatus() { return status; }

    /// <returns>Result type</returns>
    public UIJobResultEnum getResult() { return result; }
    private void setResult(UIJobResultEnum newResult) { result = newResult; }

    /// <summary>
    /// Initialization
    /// </summary>
    void Start() {
        // mainmenu init
        continueTextMesh = transform.Find("ContinueTextMesh").gameObject;
        resetTextMesh = transform.Find("ResetTextMesh").gameObject;
        closeTextMesh = transform.Find("CloseTextMesh").gameObject;
    }

    /// <summary>
    /// Opens mainMenu (animation start)
    /// </summary>
    public void NewMainMenu() {
        // The highlighted choice is reset to 1 (Continue) each time the menu opens.
        GetComponent<Animator>().SetInteger("Choice", 1);
        status = UIElementStatusEnum.Working;
        GetComponent<Animator>().SetBool("Show", true);
        // Clearing the result lets the next "ready" event record a new choice.
        result = UIJobResultEnum.Undefined;
    }

    /// <summary>
    /// Animations callback points to play audios (in next versions)
    /// </summary>
    /// <param name="action">It can be CV_open, CH_open, start_dialog, end_dialog</param>
    public void ClipPlayback(string action) {
        // update mainmenu panel status / return
        if (action == "ready") {
            status = UIElementStatusEnum.Idle;
            // Only the first "ready" after the menu opens records a choice; later events keep it.
            if (result == UIJobResultEnum.Undefined) {
                // The animator's Choice value maps to the result: 1 is MMContinue, 2 is MMReset,
                // and anything else is MMClose.
                if (GetComponent<Animator>().GetInteger("Choice") == 1) {
                    result = UIJobResultEnum.MMContinue;
                }
                else if (GetComponent<Animator>().GetInteger("Choice") == 2) {
                    result = UIJobResultEnum.MMReset;
                }
                else {
                    result = UIJobResultEnum.MMClose;
                }
            }
        }
        else {
            // Every action other than "ready" just plays the panel's clip.
            GameObject.Find("UIManager").GetComponent<UIManager>().playAudio(GetComponent<AudioSource>().clip, 1.0f);
        }
    }
}
