/*
 * Step-by-step tutorial that draws one named UI object above the rest of the UI at a time and
 * shows a hint for it. Next takes the entry at nowIndex from the skill arrays when isGuidSkill is
 * set, and otherwise from steps and tips. FindUI locates the object, adds a Canvas with sorting
 * order 2 and a GraphicRaycaster, and hooks its click to CancelHightLight, which removes both and
 * calls Next again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NewGuideTipsPanel : BasePanel
{
    public bool isGuidSkill;
    public int nowIndex = 0;
    /// <summary>
    /// steps and tips are parallel arrays: entry i names the GameObject to highlight and its hint.
    /// skillObjName and skillGuid pair the same way.
    /// </summary>
    string[] steps = new string[6] { "Item(Clone)", "BuyItemButton", "ItemItem(Clone)", "SellItemButton", "AgeRootGo", "NextYearBtn" };
    string[] tips = new string[6] { "-点击购买商品-", "-购买-", "-点击出售商品-", "-出售-", "-赚够一个亿，进入皇宫-", "-点击进入下一年-" };
    string[] skillObjName = new string[2] { "TalentItem (7)", "talentOK" };
    string[] skillGuid = new string[2] { "-点击升级技能-", string.Empty };
    public Text tipsTxt;
    GameObject obj;
    #region 开启
    public override void OnEnter()
    {
        transform.SetAsLastSibling();
        transform.gameObject.SetActive(true);
        Next();
    }
    #endregion

    #region 取消高亮高亮
    void CancelHightLight(GameObject go)
    {
        Object.Destroy(go.GetComponent<GraphicRaycaster>());
        Object.Destroy(go.GetComponent<Canvas>());
        Next();
        EventTriggerListener.GetListener(go).onPointerClick -= CancelHightLight;
    }
    #endregion

    public void Next()
    {
        if (isGuidSkill)
        {
            if (nowIndex < skillObjName.Length)
            {
                // StartCoroutine runs FindUI up to its first yield at once, so its lookup reads
                // nowIndex before the increment below.
                ShowHightLight(skillObjName[nowIndex]);
                tipsTxt.text = skillGuid[nowIndex];
                nowIndex++;
                if (nowIndex == skillObjName.Length)
                {
                    // The points are granted when the last skill step is shown, not when it is
                    // clicked.
                    GameManager.talentData.talentPoint += 160;
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else if (nowIndex < steps.Length)
        {
            ShowHightLight(steps[nowIndex]);
            tipsTxt.text = tips[nowIndex];
            nowIndex++;
        }
        else
        {
            // Only the main guide records completion under "KingGuide"; the skill guide just
            // hides.
            PlayerPrefs.SetInt("KingGuide", 1);
            gameObject.SetActive(false);
        }
    }

    private void ShowHightLight(string name)
    {
        StartCoroutine(FindUI(name));
        transform.SetAsLastSibling();
    }

    System.Collections.IEnumerator FindUI(string name)
    {
        GameObject go;
        if (isGuidSkill)
        {
            go = GameObject.Find(skillObjName[nowIndex]);
        }
        else
        {
            go = GameObject.Find(steps[nowIndex]);
        }

        // Polls every 0.1 seconds, by the name passed in, until the object exists.
        while (go == null)
        {
            yield return new WaitForSeconds(0.1f);
            Debug.Log("wait");
            go = GameObject.Find(name);
        }
        // overrideSorting lets the object's own sortingOrder draw it above its parent canvas, and
        // the raycaster lets it receive clicks there.
        go.AddComponent<Canvas>().overrideSorting = true;
        go.AddComponent<GraphicRaycaster>();
        go.GetComponent<Canvas>().sortingOrder = 2;
        EventTriggerListener.GetListener(go).onPointerClick += CancelHightLight;
    }

}
