/*
 * Review prompt: commit calls AdManager.CommentToChannel, close calls RecordCommentTime instead,
 * and both then run the exit animation.
 */
using UnityEngine;

//提交评论面板
public class CommitPanel : BasePanel
{
    public override void OnEnter()
    {
        OnStart(null); //调用入场动画
    }
    public override void OnExit()
    {
        OnEnd(); //退出 运行出出场动画
    }
    public void OnCommitClick()//提交评论
    {
        AdManager.Instance.CommentToChannel();
        OnExit();
    }
    public void OnCloseClick()//直接关闭页面
    {
        AdManager.Instance.RecordCommentTime();
        OnExit();
    }
}
