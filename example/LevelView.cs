using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary> Puts into a Text what the level's picture shows: the attack bar, the king looking back, the assassins behind the king. </summary>
public class LevelView : MonoBehaviour
{
    public Text text;

    void Update()
    {
        var lm = LevelManager.Instance;
        var root = GameManager.Instance.AssassinateRoot;
        string s;
        if (lm.g_CurrentOperationMode == OperationMode.Attack)
        {
            var king = NPCKingController.Instance;
            bool near = king && KillerController.Instance && Vector3.Distance(king.transform.position, KillerController.Instance.transform.position) < lm.g_ControllerDistanceLimit;
            s = $"刺杀 {lm.m_AttackSlider.value:0}/100，" + (near ? "贴近国王" : "离国王还远") + (lm.g_CurrentIsDiscover ? "，国王回头了！" : "");
        }
        else
        {
            // An assassin's face shows how far his attack has come (head sprites 0..2).
            var killers = root.GetComponentsInChildren<NPCKillerController>().Select(k => Scene.Who[(int)k.m_PlayerController]
                + (Vector3.Distance(k.transform.position, KingController.Instance.transform.position) < lm.g_ControllerDistanceLimit ? "（贴近）" : "")
                + "杀气" + (k.GetComponentInChildren<SpriteRenderer>().sprite?.name.Last() ?? '0'));
            s = "你是国王，身后：" + (killers.Any() ? string.Join("、", killers) : "无人");
        }
        text.text = s;
    }
}
