using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manager of the stats panel
/// </summary>
public class StatsPanelManager : MonoBehaviour, UIElement {
    // UI objects
    private GameObject questionTextMesh;
    private GameObject timeOKKOTextMesh;
    private GameObject totalsTextMesh;

    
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
    void Start () {
        // UI objects init
        questionTextMesh = transform.Find("QuestionTextMesh").gameObject;
        timeOKKOTextMesh = transform.Find("TimeOKKOTextMesh").gameObject;
        totalsTextMesh = transform.Find("TotalsTextMesh").gameObject;
    }

    /// <summary>
    /// Opens panel and sets new stats (animation start)
    /// </summary>
    /// <param name="quizStatus">New stats</param>
    public void NewStats(Dictionary<string,List<UIJobResultEnum>> quizStatus) {
        int totalTime = 0;
        uint okCounter = 0;
        UIJobResultEnum quizResult = UIJobResultEnum.OK;
        foreach (string quizName in quizStatus.Keys) {
            // Each list is read as [result, time, ...]: entry 0 is the starting result and entry 1
            // is cast to an int for the time. A list shorter than 2 entries throws.
            quizResult = quizStatus[quizName][0];
            totalTime = (int)quizStatus[quizName][1];
            foreach (UIJobResultEnum quizRow in quizStatus[quizName]) {
                // okCounter counts every OK entry in the whole list, not one per quiz, so the
                // percentage can go above 100.
                if (quizRow == UIJobResultEnum.OK) okCounter++;
                // Any KO entry anywhere in the list marks that quiz as KO.
                if (quizRow == UIJobResultEnum.KO) quizResult = UIJobResultEnum.KO;
            }
            // Appends to the text already in the panel, so calling NewStats a second time adds to
            // the earlier lines.
            questionTextMesh.GetComponent<TextMesh>().text += quizName + "\n";
            timeOKKOTextMesh.GetComponent<TextMesh>().text += ((quizResult == UIJobResultEnum.OK) ? "OK" : "KO") + " : " + totalTime.ToString() + "\n";
        }
        // The percentage is OK entries times 100 divided by the number of quizzes; for example, 3
        // OK over 4 quizzes gives "75.0%". An empty dictionary divides by zero and gives a
        // non-number value.
        totalsTextMesh.GetComponent<TextMesh>().text = string.Format("{0:F1}%", (float)okCounter * 100.0 / quizStatus.Count);
        status = UIElementStatusEnum.Working;
        GetComponent<Animator>().SetBool("Show", true);
    }

    /// <summary>
    /// Animations callback points to play audios (in next versions)
    /// </summary>
    /// <param name="action">It can be CV_open, CH_open, start_dialog, end_dialog</param>
    public void ClipPlayback(string action) {
        GameObject.Find("UIManager").GetComponent<UIManager>().playAudio(GetComponent<AudioSource>().clip, 1.0f);
    }
}
