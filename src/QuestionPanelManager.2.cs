using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manager of the question panel
/// </summary>
public class QuestionPanelManager : MonoBehaviour, UIElement {
    // UI objects
    private GameObject textMesh;
    private List<GameObject> choicesTextList;
    private int nrChoices;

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
        bool configInit = GameObject.Find("AppManager").GetComponent<AppManager>().getConfigInit();
        textMesh = transform.Find("TextMesh").gameObject;
        if (configInit) {
            // Creates one label per possible choice, up front; the number comes from AppManager
            // only after its configuration has loaded.
            nrChoices = GameObject.Find("AppManager").GetComponent<AppManager>().getNrMaxChoices();
        }
        else {
            // Without configuration, only one choice label exists, so later questions show only
            // their first choice.
            nrChoices = 1;
        }
        choicesTextList = new List<GameObject>();
        result = UIJobResultEnum.Undefined;
        for (int i=0; i<nrChoices; i++) {
            GameObject newGo = new GameObject();
            newGo.transform.parent = transform;
            // Labels are named PR0, PR1, and so on, and are stacked 3 units apart from y = 5, for
            // example PR2 at y = -1.
            newGo.name = "PR" + i;
            Text text = newGo.AddComponent<Text>();
            RectTransform rectTransform = newGo.GetComponent<RectTransform>();
            rectTransform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            rectTransform.localPosition = new Vector3(-14f, 5f - i * 3f, transform.position.z);
            if (configInit) {
                text.font = GameObject.Find("AppManager").GetComponent<AppManager>().getFont();
            }
            text.color = Color.white;
            text.fontSize = 2;
            text.alignment = TextAnchor.MiddleLeft;
            text.horizontalOverflow = HorizontalWrapMode.Overflow;
            // Labels start hidden; NewQuestion shows only as many as the current question needs.
            newGo.SetActive(false);
            choicesTextList.Add(newGo);
        }
    }

    /// <summary>
    /// Opens panel and sets new question (animation start)
    /// </summary>
    /// <param name="newQuizQuestion">New question with choices</param>
    public void NewQuestion(QuizQuestion newQuizQuestion) {
        int count;
        // Shows min(nrChoices, number of choices); for example, 4 labels and 3 choices give 3
        // lines, and extra choices beyond the label count are dropped.
        if (nrChoices > newQuizQuestion.getChoices().Length) {
            count = newQuizQuestion.getChoices().Length;
        }
        else {
            count = nrChoices;
        }

        // Labels beyond count are not hidden here, so one left on from an earlier question with
        // more choices stays visible.
        for (int index=0; index<count; index++) {
            choicesTextList[index].GetComponent<Text>().text = (index + 1) + ". " + newQuizQuestion.getChoices()[index];
            // Looks for a child called "Choice" on each label; the labels built in Start have no
            // such child of their own.
            choicesTextList[index].transform.Find("Choice").gameObject.SetActive(false);    // marca de elección realizada
            choicesTextList[index].SetActive(true);
        }

        textMesh.GetComponent<TextMesh>().text = newQuizQuestion.getQuestion() + "?";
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
