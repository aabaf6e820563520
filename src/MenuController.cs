/*
 * Controls the menu panels with a per-frame state machine. Awake stores each panel Animator by its
 * object name, and Update runs the handler for the current PanelState. A switch asked for through
 * SwitchPanel goes through these steps: Reset, Preload (turn on the next panel), Unload (close the
 * current one), Load (set its Open flag), Postload, Ready and back to Run. The DisablePanel
 * coroutine moves Unload on to Load once the current panel has finished closing. The class also
 * handles the menu buttons for play, exit, rate and more games, the money info dialog, and the
 * back key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuController : MonoBehaviour
{
    private static MenuController _menuController;

    private enum PanelState
    {
        Reset = 0,
        Preload,
        Load,
        Unload,
        Postload,
        Ready,
        Run,

        Count
    }

    private const string _openTransitionName = "Open";
    private const string _closedStateName    = "Closed";

    private delegate void UpdateDelegate();

    public Canvas currentCanvas;

    public Animator[] panels;

    private string _currentPanelName;
    private string _nextPanelName;

    private PanelState _panelState;

    private Animator _currentPanel;
    private Animator _nextPanel;

    private UpdateDelegate[] _updateDelegates;
    private Dictionary<string, Animator> _storePanels;

    private int _openParameterId;

    public static void SwitchPanel(string nextPanelName)
    {
        // A request is only taken in Run and only for a different panel, so any request made while
        // a switch is running is dropped.
        if (_menuController != null &&
            _menuController._panelState == PanelState.Run &&
            _menuController._currentPanelName != nextPanelName) {
            _menuController._nextPanelName = nextPanelName;
        }
    }

    public void Play()
    {
        // The route depends on whether the saved last level equals Consts.lastLevel and on which
        // panel is showing. If they are equal and the panel is not LevelsPanel, the level loads at
        // once. If they differ and the panel is not LevelsPanel, LevelsPanel opens. If they differ
        // and LevelsPanel is showing, the level loads. If they are equal and LevelsPanel is
        // showing, nothing happens.
        if (ApplicationController.SafeLastLevel == Consts.lastLevel && _currentPanelName != "LevelsPanel") {

            // The FirstAd key reads as -1 until something is stored, so this interstitial is shown
            // at most once, and only when one is ready.
            if (AdMob_Manager.Instance.IntIsReady && PlayerPrefs.GetInt("FirstAd", -1) == -1) {
                AdMob_Manager.Instance.ShowInterstitial();
                PlayerPrefs.SetInt("FirstAd", 999);
            }

            LoadLevel();
        } else if (ApplicationController.SafeLastLevel != Consts.lastLevel && _currentPanelName != "LevelsPanel") {
            OpenPanel("LevelsPanel");
        } else if (ApplicationController.SafeLastLevel != Consts.lastLevel && _currentPanelName == "LevelsPanel") {
            LoadLevel();
        }
    }

    public void ShowMoneyInfo()
    {
        // The text uses Unity rich-text color tags.
        string label = "<color=red>MONEY</color>\nEarn <color=#00C000FF>200$</color> for completing each level\n"
                     + "Earn <color=#00C000FF>50$</color> for each kill\n"
                     + "Earn <color=#00C000FF>100$</color> for each kill by Headshot\n"
                     + "Earn <color=#00C000FF>100$</color> bonus for every level completed with 60% plus health\n"
                     + "<color=red>STARS</color>\n"
                     + "To earn all the stars you must kill all the headshot and to have 60% plus health";
        ModalDialogDetails modalDialogDetails = new ModalDialogDetails();
        modalDialogDetails.Header  = "<color=#0071BCFF>INFO</color>";
        modalDialogDetails.Label   = label;
        modalDialogDetails.btn1Details = new EventButtonDetails();
        modalDialogDetails.btn1Details.Title = "OK";
        modalDialogDetails.btn1Details.EventsAction = () => {
        };
        ModalDialog.Instance.ShowDialog(modalDialogDetails);
    }

    public void OpenPanel(string nextPanelName)
    {
        // The settings controls are reloaded from stored values before every switch asked for
        // through this method.
        SettingsController.SettingsUpdate();
        SwitchPanel(nextPanelName);
    }

    public void ExitGame()
    {
        ApplicationController.Quit();
    }

    public void MoreGames()
    {
        ApplicationController.More();
    }

    public void RateGame()
    {
        ApplicationController.Rate();
    }

    public void ResetMainBanner()
    {
        if (IAS_Manager.Instance != null) {
            IAS_Manager.Instance.ResetMainBanners();
        }
    }

    public void ResetBackscreenBanner()
    {
        if (IAS_Manager.Instance != null && !_currentPanelName.Equals("PreClosePanel")) {
            IAS_Manager.Instance.ResetBackscreenBanners();
        }
    }

    private void LoadLevel()
    {
        ApplicationController.SwitchScene(Consts.Location);
    }

    private void CloseCurrent()
    {
        _currentPanel.SetBool(_openParameterId, false);
        StartCoroutine(DisablePanel());
    }

    private IEnumerator DisablePanel()
    {
        bool closedStateReached = false;
        bool wantToClose = true;
        // The loop stops when the panel reaches Closed and is not mid-transition, or when
        // something sets Open to true again. In the second case the panel is left active and the
        // state is not moved on.
        while (!closedStateReached && wantToClose) {
            if (!_currentPanel.IsInTransition(0)) {
                closedStateReached = _currentPanel.GetCurrentAnimatorStateInfo(0).IsName(_closedStateName);
            }
            wantToClose = !_currentPanel.GetBool(_openParameterId);
            
            yield return new WaitForEndOfFrame();
        }
        if (wantToClose) {
            _currentPanel.gameObject.SetActive(false);
            _panelState = PanelState.Load;
        }
    }

    #region Unity methods

    void Awake()
    {
        _menuController = this;

        currentCanvas.worldCamera = ApplicationController.GetUICamera;
        
        // Panels are stored by GameObject name, so their names must be unique, because
        // Dictionary.Add throws on a duplicate key.
        _storePanels = new Dictionary<string, Animator>(panels.Length);
        for (int i = 0; i < panels.Length; i++) {
            _storePanels.Add(panels[i].name, panels[i]);
        }
        panels = null;

        _updateDelegates = new UpdateDelegate[(int)PanelState.Count];
        _updateDelegates[(int)PanelState.Reset]    = PanelReset;
        _updateDelegates[(int)PanelState.Preload]  = PanelPreload;
        _updateDelegates[(int)PanelState.Load]     = PanelLoad;
        _updateDelegates[(int)PanelState.Unload]   = PanelUnload;
        _updateDelegates[(int)PanelState.Postload] = PanelPostload;
        _updateDelegates[(int)PanelState.Ready]    = PanelReady;
        _updateDelegates[(int)PanelState.Run]      = PanelRun;
        
        // The hashed id avoids looking up the Open parameter by string on every SetBool and
        // GetBool.
        _openParameterId = Animator.StringToHash(_openTransitionName);
        // With no current panel, the first pass goes from Unload straight to Load and opens
        // MainPanel.
        _nextPanelName = "MainPanel";
        _panelState = PanelState.Reset;
    }

    void OnDestroy()
    {
        if (_menuController != null) {
            _menuController = null;
        }
    }

    void Update()
    {
        if (_updateDelegates[(int)_panelState] != null) {
            _updateDelegates[(int)_panelState]();
        }

        // GetKeyDown fires once a press, however long the key is held.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // The banner is reset before the switch, so its check still sees the panel that was
            // showing when the key was pressed.
            ResetBackscreenBanner();
            OpenPanel("PreClosePanel");
        }
    }

    private void PanelReset()
    {
        _panelState = PanelState.Preload;
    }

    private void PanelPreload()
    {
        // An unknown panel name keeps the machine in Preload, and the lookup is repeated every
        // frame.
        if (_storePanels.ContainsKey(_nextPanelName)) {
            _nextPanel = _storePanels[_nextPanelName];
            _nextPanel.gameObject.SetActive(true);

            _panelState = PanelState.Unload;
        }
    }

    private void PanelLoad()
    {
        _nextPanel.SetBool(_openParameterId, true);

        _panelState = PanelState.Postload;
    }

    private void PanelUnload()
    {
        if (!string.IsNullOrEmpty(_currentPanelName) && _storePanels.ContainsKey(_currentPanelName)) {
            _currentPanel = _storePanels[_currentPanelName];
            CloseCurrent();
        } else {
            _panelState = PanelState.Load;
        }
    }

    private void PanelPostload()
    {
        _currentPanelName = _nextPanelName;
        _panelState = PanelState.Ready;
    }

    private void PanelReady()
    {
        _currentPanel = null;
        _nextPanel = null;
        
        _panelState = PanelState.Run;
    }

    private void PanelRun()
    {
        // Run waits until SwitchPanel gives a different name, then starts a new cycle from Reset.
        if (_currentPanelName != _nextPanelName) {
            _panelState = PanelState.Reset;
        }
    }

    #endregion

}
