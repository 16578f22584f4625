/// <summary>
/// Comment prompt: the commit button sends the player to the channel's comment page through
/// AdManager, and close records the comment time; both then close the panel.
/// </summary>
public class CommitPanel : BasePanel
{
    #region 打开关闭面板
    public override void OnEnter()
    {
        OnStart(null);
    }

    public override void OnExit()
    {
        OnEnd(null); 
    }

    public void OnCommitClick()
    {
        AdManager.Instance.CommentToChannel();
        OnExit();
    }

    public void OnCloseClick()
    {
        AdManager.Instance.RecordCommentTime();
        OnExit();
    }
    #endregion
}
