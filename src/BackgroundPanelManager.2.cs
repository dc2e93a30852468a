using UnityEngine;

/// <summary>
/// Manager of the background panel
/// </summary>
public class BackgroundPanelManager : MonoBehaviour, UIElement {
    private UIElementStatusEnum status = UIElementStatusEnum.Idle;

    /// <returns>Panel status</returns>
    public UIElementStatusEnum getStatus() { return status; }

    /// <returns>Result type</returns>
    public UIJobResultEnum getResult() { return UIJobResultEnum.Undefined; }

    /// <summary>
    /// Opens background panel (animation start)
    /// </summary>
    public void ShowBackground() {
        // Set to Working here, but this class never sets it back to Idle, so ExecOpen and
        // ExecClose wait until something else makes the panel Idle.
        status = UIElementStatusEnum.Working;
        GetComponent<Animator>().SetBool("Show", true);
    }

    /// <summary>
    /// Closes background panel (animation start)
    /// </summary>
    public void HideBackground() {
        status = UIElementStatusEnum.Working;
        GetComponent<Animator>().SetBool("Show", false);
    }

    /// <summary>
    /// Animations callback points to play audios
    /// </summary>
    /// <param name="action">It can be CV_open, CH_open, start_dialog, end_dialog</param>
    public void ClipPlayback(string action) {
        // The action argument is ignored; every animation event plays this object's own
        // AudioSource clip through the UIManager.
        GameObject.Find("UIManager").GetComponent<UIManager>().playAudio(GetComponent<AudioSource>().clip, 1.0f);
    }
}
