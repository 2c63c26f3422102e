/*
 * Option enums for ribbon, toolbar, status bar, accelerator and workspace settings, each tagged
 * with CuiEnumTypeConverter so component-model tools such as a property grid convert its values
 * through that converter. None sets explicit values, so each member takes its position from zero,
 * and default(T) or an unassigned field is the first member listed. Inserting or reordering
 * members shifts the number of every later member.
 */
using System.ComponentModel;

namespace RaltaRen
{
    /// <summary>
    /// ApplicationOnly is 0 and the default, and DrawingStatusBarOnly is 3.
    /// </summary>
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eStatusBar
    {
        ApplicationOnly,
        AllOn,
        AllOff,
        DrawingStatusBarOnly
    }

    /// <summary>
    /// None is 0, so an unset value is None; the values run 0 to 4 without Flags, so only one
    /// applies at a time.
    /// </summary>
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eRibbonTabSurface
    {
        None,
        NeverHideText,
        NeverWrap,
        NeverShrink,
        DoNotResize,
    }

    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eButtonStyle
    {
        LargeWithText,
        LargeWithoutText,
        SmallWithText,
        SmallWithoutText
    }
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eRibbonPanelOrientation
    {
        Docked,
        Floating
    }
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eOrientation
    {
        Above,
        Below
    }
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eDisplayMode
    {
        Window,
        ComboBox,
        LargeButton,
        StandardButton
    }
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eResizeStyle
    {
        Default,
        NoCollapse,
        CollapseLast
    }

    /// <summary>
    /// False maps to 0 and True to 1, matching the usual integer form of a boolean.
    /// </summary>
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eRibbonTabDisplay
    {
        False,
        True
    }

    /// <summary>
    /// The first five members share names and numbers with eToolbarOrient (Floating 0 through Right
    /// 4); Ignore adds 5, which that enum has no match for.
    /// </summary>
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eESWOrientation
    {
        Floating,
        Top,
        Bottom,
        Left,
        Right,
        Ignore
    }

    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eBehavior
    {
        DropDownFollow,
        DropDownNoFollow,
        SplitFollow,
        SplitNoFollow,
        SplitFollowStaticText
    }
    /// <summary>
    /// All is 0 and so the default, ahead of Active, Noactive and NotAssigned.
    /// </summary>
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eAcceleratorStatus
    {
        All,
        Active,
        Noactive,
        NotAssigned
    }
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eAcceleratorType
    {
        AllKeys,
        AcceleratorKey,     // 快捷键
        TemporarySubstitute     //临时快捷键
    }

    /// <summary>
    /// Twenty members numbered 0 to 19, with OPTColorControl first and the default and
    /// VisibilityStateControl last.
    /// </summary>
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eToolbarControl
    {
        OPTColorControl,
        DimStyleControl,
        LineTypeControl,
        LineWeightControl,
        PlotStyleControl,
        LayerControl,
        TxtStyleControl,
        TblStyleControl,
        MldStyleControl,
        ViewControl,
        RefblknameControl,
        UndoSkinnyButtonControl,
        RedoSkinnyButtonControl,
        UCSControl,
        WorkspacesControl,
        NamedViewControl,
        ViewportScaleControl,
        FindTextControl,
        ArrayEditNameControl,
        VisibilityStateControl
    }

    /// <summary>
    /// On is 0 here, whereas eYesNoIgnore puts No at 0, so these two three-way enums order their
    /// choices oppositely and cannot be cast into each other by number.
    /// </summary>
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eOnOffIgnore
    {
        On,
        Off,
        Ignore,
    }
    /// <summary>
    /// Ignore is 0 and so the default; Model is 1 and Layout 2.
    /// </summary>
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eStartOn
    {
        Ignore,
        Model,
        Layout
    }
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eToolbarDefaultDisplay
    {
        Hide,
        Show
    }

    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eToolbarOrient
    {
        Floating,
        Top,
        Bottom,
        Left,
        Right
    }

    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eMenuBar
    {
        Off,
        On
    }
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eSeparatorStyle
    {
        Spacer,
        Line
    }
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eUseOwnIcon
    {
        No,
        Yes
    }
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eYesNoIgnore
    {
        No,
        Yes,
        Ignore
    }

    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eListStyle
    {
        Icon,
        IconText,
        Descriptive,
    }

    /// <summary>
    /// MergeOrAddTab is 0 and so the default choice.
    /// </summary>
    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eWorkspaceBehavior
    {
        MergeOrAddTab,
        MergeTabOnly,
        AddTabOnly
    }

    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eDisplayType
    {
        Merged,
        Full
    }

    [TypeConverter(typeof(CuiEnumTypeConverter))]
    public enum eDefaultDisplayType
    {
        AddToWorkSpace,
        DoNotAddToWorkspace
    }
}
