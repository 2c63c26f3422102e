/*
 * Panel child contract that joins the tree-node and data roles, with a settable parent
 * RibbonPanelSource.
 */
namespace RaltaRen
{
    /// <summary>
    /// CuiRibbonPanelSourceChildren是面板（RibbonPanelSource）上摆放的所有控件的基类
    /// </summary>
    public interface ICuiRibbonPanelSourceChildren : ICuiTreeNode, ICuiData
    {
        RibbonPanelSource RibbonPanelSource { get; set; } //获取或设置对象的面板源，该对象父面板源
    }
}
