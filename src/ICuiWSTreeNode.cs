namespace RaltaRen
{
    /// <summary>
    /// 工作空间树中的节点
    /// </summary>
    public interface ICuiWSTreeNode : ICuiTreeNode
    {
    }
}
