namespace RaltaRen
{
    /// <summary>
    /// 工作空间内容的根
    /// </summary>
    public interface ICuiWorkspaceContentRoot
    {
    }
}
