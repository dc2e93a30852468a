using System;
using System.Collections.Generic;
using UnityEngine;

public enum UIStatusEnum {Closed, Idle, Working}
public enum UIElementStatusEnum {Idle, Working}
public enum UIJobResultEnum {Undefined, OK, KO, MMContinue, MMReset, MMClose}
public enum UIInterfaceResultTypeEnum {Undefined, Info, Dialog, Quiz, Stats, MainMenu}

/// <summary>
/// UI status
/// </summary>
public class UIStatus {
    private UIStatusEnum status;

    /// <param name="initStatus">Given initial status</param>
    public UIStatus(UIStatusEnum initStatus) {
        status = initStatus;
    }
    
    /// <returns>Current UI status</returns>
    public UIStatusEnum getStatus() { return status; }
    /// <param name="newStatus">New status value</param>
    public void setStatus(UIStatusEnum newStatus) { status = newStatus; }
}

/// <summary>
/// Interface of UI element
/// </summary>
interface UIElement {
    /// <returns>UI element current status</returns>
    UIElementStatusEnum getStatus();
    /// <returns>Result type</returns>
    UIJobResultEnum getResult();
}

/// <summary>
/// Manager for User interface
/// </summary>
public class UIManager : MonoBehaviour {
    // status
    private UIStatus status = new UIStatus(UIStatusEnum.Idle);

    // tipos de trabajos
    private enum UIJobsEnum {Undefined, Open, Close, Info, Dialog, Quiz, Stats, MainMenu}

    // variables
    private GameObject backgroundPanel, infoPanel, dialogPanel, questionPanel, statsPanel, mainMenuPanel;
    private AudioSource audioSrc;
    // variables actualmente en ejecución
    private UIJobsEnum uiJob;
    private List<UIJobResultEnum> resultList;
    private List<string> infoDialogPanelTextList;
    private int infoDialogPanelTextListCount;
    private List<QuizQuestion> questionPanelQuizQuestionList;
    private int questionPanelQuizQuestionListCount;
    private List<Dictionary<string,List<UIJobResultEnum>>> statsPanelQuizStatusList;
    private int statsPanelQuizStatusListCount;
    private Action<List<UIJobResultEnum>> callbackFunc;
    // variables locales
    private float timeDelta;
    private bool inExec;

    /// <summary>
    /// Initialization
    /// </summary>
    void Start() {
        backgroundPanel = GameObject.Find("BackgroundPanel");
        infoPanel = GameObject.Find("InfoPanel");
        dialogPanel = GameObject.Find("DialogPanel");
        questionPanel = GameObject.Find("QuestionPanel");
        statsPanel = GameObject.Find("StatsPanel");
        mainMenuPanel = GameObject.Find("MainMenuPanel");
        audioSrc = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Update handler
    /// </summary>
    void Update() {
        // Each frame runs one step of the current job; Undefined means no job is running, and the
        // job setters switch back to it when they finish.
        switch (uiJob) {
            case UIJobsEnum.Open: ExecOpen(); break;
            case UIJobsEnum.Close: ExecClose(); break;
            case UIJobsEnum.Info: ExecInfo(infoDialogPanelTextList); break;
            case UIJobsEnum.Dialog: ExecDialog(infoDialogPanelTextList); break;
            case UIJobsEnum.Quiz: ExecQuiz(questionPanelQuizQuestionList); break;
            case UIJobsEnum.Stats: ExecStats(statsPanelQuizStatusList); break;
            case UIJobsEnum.MainMenu: ExecMainMenu(); break;
            case UIJobsEnum.Undefined: default: break;
        }
    }

    /// <summary>
    /// Open action (Beginning of Unit)
    /// </summary>
    /// <param name="callback">Callback function</param>
    /// <returns>True if running, false otherwise</returns>
    public bool Open(Action<List<UIJobResultEnum>> callback) {
        // Only one job at a time: any call while a job is running is refused with false and leaves
        // the running job untouched.
        if (status.getStatus() != UIStatusEnum.Idle) {
            return false;
        }
        else {
            // Marks the manager as Working right away, so a second request in the same frame is
            // refused before Update has run.
            status.setStatus(UIStatusEnum.Working);
            uiJob = UIJobsEnum.Open;
            resultList = new List<UIJobResultEnum>();
            // inExec must start false so that ExecOpen first starts the animation and only later
            // reports the result.
            inExec = false;
            callbackFunc = callback;
            return true;
        }
    }

    /// <summary>
    /// Close action (End of Unit)
    /// </summary>
    /// <param name="callback">Callback function</param>
    /// <returns>True if running, false otherwise</returns>
    public bool Close(Action<List<UIJobResultEnum>> callback) {
        if (status.getStatus() != UIStatusEnum.Idle) {
            return false;
        }
        else {
            status.setStatus(UIStatusEnum.Working);
            uiJob = UIJobsEnum.Close;
            resultList = new List<UIJobResultEnum>();
            inExec = false;
            callbackFunc = callback;
            return true;
        }
    }

    /// <returns>Copy of the result list of the last job</returns>
    public List<UIJobResultEnum> getResultList() {
        return new List<UIJobResultEnum>(resultList);
    }

    /// <summary>
    /// Info show action
    /// </summary>
    /// <param name="callback">Callback function</param>
    /// <param name="textList">List of info lines (in this case, must only have one)</param>
    /// <returns>True if running, false otherwise</returns>
    public bool Info(Action<List<UIJobResultEnum>> callback, List<string> textList) {
        // Info accepts exactly one line; an empty list or two lines is refused with false before
        // any state changes.
        if (status.getStatus() != UIStatusEnum.Idle ||
            textList.Count != 1) {
            return false;
        }
        else {
            status.setStatus(UIStatusEnum.Working);
            uiJob = UIJobsEnum.Info;
            resultList = new List<UIJobResultEnum>();
            callbackFunc = callback;
            // The list is copied because ExecInfo removes items from it, and the caller's list
            // must stay intact.
            infoDialogPanelTextList = new List<string>(textList);
            // The original count is kept so the executor can tell whether a line has already been
            // shown; for example, with count 1 and 0 lines left, one result is owed.
            infoDialogPanelTextListCount = textList.Count;
            return true;
        }
    }

    /// <summary>
    /// Dialog show action
    /// </summary>
    /// <param name="callback">Callback function</param>
    /// <param name="textList">List of dialog lines (in this case only one)</param>
    /// <returns>True if running, false otherwise</returns>
    public bool Dialog(Action<List<UIJobResultEnum>> callback, List<string> textList) {
        // Dialog follows the same rule as Info: exactly one line, otherwise the call is refused
        // with false.
        if (status.getStatus() != UIStatusEnum.Idle ||
            textList.Count != 1) {
            return false;
        }
        else {
            status.setStatus(UIStatusEnum.Working);
            uiJob = UIJobsEnum.Dialog;
            resultList = new List<UIJobResultEnum>();
            callbackFunc = callback;
            infoDialogPanelTextList = new List<string>(textList);
            infoDialogPanelTextListCount = textList.Count;
            return true;
        }
    }

    /// <summary>
    /// Quiz show action
    /// </summary>
    /// <param name="callback">Callback function</param>
    /// <param name="quizQuestionList">List of questions and choices</param>
    /// <returns>True if running, false otherwise</returns>
    public bool Quiz(Action<List<UIJobResultEnum>> callback, List<QuizQuestion> quizQuestionList) {
        // A quiz needs at least one question; there is no upper limit on the number of questions.
        if (status.getStatus() != UIStatusEnum.Idle ||
            quizQuestionList.Count < 1) {
            return false;
        }
        else {
            status.setStatus(UIStatusEnum.Working);
            uiJob = UIJobsEnum.Quiz;
            resultList = new List<UIJobResultEnum>();
            callbackFunc = callback;
            questionPanelQuizQuestionList = new List<QuizQuestion>(quizQuestionList);
            questionPanelQuizQuestionListCount = quizQuestionList.Count;
            return true;
        }
    }

    /// <summary>
    /// Stats show action
    /// </summary>
    /// <param name="callback">Callback function</param>
    /// <param name="quizStatusList">List of stats (in this case only one)</param>
    /// <returns>True if running, false otherwise</returns>
    public bool Stats(Action<List<UIJobResultEnum>> callback, List<Dictionary<string,List<UIJobResultEnum>>> quizStatusList) {
        // Stats accepts exactly one dictionary of quiz results.
        if (status.getStatus() != UIStatusEnum.Idle ||
            quizStatusList.Count != 1) {
            return false;
        }
        else {
            status.setStatus(UIStatusEnum.Working);
            uiJob = UIJobsEnum.Stats;
            resultList = new List<UIJobResultEnum>();
            callbackFunc = callback;
            statsPanelQuizStatusList = new List<Dictionary<string, List<UIJobResultEnum>>>(quizStatusList);
            statsPanelQuizStatusListCount = quizStatusList.Count;
            return true;
        }
    }

    /// <summary>
    /// Main menu show action
    /// </summary>
    /// <param name="callback">Callback function</param>
    /// <returns>True if running, false otherwise</returns>
    public bool MainMenu(Action<List<UIJobResultEnum>> callback) {
        if (status.getStatus() != UIStatusEnum.Idle) {
            return false;
        }
        else {
            status.setStatus(UIStatusEnum.Working);
            uiJob = UIJobsEnum.MainMenu;
            resultList = new List<UIJobResultEnum>();
            inExec = false;
            callbackFunc = callback;
            return true;
        }
    }

    /// <summary>
    /// Open action execution
    /// </summary>
    private void ExecOpen() {
        // Nothing happens while the background animation is still Working; the panel must report
        // Idle before the next step.
        if (backgroundPanel.GetComponent<BackgroundPanelManager>().getStatus() == UIElementStatusEnum.Idle) {
            // A two-pass handshake: the first Idle frame starts the animation, and the next Idle
            // frame finishes the job, once the panel has gone Working and back to Idle.
            if (!inExec) {
                backgroundPanel.GetComponent<BackgroundPanelManager>().ShowBackground();
                inExec = true;
            }
            else {
                // State is reset before the callback so that the callback can start a new job
                // straight away.
                uiJob = UIJobsEnum.Undefined;
                status.setStatus(UIStatusEnum.Idle);
                inExec = false;
                resultList.Add(backgroundPanel.GetComponent<BackgroundPanelManager>().getResult());
                callbackFunc(resultList);
            }
        }
    }

    /// <summary>
    /// Closes action execution
    /// </summary>
    private void ExecClose() {
        if (backgroundPanel.GetComponent<BackgroundPanelManager>().getStatus() == UIElementStatusEnum.Idle) {
            if (!inExec) {
                backgroundPanel.GetComponent<BackgroundPanelManager>().HideBackground();
                inExec = true;
            }
            else {
                uiJob = UIJobsEnum.Undefined;
                status.setStatus(UIStatusEnum.Idle);
                inExec = false;
                resultList.Add(backgroundPanel.GetComponent<BackgroundPanelManager>().getResult());
                callbackFunc(resultList);
            }
        }
    }

    /// <summary>
    /// Info show action execution
    /// </summary>
    /// <param name="textList">List of info lines (in this case, must only have one)</param>
    private void ExecInfo(List<string> textList) {
        if (infoPanel.GetComponent<InfoPanelManager>().getStatus() == UIElementStatusEnum.Idle) {
            // Waits more than 0.5 s of Idle time between items; time only builds up while the
            // panel is Idle.
            timeDelta += Time.deltaTime;
            if (timeDelta > 0.5f) {
                // Only collects a result once at least one line has been shown, so the first pass
                // adds nothing and each later pass records the line before it.
                if (textList.Count < infoDialogPanelTextListCount) resultList.Add(infoPanel.GetComponent<InfoPanelManager>().getResult());
                if (textList.Count > 0) {
                    infoPanel.GetComponent<InfoPanelManager>().NewInfo(textList[0]);
                    textList.RemoveAt(0);
                }
                else {
                    uiJob = UIJobsEnum.Undefined;
                    status.setStatus(UIStatusEnum.Idle);
                    callbackFunc(resultList);
                }
                // The timer restarts after every step, so the next step waits another 0.5 s of
                // Idle time.
                timeDelta = 0;
            }
        }
    }

    /// <summary>
    /// Dialog show action execution
    /// </summary>
    /// <param name="textList">List of dialog lines (in this case only one)</param>
    private void ExecDialog(List<string> textList) {
        if (dialogPanel.GetComponent<DialogPanelManager>().getStatus() == UIElementStatusEnum.Idle) {
            timeDelta += Time.deltaTime;
            if (timeDelta > 0.5f) {
                if (textList.Count < infoDialogPanelTextListCount) resultList.Add(dialogPanel.GetComponent<DialogPanelManager>().getResult());
                if (textList.Count > 0) {
                    dialogPanel.GetComponent<DialogPanelManager>().NewDialog(textList[0]);
                    textList.RemoveAt(0);
                }
                else {
                    uiJob = UIJobsEnum.Undefined;
                    status.setStatus(UIStatusEnum.Idle);
                    callbackFunc(resultList);
                }
                timeDelta = 0;
            }
        }
    }

    /// <summary>
    /// Quiz execution function
    /// </summary>
    /// <param name="quizQuestionList">List of questions and choices</param>
    private void ExecQuiz(List<QuizQuestion> quizQuestionList) {
        if (questionPanel.GetComponent<QuestionPanelManager>().getStatus() == UIElementStatusEnum.Idle) {
            timeDelta += Time.deltaTime;
            if (timeDelta > 0.5f) {
                // One result per question, in question order; the result for question N is read
                // when the step for question N+1 begins.
                if (quizQuestionList.Count < questionPanelQuizQuestionListCount) resultList.Add(questionPanel.GetComponent<QuestionPanelManager>().getResult());
                if (quizQuestionList.Count > 0) {
                    questionPanel.GetComponent<QuestionPanelManager>().NewQuestion(quizQuestionList[0]);
                    quizQuestionList.RemoveAt(0);
                }
                else {
                    uiJob = UIJobsEnum.Undefined;
                    status.setStatus(UIStatusEnum.Idle);
                    callbackFunc(resultList);
                }
                timeDelta = 0;
            }
        }
    }

    /// <summary>
    /// Stats Info execution action
    /// </summary>
    /// <param name="quizStatusList">List of stats</param>
    private void ExecStats(List<Dictionary<string,List<UIJobResultEnum>>> quizStatusList) {
        if (statsPanel.GetComponent<StatsPanelManager>().getStatus() == UIElementStatusEnum.Idle) {
            timeDelta += Time.deltaTime;
            if (timeDelta > 0.5f) {
                // With exactly one stats dictionary, resultList ends with exactly one entry.
                if (quizStatusList.Count < statsPanelQuizStatusListCount) resultList.Add(statsPanel.GetComponent<StatsPanelManager>().getResult());
                if (quizStatusList.Count > 0) {
                    statsPanel.GetComponent<StatsPanelManager>().NewStats(quizStatusList[0]);
                    quizStatusList.RemoveAt(0);
                }
                else {
                    uiJob = UIJobsEnum.Undefined;
                    status.setStatus(UIStatusEnum.Idle);
                    callbackFunc(resultList);
                }
                timeDelta = 0;
            }
        }
    }

    /// <summary>
    /// MainMenu execution action
    /// </summary>
    private void ExecMainMenu() {
        if (mainMenuPanel.GetComponent<MainMenuPanelManager>().getStatus() == UIElementStatusEnum.Idle) {
            // The two-pass handshake from ExecOpen again: the first pass opens the menu, and the
            // second reads the choice once the menu is Idle again.
            if (!inExec) {
                mainMenuPanel.GetComponent<MainMenuPanelManager>().NewMainMenu();
                inExec = true;
            }
            else {
                uiJob = UIJobsEnum.Undefined;
                status.setStatus(UIStatusEnum.Idle);
                inExec = false;
                // The menu choice (MMContinue, MMReset or MMClose) is the single entry in the
                // result list.
                resultList.Add(mainMenuPanel.GetComponent<MainMenuPanelManager>().getResult());
                callbackFunc(resultList);
            }
        }
    }

    /// <returns>UI running status</returns>
    public UIStatusEnum getStatus() { return status.getStatus(); }

    /// <summary>
    /// Plays given audio
    /// </summary>
    /// <param name="ac">Audio clip</param>
    /// <param name="volume">Audio volume in range [0.0f;1.0f]</param>
    public void playAudio(AudioClip ac, float volume) {
        // PlayOneShot lets clips overlap instead of cutting off the clip already playing.
        audioSrc.PlayOneShot(ac, volume);
    }

    public void playAudioUIClick() {
        playAudio(AudioManager.getUiClickClip(), 0.5f);
    }

    public void playAudioUIOK() {
        playAudio(AudioManager.getUiOKClip(), 1.0f);
    }

    public void playAudioUIKO() {
        playAudio(AudioManager.getUiKOClip(), 1.0f);
    }
}
