/*
 * CUI data that carries a settable Toolbar used for preview.
 */
namespace RaltaRen
{
    public interface ICuiToolBarPreview: ICuiData
    {
        /// <summary>
        /// 获取或设置对象的预览工具栏。
        /// </summary>
        Toolbar PreviewToolbar { get; set;}
    }
}
