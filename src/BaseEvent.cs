/// <summary> 事件表的一行：事件文字、两个选择的花费和各自两个随机结果 </summary>
public class BaseEvent
{
    public int ID;
    public string eventString;
    /// <summary>
    /// EventManager treats an event with a non-empty NoCost.Desc as a daily two-choice event, and
    /// every other event as another kind.
    /// </summary>
    public Cost YesCost;
    public Cost NoCost;
    /// <summary>
    /// The first pair belongs to the Yes choice and the second pair to the No choice.
    /// </summary>
    public Action Y1Action;
    public Action Y2Action;
    public Action N1Action;
    public Action N2Action;

    /// <summary> 选择的花费，数值加到玩家身上（负数为扣除） </summary>
    public class Cost
    {
        public string Desc;
        public decimal Money;
        public int Reputation;
        public int Level;
        public int Official;
    }

    /// <summary> 选择后的结果；SpecialID 为 "id:数量"，1000 为仓库 </summary>
    public class Action
    {
        public int Probability;
        public string Result;
        public decimal Money;
        public int Reputation;
        public int Level;
        public int Official;
        public string SpecialEvent;
        public string SpecialID;
    }
}
