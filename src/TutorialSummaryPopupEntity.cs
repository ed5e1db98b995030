/*
 * Shows a summary popup with a fixed title and four numbered tips, whose OK and NG buttons play a
 * sound effect and raise closeEvent. Init marks it shown, wires the buttons, fills the text, then
 * shows it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Evolve.Util;

public class TutorialSummaryPopupEntity : CanvasPopupEntity
{

    [SerializeField]
    private Text textTitle;

    [SerializeField]
    private Text textDetail;
    /// <summary>
    /// Set true by Init and otherwise changed only through SetIsShow, so closing does not reset it.
    /// </summary>
    private bool isShow;
    public delegate void CloseEvent();
    public event CloseEvent closeEvent;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        isShow = true;
        SetEvent();
        SetUI();
        Show(true);
    }

    /// <summary>
    /// イベント設定
    /// </summary>
    private void SetEvent()
    {
        //OKボタンイベント
        SetOkAction(() =>
        {
            SoundManager.Instance.PlaySE(StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 1, 7));
            // closeEvent is invoked directly, so a handler must be subscribed before either button
            // is pressed.
            closeEvent();
        }, true);
        //NGボタンイベント
        SetNgAction(() =>
        {
            SoundManager.Instance.PlaySE(StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 2, 7));
            closeEvent();
        }, true);
    }

    /// <summary>
    /// UI設定
    /// </summary>
    private void SetUI()
    {
        string[] executeTextSamples =
        {
            "①拔除废毛就能得到硬币", "\r\n②积攒的硬币可以拿来培育头发", "\r\n③挖掘出各种各样的发型吧", "\r\n④也不要忘了逐渐提升芳香剂\r\n的等级哦！"

        };

        textTitle.text = "总结";
        textDetail.text = string.Empty;
        // Every tip after the first begins with a line break, so the joined text shows one tip per
        // line.
        for (int ii = 0; ii < executeTextSamples.Length; ii++)
        {
            textDetail.text += executeTextSamples[ii];
        }
    }
    public void SetIsShow(bool flg)
    {
        isShow = flg;
    }

    public bool GetIsShow()
    {
        return isShow;
    }

}
