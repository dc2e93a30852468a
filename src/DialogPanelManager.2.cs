using UnityEngine;

/// <summary>
/// Manager of the dialog panel
/// </summary>
public class DialogPanelManager : MonoBehaviour, UIElement {
    // UI objects
    private GameObject textMesh;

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
        // UI objects init
        textMesh = transform.Find("TextMesh").gameObject;
    }

    /// <summary>
    /// Opens panel and sets new dialog line (animation start)
    /// </summary>
    /// <param name="newDialogText">New dialog line</param>
    public void NewDialog(string newDialogText) {
        textMesh.GetComponent<TextMesh>().text = newDialogText;
        // Like the info panel, this class never sets the status back to Idle, so UIManager's
        // dialog step is held until that happens elsewhere.
        status = UIElementStatusEnum.Working;
        GetComponent<Animator>().SetBool("Show", true);
    }

    /// <summary>
    /// Animations callback points to play audios (in next versions)
    /// </summary>
    /// <param name="action">It can be CV_open, CH_open, start_dialog, end_dialog</param>
    public void ClipPlayback(string action) {
        // The action argument is ignored; the panel's own AudioSource clip is played through the
        // UIManager.
        GameObject.Find("UIManager").GetComponent<UIManager>().playAudio(GetComponent<AudioSource>().clip, 1.0f);
    }
}
