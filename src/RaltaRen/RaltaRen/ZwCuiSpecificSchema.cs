/*
 * Holds the string keys used to label property categories, property names and per-element property
 * hints, as public const fields of a static class that has no logic and can't be instantiated.
 * Category keys take an IDPC_ prefix and a _NAME suffix. Name keys mostly take the form
 * RaltaRen_Prop<Word>_DisplayName, and hint keys mostly take
 * RaltaRen_<Element>_Prop<Word>_Description. Because the fields are const, the compiler copies
 * each value into every assembly that reads it, so a changed value reaches those assemblies only
 * after they are rebuilt.
 */
namespace RaltaRen 
{
    /*  
    名称        :CuiPropCatLocalRes
    *  
    用途        :定义属性名称、属性分类的静态字符串常量 
    *  
    从属于        :无
    *  
    */     
    public static class CuiPropCatLocalRes
    {
        // 常用属性分类
        public const string CommonCategroy = "IDPC_COMMON_NAME";
        // 显示属性分类
        public const string DisplayCategroy = "IDPC_DISPLAY_NAME";
        // 本地属性分类
        public const string LocalFileBehaviorCategroy = "IDPC_LOCALFILEBEHAVIOR_NAME";
        // 访问属性分类
        public const string AccessCategroy = "IDPC_ACCESS_NAME";
        // 高级属性分类
        public const string AdvancedCategroy = "IDPC_ADVANCE_NAME";
        // 快捷方式提示分类
        public const string KeyHintsCategroy = "IDPC_KEYHINTS_NAME";
        // 外观属性分类
        public const string SurfaceCategroy = "IDPC_APPEARANCE_NAME";
        // 命令属性分类
        public const string CommandCategroy = "IDPC_COMMAND_NAME";
        // 图片属性分类
        public const string ImageCategroy = "IDPC_IMAGE_NAME";
        // 快捷方式属性分类
        public const string ShortCutCategroy = "IDPC_SHORTCUT_NAME";
        // 尺寸属性分类
        public const string SizeCategroy = "IDPC_SIZE_NAME";

        // 属性常量
        public const string PropertyDisplayName = "RaltaRen_PropName_DisplayName";
        /// <summary>
        /// Together with the next line and PropertyDisplayName just above, this value keeps the
        /// shared PropName middle segment and differs only in its last segment (ShowingName,
        /// FileName, DisplayName), so the three stay distinct keys even though they read alike.
        /// </summary>
        public const string PropertyShowingName = "RaltaRen_PropName_ShowingName";
        public const string PropertyFileName = "RaltaRen_PropName_FileName";
        /// <summary>
        /// From here on, the middle segment names the property itself, and every value through
        /// PropertyWidth ends in _DisplayName. A name key and a hint key built on the same word,
        /// such as RaltaRen_PropDescription_DisplayName and
        /// RaltaRen_WorkspaceConfig_PropDescription_Description, are told apart only by the element
        /// segment and the suffix.
        /// </summary>
        public const string PropertyDescriptionName = "RaltaRen_PropDescription_DisplayName";
        /// <summary>
        /// The six values from PropStartOn to PropScrollBars reuse the Prop words of the six
        /// WorkspaceConfig hint keys further down, one name key for each hint key in that group.
        /// </summary>
        public const string PropertyStartOnName = "RaltaRen_PropStartOn_DisplayName";
        public const string PropertyMenuBarName = "RaltaRen_PropMenuBar_DisplayName";
        public const string PropertyStatusBarName = "RaltaRen_PropStatusBar_DisplayName";
        public const string PropertyNavigationBarName = "RaltaRen_PropNavigationBar_DisplayName";
        public const string PropertyLayoutModelTabsName = "RaltaRen_PropLayoutModelTabs_DisplayName";
        public const string PropertyScrollBarsName = "RaltaRen_PropScrollBars_DisplayName";
        /// <summary>
        /// PropDisplayText and PropDisplayType are also the words of two RibbonTabSource hint keys
        /// below. They differ only after Display, so mixing them up still produces a well-formed
        /// key.
        /// </summary>
        public const string PropertyDisplayText = "RaltaRen_PropDisplayText_DisplayName";
        public const string PropertyDisplayType = "RaltaRen_PropDisplayType_DisplayName";

        /// <summary>
        /// One name key can serve several element kinds: the PropDefaultDisplayText word appears in
        /// both the Toolbar and the RibbonTabSource hint keys, each with its own element segment.
        /// </summary>
        public const string PropertyDefaultDisplayText = "RaltaRen_PropDefaultDisplayText_DisplayName";
        /// <summary>
        /// PropWorkspaceBehavior matches the RibbonTabSource hint key of that word; the separate
        /// WorkspaceBehaviorText hint key there has no name key of its own in this class.
        /// </summary>
        public const string PropertyWorkspaceBehavior = "RaltaRen_PropWorkspaceBehavior_DisplayName";
        public const string PropertyKeyHints = "RaltaRen_PropKeyHints_DisplayName";
        /// <summary>
        /// PropAlias appears in the hint keys of seven element kinds: QuickAccessToolbar, Toolbar,
        /// RibbonPanelSource, RibbonTabSource, PopMenu, ButtonGroup and TabletMenu.
        /// </summary>
        public const string PropertyAlias = "RaltaRen_PropAlias_DisplayName";
        /// <summary>
        /// The hint keys for this word are not all spelled alike. QuickAccessToolbar and PopMenu
        /// use PropElementId, RibbonToggleButton uses PropertyElementID, and RibbonTabSource,
        /// AcceleratorRoot, MenuMacro and DoubleClickAction use PropElementID, so each key has to
        /// be copied as written rather than built from this one.
        /// </summary>
        public const string PropertyElementID = "RaltaRen_PropElementID_DisplayName";
        /// <summary>
        /// PropObjectName is used only by the DoubleClickAction hint key, and PropResizeStyle
        /// appears in the RibbonRowPanel hint key.
        /// </summary>
        public const string PropertyObjectName = "RaltaRen_PropObjectName_DisplayName";
        public const string PropertyResizeStyle = "RaltaRen_PropResizeStyle_DisplayName";
        public const string PropertyButtonStyle = "RaltaRen_PropButtonStyle_DisplayName";
        public const string PropertyGroupName = "RaltaRen_PropGroupName_DisplayName";
        /// <summary>
        /// PropCommandName, PropExtendedHelpFile, PropCommandDisplayName and PropMacro recur across
        /// the MenuMacro, AcceleratorRoot, ButtonItem and ToolbarButton hint keys.
        /// </summary>
        public const string PropertyCommandName = "RaltaRen_PropCommandName_DisplayName";
        public const string PropertyExtendedHelpFile = "RaltaRen_PropExtendedHelpFile_DisplayName";
        public const string PropertyCommandDisplayName = "RaltaRen_PropCommandDisplayName_DisplayName";
        public const string PropertyMacro = "RaltaRen_PropMacro_DisplayName";
        public const string PropertyTooltipTitle = "RaltaRen_PropTooltipTitle_DisplayName";
        /// <summary>
        /// The numbered PropElementID1 and PropElementID2 are keys separate from PropElementID; no
        /// hint key in this class uses the numbered forms.
        /// </summary>
        public const string PropertyElementID1 = "RaltaRen_PropElementID1_DisplayName";
        public const string PropertyElementID2 = "RaltaRen_PropElementID2_DisplayName";
        public const string PropertyResizePriority = "RaltaRen_PropResizePriority_DisplayName";
        public const string PropertyTopJustify = "RaltaRen_PropTopJustify_DisplayName";
        public const string PropertyDisplayMode = "RaltaRen_PropDisplayMode_DisplayName";
        /// <summary>
        /// The small and large image words appear in the hint keys of both ToolbarControl and
        /// PopMenuItem, so one name key here serves two element kinds.
        /// </summary>
        public const string PropertySmallImage = "RaltaRen_PropSmallImage_DisplayName";
        public const string PropertyLargeImage = "RaltaRen_PropLargeImage_DisplayName";

        /// <summary>
        /// PropMinWidth and PropMaxWidth pair with the two width hint keys of RibbonGalleryControl.
        /// </summary>
        public const string PropertyMinWidth = "RaltaRen_PropMinWidth_DisplayName";
        public const string PropertyMaxWidth = "RaltaRen_PropMaxWidth_DisplayName";
        /// <summary>
        /// PropBehavior, PropListStyle and PropGrouping share their words with three of the seven
        /// RibbonSplitButton hint keys.
        /// </summary>
        public const string PropertyBehavior = "RaltaRen_PropBehavior_DisplayName";
        public const string PropertyListStyle = "RaltaRen_PropListStyle_DisplayName";
        public const string PropertyGrouping = "RaltaRen_PropGrouping_DisplayName";
        /// <summary>
        /// PropID shares its word, in a different case, with the Toolbar and
        /// QuickAccessToolbarStandardItem hint keys, which spell it PropId.
        /// </summary>
        public const string PropertyID = "RaltaRen_PropID_DisplayName";
        /// <summary>
        /// PropDirection and the two default location words pair with Toolbar hint keys; the X and
        /// Y keys differ by a single letter in both the name values and the hint values.
        /// </summary>
        public const string PropertyDirection = "RaltaRen_PropDirection_DisplayName";
        public const string PropertyDefaultXLocation = "RaltaRen_PropDefaultXLocation_DisplayName";
        public const string PropertyDefaultYLocation = "RaltaRen_PropDefaultYLocation_DisplayName";
        /// <summary>
        /// PropPTargetAlias is a word distinct from PropAlias. Like PropUseOwnIcon two lines down,
        /// it appears in both the ToolbarFlyout and the ToolbarControl hint keys.
        /// </summary>
        public const string PropertyPTargetAlias = "RaltaRen_PropPTargetAlias_DisplayName";
        public const string PropertyDefaultDisplayType = "RaltaRen_PropDefaultDisplayType_DisplayName";
        public const string PropertyUseOwnIcon = "RaltaRen_PropUseOwnIcon_DisplayName";
        /// <summary>
        /// PropLabel appears in the ButtonItem hint key, and PropKey appears in both the
        /// AcceleratorRoot and the MenuAccelerator hint keys.
        /// </summary>
        public const string PropertyLabel = "RaltaRen_PropLabel_DisplayName";
        public const string PropertyKey = "RaltaRen_PropKey_DisplayName";
        /// <summary>
        /// PropMacro1 and PropMacro2 pair with the OverrideRoot hint keys of the same numbers and
        /// stay separate from the unnumbered PropMacro.
        /// </summary>
        public const string PropertyMacro1 = "RaltaRen_PropMacro1_DisplayName";
        public const string PropertyMacro2 = "RaltaRen_PropMacro2_DisplayName";
        /// <summary>
        /// PropColumns matches the TabletMenu hint key, and PropControl matches the ToolbarControl
        /// one.
        /// </summary>
        public const string PropertyColumns = "RaltaRen_PropColumns_DisplayName";
        public const string PropertyCmdDescription = "RaltaRen_PropCmdDescription_DisplayName";
        public const string PropertyControl = "RaltaRen_PropControl_DisplayName";
        /// <summary>
        /// This value has no Prop part in its middle segment, giving
        /// RaltaRen_SeparatorStyle_DisplayName, so it can't be derived from the pattern its
        /// neighbours follow.
        /// </summary>
        public const string PropertySeparatorStyle = "RaltaRen_SeparatorStyle_DisplayName";
        /// <summary>
        /// PropPanelResizeOrder pairs with the RibbonPanelSourceReference hint key, and
        /// PropMenuGroup pairs with the RibbonTabSourceReference one.
        /// </summary>
        public const string PropertyPanelResizeOrder = "RaltaRen_PropPanelResizeOrder_DisplayName";
        public const string PropertyMenuGroup = "RaltaRen_PropMenuGroup_DisplayName";
        /// <summary>
        /// From here through PropertyWidth the middle segment begins with Propy instead of Prop,
        /// and rows is lower case, so these eight values have to be written exactly as they stand.
        /// The rows key relates to the Toolbar and TabletMenu rows hints, and the other seven
        /// relate to the ESW hints.
        /// </summary>
        public const string PropertyRows = "RaltaRen_Propyrows_DisplayName";
        public const string PropertyAllowDock = "RaltaRen_PropyAllowDock_DisplayName";
        public const string PropertyAutoHide = "RaltaRen_PropyAutoHide_DisplayName";
        public const string PropertyDisplay = "RaltaRen_PropyDisplay_DisplayName";
        public const string PropertyUseTransparency = "RaltaRen_PropyUseTransparency_DisplayName";
        public const string PropertyTransparencyDegree = "RaltaRen_PropyTransparencyDegree_DisplayName";
        public const string PropertyHeight = "RaltaRen_PropyHeight_DisplayName";
        public const string PropertyWidth = "RaltaRen_PropyWidth_DisplayName";




        // 属性提示常量
        public const string WorkspaceRootPropNamePropertyDescription = "RaltaRen_WorkspaceRoot_PropName_Description";
        /// <summary>
        /// With the line above, the WorkspaceRoot group has three hint keys, for the PropName,
        /// PropDisplayName and PropFileName words. No name key here uses the PropDisplayName word;
        /// the display name key is RaltaRen_PropName_DisplayName.
        /// </summary>
        public const string WorkspaceRootPropDisplayNamePropertyDescription = "RaltaRen_WorkspaceRoot_PropDisplayName_Description";
        public const string WorkspaceRootPropFileNamePropertyDescription = "RaltaRen_WorkspaceRoot_PropFileName_Description";
        /// <summary>
        /// The eight WorkspaceConfig hint keys run from here to the scroll bar key, and each
        /// carries the same Prop word as one name key above.
        /// </summary>
        public const string WorkspaceConfigPropNamePropertyDescription = "RaltaRen_WorkspaceConfig_PropName_Description";
        public const string WorkspaceConfigPropDescriptionPropertyDescription = "RaltaRen_WorkspaceConfig_PropDescription_Description";
        public const string WorkspaceConfigPropStartOnPropertyDescription = "RaltaRen_WorkspaceConfig_PropStartOn_Description";
        public const string WorkspaceConfigPropMenuBarPropertyDescription = "RaltaRen_WorkspaceConfig_PropMenuBar_Description";
        public const string WorkspaceConfigPropStatusBarPropertyDescription = "RaltaRen_WorkspaceConfig_PropStatusBar_Description";
        public const string WorkspaceConfigPropNavigationBarPropertyDescription = "RaltaRen_WorkspaceConfig_PropNavigationBar_Description";
        public const string WorkspaceConfigPropLayoutModelTabsPropertyDescription = "RaltaRen_WorkspaceConfig_PropLayoutModelTabs_Description";
        public const string WorkspaceConfigPropScrollBarsPropertyDescription = "RaltaRen_WorkspaceConfig_PropScrollBars_Description";
        /// <summary>
        /// QuickAccessToolbar has four hint keys. The standard item key that follows uses its own
        /// element segment, and the WSQuickAccessToolbarRoot key further down is a separate element
        /// again.
        /// </summary>
        public const string QuickAccessToolbarPropNamePropertyDescription = "RaltaRen_QuickAccessToolbar_PropName_Description";
        public const string QuickAccessToolbarPropDescriptionPropertyDescription = "RaltaRen_QuickAccessToolbar_PropDescription_Description";
        public const string QuickAccessToolbarPropAliasPropertyDescription = "RaltaRen_QuickAccessToolbar_PropAlias_Description";
        public const string QuickAccessToolbarPropElementIdPropertyDescription = "RaltaRen_QuickAccessToolbar_PropElementId_Description";
        public const string QuickAccessToolbarStandardItemPropIdPropertyDescription = "RaltaRen_QuickAccessToolbarStandardItem_PropId_Description";

        /// <summary>
        /// The Toolbar group covers ten keys, from name through rows. The constant names switch
        /// between Toolbar and ToolBar, while every value writes Toolbar.
        /// </summary>
        public const string ToolbarPropNamePropertyDescription = "RaltaRen_Toolbar_PropName_Description";
        public const string ToolbarPropDescriptionPropertyDescription = "RaltaRen_Toolbar_PropDescription_Description";
        public const string ToolbarPropDefaultDisplayTextPropertyDescription = "RaltaRen_Toolbar_PropDefaultDisplayText_Description";
        public const string ToolbarPropDirectionPropertyDescription = "RaltaRen_Toolbar_PropDirection_Description";
        public const string ToolbarPropDefaultXLocationPropertyDescription = "RaltaRen_Toolbar_PropDefaultXLocation_Description";
        public const string ToolbarPropDefaultYLocationPropertyDescription = "RaltaRen_Toolbar_PropDefaultYLocation_Description";
        /// <summary>
        /// This constant's name leaves out Prop, but its value keeps PropAlias; the value, not the
        /// name, follows the group's pattern.
        /// </summary>
        public const string ToolbarAliasPropertyDescription = "RaltaRen_Toolbar_PropAlias_Description";
        public const string ToolbarPropIdPropertyDescription = "RaltaRen_Toolbar_PropId_Description";
        public const string ToolBarPropToolbarOrientPropertyDescription = "RaltaRen_Toolbar_PropToolbarOrient_Description";
        public const string ToolBarPropRowsPropertyDescription = "RaltaRen_Toolbar_PropRows_Description";
        /// <summary>
        /// ToolbarFlyout's three hint keys share the PTargetAlias and UseOwnIcon words with
        /// ToolbarControl's keys below, each element keeping its own segment.
        /// </summary>
        public const string ToolbarFlyoutPropDescriptionPropertyDescription = "RaltaRen_ToolbarFlyout_PropDescription_Description";
        public const string ToolbarFlyoutPropPTargetAliasPropertyDescription = "RaltaRen_ToolbarFlyout_PropPTargetAlias_Description";
        public const string ToolbarFlyoutPropUseOwnIconPropertyDescription = "RaltaRen_ToolbarFlyout_PropUseOwnIcon_Description";
        public const string ToolbarButtonPropCommandDisplayNamePropertyDescription = "RaltaRen_ToolbarButton_PropCommandDisplayName_Description";
        /// <summary>
        /// ToolbarControl has seven hint keys, including both image words.
        /// </summary>
        public const string ToolbarControlPropControlPropertyDescription = "RaltaRen_ToolbarControl_PropControl_Description";
        public const string ToolbarControlPropNamePropertyDescription = "RaltaRen_ToolbarControl_PropName_Description";
        public const string ToolbarControlPropDescriptionPropertyDescription = "RaltaRen_ToolbarControl_PropDescription_Description";
        public const string ToolbarControlPropPTargetAliasPropertyDescription = "RaltaRen_ToolbarControl_PropPTargetAlias_Description";
        public const string ToolbarControlPropUseOwnIconPropertyDescription = "RaltaRen_ToolbarControl_PropUseOwnIcon_Description";
        public const string ToolbarControlPropSmallImagePropertyDescription = "RaltaRen_ToolbarControl_PropSmallImage_Description";
        public const string ToolbarControlPropLargeImagePropertyDescription = "RaltaRen_ToolbarControl_PropLargeImage_Description";
        public const string RibbonPanelSourcePropDisplayNamePropertyDescription = "RaltaRen_RibbonTabSource_PropDisplayName_Description";
        public const string RibbonPanelSourcePropDisplayTextPropertyDescription = "RaltaRen_RibbonTabSource_PropDisplayText_Description";
        /// <summary>
        /// The alias and show hint keys carry the RibbonPanelSource element segment in their
        /// values.
        /// </summary>
        public const string RibbonPanelSourcePropAliasPropertyDescription = "RaltaRen_RibbonPanelSource_PropAlias_Description";
        public const string RibbonPanelSourceReferencePropShowPropertyDescription = "RaltaRen_RibbonPanelSource_PropShow_Description";
        public const string RibbonPanelSourcePropResizeStylePropertyDescription = "RaltaRen_RibbonPanelSourceReference_PropResizeStyleProperty_Description";
        /// <summary>
        /// The orientation and panel resize order hint keys carry the RibbonPanelSourceReference
        /// segment, which is distinct from the panel source segment.
        /// </summary>
        public const string RibbonPanelSourceReferencePropOrientationPropertyDescription = "RaltaRen_RibbonPanelSourceReference_PropOrientation_Description";
        public const string RibbonPanelSourceReferencePropPanelResizeOrderPropertyDescription = "RaltaRen_RibbonPanelSourceReference_PropPanelResizeOrder_Description";
        public const string RibbonTabSourceReferencePropMenuGroupPropertyDescription = "RaltaRen_RibbonTabSourceReference_PropMenuGroup_Description";
        public const string WSQuickAccessToolbarRootPropOrientationPropertyDescription = "RaltaRen_WSQuickAccessToolbarRoot_PropOrientation_Description";
        /// <summary>
        /// RibbonTabSource has nine hint keys. WorkspaceBehavior and WorkspaceBehaviorText are
        /// separate keys, as are DisplayType and DefaultDisplayType, and DisplayText and
        /// DefaultDisplayText.
        /// </summary>
        public const string RibbonTabSourcePropDisplayNamePropertyDescription = "RaltaRen_RibbonTabSource_PropDisplayName_Description";
        public const string RibbonTabSourcePropDisplayTextPropertyDescription = "RaltaRen_RibbonTabSource_PropDisplayText_Description";
        public const string RibbonTabSourcePropWorkspaceBehaviorPropertyDescription = "RaltaRen_RibbonTabSource_PropWorkspaceBehavior_Description";
        public const string RibbonTabSourcePropDisplayTypePropertyDescription = "RaltaRen_RibbonTabSource_PropDisplayType_Description";
        public const string RibbonTabSourcePropDefaultDisplayTypePropertyDescription = "RaltaRen_RibbonTabSource_PropDefaultDisplayType_Description";
        public const string RibbonTabSourcePropDefaultDisplayTextPropertyDescription = "RaltaRen_RibbonTabSource_PropDefaultDisplayText_Description";
        public const string RibbonTabSourcePropWorkspaceBehaviorTextPropertyDescription = "RaltaRen_RibbonTabSource_PropWorkspaceBehaviorText_Description";
        public const string RibbonTabSourcePropAliasPropertyDescription = "RaltaRen_RibbonTabSource_PropAlias_Description";
        public const string RibbonTabSourcePropElementIDPropertyDescription = "RaltaRen_RibbonTabSource_PropElementID_Description";
        /// <summary>
        /// These RibbonSeparator and RibbonToggleButton values write Property in the middle segment
        /// (PropertySeparatorStyle, PropertyButtonStyle, PropertyElementID) where the other groups
        /// write Prop.
        /// </summary>
        public const string RibbonSeparatorPropertySeparatorStylePropertyDescription = "RaltaRen_RibbonSeparator_PropertySeparatorStyle_Description";
        public const string RibbonToggleButtonPropertyButtonStylePropertyDescription = "RaltaRen_RibbonToggleButton_PropertyButtonStyle_Description";
        public const string RibbonToggleButtonPropertyElementIDPropertyDescription = "RaltaRen_RibbonToggleButton_PropertyElementID_Description";
        public const string RibbonCommandButtonPropGroupNamePropertyDescription = "RaltaRen_RibbonCommandButton_PropGroupName_Description";
        public const string RibbonRowPanelPropResizePriorityPropertyDescription = "RaltaRen_RibbonRowPanel_PropBigPicture_Description";
        public const string RibbonRowPanelPropTopJustifyPropertyDescription = "RaltaRen_RibbonRowPanel_PropTopJustify_Description";
        public const string RibbonRowPanelPropResizeStylePropertyDescription = "RaltaRen_RibbonRowPanel_PropResizeStyle_Description";
        /// <summary>
        /// RibbonGalleryControl's four keys cover the name, the display mode and the minimum and
        /// maximum widths.
        /// </summary>
        public const string RibbonGalleryControlPropNamePropertyDescription = "RaltaRen_RibbonGalleryControl_PropName_Description";
        public const string RibbonGalleryControlPropDisplayModePropertyDescription = "RaltaRen_RibbonGalleryControl_PropDisplayMode_Description";
        public const string RibbonGalleryControlPropMinWidthPropertyDescription = "RaltaRen_RibbonGalleryControl_PropMinWidth_Description";
        public const string RibbonGalleryControlPropMaxWidthPropertyDescription = "RaltaRen_RibbonGalleryControl_PropMaxWidth_Description";
        /// <summary>
        /// RibbonSplitButton has seven keys; PropExplain is a word used only here.
        /// </summary>
        public const string RibbonSplitButtonPropNamePropertyDescription = "RaltaRen_RibbonSplitButton_PropName_Description";
        public const string RibbonSplitButtonPropExplainPropertyDescription = "RaltaRen_RibbonSplitButton_PropExplain_Description";
        public const string RibbonSplitButtonPropBehaviorPropertyDescription = "RaltaRen_RibbonSplitButton_PropBehavior_Description";
        public const string RibbonSplitButtonPropListStylePropertyDescription = "RaltaRen_RibbonSplitButton_PropListStyle_Description";
        public const string RibbonSplitButtonPropGroupingPropertyDescription = "RaltaRen_RibbonSplitButton_PropGrouping_Description";
        public const string RibbonSplitButtonPropKeyHintsPropertyDescription = "RaltaRen_RibbonSplitButton_PropKeyHints_Description";
        public const string RibbonSplitButtonPropTooltipTitlePropertyDescription = "RaltaRen_RibbonSplitButton_PropTooltipTitle_Description";
        /// <summary>
        /// PopMenu, PopMenuItem and PopMenuRef are three separate element segments, with three,
        /// three and one keys respectively.
        /// </summary>
        public const string PopMenuPropNamePropertyDescription = "RaltaRen_PopMenu_PropName_Description";
        public const string PopMenuPropAliasPropertyDescription = "RaltaRen_PopMenu_PropAlias_Description";
        public const string PopMenuPropElementIdPropertyDescription = "RaltaRen_PopMenu_PropElementId_Description";
        public const string PopMenuItemPropNamePropertyDescription = "RaltaRen_PopMenuItem_PropName_Description";
        public const string PopMenuItemPropSmallImagePropertyDescription = "RaltaRen_PopMenuItem_PropSmallImage_Description";
        public const string PopMenuItemPropLargeImagePropertyDescription = "RaltaRen_PopMenuItem_PropLargeImage_Description";
        public const string PopMenuRefPropDescriptionPropertyDescription = "RaltaRen_PopMenuRef_PropDescription_Description";
        /// <summary>
        /// AcceleratorRoot has eight keys. This constant's name drops Prop while its value keeps
        /// PropName, and PropMark is a word used only in this group.
        /// </summary>
        public const string AcceleratorRootNamePropertyDescription = "RaltaRen_AcceleratorRoot_PropName_Description";
        public const string AcceleratorRootPropDescriptionPropertyDescription = "RaltaRen_AcceleratorRoot_PropDescription_Description";
        public const string AcceleratorRootPropExtendedHelpFilePropertyDescription = "RaltaRen_AcceleratorRoot_PropExtendedHelpFile_Description";
        public const string AcceleratorRootPropCommandDisplayNamePropertyDescription = "RaltaRen_AcceleratorRoot_PropCommandDisplayName_Description";
        public const string AcceleratorRootPropMacroPropertyDescription = "RaltaRen_AcceleratorRoot_PropMacro_Description";
        public const string AcceleratorRootPropMarkPropertyDescription = "RaltaRen_AcceleratorRoot_PropMark_Description";
        public const string AcceleratorRootPropKeyPropertyDescription = "RaltaRen_AcceleratorRoot_PropKey_Description";
        public const string AcceleratorRootPropElementIDPropertyDescription = "RaltaRen_AcceleratorRoot_PropElementID_Description";
        /// <summary>
        /// OverrideRoot's four keys include the numbered Macro1 and Macro2 words.
        /// </summary>
        public const string OverrideRootPropNamePropertyDescription = "RaltaRen_OverrideRoot_PropName_Description";
        public const string OverrideRootPropDescriptionPropertyDescription = "RaltaRen_OverrideRoot_PropDescription_Description";
        public const string OverrideRootPropMacro1PropertyDescription = "RaltaRen_OverrideRoot_PropMacro1_Description";
        public const string OverrideRootPropMacro2PropertyDescription = "RaltaRen_OverrideRoot_PropMacro2_Description";
        /// <summary>
        /// ButtonGroup has a single key and ButtonItem has three.
        /// </summary>
        public const string ButtonGroupPropAliasPropertyDescription = "RaltaRen_ButtonGroup_PropAlias_Description";
        public const string ButtonItemPropExtendedHelpFilePropertyDescription = "RaltaRen_ButtonItem_PropExtendedHelpFile_Description";
        public const string ButtonItemPropMacroPropertyDescription = "RaltaRen_ButtonItem_PropMacro_Description";
        public const string ButtonItemPropLabelPropertyDescription = "RaltaRen_ButtonItem_PropLabel_Description";
        /// <summary>
        /// MenuMacro's three keys and the single MenuMacroCmd key further down use separate element
        /// segments.
        /// </summary>
        public const string MenuMacroPropCommandNamePropertyDescription = "RaltaRen_MenuMacro_PropCommandName_Description";
        public const string MenuMacroPropDescriptionPropertyDescription = "RaltaRen_MenuMacro_PropDescription_Description";
        public const string MenuMacroPropElementIDPropertyDescription = "RaltaRen_MenuMacro_PropElementID_Description";
        /// <summary>
        /// TabletMenu has rows, columns and alias keys; its rows key shares the PropRows word with
        /// the Toolbar group's rows key.
        /// </summary>
        public const string TabletMenuPropRowsPropertyDescription = "RaltaRen_TabletMenu_PropRows_Description";
        public const string TabletMenuPropColumnsPropertyDescription = "RaltaRen_TabletMenu_PropColumns_Description";
        public const string TabletMenuPropAliasPropertyDescription = "RaltaRen_TabletMenu_PropAlias_Description";
        public const string DoubleClickActionPropNamePropertyDescription = "RaltaRen_DoubleClickAction_PropName_Description";
        public const string DoubleClickActionPropDescriptionPropertyDescription = "RaltaRen_DoubleClickAction_PropDescription_Description";
        public const string DoubleClickActionPropElementIDPropertyDescription = "RaltaRen_DoubleClickAction_PropElementID_Description";
        public const string DoubleClickActionPropObjectNamePropertyDescription = "RaltaRen_DoubleClickAction_PropObjectName_Description";
        public const string MenuMacroCmdPropPropNamePropertyDescription = "RaltaRen_MenuMacroCmd_PropName_Description";
        /// <summary>
        /// ESW has eight keys covering orientation, docking, auto-hide, display, transparency and
        /// size. Its values start their middle segment with Prop even where the related name keys
        /// use Propy, and no name key carries the orientation word.
        /// </summary>
        public const string ESWPropOrientationPropertyDescription = "RaltaRen_ESW_PropOrientation_Description";
        public const string ESWPropAllowDockPropertyDescription = "RaltaRen_ESW_PropAllowDock_Description";
        public const string ESWPropAutoHidePropertyDescription = "RaltaRen_ESW_PropAutoHide_Description";
        public const string ESWPropDisplayPropertyDescription = "RaltaRen_ESW_PropDisplay_Description";
        public const string ESWPropUseTransparencyPropertyDescription = "RaltaRen_ESW_PropUseTransparency_Description";
        public const string ESWPropTransparencyDegreePropertyDescription = "RaltaRen_ESW_PropTransparencyDegree_Description";
        public const string ESWPropHeightPropertyDescription = "RaltaRen_ESW_PropHeight_Description";
        public const string ESWPropWidthPropertyDescription = "RaltaRen_ESW_ProppWidth_Description";
        /// <summary>
        /// MenuAccelerator has a single key, reusing the PropKey word also found in the
        /// AcceleratorRoot group.
        /// </summary>
        public const string MenuAcceleratorPropKeyPropertyDescription = "RaltaRen_MenuAccelerator_PropKey_Description";

    }

}
