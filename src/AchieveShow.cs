/*
 * Shows a popup with a given message, scaling it from 0.6 to full size over 0.4 seconds, and
 * closes it through one of two buttons. Either button adds 10000 cash, slides the popup up to
 * local y 1500, hides the object 0.6 seconds later, puts the popup back at its resting position
 * and refreshes the main panel's money display. The second button also requests a rewarded ad
 * through Reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class AchieveShow : MonoBehaviour
{
    private GameObject achieveShowObj;
    private Text achieveText;
    private Vector3 StartVct;
    Button normalBtn;
    Button unNormalBtn;
    static System.Action er;

    void Init()
    {
        // Init runs on every show, so each listener is removed before it is added; this keeps one
        // listener per button however often the popup opens.
        normalBtn = transform.Find("TipImage/NormalBtn").GetComponent<Button>();
        unNormalBtn=transform.Find("TipImage/UnnormalBtn").GetComponent<Button>();
        normalBtn.onClick.RemoveListener(NormalAddLisen);
        normalBtn.onClick.AddListener(NormalAddLisen);
        unNormalBtn.onClick.RemoveListener(UnNormalAddLisen);
        unNormalBtn.onClick.AddListener(UnNormalAddLisen);
        achieveShowObj = transform.Find("TipImage").gameObject;
        // Captured on each show so that AchievePackUp can undo the slide-up once the object is
        // hidden.
        StartVct = achieveShowObj.transform.localPosition;
        achieveText = achieveShowObj.transform.Find("Text").GetComponent<Text>();
    }

    public void AchieveDoShow(string str)
    {

        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        Init();
        achieveShowObj.transform.localScale = Vector3.one * 0.6f;
        achieveShowObj.transform.DOScale(Vector3.one,0.4f);
        achieveText.text = str;
         
    }

    private void NormalAddLisen()
    {
        StartCoroutine(AchievePackUp(1));
       
    }

    private void UnNormalAddLisen()
    {
        StartCoroutine(AchievePackUp(2));
      
    }

    IEnumerator AchievePackUp(int num)
    {
        if (num==2)
        {
            Reward(num);
        }
        GameManager.playerData.cashMoney += 10000;

      
        achieveShowObj.transform.DOLocalMoveY(1500,0.5f);
        yield return new WaitForSeconds(0.6f);
        transform.gameObject.SetActive(false);
        achieveShowObj.transform.localPosition = StartVct;
        UIManager.ins.GetPanel<MainGamePanel>().UpdateMoney(true);
    }

    public void Reward(int num)
    {
        TJ.ADS.Param param = new TJ.ADS.Param();

        // With num 2 the reward callback adds 10000 * (2 - 1) = 10000, on top of the 10000 that
        // AchievePackUp always adds.
        param.cbi.Add(TJ.EventType.Reward, () =>
        {
            GameManager.playerData.cashMoney += 10000 * (num-1);
        });

        param.cbi.Add(TJ.EventType.NoAds, () =>
        {
            Debug.Log("没有广告");
        });

        TJ.ADS.Api.ShowReward(param);
    }
}
