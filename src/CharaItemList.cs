/*
 * Builds and drives an animated Spine character with three hair sprites pinned to its bones, in
 * two layouts: normal (mode 0, scale 1 at local y -621) and enlarged (mode 1, scale 2 at y -1370).
 * Init creates the Spine object using whatever mode is current, then attaches the hair. SetMode
 * later tweens between the two layouts and resizes the hair, and the Spine object's
 * scale-completion events are passed on as this class's own events. CharaMotionChange picks the
 * motion from shared state: the unwanted-hair count, the tap flag set by the tap button and
 * cleared in Update, and the mode. The count and tap paths act only while mode is 0, which is also
 * its value before any SetMode call.
 */
using UnityEngine;
using System;
using Evolve.Util;
using Spine.Unity;
using UnityEngine.UI;

/// <summary>
/// Class-CharaItemList
/// </summary>
public class CharaItemList : MonoBehaviour
{

	#region スケールアップ終了イベント
	/// <summary>
	/// スケールアップ終了イベント
	/// </summary>
	public delegate void ScaleUpEndEvent ();
	/// <summary>
	/// Raised by the handler SetEvent adds to the Spine object's scale-up completion, and only if
	/// mode is still 1 when that completion arrives.
	/// </summary>
	public event ScaleUpEndEvent scaleUpEndEvent;
	#endregion

	#region スケールダウン終了イベント
	/// <summary>
	/// スケールダウン終了イベント
	/// </summary>
	public delegate void ScaleDownEndEvent();
	/// <summary>
	/// Raised on the Spine object's scale-down completion only if mode is 0 at that moment, so a
	/// scale-down started by SetMode(99) never raises it.
	/// </summary>
	public event ScaleDownEndEvent scaleDownEndEvent;
	#endregion

	#region インスペクタ上にから設定する奴
	[SerializeField]
	private GameObject groupChara;
	[SerializeField]
	private GameObject buttonTapObj;
	[SerializeField]
	private GameObject spineHelperObj;
	[SerializeField]
	private GameObject spineHelperEyeObj;
	/// <summary>
	/// Runtime instance of spineHelperObj under groupChara; Init destroys and recreates it on every
	/// call.
	/// </summary>
	private GameObject spineHelper;
	/// <summary>
	/// Eye overlay instance, created only in Init's rare branch; SetMode tweens it alongside the
	/// body only when it is not null.
	/// </summary>
	private GameObject spineHelperEye;
	[SerializeField]
	private Image hairRightImage;
	[SerializeField]
	private Image hairLeftImage;
	[SerializeField]
	private Image hairFrontImage;
	#endregion


	private MCharaEvo mCharaEvoData;
	private MHair mHairData;
	private Sprite spriteHair;
	private string path;
	private string eyePath;
	private SkeletonDataAsset skeletonDataAsset;
	private SkeletonDataAsset eyeSkeletonDataAsset;
	/// <summary>
	/// 0 is the normal layout and 1 the enlarged one; SetMode treats 99 like 0, and any other value
	/// only hides the tap button.
	/// </summary>
	private int mode;
	/// <summary>
	/// Last value given to SetUnwantedHairCount; a positive count lets a press in mode 0 switch to
	/// the sad motion.
	/// </summary>
	private int unwantedHairCount;
	/// <summary>
	/// Set when the tap button is pressed, cleared on release, by SetUnwantedHairTapStatus(false),
	/// or by Update when no touch is reported during the sad motion.
	/// </summary>
	private bool tapFlg;
	/// <summary>
	/// Keeps the tap button handlers from being added again when Init runs more than once.
	/// </summary>
	private bool tapEventFlg;
	/// <summary>
	/// Result of the most recent TouchUtil.GetTouch call in Update.
	/// </summary>
	private TouchUtil.TouchInfo info;


	#region Init
	/// <summary>
	/// Init
	/// </summary>
	/// <param name="charaEvoId">Chara evo identifier.</param>
	/// <param name="rareEvoFlg">Rare evo flg.</param>
	public void Init(int charaEvoId, bool rareEvoFlg)
	{
		// itemNum serves as both the Spine scale and an argument to LoadAnimation; mode 1 gives 2
		// and y -1370, any other mode 1 and -621. These match SetMode's targets, so calling Init
		// after SetMode(1) starts enlarged with no tween.
		float itemNum = 0;
		float posY = 0;

		if (mode == 1) {
			itemNum = 2f;
			posY = -1370f;

		} else {
			itemNum = 1f;
			posY = -621f;

		}

		// Removing the previous Spine objects and any BoneFollower left on the hair images lets
		// Init run again for another character without stacking objects or followers.
		if (spineHelper != null) {
			Destroy (spineHelper);
		}

		if (spineHelperEye != null) {
			Destroy (spineHelperEye);
		}

		if (hairFrontImage.GetComponent<BoneFollower> () != null) {
			Destroy (hairFrontImage.GetComponent<BoneFollower> ());
		}
		if (hairRightImage.GetComponent<BoneFollower> () != null) {
			Destroy (hairRightImage.GetComponent<BoneFollower> ());
		}
		if (hairLeftImage.GetComponent<BoneFollower> () != null) {
			Destroy (hairLeftImage.GetComponent<BoneFollower> ());
		}

		// パス取得
		path = ResourcesConfig.LOCAL_IMAGE_PATH + ResourcesConfig.CHARA_PLAYER_DIR + "0000011/chara_SkeletonData";
		// 目のパス
		eyePath = ResourcesConfig.LOCAL_IMAGE_PATH + ResourcesConfig.CHARA_PLAYER_EYE_DIR + "eye_SkeletonData";
		// Spineプレファブを生成
		spineHelper = GameObjectFactory.CreateGameObject (spineHelperObj, groupChara);
		// 座標設定
		spineHelper.GetComponent<GameObjectHelper> ().SetPosition (0, posY, -1, true);
		// サイズ変更
		spineHelper.GetComponent<GameObjectHelper> ().SetScale (itemNum, itemNum, itemNum);

		// Spreine取得
		skeletonDataAsset = Resources.Load (path) as SkeletonDataAsset;
		// 待機モーション再生
		spineHelper.GetComponent<SpineGameObjectHelper> ().LoadAnimation (skeletonDataAsset, ProjectSpineUtil.PLAYER.DEFAULT_SKIN_NAME, ProjectSpineUtil.PLAYER.MN_WAIT, true, itemNum, 1);

		// 現在のキャラのIDを元に画像をはりつける処理
		mCharaEvoData = DataManager.Instance.GetMCharaEvoById (charaEvoId);
		// With no evo data for the id, no hair is rebound to the new skeleton, but SetEvent still
		// runs.
		if (mCharaEvoData != null) {
			
			MChara mCharaData = DataManager.Instance.GetMChara (mCharaEvoData.chara_id);

			// 進化レアフラグオンかつレアキャラの場合
			if (mCharaData != null && mCharaData.rare == 2 && rareEvoFlg) {

				// Both branches attach the hair the same way; the rare branch only adds the eye
				// overlay.
				SetImageAsBone (spineHelper.GetComponent<SpineGameObjectHelper> (), "hair_front", hairFrontImage, mCharaEvoData.front_id);
				SetImageAsBone (spineHelper.GetComponent<SpineGameObjectHelper> (), "hair_right", hairRightImage, mCharaEvoData.right_id);
				SetImageAsBone (spineHelper.GetComponent<SpineGameObjectHelper> (), "hair_left", hairLeftImage, mCharaEvoData.left_id);

				// 目は別のスキンで
				spineHelperEye = GameObjectFactory.CreateGameObject (spineHelperEyeObj, groupChara);
				spineHelperEye.GetComponent<GameObjectHelper> ().SetPosition (0, posY, -1, true);

				// Spreine取得
				eyeSkeletonDataAsset = Resources.Load (eyePath) as SkeletonDataAsset;

				// キャラの種類で分ける
				switch (mCharaData.id) {
				        // Chara ids 9, 10, 15 and 12 each select their own eye animation; for any
				        // other id the eye object is still created but no animation is loaded.
				        case 9:
					        // 卵
					        spineHelperEye.GetComponent<SpineGameObjectHelper> ().LoadAnimation (eyeSkeletonDataAsset, ProjectSpineUtil.EYE.DEFAULT_SKIN_NAME, ProjectSpineUtil.EYE.MN_EGG, true, itemNum, 5);
					break;

				        case 10:
					        // ゴリラ
					        spineHelperEye.GetComponent<SpineGameObjectHelper> ().LoadAnimation (eyeSkeletonDataAsset, ProjectSpineUtil.EYE.DEFAULT_SKIN_NAME, ProjectSpineUtil.EYE.MN_GORILLA, true, itemNum, 5);
					break;

				        case 15:
					        // 男性
					        spineHelperEye.GetComponent<SpineGameObjectHelper> ().LoadAnimation (eyeSkeletonDataAsset, ProjectSpineUtil.EYE.DEFAULT_SKIN_NAME, ProjectSpineUtil.EYE.MN_PRINCE, true, itemNum, 5);
					break;

				        case 12:
					        // おじさん
					        spineHelperEye.GetComponent<SpineGameObjectHelper> ().LoadAnimation (eyeSkeletonDataAsset, ProjectSpineUtil.EYE.DEFAULT_SKIN_NAME, ProjectSpineUtil.EYE.MN_TONO, true, itemNum, 5);
					break;
				}

			} else {

				SetImageAsBone (spineHelper.GetComponent<SpineGameObjectHelper> (), "hair_front", hairFrontImage, mCharaEvoData.front_id);
				SetImageAsBone (spineHelper.GetComponent<SpineGameObjectHelper> (), "hair_right", hairRightImage, mCharaEvoData.right_id);
				SetImageAsBone (spineHelper.GetComponent<SpineGameObjectHelper> (), "hair_left", hairLeftImage, mCharaEvoData.left_id);
			}
		}
		// The tap handlers are added once; the scale handlers go on each new Spine object.
		SetEvent ();
	}
	#endregion


	#region ボーンへの画像貼り付け
	/// <summary>
	/// ボーン処理
	/// </summary>
	/// <param name="helper">Helper.</param>
	/// <param name="boneName">Bone name.</param>
	/// <param name="image">Image.</param>
	/// <param name="hairImageId">Hair image identifier.</param>
	private void SetImageAsBone(SpineGameObjectHelper helper, string boneName, Image image, int hairImageId)
	{
		// データ取得
		MHair hairData = DataManager.Instance.GetMHair (hairImageId);
		// For an unknown hair id the image keeps its previous sprite and size, and the stored size
		// for that bone is left unchanged.
		if (hairData == null) {
			return;
		}

		// 画像を取得してはる
		Sprite hairSprite = ResourcesLoader.Load2DSprite ( "Common", ResourcesConfig.GAME_HAIR_DIR + hairData.id.ToString(), 0.5f, 0.5f);

		// 画像をはりつける
		image.sprite = hairSprite;
		// 画像のサイズをアタッチされているサイズに合わす
		image.SetNativeSize ();

		// Widthの大きさを取っておく
		switch (boneName) {
		// The size is recorded after SetNativeSize but before the mode-1 doubling below, so it
		// always holds the 1x size. A native 120x80 front sprite stores 120x80 and becomes 240x160
		// in mode 1.
		case "hair_front":
			frontSize.width = image.GetComponent<RectTransform> ().sizeDelta.x;
			frontSize.height = image.GetComponent<RectTransform> ().sizeDelta.y;

			break;
		case "hair_right":
			rightSize.width = image.GetComponent<RectTransform> ().sizeDelta.x;
			rightSize.height = image.GetComponent<RectTransform> ().sizeDelta.y;

			break;
		case "hair_left":
			leftSize.width = image.GetComponent<RectTransform> ().sizeDelta.x;
			leftSize.height = image.GetComponent<RectTransform> ().sizeDelta.y;

			break;
		}

		// キャラ強調
		if (mode == 1) {
			// Doubles the hair so it matches the Spine scale of 2 that Init uses in mode 1.
			float scaleX = image.GetComponent<RectTransform> ().sizeDelta.x * 2;
			float scaleY = image.GetComponent<RectTransform> ().sizeDelta.y * 2;
			image.GetComponent<RectTransform> ().sizeDelta = new Vector2 (scaleX, scaleY);
		}

		// ボーンとのくっつけ処理
		helper.FollowBone(boneName, image.gameObject);
	}
	#endregion


	#region キャラのモーション切り替え
	/// <summary>
	/// キャラのモーション切り替え
	/// </summary>
	/// <param name="index">Index.</param>
	public void CharaMotionChange(int index)
	{
		// 待機
		switch (index) {
		// Each case returns early if the requested motion is already playing, so repeated calls
		// such as count updates do not restart it; index values other than 0 to 2 do nothing.
		case 0:
			if (spineHelper.GetComponent<SpineGameObjectHelper> ().GetNowAnimation () != ProjectSpineUtil.PLAYER.MN_WAIT) {
				spineHelper.GetComponent<SpineGameObjectHelper> ().PlayAnimation (ProjectSpineUtil.PLAYER.MN_WAIT, true);
			}
			break;
		// 喜び
		case 1:
			if (spineHelper.GetComponent<SpineGameObjectHelper> ().GetNowAnimation () != ProjectSpineUtil.PLAYER.MN_HAPPY) {
				// Happy plays once and then the queued looping wait takes over, while sad and wait
				// loop until another call changes them.
				spineHelper.GetComponent<SpineGameObjectHelper> ().PlayAnimation (ProjectSpineUtil.PLAYER.MN_HAPPY, false);
				spineHelper.GetComponent<SpineGameObjectHelper> ().AddAnimation (ProjectSpineUtil.PLAYER.MN_WAIT, true);
			}
			break;
		// 悲しみ
		case 2:
			if (spineHelper.GetComponent<SpineGameObjectHelper> ().GetNowAnimation () != ProjectSpineUtil.PLAYER.MN_SAD) {
				spineHelper.GetComponent<SpineGameObjectHelper> ().PlayAnimation (ProjectSpineUtil.PLAYER.MN_SAD, true);
			}
			break;
		}
	}
	#endregion


	#region スケールの処理

	/// <summary>
	/// These nine structs share one shape. Size holds the native hair size recorded by
	/// SetImageAsBone. From holds the image size at the moment SetMode runs, and To holds SetMode's
	/// target size.
	/// </summary>
	private struct FrontSize
	{
		public float width;
		public float height;
	}

	private struct RightSize
	{
		public float width;
		public float height;
	}

	private struct LeftSize
	{
		public float width;
		public float height;
	}

	private struct FrontFrom
	{
		public float width;
		public float height;
	}

	private struct RightFrom
	{
		public float width;
		public float height;
	}

	private struct LeftFrom
	{
		public float width;
		public float height;
	}

	private struct FrontTo
	{
		public float width;
		public float height;
	}

	private struct RightTo
	{
		public float width;
		public float height;
	}

	private struct LeftTo
	{
		public float width;
		public float height;
	}

	FrontSize frontSize = new FrontSize();
	RightSize rightSize = new RightSize();
	LeftSize leftSize = new LeftSize();
	FrontFrom frontFrom = new FrontFrom ();
	RightFrom rightFrom = new RightFrom ();
	LeftFrom leftFrom = new LeftFrom ();
	FrontTo frontTo = new FrontTo ();
	RightTo rightTo = new RightTo ();
	LeftTo leftTo = new LeftTo ();
	#endregion


	#region モード切替
	/// <summary>
	/// モード切替
	/// </summary>
	/// <param name="modeIndex">Mode index.</param>
	public void SetMode(int modeIndex)
	{
		// The mode is stored first so that the handlers in SetEvent compare completions against
		// the new value.
		mode = modeIndex;
		switch (mode) {
		case 99:
		case 0:
			// The current scale is copied but all three axes are overwritten, so the target is
			// always (1,1,1).
			Vector3 scale = spineHelper.transform.localScale;
			scale.x = 1;
			scale.y = 1;
			scale.z = 1;

			// 前髪
			frontFrom.width = hairFrontImage.GetComponent<RectTransform> ().sizeDelta.x;
			frontFrom.height = hairFrontImage.GetComponent<RectTransform> ().sizeDelta.y;
			frontTo.width = frontSize.width;
			frontTo.height = frontSize.height;
			// 右
			rightFrom.width = hairRightImage.GetComponent<RectTransform> ().sizeDelta.x;
			rightFrom.height = hairRightImage.GetComponent<RectTransform> ().sizeDelta.y;
			rightTo.width = rightSize.width;
			rightTo.height = rightSize.height;
			// 左
			leftFrom.width = hairLeftImage.GetComponent<RectTransform> ().sizeDelta.x;
			leftFrom.height = hairLeftImage.GetComponent<RectTransform> ().sizeDelta.y;
			leftTo.width = leftSize.width;
			leftTo.height = leftSize.height;


			// Body and eye move and scale over 0.5 s, while each hair dimension is tweened
			// separately over 0.01 s here and 0.1 s in mode 1.
			iTween.MoveTo (spineHelper.gameObject, iTween.Hash (
				"y", -621, "islocal", true, "time", 0.5f));

			// iTween dispatches onComplete by method name to spineHelper's GameObject, the same
			// object whose CharaScaleEventItem events SetEvent subscribes to.
			iTween.ScaleTo (spineHelper.gameObject, iTween.Hash (
				"Scale", scale, "islocal", true, "time", 0.5f,
				"onComplete", "ScaleDownCompleteHandler", "onCompleteTarget", spineHelper.gameObject));
			// 目も一緒に
			if (spineHelperEye != null) {
				iTween.MoveTo (spineHelperEye.gameObject, iTween.Hash ("y", -621, "islocal", true, "time", 0.5f));
				iTween.ScaleTo (spineHelperEye.gameObject, iTween.Hash ("Scale", scale, "islocal", true, "time", 0.5f));
			}

			// The onupdate names are sent to each hair image's own GameObject, so each image needs
			// a component that takes the tweened value through SetFrontWidth, SetFrontHeight and
			// the matching right and left methods.
			iTween.ValueTo(hairFrontImage.gameObject, iTween.Hash(
				"from", frontFrom.width, "to", frontTo.width, "time", 0.01f,
				"onupdate", "SetFrontWidth", "onupdateTarget", hairFrontImage.gameObject));
			iTween.ValueTo(hairFrontImage.gameObject, iTween.Hash(
				"from", frontFrom.height, "to", frontTo.height, "time", 0.01f,
				"onupdate", "SetFrontHeight", "onupdateTarget", hairFrontImage.gameObject));

			iTween.ValueTo(hairRightImage.gameObject, iTween.Hash(
				"from", rightFrom.width, "to", rightTo.width, "time", 0.01f,
				"onupdate", "SetRightWidth", "onupdateTarget", hairRightImage.gameObject));
			iTween.ValueTo(hairRightImage.gameObject, iTween.Hash(
				"from", rightFrom.height, "to", rightTo.height, "time", 0.01f,
				"onupdate", "SetRightHeight", "onupdateTarget", hairRightImage.gameObject));

			iTween.ValueTo(hairLeftImage.gameObject, iTween.Hash(
				"from", leftFrom.width, "to", leftTo.width, "time", 0.01f,
				"onupdate", "SetLeftWidth", "onupdateTarget", hairLeftImage.gameObject));
			iTween.ValueTo(hairLeftImage.gameObject, iTween.Hash(
				"from", leftFrom.height, "to", leftTo.height, "time", 0.01f,
				"onupdate", "SetLeftHeight", "onupdateTarget", hairLeftImage.gameObject));

			// The tap button is enabled only in the normal layouts (0 and 99) and hidden in every
			// other mode.
			buttonTapObj.SetActive(true);

			break;
		case 1:
			// Reuses the local declared in case 0, since all sections of a switch share one scope.
			scale = spineHelper.transform.localScale;
			scale.x = 2;
			scale.y = 2;
			scale.z = 2;

			// 前髪
			frontFrom.width = hairFrontImage.GetComponent<RectTransform> ().sizeDelta.x;
			frontFrom.height = hairFrontImage.GetComponent<RectTransform> ().sizeDelta.y;
			// The target is always twice the stored native size: a stored 120x80 gives 240x160,
			// whatever the current size is.
			frontTo.width = frontSize.width*2;
			frontTo.height = frontSize.height*2;
			// 右
			rightFrom.width = hairRightImage.GetComponent<RectTransform> ().sizeDelta.x;
			rightFrom.height = hairRightImage.GetComponent<RectTransform> ().sizeDelta.y;
			rightTo.width = rightSize.width*2;
			rightTo.height = rightSize.height*2;
			// 左
			leftFrom.width = hairLeftImage.GetComponent<RectTransform> ().sizeDelta.x;
			leftFrom.height = hairLeftImage.GetComponent<RectTransform> ().sizeDelta.y;
			leftTo.width = leftSize.width*2;
			leftTo.height = leftSize.height*2;


			iTween.MoveTo(spineHelper.gameObject, iTween.Hash(
				"y", -1370, "islocal", true, "time", 0.5f));

			iTween.ScaleTo(spineHelper.gameObject, iTween.Hash(
				"Scale", scale, "islocal", true, "time", 0.5f,
				"onComplete", "ScaleUpCompleteHandler", "onCompleteTarget", spineHelper.gameObject));
			// 目も一緒に
			if (spineHelperEye != null) {
				iTween.MoveTo (spineHelperEye.gameObject, iTween.Hash ("y", -1370, "islocal", true, "time", 0.5f));
				iTween.ScaleTo (spineHelperEye.gameObject, iTween.Hash ("Scale", scale, "islocal", true, "time", 0.5f));
			}

			iTween.ValueTo(hairFrontImage.gameObject, iTween.Hash(
				"from", frontFrom.width, "to", frontTo.width, "time", 0.1f,
				"onupdate", "SetFrontWidth", "onupdateTarget", hairFrontImage.gameObject));
			iTween.ValueTo(hairFrontImage.gameObject, iTween.Hash(
				"from", frontFrom.height, "to", frontTo.height, "time", 0.1f,
				"onupdate", "SetFrontHeight", "onupdateTarget", hairFrontImage.gameObject));

			iTween.ValueTo(hairRightImage.gameObject, iTween.Hash(
				"from", rightFrom.width, "to", rightTo.width, "time", 0.1f,
				"onupdate", "SetRightWidth", "onupdateTarget", hairRightImage.gameObject));
			iTween.ValueTo(hairRightImage.gameObject, iTween.Hash(
				"from", rightFrom.height, "to", rightTo.height, "time", 0.1f,
				"onupdate", "SetRightHeight", "onupdateTarget", hairRightImage.gameObject));

			iTween.ValueTo(hairLeftImage.gameObject, iTween.Hash(
				"from", leftFrom.width, "to", leftTo.width, "time", 0.1f,
				"onupdate", "SetLeftWidth", "onupdateTarget", hairLeftImage.gameObject));
			iTween.ValueTo(hairLeftImage.gameObject, iTween.Hash(
				"from", leftFrom.height, "to", leftTo.height, "time", 0.1f,
				"onupdate", "SetLeftHeight", "onupdateTarget", hairLeftImage.gameObject));

			buttonTapObj.SetActive(false);

			break;
		default:
			// Other modes store the value and hide the button but leave position, scale and hair
			// sizes as they are.
			buttonTapObj.SetActive(false);
			break;
		}
	}
	#endregion


	#region SetUnwantedHairCount
	/// <summary>
	/// Sets the unwanted hair count.
	/// </summary>
	/// <param name="unHairCount">Un hair count.</param>
	public void SetUnwantedHairCount(int unHairCount){
		
		// The count is stored in every mode, so later taps and tap-status changes use the latest
		// value.
		unwantedHairCount = unHairCount;
		// Only mode 0 changes the motion here; in the other modes the count is stored and nothing
		// else happens.
		if (buttonTapObj != null && mode == 0) {

			// 以下条件判断で処理分け
			if (unwantedHairCount <= 0 || !tapFlg) {
				// 残っている希望しない毛がない場合か、落としてない場合は 「通常状態」を保持
				CharaMotionChange (0);

			} else if (unwantedHairCount > 0 && tapFlg) {
				// 残っている希望しない毛があり、落としている場合 「悲しみ状態」
				if (spineHelper.GetComponent<SpineGameObjectHelper> ().GetNowAnimation () != ProjectSpineUtil.PLAYER.MN_SAD) {
					// Sad keeps looping until a release, a later call with count 0 or tapFlg
					// false, or Update's no-touch check returns it to wait.
					CharaMotionChange (2);
				}

			} else {
				CharaMotionChange (0);
			}
		}
	}
	#endregion


	#region SetUnwantedHairTapStatus
	/// <summary>
	/// Sets the unwanted hair tap status.
	/// </summary>
	/// <param name="unwantedHairTapFlg">Unwanted hair tap flg.</param>
	public void SetUnwantedHairTapStatus(bool unwantedHairTapFlg){
		if (unwantedHairTapFlg) {
			tapFlg = true;
		} else {
			tapFlg = false;
		}

		// Re-evaluates with the stored count so the new flag takes effect at once: in mode 0 with
		// a count of 3, true gives sad and false gives wait.
		SetUnwantedHairCount (unwantedHairCount);
	}
	#endregion


	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update(){

		info = TouchUtil.GetTouch();

		// 背景タップで悲しみ状態解除
		if (info == TouchUtil.TouchInfo.None) {
			// In every mode, any frame where TouchUtil reports None while sad is playing clears
			// tapFlg and returns to wait.
			if (spineHelper.GetComponent<SpineGameObjectHelper> ().GetNowAnimation () == ProjectSpineUtil.PLAYER.MN_SAD) {
				tapFlg = false;
				CharaMotionChange (0);
			}
		}

	}

	#region SetEvent
	void SetEvent(){
		
		// 下押し
		if (buttonTapObj != null && !tapEventFlg) {
			tapEventFlg = true;
			// On press, mode 0 with a positive count switches to sad; tapFlg is set in every mode.
			buttonTapObj.GetComponent<TapButton> ().buttonOnDownEvent += () => {
				// ゲームシーンのみ実行
				if (mode == 0) {
					if (unwantedHairCount > 0) {
						CharaMotionChange (2);
					}
				}
				tapFlg = true;
			};
			// タップ解除
			buttonTapObj.GetComponent<TapButton> ().buttonOnUpEvent += () => {
				// Release returns to wait and clears the flag whatever the mode.
				CharaMotionChange (0);
				tapFlg = false;
			};
		}

		// アニメーション完了イベント
		spineHelper.GetComponent<CharaScaleEventItem> ().scaleDownEndEvent += () => {
			if (mode == 0) {
				scaleDownEndEvent ();
			}
		};
		spineHelper.GetComponent<CharaScaleEventItem> ().scaleUpEndEvent += () => {
			if (mode == 1) {
				scaleUpEndEvent ();
			}
		};

	}
	#endregion
}
