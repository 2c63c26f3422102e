/*
 * Exposes a control's name and type as read-only strings on CUI data.
 */
namespace RaltaRen
{
    /// <summary>
    /// ICuiControl是所有控件的接口(例如按钮，下拉列表等组成工具栏的控件)
    /// </summary>
    public interface ICuiControl : ICuiData
    {
        string ControlName { get; }
        string ControlType { get; }
    }
}
