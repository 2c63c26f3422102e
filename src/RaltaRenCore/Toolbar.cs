/*
 * Models one toolbar as a CuiObject that owns an ordered container of toolbar items (buttons,
 * controls, flyouts), an alias container, a Name, a Description and a ModifiedRev. The Prop*
 * properties expose these to a property grid by mapping the stored strings and integers to enums,
 * text and validated numbers. read and write move the toolbar between XML nodes through the
 * filers, and compare, copyFrom/clone and wcopyFrom/wclone support equality, same-UID copies and
 * copies with fresh UIDs. The constructor only sets the element name, so init is expected before
 * use as a new toolbar; read and the insert paths create missing containers themselves. Item edits
 * go through AddSubElement, insertCuiObject and removeCuiObject, and the last two mark the toolbar
 * modified.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;

namespace RaltaRen
{
    public class Toolbar : CuiObject, ICuiTreeNode, ICuiData, ICuiToolBarPreview
    {
        /// <summary>
        /// Cached list handed out by SubNodeList; it is cleared and refilled on every get, so a
        /// caller holding an earlier result sees its contents replaced.
        /// </summary>
        private List<ICuiTreeNode> m_subNodes;

        /// <summary>
        /// Getter returns null when no Name object exists. When no Name exists, the setter creates
        /// one and stores the value without passing it through StringCheck. When a Name exists, the
        /// text changes only if CuiAttributeHelper.StringCheck accepts the value with "ID_DLG0024";
        /// otherwise the assignment is silently dropped.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_Toolbar_PropName_Description")]
        public override string PropName
        {

            get
            {
                var toolbarName = ToolbarName;
                if (null == toolbarName)
                {
                    return null;
                }
                return toolbarName.AbcText;
            }
            set
            {
                var toolbarName = ToolbarName;
                if (null == toolbarName)
                {
                    toolbarName = new Name(this.Database);
                    toolbarName.AbcText = value;
                    ToolbarName = toolbarName;
                }
                else if (CuiAttributeHelper.StringCheck(value, "ID_DLG0024"))
                {
                    toolbarName.AbcText = value;
                }
            }
        }

        /// <summary>
        /// Reads and writes the Description's text. Returns null when there is no Description, and
        /// the setter creates one on first assignment with no validation of the value.
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName")]
        [CuiPropertyDescription("RaltaRen_Toolbar_PropDescription_Description")]
        public string PropDescription
        {
            get
            {
                if (null != this.Description)
                {
                    return Description.AbcText;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (null != this.Description)
                {
                    Description.AbcText = value;
                }
                else
                {
                    this.Description = new Description(this.Database);
                    this.Description.AbcText = value;
                }

            }
        }

        [System.ComponentModel.Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDefaultDisplayText_DisplayName")]
        [CuiPropertyDescription("RaltaRen_Toolbar_PropDefaultDisplayText_Description")]
        public eToolbarDefaultDisplay PropDefaultDisplayText
        {
            // Parses ToolbarVisible case-insensitively, so stored "hide" or "Hide" both map to the
            // Hide member. Text that names no member falls back to Hide. Enum.TryParse also
            // accepts numeric strings.
            get
            {
                eToolbarDefaultDisplay show = eToolbarDefaultDisplay.Hide;
                if (Enum.TryParse(ToolbarVisible, true, out show))
                {
                    return show;
                }
                return eToolbarDefaultDisplay.Hide;
            }
            // Enum.GetName yields the member name as declared, so the stored string may differ in
            // case from the lowercase "hide" default. For an undefined enum value it yields null,
            // which the ToolbarVisible setter turns back into "hide".
            set
            {
                ToolbarVisible = Enum.GetName(typeof(eToolbarDefaultDisplay), value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDirection_DisplayName")]
        [CuiPropertyDescription("RaltaRen_Toolbar_PropDirection_Description")]
        public eToolbarOrient PropDirection
        {
            // Same mapping as PropDefaultDisplayText but over ToolbarOrient. Text that does not
            // parse case-insensitively, such as a misspelled value read from XML, is shown as
            // Floating while the stored string is left unchanged.
            get
            {
                eToolbarOrient direction = eToolbarOrient.Floating;
                if (Enum.TryParse(ToolbarOrient, true, out direction))
                {
                    return direction;
                }
                return eToolbarOrient.Floating;
            }
            // An undefined enum value gives a null name here, which the ToolbarOrient setter
            // stores as "floating".
            set
            {
                ToolbarOrient = Enum.GetName(typeof(eToolbarOrient), value);
            }
        }

        /// <summary>
        /// String view of xval for the property grid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDefaultXLocation_DisplayName")]
        [CuiPropertyDescription("RaltaRen_Toolbar_PropDefaultXLocation_Description")]

        public string PropDefaultXLocation
        {
            get
            {
                string xlocation = Convert.ToString(xval);
                return xlocation;
            }
            // The value is converted only after IntPostiveCheck returns true; rejected text leaves
            // xval untouched, with no error.
            set
            {
                if (CuiAttributeHelper.IntPostiveCheck(value))
                {
                    int xlocation = Convert.ToInt32(value);
                    xval = xlocation;
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDefaultYLocation_DisplayName")]
        [CuiPropertyDescription("RaltaRen_Toolbar_PropDefaultYLocation_Description")]

        public string PropDefaultYLocation
        {
            // String view of yval; the setter follows the same accept-or-ignore rule as
            // PropDefaultXLocation.
            get
            {
                string ylocation = Convert.ToString(yval);
                return ylocation;
            }
            set
            {
                if (CuiAttributeHelper.IntPostiveCheck(value))
                {
                    int ylocation = Convert.ToInt32(value);
                    yval = ylocation;
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_Propyrows_DisplayName")]
        [CuiPropertyDescription("RaltaRen_Toolbar_PropRows_Description")]
        public string PropLine
        {
            // Exposes rows as a string. Set through IntPostiveCheck like the location properties,
            // so rejected input is silently ignored.
            get
            {
                string _rows = Convert.ToString(rows);
                return _rows;
            }
            set
            {
                if (CuiAttributeHelper.IntPostiveCheck(value))
                {
                    int _rows = Convert.ToInt32(value);
                    rows = _rows;
                }

            }
        }

        #region 高级

        /// <summary>
        /// Marked ReadOnly for direct grid editing but carries a CuiAliasEditAttribute editor, so
        /// changes arrive through that editor. Both accessors pass the alias container to
        /// CuiAttributeHelper. Aliass creates the container on demand, so the cast here does not
        /// see null.
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropAlias_DisplayName")]
        [CuiPropertyDescription("RaltaRen_Toolbar_PropAlias_Description")]
        [System.ComponentModel.Editor(typeof(CuiAliasEditAttribute), typeof(UITypeEditor))]
        [System.ComponentModel.ReadOnly(true)]
        public string PropAliasName
        {
            get
            {
                return CuiAttributeHelper.GetAlias(Aliass as CuiObjectContainer);
            }
            set
            {
                CuiAttributeHelper.SetAlias(value, Aliass as CuiObjectContainer, this.Database);
            }
        }

        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_Toolbar_PropId_Description")]
        public string PropPropId
        {
            // Read-only view of UID, which is replaced by wcopyFrom and kept by copyFrom.
            get
            {
                return UID;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool HasSubNode
        {
            get
            {

                // True only when the item container exists and holds at least one child; a
                // container that was never created counts as empty.
                var toolItemContainer = (ToolbarItems as CuiObjectContainer);
                if (null == toolItemContainer)
                {
                    return false;
                }
                if (toolItemContainer.ChildCount > 0)
                {

                    return true;
                }
                return false;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                // Returns 0 when the item container has never been created, otherwise the
                // container's ChildCount, including item types that SubNodeList skips.
                var toolItemContainer = (ToolbarItems as CuiObjectContainer);
                if (null == toolItemContainer)
                {
                    return 0;
                }
                return toolItemContainer.ChildCount;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            // Rebuilds the tree children on each call. Returns null, not an empty list, when the
            // item container does not exist. Buttons, controls and flyouts each get PreviewToolbar
            // set to this toolbar and setData called with their display text. Any other object
            // type in the container is left out of the list.
            get
            {
                var toolItemContainer = ToolbarItems as CuiObjectContainer;
                if (null == toolItemContainer)
                {
                    return null;
                }
                if (null == m_subNodes)
                {
                    m_subNodes = new List<ICuiTreeNode>();
                }
                // Clearing before refilling keeps repeated gets from accumulating duplicates in
                // the shared list.
                m_subNodes.Clear();

                //初始化每个节点
                foreach (CuiObject toolbarItem in toolItemContainer)
                {
                    if (toolbarItem != null)
                    {
                        if (toolbarItem is ToolbarButton)
                        {
                            ToolbarButton button_temp = (toolbarItem as ToolbarButton);
                            if (button_temp != null)
                            {
                                button_temp.PreviewToolbar = this;

                                // Ordinal, case-sensitive comparison, so only the exact string
                                // "true" shows the button as the separator text "- -"; "True"
                                // would display the button's PropName instead.
                                if (button_temp.IsSeparator.Equals("true"))
                                {
                                    button_temp.setData("- -");
                                }
                                else
                                {
                                    button_temp.setData(button_temp.PropName);
                                }
                            }
                            m_subNodes.Add(button_temp);
                        }
                        else if (toolbarItem is ToolbarControl)
                        {
                            ToolbarControl control_temp = (toolbarItem as ToolbarControl);
                            if (control_temp != null)
                            {
                                control_temp.PreviewToolbar = this;

                                control_temp.setData(control_temp.PropName);
                                m_subNodes.Add(control_temp);
                            }
                        }
                        else if (toolbarItem is ToolbarFlyout)
                        {
                            ToolbarFlyout flyout_temp = (toolbarItem as ToolbarFlyout);
                            if (flyout_temp != null)
                            {
                                flyout_temp.PreviewToolbar = this;
                                flyout_temp.setData(flyout_temp.PropName);
                                m_subNodes.Add(flyout_temp);
                            }

                        }

                    }
                }

                return m_subNodes;
            }
        }
        #endregion

        [System.ComponentModel.Browsable(false)]
        public bool PropertyGridVisible
        {
            // Always true, so a toolbar is always offered to the property grid.
            get { return true; }
        }
        #region 窗口预览

        [System.ComponentModel.Browsable(false)]
        public Toolbar PreviewToolbar
        {
            // A toolbar is its own preview target; the setter discards any assigned value.
            get { return this; }
            set { }
        }


        #endregion

        public CuiObject this[int idx]
        {
            // Returns null for an index outside 0..ChildCount-1 instead of throwing. For example,
            // with 3 items, idx 3 or -1 gives null.
            get
            {
                if (idx >= 0 && idx < mToolbarItems.ChildCount)
                {
                    return mToolbarItems[idx];
                }
                return null;
            }

        }

        [System.ComponentModel.Browsable(false)]
        public IEnumerable ToolbarItems
        {
            // Raw item container as IEnumerable; it is null until init, read or an insert path
            // creates it.
            get
            {
                return mToolbarItems;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public override IEnumerable Aliass
        {
            // Creates an empty container on first access, so callers of Aliass never receive null.
            get
            {
                if (null == mAliass)
                {
                    mAliass = new CuiObjectContainer();
                }
                return mAliass;
            }
        }


        protected string mToolbarOrient = "floating"; //枚举"left"垂直停靠视图左侧 "right"垂直停靠视图右侧 "top"可停靠水平位置 "bottom"可停靠水平位置 "floating"浮动
        protected string mToolbarVisible = "hide";//枚举"show"固定显示 "hide"临时显示

        /// <summary>
        /// Null or empty input is stored as "floating", and the getter also reports "floating" for
        /// an empty backing field, so this property never returns null or empty. Any other text,
        /// including values that name no eToolbarOrient member, is stored unchanged.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string ToolbarOrient { get { if (string.IsNullOrEmpty(mToolbarOrient)) { return "floating"; } return mToolbarOrient; } set { if (string.IsNullOrEmpty(value)) { mToolbarOrient = "floating"; return; } mToolbarOrient = value; } }
        /// <summary>
        /// Same normalisation as ToolbarOrient with "hide" as the fallback, so write always has a
        /// non-null value for the ToolbarVisible attribute.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string ToolbarVisible { get { if (string.IsNullOrEmpty(mToolbarVisible)) { return "hide"; } return mToolbarVisible; } set { if (string.IsNullOrEmpty(value)) { mToolbarVisible = "hide"; return; } mToolbarVisible = value; } }

        /// <summary>
        /// Backing fields for xval, yval and rows. read fills them through int.TryParse out
        /// parameters, so an unparsable attribute sets the field to 0.
        /// </summary>
        protected int mxval;
        protected int myval;
        protected int mrows;
        protected CuiObjectContainer mAliass;
        protected Description mDescription;
        protected Name mToolbarName;
        protected CuiObjectContainer mToolbarItems;

        [System.ComponentModel.Browsable(false)]
        public int xval { get { return mxval; } set { mxval = value; } }
        [System.ComponentModel.Browsable(false)]
        public int yval { get { return myval; } set { myval = value; } }
        [System.ComponentModel.Browsable(false)]
        public int rows { get { return mrows; } set { mrows = value; } }
        [System.ComponentModel.Browsable(false)]
        public Name ToolbarName { get { return mToolbarName; } set { mToolbarName = value; } }
        [System.ComponentModel.Browsable(false)]
        public Description Description { get { return mDescription; } set { mDescription = value; } }
        [System.ComponentModel.Browsable(false)]
        public override bool IsContainer { get { return true; } }
        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportWSCustom { get { return true; } }
        /// <summary>
        /// Compared by compare and copied by copyFrom, but neither written nor read here, and
        /// wcopyFrom leaves it at its default.
        /// </summary>
        protected bool mbFromExternal;
        [System.ComponentModel.Browsable(false)]
        public bool fromExternal { get { return mbFromExternal; } set { mbFromExternal = value; } }

        /// <summary>
        /// Sets only the element name. Defaults, the UID and the containers are left to init or
        /// read.
        /// </summary>
        public Toolbar(Database db)
            : base(db)
        {
            mName = "Toolbar";
        }

        /// <summary>
        /// Sets the default layout: floating orientation, "hide" visibility, position 200,200 and
        /// one row. It also gives the toolbar a fresh "ID_TB_" UID and creates a new ModifiedRev,
        /// Name and Description with their own UID prefixes. The Name and Description prefixes
        /// match the ones wcopyFrom uses. Existing alias and item containers are kept, so calling
        /// init again resets every other field but keeps the items.
        /// </summary>
        public void init()
        {
            mToolbarOrient = "floating";
            mToolbarVisible = "hide";
            mxval = 200;
            myval = 200;
            mrows = 1;
            mUID = "ID_TB_" + CuiRandom.GetRandom(5, true);
            mModifiedRev = new ModifiedRev(Database);
            mToolbarName = new Name(Database);
            mDescription = new Description(this.Database);
            if (null != mModifiedRev)
            {
                mModifiedRev.init();
            }

            if (mToolbarName != null)
            {
                mToolbarName.setUIDPrefix("ID_TB_NM_");
                mToolbarName.init();
            }

            if (mDescription != null)
            {
                mDescription.setUIDPrefix("ID_TB_DSCRP_");
                mDescription.init();
            }
            if (mAliass == null)
            {
                mAliass = new CuiObjectContainer();
            }
            if (mToolbarItems == null)
            {
                mToolbarItems = new CuiObjectContainer();
            }
        }

        /// <summary>
        /// Runs base.read first and stops on its first non-kOk status. It then reads the layout
        /// attributes with defaults and descends into the child nodes. Each child is handled by its
        /// node name and any other name is skipped. A failing child read returns that status at
        /// once.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk) return status;
            ZwXML.Node currNode = filer.CurrentNode;
            if (currNode == null) return filer.Status;
            ToolbarOrient = currNode.getAttribute("ToolbarOrient", "floating");
            ToolbarVisible = currNode.getAttribute("ToolbarVisible", "hide");
            int.TryParse(currNode.getAttribute("xval", Convert.ToString(0)), out mxval);
            int.TryParse(currNode.getAttribute("yval", Convert.ToString(0)), out myval);
            int.TryParse(currNode.getAttribute("rows", Convert.ToString(0)), out mrows);
            // With no UID attribute the UID becomes null, and write then omits the attribute.
            UID = currNode.getAttribute("UID", null);
            // seekChild(1) moves the filer to the first child node, and nextNode advances through
            // siblings. A toolbar with no child nodes returns here.
            currNode = filer.seekChild(1);
            if (currNode == null) return filer.Status;
            while (currNode != null)
            {
                // A repeated ModifiedRev, Description or Name node replaces the earlier one, so
                // the last in document order wins.
                if (currNode.Name == "ModifiedRev")
                {
                    var modifiedRev = new ModifiedRev(Database);
                    if ((status = modifiedRev.read(filer, cc)) != FilerStatus.kOk) return status;
                    ModifiedRev = modifiedRev;
                }
                else if (currNode.Name == "Alias")
                {
                    if (mAliass == null)
                    {
                        mAliass = new CuiObjectContainer();
                    }
                    var alias = new Alias(Database);
                    if ((status = alias.read(filer, cc)) != FilerStatus.kOk) return status;
                    // Aliases and toolbar items are appended, so their order matches the order of
                    // the child nodes.
                    mAliass.add(alias);
                }
                else if (currNode.Name == "Description")
                {
                    var description = new Description(Database);
                    if ((status = description.read(filer, cc)) != FilerStatus.kOk) return status;
                    this.Description = description;
                }
                else if (currNode.Name == "Name")
                {
                    var toolbarName = new Name(Database);
                    if ((status = toolbarName.read(filer, cc)) != FilerStatus.kOk) return status;
                    ToolbarName = toolbarName;
                }
                else if (currNode.Name == "ToolbarButton")
                {
                    if (mToolbarItems == null)
                    {
                        mToolbarItems = new CuiObjectContainer();
                    }
                    var toolbarButton = new ToolbarButton(Database);
                    if ((status = toolbarButton.read(filer, cc)) != FilerStatus.kOk) return status;
                    mToolbarItems.add(toolbarButton);
                }
                else if (currNode.Name == "ToolbarControl")
                {
                    if (mToolbarItems == null)
                    {
                        mToolbarItems = new CuiObjectContainer();
                    }
                    var toolbarControl = new ToolbarControl(Database);
                    if ((status = toolbarControl.read(filer, cc)) != FilerStatus.kOk) return status;
                    mToolbarItems.add(toolbarControl);
                }
                else if (currNode.Name == "ToolbarFlyout")
                {
                    if (mToolbarItems == null)
                    {
                        mToolbarItems = new CuiObjectContainer();
                    }
                    var _toolbarFlyout = new ToolbarFlyout(Database);
                    if ((status = _toolbarFlyout.read(filer, cc)) != FilerStatus.kOk) return status;
                    mToolbarItems.add(_toolbarFlyout);
                }
                currNode = filer.nextNode();
            }
            // Moves the filer back up to the toolbar's own node after the children have been
            // consumed.
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Creates the "Toolbar" node and makes it current, so each child write below lands
            // inside it. Children are written in a fixed order: ModifiedRev, aliases, Description,
            // Name, then items. read accepts them in any order.
            ZwXML.Node currNode = filer.createAndAddNode("Toolbar", false);
            filer.CurrentNode = currNode;
            if (currNode != null)
            {
                string eleName = null;
                // These null checks always pass, because the ToolbarOrient and ToolbarVisible
                // getters never return null.
                if (ToolbarOrient != null) currNode.setAttribute("ToolbarOrient", eleName, ToolbarOrient);
                if (ToolbarVisible != null) currNode.setAttribute("ToolbarVisible", eleName, ToolbarVisible);
                // Position and rows are always written as plain integers, so read can parse them
                // back exactly. For example, xval 200 is written as "200".
                currNode.setAttribute("xval", eleName, xval.ToString());
                currNode.setAttribute("yval", eleName, yval.ToString());
                currNode.setAttribute("rows", eleName, rows.ToString());
                if (UID != null) currNode.setAttribute("UID", eleName, UID);
                // When the ModifiedRev property is null, a fresh ModifiedRev is assigned to the
                // backing field before the check below.
                if (ModifiedRev == null) { mModifiedRev = new ModifiedRev(Database); }
                if (ModifiedRev != null)
                {
                    ModifiedRev.write(filer);
                }
                if (mAliass != null)
                {
                    foreach (CuiObject alias in mAliass)
                    {
                        if (alias != null)
                        {
                            alias.write(filer);
                        }
                    }
                }
                if (Description != null)
                {
                    Description.write(filer);
                }
                if (ToolbarName != null)
                {
                    ToolbarName.write(filer);
                }
                if (mToolbarItems != null)
                {
                    // Null entries in the item container are skipped rather than written as empty
                    // nodes.
                    foreach (CuiObject toolbarItem in mToolbarItems)
                    {
                        if (toolbarItem != null)
                        {
                            toolbarItem.write(filer);
                        }
                    }
                }
            }
            // Returns the filer to the parent level so the next sibling is written beside this
            // toolbar, not inside it.
            filer.seekOwner();
            return filer.Status;
        }

        public override bool compare(CuiObject cuiObjSrc)
        {
            // Base equality must hold first. The layout strings and numbers, fromExternal,
            // Description, Name and aliases are then compared. Toolbar items and UID are not
            // examined in this method.
            if (!base.compare(cuiObjSrc)) return false;
            Toolbar toolbarSrc = cuiObjSrc as Toolbar;
            if (toolbarSrc == null) return false;
            if (ToolbarOrient != toolbarSrc.ToolbarOrient) return false;
            if (ToolbarVisible != toolbarSrc.ToolbarVisible) return false;
            if (xval != toolbarSrc.xval) return false;
            if (yval != toolbarSrc.yval) return false;
            if (rows != toolbarSrc.rows) return false;
            if (fromExternal != toolbarSrc.fromExternal) return false;

            // && binds tighter than ||, so this fails when this Description exists and does not
            // compare equal, or when only the source has one. Two missing Descriptions count as
            // equal.
            if (Description != null && !Description.compare(toolbarSrc.Description) || Description == null && toolbarSrc.Description != null) return false;
            if (ToolbarName != null && !ToolbarName.compare(toolbarSrc.ToolbarName) || ToolbarName == null && toolbarSrc.ToolbarName != null) return false;
            // A missing alias container and an empty one are treated as equal. Otherwise counts
            // must match and each alias Value must match at the same position, so the same aliases
            // in a different order compare unequal.
            if (mAliass != null)
            {
                if (toolbarSrc.mAliass != null)
                {
                    if (mAliass.ChildCount != toolbarSrc.mAliass.ChildCount) { return false; }

                    for (int i = 0; i < mAliass.ChildCount; i++)
                    {
                        if (toolbarSrc.mAliass[i].Value != mAliass[i].Value)
                        { return false; }
                    }
                }
                else if (mAliass.ChildCount > 0)
                {
                    return false;
                }
            }
            else if (toolbarSrc.mAliass != null && toolbarSrc.mAliass.ChildCount > 0)
            {
                return false;
            }
            return true;
        }

        public override CuiObject clone(Database db)
        {

            // With no target database there is nothing to own the copy, so null is returned.
            if (db == null)
            {
                return null;
            }
            // The new toolbar is not initialised first, so it ends up with only the containers and
            // parts that copyFrom brings from the source.
            Toolbar toolbar = new Toolbar(db);
            toolbar.copyFrom(this);
            return toolbar;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // base.copyFrom is always called with true, whatever bCopySubNode is. UID and
            // fromExternal are copied as-is, so the copy keeps the source's identity. ModifiedRev,
            // aliases, Description and Name are cloned into this toolbar's Database.
            if (!base.copyFrom(cuiObjSrc, true)) return false;
            Toolbar toolbarSrc = cuiObjSrc as Toolbar;
            ToolbarOrient = toolbarSrc.ToolbarOrient;
            ToolbarVisible = toolbarSrc.ToolbarVisible;
            xval = toolbarSrc.xval;
            yval = toolbarSrc.yval;
            rows = toolbarSrc.rows;
            UID = toolbarSrc.UID;
            fromExternal = toolbarSrc.fromExternal;
            if (toolbarSrc.ModifiedRev != null) ModifiedRev = toolbarSrc.ModifiedRev.clone(Database) as ModifiedRev;
            // A null source container leaves this toolbar's own alias container as it was.
            // Otherwise a new container replaces it, and aliases whose clone returns null are
            // dropped.
            if (toolbarSrc.mAliass != null)
            {
                mAliass = new CuiObjectContainer();
                foreach (CuiObject alias in toolbarSrc.mAliass)
                {
                    CuiObject newAlias = null;
                    if (alias != null && (newAlias = alias.clone(Database)) != null)
                    {
                        mAliass.add(newAlias);
                    }
                }
            }
            if (toolbarSrc.Description != null) Description = toolbarSrc.Description.clone(Database) as Description;
            if (toolbarSrc.ToolbarName != null) ToolbarName = toolbarSrc.ToolbarName.clone(Database) as Name;
            // Items are cloned only when bCopySubNode is true; otherwise the current items are
            // kept.
            if (toolbarSrc.mToolbarItems != null && bCopySubNode)
            {
                mToolbarItems = new CuiObjectContainer();
                foreach (CuiObject buttonItem in toolbarSrc.mToolbarItems)
                {
                    CuiObject newToolbarItem = null;
                    if (buttonItem != null && (newToolbarItem = buttonItem.clone(Database)) != null)
                    {
                        mToolbarItems.add(newToolbarItem);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Like clone, but copies through wcopyFrom, which gives the copy new UIDs.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            Toolbar toolbar = new Toolbar(db);
            toolbar.wcopyFrom(this);
            return toolbar;
        }

        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            // For each non-null item, an item without a ModifiedRev first gets this toolbar's
            // Database. Then its own revision is changed, followed by the revisions of its
            // sub-nodes, so the update reaches every level below the toolbar.
            if (mToolbarItems != null)
            {
                foreach (CuiObject cuiObject in mToolbarItems)
                {
                    if (cuiObject != null)
                    {
                        if (cuiObject.ModifiedRev == null)
                        {
                            cuiObject.Database = this.Database;
                        }
                        cuiObject.ChangeModifiedRev(userRev);
                        cuiObject.ChangeSubNodesModifiedRev(userRev);
                    }
                }
            }
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            // Copies layout values but not fromExternal. It issues a fresh "ID_TB_" UID, and the
            // Description and Name get fresh "ID_TB_DSCRP_" and "ID_TB_NM_" UIDs after wcloning,
            // so two toolbars made from one source do not share these UIDs.
            if (!base.wcopyFrom(cuiObjSrc)) return false;
            Toolbar toolbarSrc = cuiObjSrc as Toolbar;
            ToolbarOrient = toolbarSrc.ToolbarOrient;
            ToolbarVisible = toolbarSrc.ToolbarVisible;
            xval = toolbarSrc.xval;
            yval = toolbarSrc.yval;
            rows = toolbarSrc.rows;
            UID = "ID_TB_" + CuiRandom.GetRandom(5, true);
            if (toolbarSrc.ModifiedRev != null) ModifiedRev = toolbarSrc.ModifiedRev.wclone(Database) as ModifiedRev;
            if (toolbarSrc.mAliass != null)
            {
                mAliass = new CuiObjectContainer();
                foreach (Alias alias in toolbarSrc.mAliass)
                {
                    if (alias != null)
                    {
                        mAliass.add(alias.wclone(Database) as Alias);
                    }
                }
            }
            if (toolbarSrc.Description != null)
            {
                Description = toolbarSrc.Description.wclone(Database) as Description;
                if (Description != null)
                {
                    Description.UID = "ID_TB_DSCRP_" + CuiRandom.GetRandom(5, true);
                }
            }

            if (toolbarSrc.ToolbarName != null)
            {
                ToolbarName = toolbarSrc.ToolbarName.wclone(Database) as Name;
                if (ToolbarName != null)
                {
                    ToolbarName.UID = "ID_TB_NM_" + CuiRandom.GetRandom(5, true);
                }
            }

            // Unlike copyFrom there is no flag here; items are always rebuilt through wclone
            // whenever the source has an item container.
            if (toolbarSrc.mToolbarItems != null)
            {
                mToolbarItems = new CuiObjectContainer();
                foreach (CuiObject buttonItem in toolbarSrc.mToolbarItems)
                {
                    CuiObject newToolbarItem = null;
                    if (buttonItem != null && (newToolbarItem = buttonItem.wclone(Database)) != null)
                    {
                        mToolbarItems.add(newToolbarItem);
                    }
                }
            }

            return true;
        }

        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // A null element or an index below -1 is ignored. -1, or any index at or past the end,
            // appends. Any other index inserts before the item now at that index, so the new
            // element takes that position. For example, with 3 items, nIndex 1 puts it second and
            // nIndex 5 appends it as the fourth.
            if (subElement == null || nIndex < -1)
                return;
            if (mToolbarItems == null)
            {
                mToolbarItems = new CuiObjectContainer();
            }
            if (nIndex >= mToolbarItems.ChildCount || nIndex == -1)
            {
                mToolbarItems.add(subElement);
                return;
            }
            mToolbarItems.insertBefore(mToolbarItems[nIndex], subElement);
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Only an element already in this toolbar's item container is removed; anything else
            // returns false.
            if (removeObj != null && null != mToolbarItems && mToolbarItems.contains(removeObj))
            {
                mToolbarItems.remove(removeObj);

                // Removing a flyout also removes the toolbar whose alias matches the flyout's
                // pTargetAlias from Database.ToolbarRoot. If the database or root is missing,
                // false is returned although the flyout itself stays removed.
                if (removeObj is ToolbarFlyout)
                {
                    var database = this.Database;
                    if (null == database)
                    {
                        return false;
                    }
                    var toolbarRoot = database.ToolbarRoot;
                    if (null == toolbarRoot)
                    {
                        return false;
                    }
                    var toolbarFlyOut = removeObj as ToolbarFlyout;
                    var removeToolbar = toolbarRoot.GetToolBarByAlias(toolbarFlyOut.pTargetAlias);
                    if (null != removeToolbar)
                    {
                        toolbarRoot.removeCuiObject(removeToolbar);
                    }
                }
                return true;
            }
            return false;
        }
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // Acceptance depends only on the object's Name string, one of four values; bClone is
            // not consulted.
            if (obj == null)
            {
                return false;
            }
            if (obj.Name == "ToolbarButton" || obj.Name == "ToolbarControl" || obj.Name == "ToolbarFlyout" || obj.Name == "MenuMacro")
            {
                return true;
            }
            return false;
        }

        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            // Inserts in one of three ways and then marks this toolbar modified. A MenuMacro is
            // wrapped in a new ToolbarButton. With bClone the object is wcloned with fresh
            // revisions. Otherwise the object is moved.
            if (mToolbarItems == null)
            {
                mToolbarItems = new CuiObjectContainer();
            }
            CuiObject newObj = null;
            // The macro is looked up by UID in the menu group. The stored one is reused only when
            // command name, UID and command NameText all match; otherwise, or when none is found,
            // a wclone of the dropped macro is used.
            if (obj.Name == "MenuMacro")
            {
                MenuMacro menuMarco = obj as MenuMacro;
                string marcoID = menuMarco.UID;
                if (null == this.Database || null == this.Database.MenuGroup)
                {
                    return false;
                }
                MenuMacro database_macro = this.Database.MenuGroup.GetmMenuMarcoByMacroId(marcoID);
                if (database_macro == null)
                {
                    database_macro = menuMarco.wclone(Database) as MenuMacro;
                }
                else if (string.Compare(database_macro.PropCommandName, menuMarco.PropCommandName) != 0 ||
                        string.Compare(database_macro.UID, menuMarco.UID) != 0 ||
                        string.Compare(database_macro.Macro.Command?.NameText, menuMarco.Macro.Command?.NameText) != 0)
                {
                    //在主菜单目录寻找对应的宏，要是相等的则说明宏没有变化，要是不相同，则在复制以下宏再试
                    database_macro = menuMarco.wclone(Database) as MenuMacro;
                }
                //了解到直接插入宏命令到工具条还不成，需要转换为工具条按钮，
                //从原始的文件来看，在工具条按钮下的宏命令是标记了macroRef的
                if (null == database_macro)
                {
                    return false;
                }

                var toolbarBtn = new ToolbarButton(this.Database);
                toolbarBtn.init();
                MenuItem menuItem = new MenuItem(this.Database);
                menuItem.init();
                toolbarBtn.MenuItem = menuItem;
                // The button refers to the macro only through its UID, so the reused or cloned
                // macro's UID is what ties them together.
                toolbarBtn.MenuItem.MacroRef.MenuMacroID = database_macro.UID;
                if (null != database_macro.Macro && null != database_macro.Macro.MacroName)
                {
                    toolbarBtn.ToolbarButtonName = new Name(this.Database);
                    toolbarBtn.ToolbarButtonName.AbcText = database_macro.Macro.MacroName.AbcText;
                }

                newObj = toolbarBtn;//新创建一个工具条按钮，按钮指向工具条下的宏命令
                                    //name对应宏的Macronmae
                                    //marcoRef引用宏的id
            }
            else if (bClone)
            {
                newObj = obj.wclone(Database);
                newObj.ChangeModifiedRev(true);
                newObj.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                // Removing first means a move within this toolbar repositions the item instead of
                // duplicating it. When the item was not here and the operation is a drop, a wclone
                // with fresh revisions is inserted and the original is left where it came from.
                bool remove = mToolbarItems.remove(obj);
                newObj = obj;
                if (!remove && menuCmdOp == CuiMenuCmdOp.kDropOp)
                {
                    newObj = obj.wclone(Database);
                    newObj.ChangeModifiedRev(true);
                    newObj.ChangeSubNodesModifiedRev(true);
                }
            }
            // The containment check runs after the removal above. If objRef was the moved object
            // itself, it is no longer found and the item is appended at the end.
            if (mToolbarItems.contains(objRef))
            {
                if (bForward)
                {
                    mToolbarItems.insertBefore(objRef, newObj);
                }
                else
                {
                    mToolbarItems.insertAfter(objRef, newObj);
                }
            }
            else
            {
                mToolbarItems.add(newObj);
            }
            // The toolbar's own revision is changed on every successful insert, whichever path was
            // taken.
            ChangeModifiedRev(true);
            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // Marks the toolbar modified only when RemoveSubElement reports success.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        // 右键菜单操作
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // A null list is ignored. Otherwise four commands are appended in a fixed order:
            // insert separator, copy to main panel, new pop item, then delete, each bound to this
            // toolbar.
            if (null != cmds)
            {
                InsertToolbarSeparatorMenuCmd insertToolbarSeparatorMenuCmd = new InsertToolbarSeparatorMenuCmd(this);
                if (null != insertToolbarSeparatorMenuCmd) { cmds.Add(insertToolbarSeparatorMenuCmd); }

                CopyToMainPanelMenuCmd copyToMainPanelMenuCmd = new CopyToMainPanelMenuCmd(this);
                if (null != copyToMainPanelMenuCmd) { cmds.Add(copyToMainPanelMenuCmd); }

                NewPopItemMenuCmd newPopItemMenuCmd = new NewPopItemMenuCmd(this);
                if (null != newPopItemMenuCmd) { cmds.Add(newPopItemMenuCmd); }

                DeleteMenuCmd deleteMenuCmd = new DeleteMenuCmd(this);
                if (null != deleteMenuCmd) { cmds.Add(deleteMenuCmd); }

            }          

        }
        public override bool isBrother(CuiObject dragObj)
        {
            // True only when dragObj is a Toolbar or a subclass of it; every other type returns
            // false.
            if (dragObj is Toolbar) {
                return true;
            }
            return false;
        }
    }

}
