/*
 * Runs the main play screen. Start loads saved counters and master data, creates the timer and
 * tutorial canvases, wires every event in SetEvent and builds the main view through SetMode. The
 * screen has two modes kept in modeData: 0 for the main hair-plucking view and 1 for the tonic
 * view. Every switch between them goes through a fake loading overlay whose reverseEvent swaps the
 * layout. A static tutorialStep, mirrored in DataManager and finished at 99, drives the step
 * machine in SetTutorial, and many handlers read or advance it. When a new form has evo_flg 0,
 * EndPoint queues the result scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evolve.Util;
using UnityEngine;
using Evolve.Plugin;

/// <summary>
/// headerRoot, footerRoot, onResumeListener, SetLoadingObj, SetHeaderVisible and SetFooterVisible
/// are used below without being declared in this class, so they belong to the EV_Action base.
/// </summary>
public class GameAction : EV_Action
{
    /*
     * 背景
     */


    [SerializeField]
    private GameObject backGround;

    /*
     * キャラクター
     */
    [SerializeField]
    private GameObject groupChara;

    /*
     * 無駄毛
     */
    [SerializeField]
    private GameObject groupUnwantedHair;

    /*
     * 育毛剤ゲージ
     */
    [SerializeField]
    private GameObject groupTonicMeter;

    /*
     * 育毛剤メニュー
     */
    [SerializeField]
    private GameObject groupTonicMenu;

    /*
     * タイマー
     */
    [SerializeField]
    private TimerItem timerObj;


    /*
     * ボタンロック用
     */
    [SerializeField]
    private GameObject buttonLockObj;

    /// <summary>
    /// Live instance of buttonLockObj. Each tutorial step and each stage of the evolution sequence
    /// destroys it and creates a new one, so this field points only at the newest lock.
    /// </summary>
    private GameObject buttonLock;
    //フェイクローディング用キャンバス
    [SerializeField]
    private GameObject fakeLoadingObj;
    /// <summary>
    /// Current overlay instance. ChangeTonic and GameModeMain replace it. SetTonic, the scale
    /// handlers and DeleteFinishEndEventHandler read it, and they assume one of those two methods
    /// has already created it.
    /// </summary>
    GameObject fakeLoading;

    [SerializeField]
    private GameObject timerCanvasObj;
    /// <summary>
    /// Created once in Start and never parented to this object. timerClass is the Timer component
    /// found on its "Timer" child.
    /// </summary>
    GameObject timerCanvas;

    Timer timerClass;
    /*
     * チュートリアル用オブジェクト
     */
    [SerializeField]
    private GameObject tutorialCanvasObj;
    GameObject tutorialCanvas;
    /// <summary>
    /// Tutorial component on the "Tutorial" child of tutorialCanvas. It owns the telop, mask and
    /// finger that SetTutorial drives.
    /// </summary>
    Tutorial tutorialClass;


    /*
     * チュートリアルまとめポップアップ
     */
    [SerializeField]
    private GameObject tutorialSummaryPopupObj;
    GameObject tutorialSummaryPopup;

    /*
     * 育毛剤クールタイムポップアップ
     */
    [SerializeField]
    private GameObject tonicLimitPopupObj;
    /// <summary>
    /// Created lazily on each tonic button click. It is destroyed again on the same click when no
    /// cooldown applies.
    /// </summary>
    GameObject tonicLimitPopup;

    /*
     * SNSシェアポップアップ
     */
    [SerializeField]
    private GameObject snsPopupObj;
    GameObject snsPopup;

    /*
     * テロップ画像
     */
    [SerializeField]
    private GameObject imgTelopObj;
    GameObject objTelop;

    /*
       *白フェード画像
       */
    [SerializeField]
    private GameObject imgWhiteOutObj;
    GameObject objWhiteOut;

    /*
     * キャプチャー用
     */
    [SerializeField]
    private GameObject screenCaptureObj;
    /// <summary>
    /// Holds the capture object created under backGround for an SNS share. Both the share and close
    /// handlers of the SNS popup destroy it.
    /// </summary>
    GameObject screenCaptureTempObj;

    Evolve.Util.ScreenCapture screenCapture;

    [SerializeField]
    private GameObject adTelop;

    private Header header;
    private Footer footer;
    /// <summary>
    /// Starts as the current scene, which SetMode reads "mode" from. EndPoint replaces it with the
    /// result scene that GameModeResult loads.
    /// </summary>
    private SceneManager.Scene scene;
    /// <summary>
    /// 0 means the main view and 1 the tonic view. The back key, the resume listener, ChangeTonic
    /// and tutorial steps 4 and 35 branch on it.
    /// </summary>
    private int modeData;
    private string value;
    /// <summary>
    /// Static, so it is shared by every instance. Steps run 1, 12, 2, 22, 23, 24, 3, 32, 33, 34,
    /// 35, 352, 4, 42, 43, 44, 45, 46 and end at 99. Many handlers reload it from DataManager
    /// before reading it.
    /// </summary>
    private static int tutorialStep;
    /// <summary>
    /// Kept in step with PlayerPrefs on every change. Income is capped at 9999999, but spending has
    /// no lower bound here.
    /// </summary>
    private int money;
    private int aromaLv;
    private int bananaCount;
    private int goldCount;

    /// <summary>
    /// Each old* string holds the text last pushed to the Timer. Update compares against it so the
    /// label changes only when the text changes.
    /// </summary>
    private string oldAromaTimer;
    private string aromaTimer;
    private string oldTonicTimer;
    private string tonicTimer;
    /// <summary>
    /// Price of tonic id 1. Money below it disables the footer tonic button. If tonic 1 is missing
    /// it stays 0, so the button is never disabled for price.
    /// </summary>
    private int mFirstTonicPrice;

    int charaEvoId;
    private MChara mCharaData;
    private MCharaEvo mCharaEvoData;
    private MCharaEvo mCharaNextEvoData;
    /// <summary>
    /// Set after the first SetTonicEvent call, so the tonic-view handlers are subscribed only once
    /// per instance.
    /// </summary>
    private bool tonicEventFlg;
    /// <summary>
    /// True from evoEvent until the evolution sequence ends, or until CharaEvo finds no new form.
    /// While it is true the back key does nothing.
    /// </summary>
    private bool evoingFlg;
    /// <summary>
    /// Blocks GameModeMain from starting a second overlay. DeleteFinishEndEventHandler clears it
    /// once that overlay has finished.
    /// </summary>
    private bool fakeLoadFlg;
    /// <summary>
    /// These two flags decide whether Update polls the aroma timer and the tonic cooldown timer.
    /// CheckAromaInstall and CheckTonicLimit set them, and Update clears them when a timer reads
    /// "00:00:00".
    /// </summary>
    private bool aromaInstallFlg;
    private bool tonicLimitFlg;
    private MTonic mTonicSelectData;
    private MAroma mAromaData;
    private string strAromaTime;
    private DateTime aromaTime;
    DateTime remDateTime;
    /// <summary>
    /// Last aroma popup created by ShowPopup. ShowPopup and tutorial step 24 test it for null.
    /// </summary>
    private GameObject popupWindow = null;
    private GameObject finger = null;

    private void Start()
    {
        // Enables pushes for the same tag that ShowPopup uses when it schedules the aroma-finished
        // notification.
        PushManager.Instance.Init();
        PushManager.Instance.SetEnablePushByTag(PlayerPrefsConfig.PUSH.PREFS_KEY_PUSH_TAG_FINISH, true);

        SetLoadingObj(false);
        header = headerRoot.transform.FindChild("Header").gameObject.GetComponent<Header>();
        footer = footerRoot.transform.FindChild("Footer").gameObject.GetComponent<Footer>();

        // These guards create each canvas only once, even though they are checked on every Start.
        if (timerCanvas == null)
        {
            timerCanvas = GameObjectFactory.CreateGameObject(this.timerCanvasObj, null);
            timerClass = timerCanvas.transform.FindChild("Timer").gameObject.GetComponent<Timer>();
        }

        if (tutorialCanvas == null)
        {
            tutorialCanvas = GameObjectFactory.CreateGameObject(this.tutorialCanvasObj, null);
            tutorialClass = tutorialCanvas.transform.FindChild("Tutorial").gameObject.GetComponent<Tutorial>();
        }

        //起動時はすべてのシーンのスタックがクリアされます。
        SceneManager.Instance.ClearSceneStack();


        remDateTime = DateTime.MinValue;

        // On a first run the counts default to 0, while aroma level and evolution id default to 1.
        bananaCount = PlayerPrefsUtil.LoadInt(PlayerPrefsConfig.PREFS_KEY_BANANA_COUNT, 0);
        goldCount = PlayerPrefsUtil.LoadInt(PlayerPrefsConfig.PREFS_KEY_GOLD_COUNT, 0);

        aromaLv = PlayerPrefsUtil.LoadInt(PlayerPrefsConfig.PREFS_KEY_AROMA_LV, 1);
        mAromaData = DataManager.Instance.GetMAroma(aromaLv);

        charaEvoId = PlayerPrefsUtil.LoadInt(PlayerPrefsConfig.PREFS_KEY_CHARA_EVO_ID, 1);
        mCharaEvoData = DataManager.Instance.GetMCharaEvoById(charaEvoId);
        // With a nonzero evoId, CharaEvo takes its else branch: it reads rarity from rare_num and
        // calls EndPoint. A saved form whose evo_flg is 0 therefore sends the player straight to
        // the result scene.
        if(mCharaEvoData != null)
        {
            CharaEvo(0, 0, 0, 0, mCharaEvoData.id);
        }
        MTonic mTonicData = DataManager.Instance.GetMTonic(1);
        if(mTonicData != null)
        {
            mFirstTonicPrice = mTonicData.price;
        }

        // scene must be set before SetEvent, which hooks scene.backKeyEvent, and before SetMode,
        // which reads its "mode" value.
        scene = SceneManager.Instance.GetNowScene();
        SetEvent();
        SetMode(0);

        SoundManager.Instance.StopBGM();
        SoundManager.Instance.StopSE();

        //BGM1を再生する
        SoundManager.Instance.PlayBGM(
            StringUtil.ConnectStrAndInt(ResourcesConfig.BGM_DIR, 1, ResourcesConfig.MP3), 0);

        //ゲーム終了時の広告表示判定
        bool adDisplayFlg = DataManager.Instance.GetAdDisplayFlg();
        // The flag is cleared right after the interstitial is shown, so each set of the flag
        // yields one ad.
        if(adDisplayFlg)
        {
           GenieeManager.Instance.ShowInterstitialAd();
           DataManager.Instance.SetAdDisplayFlg(false);
        }
    }

    private void OnApplicationQuit()
    {

    }

    /// <summary>
    /// Builds the main view only when the scene has no "mode" string. Any other value leaves the
    /// screen as it is. GameModeMain reuses this to rebuild the main view.
    /// </summary>
    public void SetMode(int index)
    {
        value = scene.GetStringVal("mode", string.Empty);
        if (value == string.Empty)
        {
            SetMain();
        }
    }

    /*
     * イベントを設定する
     */
    private void SetEvent()
    {
        // バックキーのイベント登録
        this.scene.backKeyEvent += delegate ()
        {
            // Reloaded because the tutorial may have moved on since the last read. The key acts
            // only when no evolution runs, the tutorial is done and no mode switch has been
            // started. ChangeTonic and GameModeMain set that switch flag to true.
            tutorialStep = DataManager.Instance.GetTutorialStep();
            bool changeGameSceneFlg = DataManager.Instance.GetChangeGameSceneFlg();
            if (!evoingFlg && tutorialStep == 99 && !changeGameSceneFlg)
            {
                if (modeData == 0)
                {
                    //ステージ育成中のみ
                    SceneManager.Instance.CheckFinish();
                }
                else if (modeData == 1)
                {
                    GameModeMain();
                }
            }
        };


        // Forwards the hair list's tap state to the character list so the character can react to
        // the tap.
        groupUnwantedHair.GetComponent<UnwantedhairItemList>().unwantedHairTapEvent +=
        delegate (bool tapFlg)
        {
            groupChara.GetComponent<CharaItemList>().SetUnwantedHairTapStatus(tapFlg);
        };


        // Mirrors the remaining hair count onto the character. In tutorial step 1, removing the
        // four hairs spawned by case 1 (count 0) moves to step 12 and saves it.
        groupUnwantedHair.GetComponent<UnwantedhairItemList>().changeUnwantedHairEvent +=
        delegate (int unwantedHairCount)
        {

            groupChara.GetComponent<CharaItemList>().SetUnwantedHairCount(unwantedHairCount);

            //無駄オブジェクト勝数を確認する
            if (tutorialStep == 1 && unwantedHairCount <= 0)
            {
                tutorialClass.DeleteFinger();
                tutorialStep = 12;
                DataManager.Instance.SetTutorialStep(tutorialStep);
                ViaTutorial(tutorialStep);
            }
        };

        // Adds income and caps it. For example, money 9999990 plus 20 gives 10000010, which is
        // stored as 9999999. It then saves, refreshes the header and tonic button, and counts one
        // banana or gold item per flagged removal. CharaEvo later needs at least 5 of either for
        // its rare forms.
        groupUnwantedHair.GetComponent<UnwantedhairItemList>().unwantedHairRemoveEvent +=
        delegate (int intomoney, bool bananaFlg, bool goldFlg)
        {
            money = money + intomoney;

            if (money >= 9999999)
            {
                money = 9999999;
            }
            PlayerPrefsUtil.SaveInt(PlayerPrefsConfig.PREFS_KEY_MONEY, money);
            header.SetMoneyText(money);
            UpdateTonicButtonStatus();

            if (bananaFlg)
            {
                bananaCount++;
                PlayerPrefsUtil.SaveInt(PlayerPrefsConfig.PREFS_KEY_BANANA_COUNT, bananaCount);
            }
            if (goldFlg)
            {
                goldCount++;
                PlayerPrefsUtil.SaveInt(PlayerPrefsConfig.PREFS_KEY_GOLD_COUNT, goldCount);
            }

        };

        // Hides the ad telop, creates a capture object under backGround and captures with the
        // arguments shown. The finishCapture handler is attached after Capture is called and
        // passes the resulting sprite to ShowSnsPopup.
        header.snsOnClickEvent +=
        delegate ()
        {
            adTelop.SetActive(false);
            //ここにスクリーンショットを取る処理
            screenCaptureTempObj = GameObjectFactory.CreateGameObject(screenCaptureObj, this.backGround);
            screenCapture = screenCaptureTempObj.GetComponent<global::Evolve.Util.ScreenCapture>();
            screenCapture.Capture(0, 1280, 720, 1160);
            screenCapture.finishCapture +=
                delegate (Evolve.Util.ScreenCapture.CaptureResult result)
                {
                    ShowSnsPopup(result.sprite);
                };
        };

        footer.aromaOnClickEvent +=
        delegate ()
        {
            SetAroma();
        };

        // The local tonicLimitFlg hides the field of the same name. The local flag records whether
        // the cooldown popup stays open; the field records whether the cooldown timer runs.
        footer.tonicOnClickEvent +=
        delegate ()
        {
            bool tonicLimitFlg = false;

            // Step 3 points at the tonic button, so tapping the button removes that step's telop
            // and finger.
            if (tutorialStep == 3)
            {
                tutorialClass.DeleteSetTutorialTelop(0);
                tutorialClass.DeleteFinger();
            }

            if (tonicLimitPopup == null)
            {
                tonicLimitPopup = GameObjectFactory.CreateGameObject(this.tonicLimitPopupObj, null);
            }
            PopupFactory.MakePopupWindow(tonicLimitPopup);
            TonicLimitPopupEntity tonicLimitPopupEntity = tonicLimitPopup.GetComponent<global::TonicLimitPopupEntity>();

            // ChangeTonic is blocked only when the cooldown field is set, a start time is saved
            // and LimitTimeCheck returns false. In that case the popup's ad button clears the
            // start time, rechecks the limit, hides the popup and then enters the tonic view.
            string saveStart = PlayerPrefsUtil.LoadString(PlayerPrefsConfig.PREFS_KEY_TONIC_LIMIT_START_TIME);
            if (this.tonicLimitFlg && saveStart != null)
            {
                bool limitCheckFlg = tonicLimitPopupEntity.LimitTimeCheck(saveStart);
                if (!limitCheckFlg)
                {
                    tonicLimitFlg = true;
                    tonicLimitPopupEntity.Init();
                    tonicLimitPopupEntity.adOnClickEvent +=
                    delegate ()
                    {
                        PlayerPrefsUtil.SaveString(PlayerPrefsConfig.PREFS_KEY_TONIC_LIMIT_START_TIME, string.Empty);
                        CheckTonicLimit();
                        tonicLimitPopupEntity.Hide(true);
                        ChangeTonic();
                    };
                }
            }
            else
            {
                // Without an active cooldown the freshly made popup is destroyed at once, and the
                // tonic view opens below.
                if (tonicLimitPopup != null)
                {
                    UnityEngine.Object.Destroy(tonicLimitPopup);
                }
                tonicLimitPopupEntity = null;
            }
            if (!tonicLimitFlg)
            {
                ChangeTonic();
            }
        };

        // On resume in the main view the hair list is re-initialised with false. The tonic view is
        // left untouched.
        onResumeListener +=
        delegate ()
        {
            if (modeData == 0)
            {
                groupUnwantedHair.GetComponent<UnwantedhairItemList>().InitUnwantedHair(false);
            }
        };
    }


    /// <summary>
    /// Only from the main view: it marks a switch in progress, hides both timers and the hairs, and
    /// starts an overlay. The overlay's reverseEvent puts the character in mode 1, sets modeData to
    /// 1 and builds the tonic view. Called while already in the tonic view, it only performs the
    /// one-time event subscription.
    /// </summary>
    private void ChangeTonic()
    {
        if (modeData == 0)
        {
            DataManager.Instance.SetChangeGameSceneFlg(true);
            timerClass.SetEnableAromaTimer(false);
            timerClass.SetEnableTonicLimitTimer(false);
            groupUnwantedHair.SetActive(false);
            // The old overlay is destroyed first so fakeLoading never refers to two live
            // instances.
            if (fakeLoading != null)
            {
                UnityEngine.Object.Destroy(fakeLoading);
            }
            fakeLoading = GameObjectFactory.CreateGameObject(this.fakeLoadingObj, null);
            fakeLoading.GetComponent<SceneFakeLoading>().Init(true);
            fakeLoading.GetComponent<SceneFakeLoading>().reverseEvent +=
            delegate ()
            {
                groupChara.GetComponent<CharaItemList>().SetMode(1);
                modeData = 1;
                SetTonic();
            };
        }

        if (!tonicEventFlg)
        {
            SetTonicEvent();
            tonicEventFlg = true;
        }
    }


    /*
     * Main画面を作成する
     */
    void SetMain()
    {

        // Money is reloaded from DataManager on every return to the main view. The header and
        // tonic button are refreshed from that value.
        DataManager.Instance.LoadMoneyData();
        money = DataManager.Instance.GetMoneyData();
        header.SetMoneyText(money);
        UpdateTonicButtonStatus();

        groupTonicMenu.gameObject.SetActive(false);
        groupTonicMeter.SetActive(false);
        groupUnwantedHair.SetActive(true);

        bool tutorialEvoCheck = false;

        // These four ids are the rare forms that CharaEvo can substitute. The resulting bool goes
        // into the same CharaItemList.Init slot that CharaEvo fills with rareEvoFlg.
        if (
            charaEvoId == GameConstants.GAME_TONIC_EVO_HIPPY_ARMPIT ||
            charaEvoId == GameConstants.GAME_TONIC_EVO_BOTTOM_ARMPIT1 ||
            charaEvoId == GameConstants.GAME_TONIC_EVO_SHOULDER_FOR ||
            charaEvoId == GameConstants.GAME_TONIC_EVO_SHOULDER_HIND)
        {
            tutorialEvoCheck = true;
        }

        groupChara.GetComponent<CharaItemList>().Init(charaEvoId, tutorialEvoCheck);


        groupUnwantedHair.GetComponent<UnwantedhairItemList>().Init(mAromaData);

        modeData = 0;


        // Re-enables the aroma timer if an aroma is still running. ChangeTonic hid it on the way
        // into the tonic view.
        CheckAromaInstall();


        tutorialStep = DataManager.Instance.GetTutorialStep();

        // 通常モード
        if (tutorialStep == 99)
        {

            // Header and footer layouts match in both branches. Only the finished game checks the
            // tonic cooldown and shows the native ad; the tutorial branch resumes its saved step
            // instead.
            bool[] headerVisible = new bool[2] { true, false };
            bool[] headerBackground = new bool[] { true, true, false, false };

            bool[] footerVisible = new bool[6] { true, true, true, false, false, false };
            bool[] footerBackground = new bool[] { true, false };

            SetHeaderVisible(true, headerVisible, headerBackground);
            SetFooterVisible(true, footerVisible, footerBackground, null);

            // Clearing the last texts makes Update push the first timer value even if it equals
            // what was shown before.
            oldAromaTimer = string.Empty;
            oldTonicTimer = string.Empty;

            CheckTonicLimit();

            displayAdvertise();
        }
        // チュートリアルモード
        else
        {
            bool[] headerVisible = new bool[2] { true, false };
            bool[] headerBackground = new bool[] { true, true, false, false };

            bool[] footerVisible = new bool[6] { true, true, true, false, false, false };
            bool[] footerBackground = new bool[2] { true, false };


            SetHeaderVisible(true, headerVisible, headerBackground);
            SetFooterVisible(true, footerVisible, footerBackground, null);

            // Only steps 12, 2, 24, 3, 35, 4, 45 and 99 are ever saved. A restart therefore
            // resumes at one of those, and step 24 without a popup falls through to step 3.
            SetTutorial(tutorialStep);
        }
    }


    /// <summary>
    /// Mirrors TimerItem.CheckAromaTime for the current level into both the polling flag and the
    /// Timer's visibility.
    /// </summary>
    private void CheckAromaInstall()
    {
        bool startAroma = timerObj.CheckAromaTime(aromaLv);
        if (startAroma)
        {
            aromaInstallFlg = true;
            timerClass.SetEnableAromaTimer(true);
        }
        else
        {
            aromaInstallFlg = false;
            timerClass.SetEnableAromaTimer(false);
        }
    }

    /// <summary>
    /// Same pattern as CheckAromaInstall for the tonic cooldown, driving tonicLimitFlg and the
    /// cooldown timer's visibility.
    /// </summary>
    private void CheckTonicLimit()
    {
        bool startLimitTonic = timerObj.CheckTonicTime();

        if (startLimitTonic)
        {
            tonicLimitFlg = true;
            timerClass.SetEnableTonicLimitTimer(true);
        }
        else
        {
            tonicLimitFlg = false;
            timerClass.SetEnableTonicLimitTimer(false);
        }

    }


    /// <summary>
    /// Polls only the timers whose flags are set. For example, "00:05:00" then "00:04:59" updates
    /// the label once per change. "00:00:00" is never shown: it clears the flag, resets the old
    /// text and hides the timer.
    /// </summary>
    private void Update()
    {
        if (aromaInstallFlg)
        {
            aromaTimer = timerObj.UpdateAromaTimer();
            if (aromaTimer != "00:00:00" && aromaTimer != oldAromaTimer)
            {
                timerClass.SetAromaTimer(aromaTimer);
                oldAromaTimer = aromaTimer;
            }
            if (aromaTimer == "00:00:00")
            {
                aromaInstallFlg = false;
                oldAromaTimer = string.Empty;
                timerClass.SetEnableAromaTimer(false);
            }
        }
        if (tonicLimitFlg)
        {
            tonicTimer = timerObj.UpdateTonicTimer();
            if (tonicTimer != "00:00:00" && tonicTimer != oldTonicTimer)
            {
                timerClass.SetTonicLimitTimer(tonicTimer);
                oldTonicTimer = tonicTimer;
            }
            if (tonicTimer == "00:00:00")
            {
                tonicLimitFlg = false;
                oldTonicTimer = string.Empty;
                timerClass.SetEnableTonicLimitTimer(false);
            }
        }
    }


    /*
     * チュートリアルを進める
     */
    private void ViaTutorial(int tutorialStep)
    {
        // Only forwards to SetTutorial. Every step change in this class calls it after setting the
        // new step.
        SetTutorial(tutorialStep);
    }

    /*
     * チュートリアル
     */
    private void SetTutorial(int tutorialStep)
    {
        // 表示順序はルールがないので、nextで開始されるところを置く
        header.SetHeaderAllDisable();
        // Header and footer are both disabled first. Steps 2 and 3 then expose a single footer
        // button through footer.SetMask, and only step 46 enables everything again.
        footer.SetFooterAllDisable();

        // The parameter tutorialStep hides the static field inside this method. Assignments here
        // and in its delegates change the captured parameter only. The static field changes only
        // through code outside this method, or after being reloaded from DataManager.
        switch (tutorialStep)
        {

            /*
             * チュートリアルステップ（本導入）開始
             */
            case 1:

                // 指を動かす
                tutorialClass.SetFinger(0);
                // テロップ全体を表示
                tutorialClass.SetTutorialTelop(0, 420, 0, true, GameConstants.TUTORIAL_TELOP[0]);


                // Spawns four hairs at indexes 16 to 19. Removing all of them fires
                // changeUnwantedHairEvent with a count of 0, which ends step 1.
                for (int i = 16; i < 20; i++)
                {
                    groupUnwantedHair.GetComponent<UnwantedhairItemList>().CreateUnwantedHair(false, 1, i);
                }

                break;

            /*
             *  無駄毛を抜いた
             */
            case 12:

                // Step 12 shows two telops. Each waits for a tap on a full-screen lock button, and
                // a tap is ignored while GetIsShowTelop(0) is false. The second tap saves step 2.
                tutorialClass.UpdateTutorialTelop(0, 420, 0, true, GameConstants.TUTORIAL_TELOP[1]);
                tutorialClass.SetEnableMask(true);
                tutorialClass.SetMask(1);

                buttonLock = GameObjectFactory.CreateGameObject(this.buttonLockObj, null);
                buttonLock.GetComponent<LockButton>().SetEnable(true);
                buttonLock.GetComponent<LockButton>().buttonOnClickEvent +=
                delegate ()
                {
                    if (!tutorialClass.GetIsShowTelop(0))
                    {
                        return;
                    }

                    // The lock is destroyed before the next one is created, so only one lock takes
                    // taps at a time.
                    UnityEngine.Object.Destroy(buttonLock);

                    tutorialClass.SetMask(2);

                    tutorialClass.UpdateTutorialTelop(0, 420, 0, true, GameConstants.TUTORIAL_TELOP[2]);

                    buttonLock = GameObjectFactory.CreateGameObject(this.buttonLockObj, null);
                    buttonLock.GetComponent<LockButton>().SetEnable(true);
                    buttonLock.GetComponent<LockButton>().buttonOnClickEvent +=
                    delegate ()
                    {
                        if (!tutorialClass.GetIsShowTelop(0))
                        {
                            return;
                        }

                        UnityEngine.Object.Destroy(buttonLock);

                        // テロップを消す
                        tutorialClass.DeleteSetTutorialTelop(0);
                        tutorialStep = 2;
                        DataManager.Instance.SetTutorialStep(tutorialStep);
                        ViaTutorial(tutorialStep);

                    };
                };

                break;

            /*
             * アロマボタンタップ解説
             */
            case 2:

                // Masks every footer slot but index 2, the aroma button. Tapping that button runs
                // SetAroma, which moves any unfinished tutorial to step 22.
                tutorialClass.SetEnableMask(true);
                tutorialClass.SetMask(3);
                tutorialClass.SetFinger(1);
                tutorialClass.SetTutorialTelop(0, 420, 0, true, GameConstants.TUTORIAL_TELOP[3]);

                bool[] footerBotton = new bool[6] { false, false, true, false, false, false };
                this.footer.SetMask(footerBotton);

                break;

            /*
             * アロマポップアップ解説
             */
            case 22:

                tutorialClass.SetMask(4);
                tutorialClass.DeleteFinger();
                tutorialClass.DeleteSetTutorialTelop(0);
                tutorialClass.SetTutorialTelop(0, 540, 0, true, GameConstants.TUTORIAL_TELOP[4]);

                // A new bool[6] is all false, which clears the footer mask set in step 2.
                bool[] footerBotton3 = new bool[6];
                this.footer.SetMask(footerBotton3);

                if (buttonLock != null)
                {
                    UnityEngine.Object.Destroy(buttonLock);
                }
                buttonLock = GameObjectFactory.CreateGameObject(this.buttonLockObj, null);
                buttonLock.GetComponent<LockButton>().SetEnable(true);
                buttonLock.GetComponent<LockButton>().buttonOnClickEvent +=
                delegate ()
                {
                    if (!tutorialClass.GetIsShowTelop(0))
                    {
                        return;
                    }

                    UnityEngine.Object.Destroy(buttonLock);

                    tutorialStep = 23;
                    ViaTutorial(tutorialStep);
                };

                break;

            // After the tap, finger 2 points into the aroma popup. Step 24 follows only when that
            // popup's level-up button fires, in ShowPopup.
            case 23:

                tutorialClass.UpdateTutorialTelop(0, 540, 0, true, GameConstants.TUTORIAL_TELOP[5]);

                if (buttonLock != null)
                {
                    UnityEngine.Object.Destroy(buttonLock);
                }
                buttonLock = GameObjectFactory.CreateGameObject(this.buttonLockObj, null);
                buttonLock.GetComponent<LockButton>().SetEnable(true);
                buttonLock.GetComponent<LockButton>().buttonOnClickEvent +=
                delegate ()
                {
                    if (!tutorialClass.GetIsShowTelop(0))
                    {
                        return;
                    }

                    UnityEngine.Object.Destroy(buttonLock);

                    tutorialClass.SetFinger(2);
                };

                break;

            /*
             * アロマ設置後
             */
            case 24:

                // After a restart with step 24 saved there is no aroma popup, so the tutorial
                // skips ahead to step 3 and saves it.
                if (popupWindow == null)
                {
                    tutorialStep = 3;
                    DataManager.Instance.SetTutorialStep(tutorialStep);
                    ViaTutorial(tutorialStep);
                    return;
                }
                tutorialClass.UpdateTutorialTelop(0, 540, 0, true, GameConstants.TUTORIAL_TELOP[6]);
                tutorialClass.DeleteFinger();

                break;

            /*
             * 育毛剤ボタンタップ解説
             */
            case 3:
                // Masks every footer slot but index 1, the tonic button. Tapping it leads through
                // ChangeTonic to SetTonic, which turns step 3 into 32.
                tutorialClass.SetEnableMask(true);
                tutorialClass.SetMask(5);
                tutorialClass.SetTutorialTelop(0, 420, 0, true, GameConstants.TUTORIAL_TELOP[7]);
                tutorialClass.DeleteFinger();
                tutorialClass.SetFinger(3);


                bool[] footerBotton2 = new bool[6] { false, true, false, false, false, false };
                this.footer.SetMask(footerBotton2);


                break;

            /*
             * 育毛剤画面解説
             */
            case 32:

                // Steps 32, 33 and 34 walk through the tonic view with taps. None of them is
                // saved, so a restart resumes at step 3.
                tutorialClass.SetMask(6);
                tutorialClass.SetTutorialTelop(0, 540, 0, true, GameConstants.TUTORIAL_TELOP[8]);
                tutorialClass.DeleteFinger();
                tutorialClass.SetFinger(4);

                if (buttonLock != null)
                {
                    UnityEngine.Object.Destroy(buttonLock);
                }
                buttonLock = GameObjectFactory.CreateGameObject(this.buttonLockObj, null);
                buttonLock.GetComponent<LockButton>().SetEnable(true);
                buttonLock.GetComponent<LockButton>().buttonOnClickEvent +=
                delegate ()
                {
                    if (!tutorialClass.GetIsShowTelop(0))
                    {
                        return;
                    }

                    UnityEngine.Object.Destroy(buttonLock);

                    tutorialStep = 33;
                    ViaTutorial(tutorialStep);
                };

                break;

            case 33:

                tutorialClass.SetMask(7);
                tutorialClass.UpdateTutorialTelop(0, 540, 0, true, GameConstants.TUTORIAL_TELOP[9]);
                tutorialClass.DeleteFinger();

                if (buttonLock != null)
                {
                    UnityEngine.Object.Destroy(buttonLock);
                }
                buttonLock = GameObjectFactory.CreateGameObject(this.buttonLockObj, null);
                buttonLock.GetComponent<LockButton>().SetEnable(true);
                buttonLock.GetComponent<LockButton>().buttonOnClickEvent +=
                delegate ()
                {
                    if (!tutorialClass.GetIsShowTelop(0))
                    {
                        return;
                    }

                    UnityEngine.Object.Destroy(buttonLock);

                    tutorialStep = 34;
                    ViaTutorial(tutorialStep);
                };

                break;

            case 34:

                // Finger 5 waits for a tonic use. tonicUseEvent then saves step 35.
                tutorialClass.SetMask(8);
                tutorialClass.UpdateTutorialTelop(0, 540, 0, true, GameConstants.TUTORIAL_TELOP[10]);
                tutorialClass.DeleteFinger();
                tutorialClass.SetFinger(5);

                break;

            /*
             * 育毛剤実行時テロップ
             */
            case 4:

                // CharaEvo reaches step 4 on an evolution. If the main view is still shown, the
                // tonic view is entered first and the tutorial jumps straight to step 42.
                if (modeData == 0)
                {
                    tutorialStep = 42;
                    ChangeTonic();
                    ViaTutorial(tutorialStep);
                    return;
                }
                tutorialClass.SetEnableMask(false);
                tutorialClass.DeleteSetTutorialTelop(0);
                tutorialClass.DeleteFinger();

                break;
            /*
             * 育毛剤実行時テロップ
             */
            case 35:
            // Case 35 falls through into 352. Step 35 in the main view becomes 352 and switches to
            // the tonic view. Step 35 already in the tonic view only updates the telop. Step 352
            // re-shows mask 8 and finger 5.
            case 352:
                if (tutorialStep == 35)
                {
                    if (modeData == 0)
                    {

                        tutorialStep = 352;
                        ChangeTonic();
                        tutorialClass.SetEnableMask(true);
                    }
                    else
                    {
                        tutorialClass.UpdateTutorialTelop(0, 540, 0, true, GameConstants.TUTORIAL_TELOP[11]);
                        break;
                    }
                }

                tutorialClass.SetMask(8);
                tutorialClass.UpdateTutorialTelop(0, 540, 0, true, GameConstants.TUTORIAL_TELOP[11]);
                tutorialClass.DeleteFinger();
                tutorialClass.SetFinger(5);
                break;

            /*
             * 進化時テロップ
             */
            case 42:

                // Steps 42 and 43 each wait for one tap and are not saved. Step 44 follows.
                tutorialClass.SetTutorialTelop(0, 540, 0, true, GameConstants.TUTORIAL_TELOP[12]);

                buttonLock = GameObjectFactory.CreateGameObject(this.buttonLockObj, null);
                buttonLock.GetComponent<LockButton>().SetEnable(true);
                buttonLock.GetComponent<LockButton>().buttonOnClickEvent +=
                delegate ()
                {
                    if (!tutorialClass.GetIsShowTelop(0))
                    {
                        return;
                    }

                    UnityEngine.Object.Destroy(buttonLock);

                    tutorialStep = 43;
                    ViaTutorial(tutorialStep);

                };

                break;
            /*
             * 進化時テロップ
             */
            case 43:

                tutorialClass.UpdateTutorialTelop(0, 540, 0, true, GameConstants.TUTORIAL_TELOP[13]);

                buttonLock = GameObjectFactory.CreateGameObject(this.buttonLockObj, null);
                buttonLock.GetComponent<LockButton>().SetEnable(true);
                buttonLock.GetComponent<LockButton>().buttonOnClickEvent +=
                delegate ()
                {
                    if (!tutorialClass.GetIsShowTelop(0))
                    {
                        return;
                    }

                    UnityEngine.Object.Destroy(buttonLock);

                    tutorialStep = 44;
                    ViaTutorial(tutorialStep);

                };

                break;

            /*
             * TSUPOPUP
             */
            case 44:
            {
                // The summary popup's close hides it. onCloseListener then saves 45 and calls
                // GameModeMain. That rebuilds the main view, where SetMain reloads 45, and the
                // overlay's finish handler moves 45 to 46.
                tutorialClass.DeleteSetTutorialTelop(0);

                if (tutorialSummaryPopup != null)
                {
                    UnityEngine.Object.Destroy(tutorialSummaryPopup);
                }
                tutorialSummaryPopup = GameObjectFactory.CreateGameObject(this.tutorialSummaryPopupObj, null);
                PopupFactory.MakePopupWindow(tutorialSummaryPopup);
                TutorialSummaryPopupEntity tutorialSummaryPopupEntity = tutorialSummaryPopup.GetComponent<TutorialSummaryPopupEntity>();
                tutorialSummaryPopupEntity.closeEvent +=
                    delegate ()
                    {
                        tutorialSummaryPopupEntity.Hide(true);
                    };

                tutorialSummaryPopupEntity.onCloseListener +=
                    delegate ()
                    {
                        tutorialStep = 45;
                        DataManager.Instance.SetTutorialStep(tutorialStep);
                        GameModeMain();
                    };
                tutorialSummaryPopupEntity.Init();

                break;
            }
            /*
             * TSUPOPUP HIDE
             */
            case 45:

                // Does nothing by design. DeleteFinishEndEventHandler advances from 45 once the
                // return overlay finishes.
                break;

            /*
             * まとめ　終わり
             */
            case 46:

                // The final tap saves step 99 and re-enables the header and footer. It also clears
                // the stored hair time, enables all three meter buttons, restarts hair spawning
                // and shows the native ad.
                tutorialClass.SetTutorialTelop(0, 420, 0, true, GameConstants.TUTORIAL_TELOP[14]);

                buttonLock = GameObjectFactory.CreateGameObject(this.buttonLockObj, null);
                buttonLock.GetComponent<LockButton>().SetEnable(true);
                buttonLock.GetComponent<LockButton>().buttonOnClickEvent +=
                delegate ()
                {
                    if (!tutorialClass.GetIsShowTelop(0))
                    {
                        return;
                    }

                    UnityEngine.Object.Destroy(buttonLock);

                    tutorialClass.DeleteSetTutorialTelop(0);
                    tutorialStep = 99;
                    DataManager.Instance.SetTutorialStep(tutorialStep);

                    this.header.SetHeaderAllEnable();
                    this.footer.SetFooterAllEnable();
                    UpdateTonicButtonStatus();

                    PlayerPrefsUtil.SaveString(PlayerPrefsConfig.PREFS_KEY_UNWANTED_HAIR_TIME, string.Empty);


                    bool[] tonicMeterEnables = new bool[] { true, true, true };
                    groupTonicMeter.GetComponent<TonicItemList>().SetEnableButtons(tonicMeterEnables);

                    this.groupUnwantedHair.GetComponent<UnwantedhairItemList>().SetStartFlgs(true);


                    displayAdvertise();

                };

                break;

        }
    }

    /*
     * アロマ
     */
    private void SetAroma()
    {

        // The tonic groups are hidden in case the aroma opens over them.
        groupTonicMeter.SetActive(false);
        groupTonicMenu.gameObject.SetActive(false);

        // 入力されているアロマの種類を決める
        int mode = 0;
        // With no saved aroma time, mode 0 opens the placement popup. Any other stored value opens
        // the leveling popup (mode 1).
        strAromaTime = PlayerPrefsUtil.LoadString(PlayerPrefsConfig.PREFS_KEY_AROMA_TIME);
        if (strAromaTime == string.Empty)
        {
            mode = 0;
        }
        else
        {
            mode = 1;
        }

        // At the top level this lookup can return null. ShowPopup then refuses to open a second
        // popup while one exists.
        MAroma mAromaNextData = DataManager.Instance.GetMAroma(aromaLv + 1);

        ShowPopup(aromaLv, mode, mAromaNextData, strAromaTime);
        // Opening the aroma during any unfinished tutorial jumps to step 22. That step is not
        // saved.
        tutorialStep = DataManager.Instance.GetTutorialStep();
        if (tutorialStep != 99)
        {
            tutorialStep = 22;
            ViaTutorial(tutorialStep);
            return;
        }
    }


    /*
     * 指定したポップアップを作成する
     */
    private void ShowPopup(int lv, int mode = 0, MAroma nextAroma = null, string aromaTime = "", bool adFlg =false)
    {

        // Returns early only when a popup is already held and no next level exists.
        if (popupWindow != null && nextAroma == null)
        {
            return;
        }

        if (mode == 0)
        {
            popupWindow = GameObjectFactory.CreateGameObject(ResourcesConfig.PREFAB_PATH + "Game/AromaPopup", null);
            PopupFactory.MakePopupWindow(popupWindow);

            AromaPopupEntity aromaPopupEntity = popupWindow.GetComponent<AromaPopupEntity>();
            // On level-up it saves the current time as the aroma start, subtracts the price,
            // restarts the timer, and swaps to the leveling popup with that time. During the
            // tutorial it also saves step 24.
            aromaPopupEntity.aromaLvUpOnClickEvent +=
                delegate (MAroma aromaNextData)
                {
                    DateTime current = DateTime.Now;
                    PlayerPrefsUtil.SaveString(PlayerPrefsConfig.PREFS_KEY_AROMA_TIME, current.ToString());

                    //お金を引く
                    money = money - aromaNextData.price;
                    PlayerPrefsUtil.SaveInt(PlayerPrefsConfig.PREFS_KEY_MONEY, money);
                    header.SetMoneyText(money);
                    UpdateTonicButtonStatus();
                    CheckAromaInstall();

                    // ポップアップ コールバック指定
                    aromaPopupEntity.Hide(true);

                    ShowPopup(lv, 1, aromaNextData, current.ToString());

                    if (tutorialStep != 99)
                    {
                        tutorialStep = 24;
                        DataManager.Instance.SetTutorialStep(tutorialStep);
                        ViaTutorial(tutorialStep);
                    }

                    if (nextAroma != null)
                    {
                        // For example, need_time 30 gives 1800 seconds, so the push fires 30
                        // minutes after placement. The push uses nextAroma from the outer call,
                        // while the price comes from the event argument.
                        int needTime = nextAroma.need_time * 60;//保存されてる時間は分単位

                        DateTime cdAroma = current.AddSeconds(needTime);

                        PushManager.Instance.SetLocalPush(
                            cdAroma,
                            "芳香剂设置完毕了！快点确认下效果吧！！",
                            PlayerPrefsConfig.PUSH.PREFS_KEY_PUSH_TAG_FINISH);

                        Debug.Log("设置完成时间 ：" + cdAroma.ToString());
                    }
                };

            aromaPopupEntity.Init(lv, money);

        }
        else
        {
            // Leveling popup. Closing it during the tutorial saves step 3. The ad button reopens
            // the popup with adFlg true, overwriting popupWindow.
            popupWindow = GameObjectFactory.CreateGameObject(ResourcesConfig.PREFAB_PATH + "Game/AromaLevelingPopup", null);
            PopupFactory.MakePopupWindow(popupWindow);
            AromaLevelingPopupEntity aromaLevelingPopupEntity = popupWindow.GetComponent<AromaLevelingPopupEntity>();
            aromaLevelingPopupEntity.closeEvent +=
                 delegate ()
                 {
                     aromaLevelingPopupEntity.Hide(true);
                     if (tutorialStep != 99)
                     {
                         tutorialStep = 3;
                         DataManager.Instance.SetTutorialStep(tutorialStep);
                         ViaTutorial(tutorialStep);
                     }
                 };
            aromaLevelingPopupEntity.adOnClickEvent +=
                delegate (MAroma aromaNextData)
                {
                    DateTime current = DateTime.Now;
                    ShowPopup(lv, 1, aromaNextData, current.ToString(), true);
                    tutorialClass.DeleteSetTutorialTelop(0);
                };

            // On level-up all scheduled local pushes are dropped and aromaLv is raised by one. The
            // hair list gets the new level's data when it exists, and the timer is rechecked.
            aromaLevelingPopupEntity.aromaLvUpEvent +=
                delegate ()
                {
                    
                         PushManager.Instance.DeleteAllLocalPush();

                     

                    Debug.Log("PUSH通知削除");
                    aromaLv++;
                    mAromaData = DataManager.Instance.GetMAroma(aromaLv);
                    if (mAromaData != null)
                    {
                        groupUnwantedHair.GetComponent<UnwantedhairItemList>().SetAromaData(mAromaData);
                    }
                    CheckAromaInstall();
                };
            aromaLevelingPopupEntity.Init(lv, nextAroma, aromaTime,adFlg);
        }
    }


    /*
     * 育毛剤
     */
    private void SetTonic()
    {
        // 育毛剤モードでは広告リストは表示しない
        this.adTelop.SetActive(false);

        // HEADER
        bool[] headerVisible = new bool[2] { false, false };
        bool[] headerBackground = new bool[] { true, false, true, false};
        // Footer slot 5 is shown only after the tutorial, so that button cannot be used in tonic
        // mode during it.
        bool tutorialFlg = true;

        //チュートリアル中の場合はフラグをfalseにして育毛剤ボタンはタブ不可にする。
        tutorialStep = DataManager.Instance.GetTutorialStep();
        if (tutorialStep != 99)
        {
            tutorialFlg = false;
        }
       // FOOTER
        bool[] footerVisible = new bool[] { false, false, false, false, false, tutorialFlg };
        bool[] footerBackground = new bool[2] { false,false };

        SetHeaderVisible(true, headerVisible, headerBackground);
        SetFooterVisible(true, footerVisible, footerBackground, null);

        groupTonicMenu.SetActive(true);
        groupTonicMeter.SetActive(true);

        groupTonicMeter.GetComponent<TonicItemList>().SetVisibleButtons(true);

        // Defaults the selection to tonic 1 on the first visit. Later visits keep the last
        // selection.
        if (mTonicSelectData == null)
        {
            MTonic mTonicData = DataManager.Instance.GetMTonic(1);
            if (mTonicData != null)
            {
                SelectTonic(mTonicData);
            }
        }
        groupTonicMenu.GetComponent<TonicMenuItemList>().Init(money, mTonicSelectData);
        groupTonicMeter.GetComponent<TonicItemList>().Init(money);

        tutorialStep = DataManager.Instance.GetTutorialStep();
        // Arriving from tutorial step 3 starts the unsaved tonic walkthrough at step 32.
        if (tutorialStep == 3)
        {
            tutorialStep = 32;
            ViaTutorial(tutorialStep);
        }
        // During the tutorial only the first meter button works. new bool[4] disables all four
        // menu buttons.
        if (tutorialStep != 99)
        {
            bool[] tonicMeterEnables = new bool[] { true, false, false };
            bool[] tonicMenuEnables = new bool[4];
            groupTonicMenu.GetComponent<TonicMenuItemList>().SetEnableButtons(tonicMenuEnables);
            groupTonicMeter.GetComponent<TonicItemList>().SetEnableButtons(tonicMeterEnables);

        }

        // The scale-up handler is added once; finishEvent goes on each new fakeLoading.
        // fakeLoading must already exist, created by ChangeTonic, or this line throws.
        groupChara.GetComponent<CharaItemList>().scaleUpEndEvent -= ScaleUpEndEventHandler;
        groupChara.GetComponent<CharaItemList>().scaleUpEndEvent += ScaleUpEndEventHandler;
        // The overlay removes itself when its finish fires after this entry into the tonic view.
        fakeLoading.GetComponent<SceneFakeLoading>().finishEvent +=
            delegate ()
            {
                UnityEngine.Object.Destroy(fakeLoading);
            };
    }

    /*
     * 育毛剤イベント
     */
    private void SetTonicEvent()
    {
        // Called once, guarded by tonicEventFlg. The back handler below is added a second time at
        // the end of this method.
        footer.backMainEvent +=
        delegate ()
        {
            GameModeMain();
        };

        // ScaleDownEndEventHandler calls Init(false) on the current overlay.
        groupChara.GetComponent<CharaItemList>().scaleDownEndEvent += ScaleDownEndEventHandler;

        /*
         * 育毛剤を選択する
         */
        groupTonicMenu.GetComponent<TonicMenuItemList>().selectEvent +=
        delegate (MTonic mTonic)
        {
            SelectTonic(mTonic);
        };



        /*
         * 育成する
         */
        groupTonicMeter.GetComponent<TonicItemList>().evoEvent +=
           delegate (int frontLv, int leftLv, int rightLv, int evoLv)
           {

               // Set before CharaEvo so the back key is ignored for the whole evolution sequence.
               this.evoingFlg = true;
               CharaEvo(frontLv, leftLv, rightLv, evoLv);

           };

        /*
         * 育毛剤を使う
         */
        groupTonicMeter.GetComponent<TonicItemList>().tonicUseEvent +=
            delegate (int price)
            {
                // Spends the price and saves it. After the tutorial the menu is re-initialised
                // with the new money. During the tutorial the first use outside steps 35, 352 and
                // 4 saves 35. Money below the first tonic's price disables the footer tonic
                // button.
                this.money = this.money - price;
                PlayerPrefsUtil.SaveInt(PlayerPrefsConfig.PREFS_KEY_MONEY, money);
                header.SetMoneyText(money);

                tutorialStep = DataManager.Instance.GetTutorialStep();
                if (tutorialStep == 99)
                {
                    //消費した育毛剤の数だけ所持数を表示する
                    groupTonicMenu.GetComponent<TonicMenuItemList>().Init(money, mTonicSelectData);

                }
                else if (tutorialStep != 35 && tutorialStep != 352 && tutorialStep != 4)  
                {
                    tutorialStep = 35;
                    DataManager.Instance.SetTutorialStep(tutorialStep);
                    ViaTutorial(tutorialStep);
                }

                if (this.money < this.mFirstTonicPrice)
                {
                    footer.SetTonicButtonDisable(false);
                }


                groupChara.GetComponent<CharaItemList>().CharaMotionChange(1);
            };

        /*
         * お金がありません
         */
        groupTonicMeter.GetComponent<TonicItemList>().notEnoughMoneyEvent +=
           delegate
           {
               // Running out of money returns to the main view through the overlay.
               this.GameModeMain();
           };


        /*
         * 育成 バックメニュー
         */
        footer.backMainEvent +=
        delegate ()
        {
            // Together with the handler at the top, one back click calls GameModeMain twice.
            // fakeLoadFlg makes the second call return without creating an overlay.
            GameModeMain();
        };


    }



    /// <summary>
    /// Marks a switch in progress and starts one overlay. Its reverseEvent hides the meter buttons,
    /// rebuilds the main view through SetMode(0) and puts the character in mode 0. Its finish goes
    /// to FinishEventHandler.
    /// </summary>
    void GameModeMain()
    {
       DataManager.Instance.SetChangeGameSceneFlg(true);

        if (!this.fakeLoadFlg)
        {
            this.fakeLoadFlg = true;

            if (fakeLoading != null)
            {
                UnityEngine.Object.Destroy(fakeLoading);
            }

            fakeLoading = GameObjectFactory.CreateGameObject(this.fakeLoadingObj, null);
            fakeLoading.GetComponent<SceneFakeLoading>().Init(true);

            fakeLoading.GetComponent<SceneFakeLoading>().reverseEvent +=
                delegate
                {
                    groupTonicMeter.GetComponent<TonicItemList>().SetVisibleButtons(false);
                    SetMode(0);
                    groupChara.GetComponent<CharaItemList>().SetMode(0);
                };
            fakeLoading.GetComponent<SceneFakeLoading>().finishEvent += FinishEventHandler;
        }
        
    }


    /// <summary>
    /// Subscribed to scaleUpEndEvent in SetTonic: the zoom-in is over, so the loading screen fades out.
    /// </summary>
    void ScaleUpEndEventHandler()
    {
        if (fakeLoading != null)
        {
            fakeLoading.GetComponent<SceneFakeLoading>().Init(false);
        }
    }

    /// <summary>
    /// Subscribed once in SetTonicEvent. Unlike ScaleUpEndEventHandler, it assumes fakeLoading is
    /// set.
    /// </summary>
    void ScaleDownEndEventHandler()
    {
        this.fakeLoading.GetComponent<SceneFakeLoading>().Init(false);

        DeleteScaleDownEndEventHandler();
    }

    void DeleteScaleDownEndEventHandler()
    {
    }


    /// <summary>
    /// Attached by GameModeMain to each return overlay's finishEvent.
    /// </summary>
    void FinishEventHandler()
    {
        this.DeleteFinishEndEventHandler();
    }

    void DeleteFinishEndEventHandler()
    {
        // イベント削除
        this.fakeLoading.GetComponent<SceneFakeLoading>().finishEvent -= ScaleDownEndEventHandler;

        // Destroying the overlay and clearing fakeLoadFlg lets the next GameModeMain start a fresh
        // overlay.
        UnityEngine.Object.Destroy(this.fakeLoading);

        this.fakeLoadFlg = false;

        // The static step was reloaded as 45 by SetMain during the overlay's reverseEvent. This is
        // the only place that moves on to step 46.
        if (tutorialStep == 45)
        {
            tutorialStep = 46;
            ViaTutorial(tutorialStep);
        }
    }

    void SelectTonic(MTonic mTonic)
    {
        // Stores the choice and gives the meter both the tonic and the current money, so its
        // buttons match what can be afforded.
        mTonicSelectData = mTonic;
        groupTonicMeter.GetComponent<TonicItemList>().SetTonicData(mTonicSelectData);
        groupTonicMeter.GetComponent<TonicItemList>().SetMoney(money);
    }


    /// <summary>
    /// Two paths. evoId 0 comes from evoEvent, looks up the next form from the three levels and
    /// runs the full animated sequence. A nonzero evoId comes from Start and only decides rarity
    /// and calls EndPoint.
    /// </summary>
    void CharaEvo(int frontLv = 0, int leftLv = 0, int rightLv = 0, int evoLv = 0, int evoId = 0)
    {
        bool rareEvoFlg = true;
        // This runs before the lookup, so any call during step 35 or 352 saves step 4, even when
        // no new form is found.
        if (tutorialStep == 35 || tutorialStep == 352)
        {
            tutorialStep = 4;
            DataManager.Instance.SetTutorialStep(tutorialStep);
            ViaTutorial(tutorialStep);
        }
        //evoIdが空の場合はここに入る
        if (evoId == 0)
        {
            // A null result means these levels reach no new form. In that case nothing is shown
            // and evoingFlg, set by evoEvent, is cleared again.
            mCharaNextEvoData = DataManager.Instance.GetMCharaEvo(charaEvoId, frontLv, leftLv, rightLv);

            if (mCharaNextEvoData != null)
            {

                // Hides every header item and footer button while the evolution plays.
                bool[] headerVisible = new bool[] { false, false };
                bool[] headerBackground = new bool[] { true, true, true, false };
                bool[] footerVisible = new bool[6] { false, false, false, false, false, false };
                bool[] footerBackground = new bool[2] { false, false };

                SetHeaderVisible(true, headerVisible, headerBackground);
                SetFooterVisible(true, footerVisible, footerBackground, null);

                groupTonicMeter.GetComponent<TonicItemList>().SetVisibleButtons(false);

                SoundManager.Instance.StopBGM();

                mCharaData = DataManager.Instance.GetMChara(mCharaNextEvoData.chara_id);

                if (mCharaData != null)
                {
                    //キャラアルバムに解放情報を登録していない場合に新規登録
                    TCharaAlbumData tCharaAlbumData = DataManager.Instance.GetLoadTCharaAlbumData(mCharaData.id - 1);
                    if (mCharaData.id == 4)
                    {
                        if (tCharaAlbumData != null && tCharaAlbumData.get_flg != 1)
                        {
                            tCharaAlbumData.get_flg = 1;
                            string tCharaData = tCharaAlbumData.GetJson();//データをjsonフォーマットに変換
                            DataManager.Instance.SetTCharaAlbumData(mCharaData.id, tCharaData);
                        }
                        tCharaAlbumData = null;
                    }

                    // Replaces the normal next form with a rare one. NANJ armpits needs at least 5
                    // bananas. Bottom and thigh needs at least 5 gold and Range(0, 100) below 65,
                    // which is 65 of 100 values. Armpits needs a roll below 50. Shoulder hind
                    // always converts. Every other chara clears rareEvoFlg, which stays true only
                    // when mCharaData is null.
                    switch (mCharaData.id)
                    {
                        //脇毛　なんj
                        case GameConstants.GAME_EVO_DIR_CHARA_ID_ARMPITS_NANJ:
                            if (bananaCount >= 5)
                            {
                                mCharaNextEvoData = DataManager.Instance.GetMCharaEvoById(GameConstants.GAME_TONIC_EVO_HIPPY_ARMPIT);//イルカ「脇毛」
                            }
                            else
                            {
                                rareEvoFlg = false;
                            }
                            break;
                        //おケツと太モモ
                        case GameConstants.GAME_EVO_DIR_CHARA_ID_BOTTOM_THIGH:
                            if (goldCount >= 5 && UnityEngine.Random.Range(0, 100) < 65)
                            {
                                mCharaNextEvoData = DataManager.Instance.GetMCharaEvoById(GameConstants.GAME_TONIC_EVO_SHOULDER_FOR);//猫「肩前毛」
                            }
                            else
                            {
                                rareEvoFlg = false;
                            }
                            break;
                        //脇毛
                        case GameConstants.GAME_EVO_DIR_CHARA_ID_ARMPITS:
                            if (UnityEngine.Random.Range(0, 100) < 50)
                            {
                                mCharaNextEvoData = DataManager.Instance.GetMCharaEvoById(GameConstants.GAME_TONIC_EVO_BOTTOM_ARMPIT1);//猫「おしり」
                            }
                            else
                            {
                                rareEvoFlg = false;
                            }
                            break;
                        //肩後ろ毛
                        case GameConstants.GAME_EVO_DIR_CHARA_ID_SHOULDER_HIND:
                            mCharaNextEvoData = DataManager.Instance.GetMCharaEvoById(GameConstants.GAME_TONIC_EVO_SHOULDER_HIND);//ドラゴン「猫肩後毛」
                            rareEvoFlg = true;
                            break;
                        default:
                            rareEvoFlg = false;
                            break;
                    }
                }

                // The new form is saved before the animation starts, so leaving mid-sequence
                // resumes at it.
                mCharaEvoData = mCharaNextEvoData;

                charaEvoId = mCharaEvoData.id;
                PlayerPrefsUtil.SaveInt(PlayerPrefsConfig.PREFS_KEY_CHARA_EVO_ID, charaEvoId);

                // The lock is created here but enabled only when the first telop ends, which
                // prevents early taps.
                buttonLock = GameObjectFactory.CreateGameObject(this.buttonLockObj, null);

                objTelop = GameObjectFactory.CreateGameObject(this.imgTelopObj, this.backGround);
                objTelop.GetComponent<TelopItem>().SetTelop(0);
                groupChara.GetComponent<CharaItemList>().SetMode(99);

                objTelop.GetComponent<TelopItem>().telopEndEvent +=
                    delegate
                    {
                        // Local to each telop end. The first tap sets it, so later taps on the
                        // same lock cannot restart the white-out.
                        bool whiteOutFlg = false;
                    buttonLock.GetComponent<LockButton>().SetEnable(true);
                    buttonLock.GetComponent<LockButton>().buttonOnClickEvent +=
                    delegate ()
                    {
                        if(!whiteOutFlg)
                        {
                            whiteOutFlg = true;
                            UnityEngine.Object.Destroy(objTelop);
                            // These reassign the locals captured from the enclosing method.
                            // footerBackground is reused unchanged as { false, false }.
                            headerVisible = new bool[2]{ false,false };
                            headerBackground = new bool[] { false, false, false, false };
                            SetHeaderVisible(false, headerVisible, headerBackground);

                            // 白フェード開始
                            objWhiteOut = GameObjectFactory.CreateGameObject(this.imgWhiteOutObj, this.backGround);
                            objWhiteOut.GetComponent<WhiteOutItem>().SetWhiteOut(mCharaData, rareEvoFlg);
                            this.header.SetHeaderAllDisable();
                            this.footer.SetFooterAllDisable();

                            objWhiteOut.GetComponent<WhiteOutItem>().whiteOutEndEvent +=
                            delegate ()
                            {
                                UnityEngine.Object.Destroy(objWhiteOut);

                                // 育成時に、ムキ毛相棒の進化の音声を再生する
                                if (mCharaData != null && rareEvoFlg)
                                {
                                    // Sound effect 4 plays for a rare evolution when the chara is
                                    // known, and 5 for every other case.
                                    SoundManager.Instance.PlaySE(
                                        StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 4,
                                            ResourcesConfig.MP3));
                                }
                                // 通常キャラが進化したら、ムキ毛相棒の進化の音声を再生する
                                else
                                {
                                    SoundManager.Instance.PlaySE(
                                        StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 5,
                                            ResourcesConfig.MP3));
                                }

                                // The character is rebuilt with the new id. A fresh lock and telop
                                // 1 wait for the closing tap.
                                groupChara.GetComponent<CharaItemList>().Init(mCharaEvoData.id, rareEvoFlg);
                                UnityEngine.Object.Destroy(buttonLock);
                                buttonLock = GameObjectFactory.CreateGameObject(this.buttonLockObj, null);

                                objTelop = GameObjectFactory.CreateGameObject(this.imgTelopObj, this.backGround);
                                objTelop.GetComponent<TelopItem>().SetTelop(1);

                                buttonLock.GetComponent<LockButton>().SetEnable(true);
                                buttonLock.GetComponent<LockButton>().buttonOnClickEvent +=
                                    delegate ()
                                {
                                    UnityEngine.Object.Destroy(objTelop);
                                    // A nonzero evo_flg means this form can evolve again, so the
                                    // tonic view and meter stay usable. At 0, EndPoint below sends
                                    // the player to the result scene.
                                    if (mCharaEvoData.evo_flg != 0)
                                    {
                                        groupChara.GetComponent<CharaItemList>().SetMode(1);
                                        groupTonicMeter.GetComponent<TonicItemList>().SetVisibleButtons(true);
                                    }

                                    headerVisible = new bool[] { false, false };
                                    headerBackground = new bool[] { true, true, true, false };

                                    bool tutorialFlg = true;
                                    //チュートリアル中の場合はフラグをfalseにして育毛剤ボタンはタブ不可にする。
                                    if (tutorialStep != 99)
                                    {
                                        tutorialFlg = false;
                                    }
                                    footerVisible = new bool[6] { false, false, false, false, false, tutorialFlg};

                                    SetHeaderVisible(true, headerVisible, headerBackground);
                                    SetFooterVisible(true, footerVisible, footerBackground, null);

                                    header.SetHeaderAllEnable();
                                    footer.SetFooterAllEnable();

                                    EndPoint(rareEvoFlg, true);

                                    SoundManager.Instance.PlayBGM(
                                    StringUtil.ConnectStrAndInt(ResourcesConfig.BGM_DIR, 1, ResourcesConfig.MP3), 0);

                                    UnityEngine.Object.Destroy(buttonLock);
                                    // Uses the static field. A tutorial evolution continues at
                                    // step 42, which is not saved.
                                    if (tutorialStep != 99)
                                    {
                                        tutorialStep = 42;
                                        ViaTutorial(tutorialStep);
                                    }
                                    this.evoingFlg = false;
                                };
                            };
                        }
                    };
                    };
            }
            else
            {
                this.evoingFlg = false;
            }
        }
        else//テロップをキャンセルした場合
        {

            // Start path: rarity follows rare_num. normalFlg false keeps "normalFlg" out of the
            // result scene.
            if (mCharaEvoData.rare_num != 0)
            {
                rareEvoFlg = true;
            }
            else
            {
                rareEvoFlg = false;
            }
            EndPoint(rareEvoFlg,false);
        }
    }

    /*
     * 育成終了時の処理
     */
    private void EndPoint(bool rareEvoFlg, bool normalFlg)
    {
        // evo_flg 0 marks a final form, and anything else returns without effect. For example, id
        // 12 with rarity true stores "12" and "True". normalFlg is stored only when true.
        if (mCharaEvoData.evo_flg == 0)
        {
            /* 育成途中ではない場合 */
                scene = new SceneManager.Scene(SceneConfig.PATH_RESULT);
                scene.SetStringVal("mCharaEvoData_id", mCharaEvoData.id.ToString());
                scene.SetStringVal("rareEvoFlg", rareEvoFlg.ToString());
            if(normalFlg)
            {
                scene.SetStringVal("normalFlg", normalFlg.ToString());
            }
            StartCoroutine("GameModeResult");

        }
    }


    /// <summary>
    /// Waits one frame at a time while SceneManager reports a load in progress, then switches to
    /// the result scene built by EndPoint.
    /// </summary>
    private IEnumerator GameModeResult()
    {
        while (SceneManager.Instance.isSceneLoad)
        {
            yield return 0;
        }
        SceneManager.Instance.GoToScene(scene, true);
    }


    /*
     * シェアを作成する
     */
    private void ShowSnsPopup(Sprite spriteCapture)
    {

        // Allows one SNS popup at a time and ignores a capture that produced no sprite.
        if (snsPopup != null)
        {
            return;
        }

        if(spriteCapture == null)
        {
            return;
        }

        if (snsPopup == null)
        {
            snsPopup = GameObjectFactory.CreateGameObject(this.snsPopupObj, null);
        }

        PopupFactory.MakePopupWindow(snsPopup);
        SnsPopupEntity snsPopupEntity = snsPopup.GetComponent<SnsPopupEntity>();

        // Sharing posts the Android text with an empty second argument and the saved picture path.
        // It then runs the same teardown as closing: clear the share flag, enable the header,
        // destroy the capture object and show the native ad.
        snsPopupEntity.buttonOnClickEvent +=
        delegate ()
        {
            string message = string.Empty;

            message = StringConstants.SNS_TEXT_ANDROID;


          
            // シャーす
            SNSBinding.PostSnsChooser(
                message, 
                string.Empty, 
                SNSBinding.GetImagePath(ResourcesConfig.SNS_PICTURE_NAME));

            snsPopupEntity.Hide(true);
            DataManager.Instance.SetShareFlg(false);
            header.SetHeaderAllEnable();
            UnityEngine.Object.Destroy(screenCaptureTempObj);
            displayAdvertise();
        };

        snsPopupEntity.closeEvent +=
            delegate ()
            {
                snsPopupEntity.Hide(true);
                DataManager.Instance.SetShareFlg(false);
                header.SetHeaderAllEnable();
                UnityEngine.Object.Destroy(screenCaptureTempObj);
                displayAdvertise();
            };

        snsPopupEntity.Init(spriteCapture);
    }

    /// <summary>
    /// For example, with a first price of 100, money 99 disables the button. Money 150 resumes it
    /// with 150, but only when GetTonicButtonStatus returns false, so a button already on is left
    /// alone.
    /// </summary>
    private void UpdateTonicButtonStatus()
    {
        if (money < mFirstTonicPrice)
        {
            footer.SetTonicButtonDisable(false);
        }
        else
        {
            if (money >= mFirstTonicPrice && !footer.GetTonicButtonStatus())
            {
                footer.SetTonicButtonResume(money);
            }
        }
    }

    /// <summary>
    /// Without a native ad the ad telop is hidden. Otherwise it is shown and filled with the ad.
    /// Called on entering the finished main view, at the end of the tutorial and after the SNS
    /// popup closes.
    /// </summary>
    private void displayAdvertise()
    {
        GenieeManager.GenieeNativeAd nativeAd = GenieeManager.Instance.GetNativeAd();
        if(nativeAd == null)
        {
            Debug.Log("nativeAd null");
            adTelop.SetActive(false);
            return;
        }
        Debug.Log("nativeAd not null");

        adTelop.SetActive(true);
        adTelop.GetComponent<DisplayAdvertise>().Init(nativeAd);
    }



}
