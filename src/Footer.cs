/*
 * Runs a six-button footer bar. Awake wires each button's click to PressFooterButton, then to
 * SetUpdateButtons. The first plays a sound and either changes scene or raises one of the public
 * events. The second decides which buttons stay pressable and resume their animation. SetButton
 * and SetMask set visibility, interactability and which of two backgrounds is shown, and
 * SetUpdateButtons later reads those backgrounds. Button 1 carries a ScaleWaveIkumouButton, the
 * rest a ScaleWaveButton, so several methods branch on or skip index 1.
 */
using UnityEngine;
using UnityEngine.UI;

using Evolve;
using Evolve.Util;

public class Footer : MonoBehaviour, Timer {

    // デリゲートのカスタム
    public delegate void TonicOnClickEvent();
    /// <summary>
    /// Invoked from PressFooterButton without a null check, so a handler must be subscribed before
    /// the tonic button can be clicked.
    /// </summary>
    public event TonicOnClickEvent tonicOnClickEvent = null;

    public delegate void AromaOnClickEvent();
    public event AromaOnClickEvent aromaOnClickEvent = null;

    public delegate void CharaTabOnClickEvent();
    public event CharaTabOnClickEvent charaTabOnClickEvent = null;

    public delegate void UnwantedHairTabOnClickEvent();
    public event UnwantedHairTabOnClickEvent unwantedHairTabOnClickEvent = null;

    public delegate void BackMainEvent();
    public event BackMainEvent backMainEvent = null;

    // フッターのボタン
    // [0]->アルバム, [1]->トニック, [2]->アロマ, [3]->キャラタブ, [4]->ムダ毛タブ, [5]->バック
    [SerializeField]
    private Button[] footerButtons;

    // 背景
    [SerializeField]
    private Image imgBgMenu;

    // 背景
    [SerializeField]
    private Image imgBgAlbumMenu;

    // 広告+テキスト
    [SerializeField]
    private Image imgBanner;

    // トニックタイマー
    [SerializeField]
    private Image imgTonicTimer;

    // アロマタイマー
    [SerializeField]
    private Image imgAromaTimer;

    // トニックタイマー
    [SerializeField]
    private Text textTonicTimer;

    // アロマタイマー
    [SerializeField]
    private Text textAromaTimer;

    // Tonic購入誘導エフェクトオブジェクト
    private GameObject buttonLock = null;
    [SerializeField]
    private GameObject buttonLockObj;
    #region private member
    // SceneManager
    private SceneManager.Scene nowScene = null;
    /// <summary>
    /// Written only in the back-button branch of PressFooterButton.
    /// </summary>
    private string nowSceneName = null;
    private SceneManager.Scene scene = null;

    private Sprite spriteBanner;

    private Vector3 pos;
    private Vector3 backButtonPos;

    // シェアフラグ
    private bool shareFlg;
    #endregion

    /// <summary>
    /// Subscribes the click handlers once. Element 1 of footerButtons must carry a
    /// ScaleWaveIkumouButton and every other element a ScaleWaveButton, or GetComponent finds
    /// nothing here.
    /// </summary>
    void Awake() {
        this.SetEvent();
    }

    /// <summary>
    /// isBtnNone and isEnable may be null to leave that aspect unchanged; otherwise they are read
    /// by button index and need at least footerButtons.Length entries. isBgMenu is always read and
    /// needs two entries, [0] for the menu background and [1] for the album background.
    /// </summary>
    public void SetButton(bool[] isBtnNone, bool[] isBgMenu, bool[] isEnable) {

        // ボタン表示制御
        if (isBtnNone != null) {
            for (int i = 0; i < footerButtons.Length; ++i) {
                footerButtons[i].gameObject.SetActive(isBtnNone[i]);
            }
        }

        if (isEnable != null) {
            for (int i = 0; i < footerButtons.Length; ++i) {
                footerButtons[i].interactable = isEnable[i];
            }
        }

        // 背景
        if (isBgMenu[0]) {
            // Together with the else branch this sets the menu background active exactly when
            // isBgMenu[0] is true.
            this.imgBgMenu.gameObject.SetActive(true);
        }
        else if (!isBgMenu[0]) {
            this.imgBgMenu.gameObject.SetActive(false);
        }

        // 背景
        if (isBgMenu[1]) {
            this.imgBgAlbumMenu.gameObject.SetActive(true);
        }
        else if (!isBgMenu[1]) {
            this.imgBgAlbumMenu.gameObject.SetActive(false);
        }
    }

    #region private method
    private void SetEvent() {

        for (int i = 0; i < footerButtons.Length; ++i) {

            // Copied into a fresh local so each lambda keeps its own button number rather than
            // sharing the loop variable.
            int index = i;

            if (i == 1) {
                this.footerButtons[i].GetComponent<ScaleWaveIkumouButton>().buttonOnClickEvent += () => {
                    this.PressFooterButton(index);
                    this.SetUpdateButtons(index);
                };
            }
            else {
                this.footerButtons[i].GetComponent<ScaleWaveButton>().buttonOnClickEvent += () => {
                    this.PressFooterButton(index);
                    this.SetUpdateButtons(index);
                };

                // The character tab's forced click calls charaTabOnClickEvent directly, with no
                // sound, no scene-load check and no SetUpdateButtons.
                if (index == 3) {
                    this.footerButtons[3].GetComponent<ScaleWaveButton>().forceOnClickEvent += () => {
                        this.charaTabOnClickEvent();
                    };
                }
            }
            
        }
    }

    /// <summary>
    /// Called after PressFooterButton even when that method returned early for a scene load or the
    /// share flag, so the button states still update.
    /// </summary>
    private void SetUpdateButtons(int index) {

        // The back button only resumes its own animation.
        if (index == 5) {
            this.footerButtons[index].GetComponent<ScaleWaveButton>().ResumeAnimation();
            return;
        }

        // On the album background, tabs 3 and 4 act as a pair. For index 4, button 4 becomes
        // non-interactable while button 3 is re-enabled and its animation resumed. Any index from
        // 0 to 2 re-enables both tabs.
        if (this.imgBgAlbumMenu.gameObject.activeSelf) {

            for (int i = 3; i <= 4; ++i) {

                if (i == index) {
                    this.footerButtons[i].interactable = false;
                    continue;
                }
                this.footerButtons[i].interactable = true;
                this.footerButtons[i].GetComponent<ScaleWaveButton>().ResumeAnimation();
            }
        }

        // If both backgrounds are active, both blocks run. The component type is chosen by index
        // because button 1 has a different component.
        if (this.imgBgMenu.gameObject.activeSelf) {
            if (index != 1) {
                this.footerButtons[index].GetComponent<ScaleWaveButton>().ResumeAnimation();
            }
            else {
                this.footerButtons[index].GetComponent<ScaleWaveIkumouButton>().ResumeAnimation();
            }
            
        }
    }

    private void PressFooterButton(int i) {

        // Debugログ
        EV_Debug.Log("press:" + i);

        // Clicks are ignored while a scene is loading.
        if (SceneManager.Instance.isSceneLoad) {
            return;
        }

        // ボタン毎に処理を分割
        switch (i) {
            case 0:
                // The share flag is re-read on each click. While it is set, the album, tonic and
                // aroma buttons do nothing, not even play a sound, whereas the tabs and the back
                // button ignore it.
                this.shareFlg = DataManager.Instance.GetShareFlg();

                if (!this.shareFlg) {
                    // The sound path is built from SE_DIR and the numbers 1 and 7. The back button
                    // uses 2 and 7 instead.
                    SoundManager.Instance.PlaySE(StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 1, 7));
                    SceneManager.Instance.GoToScene(new SceneManager.Scene(SceneConfig.PATH_ALBUM), true);
                }
                break;

            case 1:
                this.shareFlg = DataManager.Instance.GetShareFlg();

                if (!this.shareFlg) {

                    SoundManager.Instance.PlaySE(StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 1, 7));
                    this.tonicOnClickEvent();
                }
                break;
            case 2:
                this.shareFlg = DataManager.Instance.GetShareFlg();

                if (!this.shareFlg) {

                    SoundManager.Instance.PlaySE(StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 1, 7));
                    this.aromaOnClickEvent();
                }
                break;

            case 3:
                SoundManager.Instance.PlaySE(StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 1, 7));
                charaTabOnClickEvent();
                break;

            case 4:
                SoundManager.Instance.PlaySE(StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 1, 7));
                this.unwantedHairTabOnClickEvent();
                break;

            case 5:
                SoundManager.Instance.PlaySE(StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 2, 7));

                this.nowScene = SceneManager.Instance.GetNowScene();
                this.nowSceneName = this.nowScene.GetScenePath();

                // From any other scene, the game scene is loaded with its "mode" value cleared.
                // Inside the game scene no load happens and backMainEvent is raised instead.
                this.scene = new SceneManager.Scene(SceneConfig.PATH_GAME);

                // ゲーム画面以外のシーンからはゲーム画面へ戻る
                if (this.nowSceneName != SceneConfig.PATH_GAME) {
                    this.scene.SetStringVal("mode", string.Empty);
                    SceneManager.Instance.GoToScene(this.scene, true);
                }
                // ゲーム画面では一つ前へ戻る
                else {
                    this.backMainEvent();
                }
                break;
        }
    }
    #endregion


    void Update() {
    }

    /// <summary>
    /// Skips button 1, whose interactability is handled by SetTonicButtonDisable and
    /// SetTonicButtonResume.
    /// </summary>
    public void SetFooterAllEnable() {

        for (int i = 0; i < this.footerButtons.Length; ++i) {

            if (i == 1) {
                continue;
            }
            this.footerButtons[i].interactable = true;
        }
    }

    /// <summary>
    /// Unlike SetFooterAllEnable, this includes the tonic button.
    /// </summary>
    public void SetFooterAllDisable() {

        for (int i = 0; i < footerButtons.Length; ++i) {
            this.footerButtons[i].interactable = false;
        }
    }

    public void SetTonicButtonDisable(bool isEnable) {

        // Acts only when the tutorial step is 99; at any other step the tonic button is left
        // unchanged.
        if (DataManager.Instance.GetTutorialStep() == 99) {
            this.footerButtons[1].GetComponent<ScaleWaveIkumouButton>().SetTonicButtonDisable(isEnable);
        }
    }

    public void SetTonicButtonResume(int money) {

        // Uses the price of tonic master record 1. If the record is absent, nothing changes.
        MTonic mTonic = DataManager.Instance.GetMTonic(1);

        if (mTonic == null) {
            return;
        }

        // チュートリアルが終わっていたら、
        if (DataManager.Instance.GetTutorialStep() == 99) {

            // With a price of 300, money 500 resumes the button, while money 200 leaves it in its
            // current state.
            if (money >= mTonic.price) {
	            this.footerButtons[1].GetComponent<ScaleWaveIkumouButton>().SetTonicButtonResume();
            }
        }
    }

    // アクティブかどうか
    public bool GetTonicButtonStatus() {
        
        // IsInteractable also reports false when a parent CanvasGroup blocks interaction, so this
        // can differ from the button's own interactable field.
        if (this.footerButtons[1].IsInteractable()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// isOnMasks is not null-checked and is read by button index.
    /// </summary>
    public void SetMask(bool[] isOnMasks) {

        for (int i = 0; i < footerButtons.Length; ++i) {
            footerButtons[i].interactable = isOnMasks[i];
        }
    }

    /// <summary>
    /// Index 1 is ignored because that button has no ScaleWaveButton.
    /// </summary>
    public void ForceOnClickButton(int index) {
        if (index != 1) {
            footerButtons[index].GetComponent<ScaleWaveButton>().ForceOnPointerClick();
        }
    }

    /// <summary>
    /// Index 1 is skipped for the same reason as in ForceOnClickButton.
    /// </summary>
    public void ForceStopAnimation(int index) {
        if (index != 1) {
            footerButtons[index].GetComponent<ScaleWaveButton>().ForceStopAnimation();
        }
    }

    /// <summary>
    /// Only shows or hides the timer image. The text is set separately through SetTonicLimitTimer.
    /// </summary>
    public void SetEnableTonicLimitTimer(bool isEnable) {
        this.imgTonicTimer.gameObject.SetActive(isEnable);
    }

    public void SetEnableAromaTimer(bool isEnable) {
        this.imgAromaTimer.gameObject.SetActive(isEnable);
    }

    /// <summary>
    /// The string is shown as given, so any formatting is done by the caller.
    /// </summary>
    public void SetTonicLimitTimer(string timer) {
        this.textTonicTimer.text = timer;
    }

    public void SetAromaTimer(string timer) {
        this.textAromaTimer.text = timer;
    }
}
