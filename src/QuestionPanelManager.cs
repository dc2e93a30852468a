/*
 * Drives a four-choice quiz panel: NewQuestion fills in the question text and the shuffled answer
 * buttons and starts a fade-in, a button handler calls ManageAnswer to grade the pressed button,
 * and Update then reveals the right answer, waits, fades the panel out and parks it off-screen.
 * Status goes from Idle to Working in NewQuestion and back to Idle only when the fade-out ends.
 * Callers therefore poll getStatus and getResult, and NewQuestion succeeds only while the panel is
 * Idle. Layout is computed once in Start from the screen resolution, and the resulting offsets are
 * saved so the panel can be moved away and put back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuestionPanelManager : MonoBehaviour, UIElement
{
    /// <summary>
    /// Maps button numbers 1 to 4 to the child names under ButtonsPanel, so a button number can be
    /// turned back into its GameObject with Find.
    /// </summary>
    private Dictionary<int, string> decodeButtonIndexMap = new Dictionary<int, string>() { { 1, "ButtonsPanelButtonA" }, { 2, "ButtonsPanelButtonB" }, { 3, "ButtonsPanelButtonC" }, { 4, "ButtonsPanelButtonD" } };
    /// <summary>
    /// Maps each answer text to its 1-based position in the question's unshuffled answer list;
    /// NewQuestion rebuilds it for every question.
    /// </summary>
    private Dictionary<string, int> decodeAnswerTextMap;
    /// <summary>
    /// Maps a button number to the original answer position it shows; ManageAnswer uses it to grade
    /// the pressed button.
    /// </summary>
    private Dictionary<int, int> associatesButtonIndexAnswerIndexMap;
    /// <summary>
    /// Maps an original answer position to the button that shows it; ManageAnswer uses it to find
    /// the button holding the right answer.
    /// </summary>
    private Dictionary<int, int> associatesAnswerIndexButtonIndexMap;

    private UIManager uiManager;

    private RectTransform rectTransformComponent;
    private VerticalLayoutGroup verticalLayoutGroupComponent;
    private CanvasGroup canvasGroupComponent;

    private GameObject textPanel;
    private GameObject buttonsPanel;
    private GameObject textPanelText;
    private GameObject buttonsPanelButtonA;
    private GameObject buttonsPanelButtonB;
    private GameObject buttonsPanelButtonC;
    private GameObject buttonsPanelButtonD;

    /// <summary>
    /// Holds the layout offsets computed by AdjustToScreenSize; ThrowMe overwrites the live
    /// offsets, and CatchMe restores them from these fields.
    /// </summary>
    private Vector2 questionPanelOffsetMax;
    private Vector2 questionPanelOffsetMin;
    /// <summary>
    /// Colours of button A captured in Start; ResetMe applies them to all four buttons to undo the
    /// marking left by a previous answer.
    /// </summary>
    private ColorBlock defaultButtonsColors;
    private Color defaultButtonsTextColor;

    private int screenHeightRes;
    private int screenWidthRes;

    /// <summary>
    /// Idle means the panel is hidden and will accept a new question; Working lasts from
    /// NewQuestion until the fade-out finishes.
    /// </summary>
    private UIElementStatus status = new UIElementStatus(UIElementStatusEnum.Idle);
    private UIJobResult result = new UIJobResult(UIJobResultEnum.Undefined);
    /// <summary>
    /// True while the panel should be visible; NewQuestion sets it and GiveResult clears it.
    /// </summary>
    private bool flgShowMe;
    private bool flgTransitionCompleted = true;

    /// <summary>
    /// Set by ManageAnswer so that Update knows to reveal the result; cleared once GiveResult has
    /// run.
    /// </summary>
    private bool answerManaged = false;

    /// <summary>
    /// timeDelta counts seconds since the fade-in completed with an answer pending; timeDelta2
    /// counts seconds since the panel stopped being shown.
    /// </summary>
    private float timeDelta = 0f;
    private float timeDelta2 = 0f;

    private QuizQuestion currentQuestion;
    private GameObject rightButton;
    private GameObject selectedButton;
    private bool isRightAnswer;

    /// <summary>
    /// Shared by ShowMe and HideMe to delay each fade by 0.6 s; each one resets it when alpha
    /// reaches its end value.
    /// </summary>
    private float transitionTime = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a scene object named Canvas that carries a UIManager, which plays the click and
        // result sounds.
        uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();

        rectTransformComponent = GetComponent<RectTransform>();
        verticalLayoutGroupComponent = GetComponent<VerticalLayoutGroup>();
        canvasGroupComponent = GetComponent<CanvasGroup>();

        textPanel = gameObject.transform.Find("TextPanel").gameObject;
        buttonsPanel = gameObject.transform.Find("ButtonsPanel").gameObject;

        textPanelText = textPanel.transform.Find("TextPanelText").gameObject;
        buttonsPanelButtonA = buttonsPanel.transform.Find("ButtonsPanelButtonA").gameObject;
        buttonsPanelButtonB = buttonsPanel.transform.Find("ButtonsPanelButtonB").gameObject;
        buttonsPanelButtonC = buttonsPanel.transform.Find("ButtonsPanelButtonC").gameObject;
        buttonsPanelButtonD = buttonsPanel.transform.Find("ButtonsPanelButtonD").gameObject;

        defaultButtonsColors = buttonsPanelButtonA.GetComponent<Button>().colors;
        defaultButtonsTextColor = buttonsPanelButtonA.transform.Find("ButtonsPanelButtonAText").gameObject.GetComponent<Text>().color;

        // The larger screen dimension is treated as height and the smaller as width, so a
        // resolution reported as 1280x720 is still laid out as 720 wide by 1280 tall.
        screenHeightRes = Math.Max(Screen.currentResolution.height, Screen.currentResolution.width);
        screenWidthRes = Math.Min(Screen.currentResolution.height, Screen.currentResolution.width);

        // Must run after the child lookups above, because it sizes textPanel, buttonsPanel and all
        // four button texts.
        AdjustToScreenSize();

        // The panel starts invisible and off-screen; flgShowMe is false, so Update only counts
        // timeDelta2 until a question arrives.
        canvasGroupComponent.alpha = 0;
        ThrowMe();
    }

    // Update is called once per frame
    void Update()
    {
        if (flgShowMe)
        {
            // Restores the on-screen offsets on every frame while the panel is shown, undoing
            // ThrowMe.
            CatchMe();
            float showMeAlpha = ShowMe(Time.deltaTime);
            flgTransitionCompleted = (showMeAlpha == 1) ? true : false;
            // The result is revealed 2 seconds after the answer, but the wait starts only once the
            // fade-in has fully completed.
            if (answerManaged && flgTransitionCompleted)
            {
                timeDelta += Time.deltaTime;
                if (timeDelta > 2f)
                {
                    GiveResult();
                    timeDelta = 0;
                    answerManaged = false;
                }
            }
            // Resetting here keeps the hide delay from starting until flgShowMe goes false.
            timeDelta2 = 0;
        }
        else
        {
            timeDelta2 += Time.deltaTime;
            // After GiveResult the panel stays visible for 3 more seconds with the coloured result
            // before it fades out.
            if (timeDelta2 > 3f)
            {
                float hideMeAlpha = HideMe(Time.deltaTime);
                flgTransitionCompleted = (hideMeAlpha == 0) ? true : false;
                if (flgTransitionCompleted)
                {
                    // Once the panel is fully transparent it is moved off-screen and marked Idle;
                    // this is the only place it returns to Idle and lets NewQuestion proceed.
                    ThrowMe();
                    status.setStatus(UIElementStatusEnum.Idle);
                }
            }
        }
    }

    /// <summary>
    /// Scales margins and padding against a 720x1280 reference. For 720x1280 the vertical margin is
    /// floor(100*1280/1280/2)=50, the horizontal margin floor(50*720/720/2)=25, and padding and
    /// spacing are 30. subtractingCoefficient is 50+50+60+30=190, which leaves 1090 px; textPanel
    /// gets floor(1090*0.55)=599 and buttonsPanel gets 491.
    /// </summary>
    private void AdjustToScreenSize()
    {
        // margini verticali (alto e basso)
        float marginVerticalSpace = (float)Math.Floor((100f * screenHeightRes) / 1280f / 2f);
        // margini orizzontali (dx e sx)
        float marginHorizontalSpace = (float)Math.Floor((50f * screenWidthRes) / 720f / 2f);
        // A negative offsetMax together with a positive offsetMin insets the rectangle by the
        // margins on every side.
        rectTransformComponent.offsetMax = new Vector2(-1 * marginHorizontalSpace, -1 * marginVerticalSpace);
        rectTransformComponent.offsetMin = new Vector2(marginHorizontalSpace, marginVerticalSpace);

        // spazio interno da bordo del rettangolo attorno a pulsantiera e testuale
        float verticalLayoutGroupInternalSpace = (float)Math.Floor((30f * screenHeightRes) / 1280f);
        verticalLayoutGroupComponent.padding.top = (int)verticalLayoutGroupInternalSpace;
        verticalLayoutGroupComponent.padding.bottom = (int)verticalLayoutGroupInternalSpace;
        verticalLayoutGroupComponent.padding.left = (int)verticalLayoutGroupInternalSpace;
        verticalLayoutGroupComponent.padding.right = (int)verticalLayoutGroupInternalSpace;
        // spazio tra testuale e pulsantiera
        float verticalLayoutGroupSpacing = verticalLayoutGroupInternalSpace;
        verticalLayoutGroupComponent.spacing = verticalLayoutGroupSpacing;

        // inizio definizione minHeights di textPanel e buttonsPanel
        // padding + top/bottom offset + spacing tra textPanel e buttonsPanel
        float subtractingCoefficient = (Math.Abs(rectTransformComponent.offsetMax.y) + rectTransformComponent.offsetMin.y)
            + verticalLayoutGroupComponent.padding.vertical + verticalLayoutGroupComponent.spacing;
        // Reads back the offsets and padding just set, so those must be applied before this line.
        float verticalSpaceForTextPanelButtonsPanel = screenHeightRes - subtractingCoefficient;

        textPanel.GetComponent<LayoutElement>().minHeight = (float)Math.Floor((verticalSpaceForTextPanelButtonsPanel * 55) / 100);
        buttonsPanel.GetComponent<LayoutElement>().minHeight = (float)Math.Floor(verticalSpaceForTextPanelButtonsPanel - textPanel.GetComponent<LayoutElement>().minHeight);
        // spazio interno tra bottoni
        buttonsPanel.GetComponent<VerticalLayoutGroup>().spacing = verticalLayoutGroupSpacing;
        // fine definizione minHeights di textPanel e buttonsPanel

        int textFontSize = 28;
        int buttonFontSize = 28;
        textPanelText.GetComponent<Text>().fontSize = textFontSize;
        buttonsPanelButtonA.transform.Find("ButtonsPanelButtonAText").gameObject.GetComponent<Text>().fontSize = buttonFontSize;
        buttonsPanelButtonB.transform.Find("ButtonsPanelButtonBText").gameObject.GetComponent<Text>().fontSize = buttonFontSize;
        buttonsPanelButtonC.transform.Find("ButtonsPanelButtonCText").gameObject.GetComponent<Text>().fontSize = buttonFontSize;
        buttonsPanelButtonD.transform.Find("ButtonsPanelButtonDText").gameObject.GetComponent<Text>().fontSize = buttonFontSize;

        questionPanelOffsetMax = rectTransformComponent.offsetMax;
        questionPanelOffsetMin = rectTransformComponent.offsetMin;
    }

    /// <summary>
    /// Returns the current alpha. The fade-in waits until 0.6 s of calls have built up, then raises
    /// alpha by 4 per second and clamps it at 1, so at 60 fps it takes about 15 frames to go from 0
    /// to 1.
    /// </summary>
    private float ShowMe(float deltaTime)
    {
        transitionTime += deltaTime;
        if (canvasGroupComponent.alpha < 1 && transitionTime > 0.6)
        {
            float alpha = canvasGroupComponent.alpha + (deltaTime * 4);
            canvasGroupComponent.alpha = (alpha > 1) ? 1 : alpha;
        }
        if (canvasGroupComponent.alpha == 1) { transitionTime = 0; }
        return canvasGroupComponent.alpha;
    }

    /// <summary>
    /// Mirror of ShowMe: after 0.6 s of calls alpha falls by 4 per second down to 0, and the
    /// returned alpha lets Update detect when the fade is complete.
    /// </summary>
    private float HideMe(float deltaTime)
    {
        transitionTime += deltaTime;
        if (canvasGroupComponent.alpha > 0 && transitionTime > 0.6)
        {
            float alpha = canvasGroupComponent.alpha - (deltaTime * 4);
            canvasGroupComponent.alpha = (alpha < 0) ? 0 : alpha;
        }
        if (canvasGroupComponent.alpha == 0) { transitionTime = 0; }
        return canvasGroupComponent.alpha;
    }

    private void ResetMe()
    {
        buttonsPanelButtonA.GetComponent<Button>().interactable = true;
        buttonsPanelButtonB.GetComponent<Button>().interactable = true;
        buttonsPanelButtonC.GetComponent<Button>().interactable = true;
        buttonsPanelButtonD.GetComponent<Button>().interactable = true;
        buttonsPanelButtonA.GetComponent<Button>().colors = defaultButtonsColors;
        buttonsPanelButtonB.GetComponent<Button>().colors = defaultButtonsColors;
        buttonsPanelButtonC.GetComponent<Button>().colors = defaultButtonsColors;
        buttonsPanelButtonD.GetComponent<Button>().colors = defaultButtonsColors;
        buttonsPanelButtonA.transform.Find("ButtonsPanelButtonAText").gameObject.GetComponent<Text>().color = defaultButtonsTextColor;
        buttonsPanelButtonB.transform.Find("ButtonsPanelButtonBText").gameObject.GetComponent<Text>().color = defaultButtonsTextColor;
        buttonsPanelButtonC.transform.Find("ButtonsPanelButtonCText").gameObject.GetComponent<Text>().color = defaultButtonsTextColor;
        buttonsPanelButtonD.transform.Find("ButtonsPanelButtonDText").gameObject.GetComponent<Text>().color = defaultButtonsTextColor;
    }

    /// <summary>
    /// Moves the panel far outside its parent by setting both offsets to 9999, taking it out of
    /// view while the object stays active.
    /// </summary>
    private void ThrowMe()
    {
        rectTransformComponent.offsetMax = new Vector2(9999f, 9999f);
        rectTransformComponent.offsetMin = new Vector2(9999f, 9999f);
    }

    private void CatchMe()
    {
        rectTransformComponent.offsetMax = questionPanelOffsetMax;
        rectTransformComponent.offsetMin = questionPanelOffsetMin;
    }

    /// <summary>
    /// Returns false and changes nothing unless the panel is Idle. The question must have at least
    /// four answers with distinct texts: each text becomes a dictionary key, so a repeated text
    /// makes Add throw.
    /// </summary>
    public bool NewQuestion(QuizQuestion question)
    {
        if (status.getStatus() != UIElementStatusEnum.Idle) { return false; }

        status.setStatus(UIElementStatusEnum.Working);
        result.setResult(UIJobResultEnum.Undefined);
        currentQuestion = question;
        ResetMe();

        textPanelText.GetComponent<Text>().text = question.getQuestion();
        // getAnswersAsList builds a new list, so the shuffle below leaves the question's own array
        // in its original order.
        List<string> answers = question.getAnswersAsList();

        // creates a map between answer.Text and index inside the 'answers' collection
        decodeAnswerTextMap = new Dictionary<string, int>();
        foreach (string answer in answers)
        {
            // Positions are 1-based to match the button numbers, and ManageAnswer compares them
            // with getRightAnswerIndex.
            decodeAnswerTextMap.Add(answer, answers.IndexOf(answer) + 1);
        }

        // shuffles the 'answers' collection
        Util.Shuffle(answers);

        // creates two maps useful to associate the buttons with the answers
        associatesButtonIndexAnswerIndexMap = new Dictionary<int, int>();
        associatesAnswerIndexButtonIndexMap = new Dictionary<int, int>();
        int indexFromAnswerMap;
        // Example: original answers x,y,z,w (positions 1 to 4) shuffled to z,x,w,y give the button
        // map 1→3, 2→1, 3→4, 4→2 and the reverse map 3→1, 1→2, 4→3, 2→4.
        decodeAnswerTextMap.TryGetValue(answers[0], out indexFromAnswerMap);
        associatesButtonIndexAnswerIndexMap.Add(1, indexFromAnswerMap);
        associatesAnswerIndexButtonIndexMap.Add(indexFromAnswerMap, 1);
        decodeAnswerTextMap.TryGetValue(answers[1], out indexFromAnswerMap);
        associatesButtonIndexAnswerIndexMap.Add(2, indexFromAnswerMap);
        associatesAnswerIndexButtonIndexMap.Add(indexFromAnswerMap, 2);
        decodeAnswerTextMap.TryGetValue(answers[2], out indexFromAnswerMap);
        associatesButtonIndexAnswerIndexMap.Add(3, indexFromAnswerMap);
        associatesAnswerIndexButtonIndexMap.Add(indexFromAnswerMap, 3);
        decodeAnswerTextMap.TryGetValue(answers[3], out indexFromAnswerMap);
        associatesButtonIndexAnswerIndexMap.Add(4, indexFromAnswerMap);
        associatesAnswerIndexButtonIndexMap.Add(indexFromAnswerMap, 4);

        // assigns the shffled answers to the buttons' text
        buttonsPanelButtonA.transform.Find("ButtonsPanelButtonAText").gameObject.GetComponent<Text>().text = answers[0];
        buttonsPanelButtonB.transform.Find("ButtonsPanelButtonBText").gameObject.GetComponent<Text>().text = answers[1];
        buttonsPanelButtonC.transform.Find("ButtonsPanelButtonCText").gameObject.GetComponent<Text>().text = answers[2];
        buttonsPanelButtonD.transform.Find("ButtonsPanelButtonDText").gameObject.GetComponent<Text>().text = answers[3];

        // Update starts the fade-in on the next frame.
        flgShowMe = true;
        flgTransitionCompleted = false;
        return true;
    }

    /// <summary>
    /// Grades a pressed button numbered 1 to 4, as in decodeButtonIndexMap. It sets the result to
    /// OK or KO at once, while the visible verdict waits for GiveResult.
    /// </summary>
    public void ManageAnswer(int index)
    {
        uiManager.playAudioUIClick();

        // get the index of the right anwer from inside the question
        int rightAnswerIndex = currentQuestion.getRightAnswerIndex();
        // try to map the right answer index with the index contained in the 'index' parameter
        int indexFromButtonMap;
        // Continuing the example with right answer 2: pressing button 2 yields position 1, so the
        // result is KO, and the reverse map sends 2 to button 4, which makes ButtonsPanelButtonD
        // the right button.
        associatesButtonIndexAnswerIndexMap.TryGetValue(index, out indexFromButtonMap);
        // check if the given answer is the right one
        isRightAnswer = (rightAnswerIndex == indexFromButtonMap) ? true : false;
        if (isRightAnswer) { result.setResult(UIJobResultEnum.OK); } else { result.setResult(UIJobResultEnum.KO); }

        // finds the button of the right answer and the selected one
        int indexFromAnswersMap;
        associatesAnswerIndexButtonIndexMap.TryGetValue(rightAnswerIndex, out indexFromAnswersMap);
        string rightAnswerFromButtonMap = string.Empty;
        decodeButtonIndexMap.TryGetValue(indexFromAnswersMap, out rightAnswerFromButtonMap);
        rightButton = buttonsPanel.transform.Find(rightAnswerFromButtonMap).gameObject;
        string givenAnswerFromButtonMap = string.Empty;
        decodeButtonIndexMap.TryGetValue(index, out givenAnswerFromButtonMap);
        selectedButton = buttonsPanel.transform.Find(givenAnswerFromButtonMap).gameObject;

        // sets the buttons not interactable
        buttonsPanelButtonA.GetComponent<Button>().interactable = false;
        buttonsPanelButtonB.GetComponent<Button>().interactable = false;
        buttonsPanelButtonC.GetComponent<Button>().interactable = false;
        buttonsPanelButtonD.GetComponent<Button>().interactable = false;
        
        // sets the buttons text color to white
        buttonsPanelButtonA.transform.Find("ButtonsPanelButtonAText").gameObject.GetComponent<Text>().color = Color.white;
        buttonsPanelButtonB.transform.Find("ButtonsPanelButtonBText").gameObject.GetComponent<Text>().color = Color.white;
        buttonsPanelButtonC.transform.Find("ButtonsPanelButtonCText").gameObject.GetComponent<Text>().color = Color.white;
        buttonsPanelButtonD.transform.Find("ButtonsPanelButtonDText").gameObject.GetComponent<Text>().color = Color.white;

        // marks the selected button
        var selectedButtonColorsState = selectedButton.GetComponent<Button>().colors;
        Color selectedButtonOrangeColor = Color.yellow;
        // The selected button stays orange until GiveResult recolours it.
        ColorUtility.TryParseHtmlString("#FFA500", out selectedButtonOrangeColor);
        selectedButtonColorsState.disabledColor = selectedButtonOrangeColor;
        selectedButton.GetComponent<Button>().colors = selectedButtonColorsState;
        
        answerManaged = true;
    }

    /// <summary>
    /// Called from Update 2 s after the answer. The right button is coloured green first, and if
    /// the answer was wrong the selected button is then turned red. On a right answer the selected
    /// and right buttons are the same button, so green replaces the orange.
    /// </summary>
    private void GiveResult()
    {
        var rightButtonColorsState = rightButton.GetComponent<Button>().colors;
        Color rightButtonGreenColor = Color.green;
        ColorUtility.TryParseHtmlString("#47FF47", out rightButtonGreenColor);
        rightButtonColorsState.disabledColor = rightButtonGreenColor;
        rightButton.GetComponent<Button>().colors = rightButtonColorsState;

        if (!isRightAnswer)
        {
            uiManager.playAudioUIKO();
            var selectedButtonColorsState = selectedButton.GetComponent<Button>().colors;
            Color selectedButtonRedColor = Color.red;
            ColorUtility.TryParseHtmlString("#FF4747", out selectedButtonRedColor);
            selectedButtonColorsState.disabledColor = selectedButtonRedColor;
            selectedButton.GetComponent<Button>().colors = selectedButtonColorsState;
        } else
        {
            uiManager.playAudioUIOK();
        }

        // Starts the hold-then-fade-out sequence in Update.
        flgShowMe = false;
        flgTransitionCompleted = false;
    }

    public UIElementStatusEnum getStatus() { return status.getStatus(); }
    public UIJobResultEnum getResult() { return result.getResult(); }
}
