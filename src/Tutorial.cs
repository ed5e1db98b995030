/*
 * Drives a tutorial overlay made of a toggleable mask image, one finger pointer and a list of
 * caption (telop) objects addressed by index. The finger and telops are created from serialized
 * prefabs under the tutorial root and configured through their FingerItem or TutorialTelopItem
 * components. Telop indices are list positions, so the order of creation and deletion decides
 * which object an index refers to.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evolve.Util;
public class Tutorial : MonoBehaviour
{
    [SerializeField]
    private GameObject tutorial;

    [SerializeField]
    private Image imgMask;
   
    [SerializeField]
    private GameObject fingerObj;

    private GameObject finger;

    [SerializeField]
    private GameObject tutorialTelopObj;
    private List<GameObject> objTutorialTelops = new List<GameObject>();

    private void Start()
    {
    }

    /// <summary>
    /// マスクをオンオフする
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetEnableMask(bool isEnable)
    {
        imgMask.gameObject.SetActive(isEnable);
    }

    /// <summary>
    /// マスクを指定のものに変更
    /// </summary>
    /// <param name="maskIndex"></param>
    public void SetMask(int maskIndex)
    {
        // The resource path is the mask directory with the index appended, so index 2 names
        // GAME_MASK_DIR followed by "2".
        Sprite maskSprite = ResourcesLoader.Load2DSprite("Game", ResourcesConfig.GAME_MASK_DIR + maskIndex, 0.5f, 0.5f);
        imgMask.sprite = maskSprite;
    }

    public void SetFinger(int modeIndex)
    {
        // Only one finger exists at a time, so the previous one is destroyed before the new mode's
        // finger is created.
        if (finger != null)
        {
            Destroy(finger);
        }

        finger = GameObjectFactory.CreateGameObject(fingerObj, tutorial);
        finger.GetComponent<FingerItem>().Init(modeIndex);
    }

    public void SetTutorialTelop(float x, float y, int telopIndex, bool isScalingUp, string str)
    {
        // At most one telop is appended per call, so an index equal to Count creates one and an
        // existing index only reconfigures it.
        if (objTutorialTelops.Count <= telopIndex)
        {
            objTutorialTelops.Add(GameObjectFactory.CreateGameObject(tutorialTelopObj, tutorial));
        }
        objTutorialTelops[telopIndex].GetComponent<TutorialTelopItem>().SetTutorialTelop(x, y, isScalingUp, str);
    }

    public void UpdateTutorialTelop(float x , float y , int telopIndex, bool isScalingUp, string str)
    {
        // A telop not created yet at this index is created instead.
        if (telopIndex < objTutorialTelops.Count)
        {
            objTutorialTelops[telopIndex].GetComponent<TutorialTelopItem>().Init(x, y, str);
        }
        else
        {
            SetTutorialTelop(x, y, telopIndex, isScalingUp, str);
        }
    }

    public void DeleteFinger()
    {
        if (finger != null)
        {
            Destroy(finger);
        }
    }
    public void DeleteSetTutorialTelop(int telopIndex)
    {
        if (telopIndex >= objTutorialTelops.Count || objTutorialTelops.Count <= 0) return;

        if (objTutorialTelops[telopIndex] != null)
        {
            Destroy(objTutorialTelops[telopIndex]);
            // Removing the entry shifts every later telop down one index, so the telop at 1
            // becomes 0.
            objTutorialTelops.Remove(objTutorialTelops[telopIndex]);
        }
    }

    public bool GetIsShowTelop(int telopIndex)
    {
        return objTutorialTelops[telopIndex].GetComponent<TutorialTelopItem>().GetIsShow();
    }

}
