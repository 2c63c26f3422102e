/*
 * Models one gallery control in a ribbon panel as an object that is loaded from and saved to an
 * XML node, edited in a property grid, and copied. The Att* properties carry the grid's category,
 * name, description and order attributes. They wrap backing fields and base-class properties, and
 * some of their setters silently drop values that fail a check. read and write mirror each other:
 * attributes go on the control's own element, followed by one nested ModifiedRev element. clone
 * keeps the UID while wclone assigns a fresh one, and a newly constructed control needs init to
 * get a UID, defaults and a ModifiedRev.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZwXML;
using System.ComponentModel;

namespace RaltaRen
{
    /// <summary>
    /// The attribute arguments below are resource keys, not display text. The category keys are the
    /// same ones resolved through DbResourceUtil in the categorys field.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]

    public class RibbonGalleryControl : RibbonControl, ICuiControl, ICuiData, ICuiRibbonPanelSourceChildren,
        ICuiTreeNode, ICuiPanelPreview
    {
        #region 属性
        [CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonGalleryControl_PropName_Description")]
        [CuiPropertyOrder(1)]
        public string AttName
        {
            // There is no setter, so the grid shows the name read-only and it can only change
            // through Text.
            get { return Text; }
        }

        /// <summary>
        /// Browsable(false) hides this from the grid even though it carries grid attributes. It
        /// passes straight through to DisplayMode.
        /// </summary>
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDisplayMode_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonGalleryControl_PropDisplayMode_Description")]
        [CuiPropertyOrder(2)]
        public eDisplayMode AttDisplayMode
        {
            get
            {
                return DisplayMode;
            }
            set
            {
                DisplayMode = value;
            }
        }
        

        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_ACCESS_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropKeyHints_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropKeyHints_Description")]
        [CuiPropertyOrder(5)]
        public string AttKeyHints
        {
            get
            {
                return KeyTip;
            }
            set
            {
                // A value that fails KeyHintsCheck is dropped without an error, and the previous
                // key tip stays in place.
                if (CuiAttributeHelper.KeyHintsCheck(value))
                {
                    mKeyTip = value;
                }
            }
        }

        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_QuickAccessToolbarStandardItem_PropId_Description")]
        [CuiPropertyOrder(6)]
        public string AttElementID
        {
            // Read-only view of Id, since there is no setter.
            get { return Id; }
        }

        /// <summary>
        /// Both image properties store whatever string is set, with no check. The Editor attribute
        /// gives the grid a custom editor for them.
        /// </summary>
        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropSmallImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropSmallImage_Description")]
        [Editor(typeof(CuiProertyImageEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [CuiPropertyOrder(7)]
        public string AttSmallImage
        {
            get
            {
                return mSmallImage;
            }
            set
            {
                mSmallImage = value;
            }
        }

        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLargeImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropLargeImage_Description")]
        [Editor(typeof(CuiProertyImageEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [CuiPropertyOrder(8)]
        public string AttLargeImage
        {
            get
            {
                return mLargeImage;
            }
            set
            {
                mLargeImage = value;
            }
        }

        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropMinWidth_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonGalleryControl_PropMinWidth_Description")]
        [CuiPropertyOrder(3)]
        public string AttMinWidth
        {
            get
            {
                return mMinWidth;
            }
            set
            {
                // A new minimum is kept only if it passes IntRangeCheck with bounds 50 and 1000
                // and is not above the current maximum; otherwise nothing changes. With mMaxWidth
                // "300", setting "400" is dropped and "200" is stored. While mMaxWidth is null,
                // only the range check applies.
                if (CuiAttributeHelper.IntRangeCheck(50, 1000, value))
                {
                    if (mMaxWidth == null || (mMaxWidth != null && Convert.ToInt32(value) <= Convert.ToInt32(mMaxWidth)))
                    {
                        mMinWidth = value;
                    }
                }
            }
        }

        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropMaxWidth_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonGalleryControl_PropMaxWidth_Description")]
        [CuiPropertyOrder(4)]
        public string AttMaxWidth
        {
            get
            {
                return mMaxWidth;
            }
            set
            {
                // Mirror of AttMinWidth: the value is kept only if it is in range and not below
                // the current minimum. With mMinWidth "200", setting "150" is dropped and "250" is
                // stored.
                if (CuiAttributeHelper.IntRangeCheck(50, 1000, value))
                {
                    if (mMinWidth == null || (mMinWidth != null && Convert.ToInt32(value) >= Convert.ToInt32(mMinWidth)))
                    {
                        mMaxWidth = value;
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Only the name is set here. UID, text, display mode and ModifiedRev come from init, read
        /// or copyFrom.
        /// </summary>
        public RibbonGalleryControl(Database db) : base(db) { mName = "RibbonGalleryControl"; }

        /// <summary>
        /// Field initializers run before the constructor body, so these four category names are
        /// looked up through DbResourceUtil each time a control is constructed.
        /// </summary>
        private List<string> categorys = new List<string>() {
            DbResourceUtil.GetString("IDPC_DISPLAY_NAME"),
                DbResourceUtil.GetString("IDPC_APPEARANCE_NAME"),
                DbResourceUtil.GetString("IDPC_ADVANCE_NAME"),
                DbResourceUtil.GetString("IDPC_IMAGE_NAME")};

        #region ICuiPanelPreview
        /// <summary>
        /// The control is a leaf node: HasSubNode is false, SubNodeCount is zero, and SubNodeList
        /// is null rather than empty, so callers have to check it for null.
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                return false;

            }
        }

        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                return 0;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                return null;
            }
        }


        /// <summary>
        /// 功区面板关联属性
        /// </summary>
        [Browsable(false)]
        public RibbonPanelSource RibbonPanelSource { get; set; }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region ICuiControl
        [Browsable(false)]
        public string ControlName
        {
            get
            {
                return Text;
            }
        }

        [Browsable(false)]
        public string ControlType
        {
            // Reports the base kind "RibbonControl" rather than this class's own element name.
            get { return "RibbonControl"; }
        }

        /// <summary>
        /// Defaults to ComboBox, which is also the value init and read fall back to.
        /// </summary>
        protected eDisplayMode mDisplayMode = eDisplayMode.ComboBox;
        [Browsable(false)]
        public eDisplayMode DisplayMode
        {
            get
            {
                return mDisplayMode;
            }
            set
            {
                mDisplayMode = value;
            }
        }
        #endregion

        #region 公有接口

        /// <summary>
        /// Prepares a control created from scratch with the following: a UID built from the
        /// "ID_RCTRL_" prefix and a CuiRandom suffix, empty text, ComboBox mode, and a freshly
        /// initialized ModifiedRev. read and copyFrom assign these fields themselves.
        /// </summary>
        public void init()
        {
            UID = "ID_RCTRL_" + CuiRandom.GetRandom(5, true);

            mText = string.Empty;
            DisplayMode = eDisplayMode.ComboBox;

            ModifiedRev = new ModifiedRev(this.Database);
            ModifiedRev.init();
        }

        #endregion

        #region CuiObject接口

        /// <summary>
        /// A failing base.read status is returned at once and nothing else is read. Widths, key tip
        /// and images are assigned through MinWidth, MaxWidth, KeyTip, SmallImage and LargeImage
        /// rather than the Att* setters, so the 50 to 1000 range and the min/max ordering checks
        /// are not applied on load.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk) return status;
            Node node = filer.CurrentNode;
            //必需属性
            UID = node.getAttribute("UID");
            Id = node.getAttribute("Id");
            Text = node.getAttribute("Text");
            MinWidth = node.getAttribute("MinWidth");
            MaxWidth = node.getAttribute("MaxWidth");
            KeyTip = node.getAttribute("KeyTip");
            SmallImage = node.getAttribute("SmallImage");
            LargeImage = node.getAttribute("LargeImage");
            // A missing, empty or unparsable DisplayMode falls back to ComboBox. Parsing ignores
            // case, so "combobox" reads as ComboBox.
            string attDisplayMode = node.getAttribute("DisplayMode");
            if (string.IsNullOrEmpty(attDisplayMode))
            {
                this.DisplayMode = eDisplayMode.ComboBox;
            }
            else
            {
                eDisplayMode displayMode = eDisplayMode.ComboBox;
                if (Enum.TryParse(attDisplayMode, true, out displayMode))
                {
                    this.DisplayMode = displayMode;
                }
                else
                {
                    this.DisplayMode = eDisplayMode.ComboBox;
                }
            }
            //if has children elements, read children
            node = filer.seekChild(1);
            // Only the first child is examined, and it becomes the ModifiedRev only when its
            // element name matches. With no child, the method returns before calling seekOwner.
            if (node == null)
            {
                return filer.Status;
            }
            if (node.Name == "ModifiedRev")
            {
                ModifiedRev modifiedRev = new ModifiedRev(this.Database);
                modifiedRev.read(filer, cc);
                this.ModifiedRev = modifiedRev;
            }

            // Steps back up to this control's element after the child has been visited.
            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// Each string attribute is added only when it is non-null, so a null value is simply
        /// absent from the file and reads back as whatever getAttribute returns for a missing name.
        /// DisplayMode is always written, using its enum name.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("RibbonGalleryControl", false);
            //属性
            if (UID != null)
            {
                node.setAttribute("UID", UID);
            }
            if (Id != null)
            {
                node.setAttribute("Id", Id);
            }
            if (Text != null)
            {
                node.setAttribute("Text", Text);
            }
            if (MinWidth != null)
            {
                node.setAttribute("MinWidth", MinWidth);
            }
            if (MaxWidth != null)
            {
                node.setAttribute("MaxWidth", MaxWidth);
            }
            if (KeyTip != null)
            {
                node.setAttribute("KeyTip", KeyTip);
            }
            if (SmallImage != null)
            {
                node.setAttribute("SmallImage", SmallImage);
            }
            if (LargeImage != null)
            {
                node.setAttribute("LargeImage", LargeImage);
            }
            node.setAttribute("DisplayMode", Enum.GetName(typeof(eDisplayMode), DisplayMode));

            // Makes the new element the parent of the ModifiedRev written next; seekOwner at the
            // end returns to the previous level.
            filer.CurrentNode = node;

            // When ModifiedRev is null, a new ModifiedRev is assigned to mModifiedRev; init is not
            // called on it.
            if (ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(this.Database);
            }
            if (ModifiedRev != null)
            {
                ModifiedRev.write(filer);
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// copyFrom copies the UID, so this copy shares the source's identity; wclone is the path
        /// that produces a new UID.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            var bnctrl = new RibbonGalleryControl(db);
            bnctrl.copyFrom(this, true);
            return bnctrl;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // base.copyFrom always runs with subnode copying on. A source that is not a
            // RibbonGalleryControl still returns true after the base copy, with none of the fields
            // below copied. The ModifiedRev is cloned into this Database rather than shared; if
            // the source has none, this control keeps its current one.
            if (base.copyFrom(cuiObjSrc, true))
            {
                var bnctrl = cuiObjSrc as RibbonGalleryControl;
                if(bnctrl == null) { return true; }
                this.UID= bnctrl.UID;
                this.Id = bnctrl.Id;
                this.Text = bnctrl.Text;
                this.MinWidth = bnctrl.MinWidth;
                this.MaxWidth = bnctrl.MaxWidth;
                this.KeyTip = bnctrl.KeyTip;
                this.SmallImage = bnctrl.SmallImage;
                this.LargeImage = bnctrl.LargeImage;
                this.DisplayMode = bnctrl.DisplayMode;

                if (bnctrl.ModifiedRev != null)
                {
                    this.ModifiedRev = bnctrl.ModifiedRev.clone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Produces a copy with a freshly generated "ID_RCTRL_" UID. Id and the remaining fields
        /// are copied as they are, and the ModifiedRev is copied through wclone.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            var bnctrl = new RibbonGalleryControl(db);
            bnctrl.wcopyFrom(this);
            return bnctrl;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                var bnctrl = cuiObjSrc as RibbonGalleryControl;
                this.UID = "ID_RCTRL_" + CuiRandom.GetRandom(5, true);
                this.Id = bnctrl.Id;
                this.Text = bnctrl.Text;
                this.MinWidth = bnctrl.MinWidth;
                this.MaxWidth = bnctrl.MaxWidth;
                this.KeyTip = bnctrl.KeyTip;
                this.SmallImage = bnctrl.SmallImage;
                this.LargeImage = bnctrl.LargeImage;
                this.DisplayMode = bnctrl.DisplayMode;

                if(bnctrl.ModifiedRev !=null)
                {
                    this.ModifiedRev = bnctrl.ModifiedRev.wclone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only a delete command is offered. The two properties below report rename as unsupported
        /// and copy as supported.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            var cmd1 = new DeleteMenuCmd(this);
            cmds.Add(cmd1);
        }
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
            }
        }
        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns true when the dragged object is one of the listed ribbon item kinds. Because
        /// this class derives from RibbonControl, the RibbonControl test already matches gallery
        /// controls and any other RibbonControl subclass.
        /// </summary>
        public override bool isBrother(CuiObject dragObj)
        {
            if (dragObj is MenuMacro || dragObj is RibbonCommandButton || dragObj is RibbonSplitButton ||
                dragObj is RibbonSeparator || dragObj is RibbonRowPanel || dragObj is RibbonButton
                || dragObj is RibbonControl || dragObj is RibbonGalleryControl || dragObj is RibbonToggleButton || dragObj is RibbonDataBoundDropDown)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
