/*
 * Shows an achievement-unlocked popup for an achievement id. Its icon and title sprites are loaded
 * from Resources under "achievement/", using the trimmed achievement name plus "_A" or "_T", and
 * its text comes from the table's achievementLogic. A click on the background waits 0.5 seconds,
 * slides the popup up to local y 1500, hides it 0.6 seconds later and returns it to the origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class AchieveUnlocK : MonoBehaviour
{

    private Button bgBtn;
    private Image headImage;
    private Image headNameImage;
    private Text achieveText;
    private GameObject moveObj;
    private void Init()
    {
        bgBtn = transform.GetComponent<Button>();
        // Remove-then-add keeps a single listener, since Init runs on every show.
        bgBtn.onClick.RemoveListener(AddLisen);
        bgBtn.onClick.AddListener(AddLisen);
        headImage = transform.Find("PopBg/ItemImage").GetComponent<Image>();
        headNameImage = transform.Find("PopBg/ItemNameImage").GetComponent<Image>();
        achieveText = transform.Find("PopBg/Text").GetComponent<Text>();
        moveObj = transform.Find("PopBg").gameObject;
    }

    public void AchieveDoShow(int id)

    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        Init();
        string str = Table<achievementData>.Find(id).achievementName.Trim();
        headImage.sprite = Resources.Load<Sprite>("achievement/" + str + "_A");
        headNameImage.sprite = Resources.Load<Sprite>("achievement/" + str + "_T");
        achieveText.text = Table<achievementData>.Find(id).achievementLogic;
        moveObj.transform.localPosition = Vector3.zero;

    }

    private void AddLisen()
    {
        StartCoroutine(AchievePackUp());
    }

    IEnumerator AchievePackUp()
    {
        yield return new WaitForSeconds(0.5f);
        moveObj.transform.DOLocalMoveY(1500, 0.5f);
        yield return new WaitForSeconds(0.6f);
        transform.gameObject.SetActive(false);
        moveObj.transform.localPosition = Vector3.zero;
    }

}
