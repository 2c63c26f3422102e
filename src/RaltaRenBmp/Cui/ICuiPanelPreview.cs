namespace RaltaRen
{
    /// <summary>
    /// 可在面板预览中显示的对象
    /// </summary>
    public interface ICuiPanelPreview
    {
    }
}
