/*
 * An album cell for one character. Init picks the icon (the character's image if obtained, a
 * placeholder otherwise) and a background by rarity, then shows them with a "new" badge. The click
 * listener is attached only on the first Init, so the cell can be re-initialised for other
 * characters.
 */
using UnityEngine;
using UnityEngine.UI;
using Evolve.Util;

public class AlbumCharaButton : MonoBehaviour
{
    public delegate void ButtonOnClickEvent(MChara mChara);

    public event ButtonOnClickEvent buttonOnClickEvent; // ボタンタップ時のイベント

    public Button btnChara; // キャラボタン

    [SerializeField]
    private Image imgIcon; // アイコン画像
    [SerializeField]
    private Image imgIconBg; // アイコン関連の画像
    [SerializeField]
    private Image imgNew; // NEW評価

    private Sprite spriteIcon;
    private Sprite spriteIconBg;
    private MChara mCharaData; // キャラデータ

    /// <summary>
    /// Set after the first Init so later Init calls don't add another listener, which would repeat
    /// the sound and event per tap.
    /// </summary>
    private bool initFlg; // 初期化フラグ

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(MChara mChara, int getFlg, int getPresentFlg)
    {
        // A null character leaves the previous data and sprites in place.
        if (mChara == null) return;

        mCharaData = mChara;

        if (getFlg == 1)
        { spriteIcon = ResourcesLoader.Load2DSprite("Album", ResourcesConfig.GAME_ALBUM_CHARA_DIR + mCharaData.id.ToString(), 0.5f, 0.5f); }
        else
        { spriteIcon = ResourcesLoader.Load2DSprite("Album", ResourcesConfig.GAME_ALBUM_HATENA_DIR, 0.5f, 0.5f); }
        

        // Only rare value 2 gets the rare background; any other value uses the normal one.
        if (mCharaData.rare == 2)
        { spriteIconBg = ResourcesLoader.Load2DSprite("Album", ResourcesConfig.GAME_ALBUM_RARE_BG_DIR, 0.5f, 0.5f); }
        else
        { spriteIconBg = ResourcesLoader.Load2DSprite("Album", ResourcesConfig.GAME_ALBUM_NORMAL_BG_DIR, 0.5f, 0.5f); }


        SetUI(getFlg, getPresentFlg);

        if (!initFlg)
        {
            SetEvent();

            initFlg = true;
        }
    }

    /// <summary>
    /// UI設定
    /// </summary>
    private void SetUI(int getFlg, int getPresentFlg)
    {
        if (mCharaData == null) return;

        // 新着
        if (getFlg == 1 && getPresentFlg != 1)
        {
            imgNew.gameObject.SetActive(true);
        }
        else
        {
            imgNew.gameObject.SetActive(false);
        }

        imgIconBg.sprite = spriteIconBg;

        imgIcon.sprite = spriteIcon;
    }

    /// <summary>
    /// イベント設定
    /// </summary>
    private void SetEvent()
    {
        btnChara.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlaySE(StringUtil.ConnectStrAndInt(ResourcesConfig.SE_DIR, 1, 7));
            // mCharaData is read at tap time, so after a re-Init the newest character is passed.
            buttonOnClickEvent(mCharaData);
        });
    }
}
