/*
 * Lists every achievement. OnEnter destroys active clones left from an earlier opening, then Init
 * clones the hidden template once per table row and counts the earned ones. TaskItem clicks call
 * ShowInfo to open the tip box, and OnTipsClick hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskPanel : BasePanel
{
    public GameObject taskItem;
    public Transform root;
    public Text info;
    public GameObject tips;
    public Text achieveNum;

    public override void OnEnter()
    {
        base.OnStart();

        // The template is hidden first, so the cleanup loop, which destroys only active children,
        // keeps it.
        taskItem.SetActive(false);

        transform.SetAsLastSibling();

        //先清理所有掉的奖励图标显示
        for (var i = 0; i < root.childCount; i++)
        {
            var child = root.transform.GetChild(i).gameObject;
            if (child.activeSelf)
            {
                // Destroy takes effect at frame end, so childCount does not change inside this
                // loop.
                GameObject.Destroy(child);
            }
        }

        this.Init();
    }

    public override void OnExit()
    {
        base.OnEnd();
    }

    public void OnCloseBtnClick()
    {
        this.OnExit();
    }

    void Init()
    {
        var num = 0;
        foreach (var item in Table<achievementData>.values)
        {
            // Each clone is parented with worldPositionStays false, so it keeps its local layout
            // under root.
            var prop = GameObject.Instantiate<GameObject>(taskItem);
            prop.transform.localScale = Vector3.one;
            prop.transform.SetParent(root, false);
            prop.GetComponent<TaskItem>().InitTaskItem(item.ID);
            prop.SetActive(true);

            // This is the same earned test TaskItem uses: any positive stored value.
            if (PlayerPrefs.GetInt("Achievement" + item.ID, 0) > 0)
            {
                num++;
            }
        }

        // For example, 3 earned out of 20 table rows shows "3/20".
        achieveNum.text = string.Format("{0}/{1}", num, Table<achievementData>.values.Count);
    }

    public void ShowInfo(string tipsInfo)
    {
        tips.SetActive(true);
        info.text = tipsInfo;
    }

    public void OnTipsClick()
    {
        tips.SetActive(false);
    }
}
