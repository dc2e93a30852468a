using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manager of the information panel
/// </summary>
public class InfoPanelManager : MonoBehaviour, UIElement {
    // UI object
    private GameObject textMesh;



    private UIElementStatusEnum status = UIElementStatusEnum.Idle;
    // local vars
    private UIJobResultEnum result;



    /// <returns>Panel status</returns>
    public UIElementStatusEnum getStatus() { return status; }

    /// <returns>Result type</returns>
    public UIJobResultEnum getResult() { return result; }
    /// <summary>
    /// Nothing in this class calls setResult, so getResult gives the default value unless something
    /// else sets it.
    /// </summary>
    private void setResult(UIJobResultEnum newResult) { result = newResult; }

    /// <summary>
    /// Initialization
    /// </summary>
    void Start () {
        // UI object init
        textMesh = transform.Find("TextMesh").gameObject;
    }

    /// <summary>
    /// Opens panel and sets new info line (animation start)
    /// </summary>
    /// <param name="newInfoText">New info line</param>
    public void NewInfo(string newInfoText) {
        // The text is set before the Show animation starts, so the panel never appears with the
        // old line.
        textMesh.GetComponent<TextMesh>().text = newInfoText;
        // UIManager waits while this is Working; only code outside this class can set it back to
        // Idle.
        status = UIElementStatusEnum.Working;
        GetComponent<Animator>().SetBool("Show", true);
    }

    /// <summary>
    /// Animations callback points to play audios (in next versions)
    /// </summary>
    /// <param name="action">It can be CV_open, CH_open, start_dialog, end_dialog</param>
    public void ClipPlayback(string action) {
        // Every animation event plays the same clip, whatever the action value is.
        GameObject.Find("UIManager").GetComponent<UIManager>().playAudio(GetComponent<AudioSource>().clip, 1.0f);
    }
}
