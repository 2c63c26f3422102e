/*
 * Models a ribbon toggle button as a leaf tree node with property-grid wrappers and XML
 * persistence. Its attributes are read from and written to a RibbonToggleButton element with an
 * optional ModifiedRev child. Grid properties such as DisplayText and ProButtonStyle map onto the
 * stored Text and ButtonStyle strings. clone/copyFrom keep the UID, while wclone/wcopyFrom issue a
 * new one and rebind the button's macro into the target Database's MenuGroup.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

namespace RaltaRen
{
    /// <summary>
    /// Leaf element of a ribbon row: it reports no children and offers only the delete command.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class RibbonToggleButton : CommandItemCuiObject, ICuiControl, ICuiTreeNode
    {
        //default property
        protected string mId;
        /// <summary>
        /// A bool? that starts as false; CheckState also accepts null.
        /// </summary>
        protected System.Nullable<bool> mCheckState = false;
        protected string mMenuMacroID;
        /// <summary>
        /// Stored style string; ButtonStyle maps null or empty back to this same default.
        /// </summary>
        protected string mButtonStyle ="SmallWithoutText";
        protected string mSmallImage;
        protected string mLargeImage;
        protected int mnOrientation = 0;
        protected bool mIsThreeState = false;

        /// <summary>
        /// Localized category names, looked up each time an instance is constructed.
        /// </summary>
        private List<string> categorys = new List<string>()
        {
            DbResourceUtil.GetString("IDPC_DISPLAY_NAME"),
            DbResourceUtil.GetString("IDPC_APPEARANCE_NAME"),
            DbResourceUtil.GetString("IDPC_ACCESS_NAME"),
            DbResourceUtil.GetString("IDPC_ADVANCE_NAME")
        };


        [CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDisplayText_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonTabSource_PropDisplayText_Description")]
        public string DisplayText
        {
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = value;
            }
        }


        /// <summary>
        /// Grid view of ButtonStyle as an enum. The getter treats "LargeWithHorizontalText" as
        /// "LargeWithText", ignoring case, parses case-insensitively, and falls back to
        /// SmallWithoutText when the string names no member; a stored "largewithhorizontaltext"
        /// shows as LargeWithText. The setter stores the enum name, so once edited the
        /// horizontal-text spelling is replaced.
        /// </summary>
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropButtonStyle_DisplayName")]  // 按钮样式
        [CuiPropertyDescription("RaltaRen_RibbonToggleButton_PropertyButtonStyle_Description")]
        public eButtonStyle ProButtonStyle
        {
            get
            {
                var temp = this.ButtonStyle;
                if (string.Compare(temp, "LargeWithHorizontalText", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    temp = "LargeWithText";
                }
                
                eButtonStyle díBtnStyle = eButtonStyle.SmallWithoutText;

                if (Enum.TryParse<eButtonStyle>(temp, true, out díBtnStyle))
                {
                    return díBtnStyle;
                }

                return eButtonStyle.SmallWithoutText;
            }
            set
            {
                this.ButtonStyle = Enum.GetName(typeof(eButtonStyle), value);
            }
        }

        /// <summary>
        /// Hidden from the grid; a value that fails CuiAttributeHelper.KeyHintsCheck is dropped
        /// without notice and the old key tip stays.
        /// </summary>
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_ACCESS_NAME")]  // 访问
        [CuiPropertyDisplayName("RaltaRen_PropKeyHints_DisplayName")]  // 按键提示
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropKeyHints_Description")]
        public string PropertyKeyHints
        {
            get { return this.KeyTip; }
            set
            {
                if (CuiAttributeHelper.KeyHintsCheck(value))
                {
                    this.mKeyTip = value;
                }
            }
        }

        /// <summary>
        /// Read-only in the grid; Id is set only through init, read and the copy methods.
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonToggleButton_PropertyElementID_Description")]
        public string PropertyElementID
        {
            get { return this.Id; }
        }

        /// <summary>
        /// A toggle button is a leaf, so the tree sees no children and SubNodeList is null rather
        /// than empty.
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

        #region ICuiControl 接口实现
        [Browsable(false)]
        public string ControlName
        {
            get { return this.Text; }
        }

        [Browsable(false)]
        public string ControlType
        {
            // Reports the generic "RibbonControl" type rather than a toggle-specific one.
            get { return "RibbonControl"; }
        }

        [Browsable(false)]
        public string Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        [Browsable(false)]
        public bool? CheckState
        {
            get { return this.mCheckState; }
            set { this.mCheckState = value; }
        }

        [Browsable(false)]
        public bool IsThreeState
        {
            get { return this.mIsThreeState; }
            set { this.mIsThreeState = value; }
        }

        [Browsable(false)]
        public int Orientation
        {
            get { return this.mnOrientation; }
            set { this.mnOrientation = value; }
        }

        [Browsable(false)]
        public string MenuMacroID
        {
            get { return this.mMenuMacroID; }
            set { this.mMenuMacroID = value; }
        }

        /// <summary>
        /// Never returns null or empty; either value reads and stores as "SmallWithoutText".
        /// </summary>
        [Browsable(false)]
        public string ButtonStyle
        {
            get 
            {
                if (string.IsNullOrEmpty(this.mButtonStyle))
                {
                    return "SmallWithoutText";
                }
                return this.mButtonStyle;
            }
            set 
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.mButtonStyle = "SmallWithoutText";
                    return;
                }
                this.mButtonStyle = value;
            }
        }

        [Browsable(false)]
        public string SmallImage
        {
            get { return this.mSmallImage; }
            set { this.mSmallImage = value; }
        }

        [Browsable(false)]
        public string LargeImage
        {
            get { return this.mLargeImage; }
            set { this.mLargeImage = value; }
        }
        #endregion

        /// <summary>
        /// Only names the object; init or read supplies the UID, text and revision.
        /// </summary>
        public RibbonToggleButton(Database db) : base(db)
        {
            this.mName = "RibbonToggleButton";
        }

        /// <summary>
        /// Sets up a new button with an "ID_RBTN_" UID plus a CuiRandom value, empty Id and Text,
        /// the default style and a fresh initialized ModifiedRev.
        /// </summary>
        public void init()
        {
            this.UID = "ID_RBTN_" + CuiRandom.GetRandom(5, true);

            this.Id = string.Empty;
            this.Text = string.Empty;
            this.ButtonStyle = "SmallWithoutText";
            this.ModifiedRev = new ModifiedRev(this.Database);
            this.ModifiedRev.init();
        }
        /// <summary>
        /// After the base read succeeds, attributes are taken from the current node. Missing ones
        /// become null except ButtonStyle, which defaults to "SmallWithoutText".
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fs = FilerStatus.kOk;
            if ((fs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fs;
            }
            ZwXML.Node node = filer.CurrentNode;
            this.UID = node.getAttribute("UID", null);
            this.Id = node.getAttribute("Id", null);
            this.Text = node.getAttribute("Text", null);

            
            this.SmallImage = node.getAttribute("SmallImage", null);
            this.LargeImage = node.getAttribute("LargeImage", null);
            this.ButtonStyle = node.getAttribute("ButtonStyle", "SmallWithoutText");
            this.MenuMacroID = node.getAttribute("MenuMacroID", null);
            this.KeyTip = node.getAttribute("KeyTip", null);

            // Only the first child node is inspected, and it is used only when it is a
            // ModifiedRev.
            node = filer.seekChild(1);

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
            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// Writes each attribute only when it is non-null, so a null value reads back as null, or
        /// as the default style for ButtonStyle. A missing revision is created so one is always
        /// emitted, and the result is always kOk.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node node = filer.createAndAddNode("RibbonToggleButton", false);
            if (UID != null)
            {
                node.setAttribute("UID", null, this.UID);
            }
            if (this.Id != null)
            {
                node.setAttribute("Id", null, Id);
            }
            if (this.Text != null)
            {
                node.setAttribute("Text", null, this.Text);
            }
            if (this.SmallImage != null)
            {
                node.setAttribute("SmallImage", null, this.SmallImage);
            }
            if (this.LargeImage != null)
            {
                node.setAttribute("LargeImage", null, this.LargeImage);
            }
            if (this.ButtonStyle != null)
            {
                node.setAttribute("ButtonStyle", null, this.ButtonStyle);
            }
            if (this.MenuMacroID != null)
            {
                node.setAttribute("MenuMacroID", null, this.MenuMacroID);
            }
            if (this.KeyTip != null)
            {
                node.setAttribute("KeyTip", null, this.KeyTip);
            }

            filer.CurrentNode = node;

            if (this.ModifiedRev == null)
            {
                this.mModifiedRev = new ModifiedRev(this.Database);
            }
            if (this.ModifiedRev != null)
            {
                this.ModifiedRev.write(filer);
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            RibbonToggleButton ribbonToggleButton = new RibbonToggleButton(db);
            ribbonToggleButton.copyFrom(this);

            return ribbonToggleButton;
        }

        /// <summary>
        /// Exact copy that keeps the UID and MenuMacroID, so the copy still points at the same
        /// macro; Orientation, CheckState and IsThreeState are copied as well.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                RibbonToggleButton ribbonButtonSrc = cuiObjSrc as RibbonToggleButton;

                this.UID = ribbonButtonSrc.UID;
                this.Id = ribbonButtonSrc.Id;
                this.Text = ribbonButtonSrc.Text;
                this.SmallImage = ribbonButtonSrc.SmallImage;
                this.LargeImage = ribbonButtonSrc.LargeImage;
                this.ButtonStyle = ribbonButtonSrc.ButtonStyle;
                this.MenuMacroID = ribbonButtonSrc.MenuMacroID;
                this.KeyTip = ribbonButtonSrc.KeyTip;

                this.Orientation = ribbonButtonSrc.Orientation;

                this.CheckState = ribbonButtonSrc.CheckState;

                this.IsThreeState = ribbonButtonSrc.IsThreeState;
                if (ribbonButtonSrc.ModifiedRev != null)
                {
                    this.ModifiedRev = ribbonButtonSrc.ModifiedRev.clone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            RibbonToggleButton ribbonToggleButton = new RibbonToggleButton(db);
            ribbonToggleButton.wcopyFrom(this);

            return ribbonToggleButton;

        }

        /// <summary>
        /// Paste-style copy with a new UID. Unlike copyFrom, it does not copy Orientation,
        /// CheckState or IsThreeState, which keep their defaults.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                RibbonToggleButton ribbonButtonSrc = cuiObjSrc as RibbonToggleButton;

                this.UID = "ID_RBTN_" + CuiRandom.GetRandom(5, true);
                this.Id = ribbonButtonSrc.Id;
                this.Text = ribbonButtonSrc.Text;
                this.SmallImage = ribbonButtonSrc.SmallImage;
                this.LargeImage = ribbonButtonSrc.LargeImage;
                this.ButtonStyle = ribbonButtonSrc.ButtonStyle;
                this.MenuMacroID = ribbonButtonSrc.MenuMacroID;
                this.KeyTip = ribbonButtonSrc.KeyTip;


                if (ribbonButtonSrc.ModifiedRev != null)
                {
                    this.ModifiedRev = ribbonButtonSrc.ModifiedRev.wclone(this.Database) as ModifiedRev;
                }


                // The macro the source refers to is brought into this button's Database through
                // its MenuGroup, and MenuMacroID switches to the resulting UID. The method returns
                // false when the source Database or MenuGroup is missing or no macro comes back,
                // and the fields copied above stay set in that case.
                string menuMarcoSrcId = ribbonButtonSrc.MenuMacroID;

                if (ribbonButtonSrc.Database == null || ribbonButtonSrc.Database.MenuGroup == null)
                {
                    return false;
                }

                MenuMacro menuMarcoTo = this.Database.MenuGroup.CloneInsertedMenuMacro(menuMarcoSrcId, ribbonButtonSrc.Database);
                if (menuMarcoTo == null)
                {
                    return false;
                }
                this.MenuMacroID = menuMarcoTo.UID;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Delete is the only context command a toggle button offers.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            DeleteMenuCmd delCmd = new DeleteMenuCmd(this);
            cmds.Add(delCmd);
        }

        /// <summary>
        /// Toggle buttons cannot be renamed from the tree but can be copied.
        /// </summary>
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
        /// Types that count as siblings when dragging onto this button. MenuMacro is included, in
        /// line with RibbonRow, which turns a dropped macro into a command button.
        /// </summary>
        public override bool isBrother(CuiObject dragObj)
        {
            if (dragObj is MenuMacro || dragObj is RibbonCommandButton || dragObj is RibbonSplitButton ||
                dragObj is RibbonSeparator || dragObj is RibbonRowPanel || dragObj is RibbonButton ||
                dragObj is RibbonControl ||
                dragObj is RibbonGalleryControl ||
                dragObj is RibbonToggleButton || 
                dragObj is RibbonDataBoundDropDown)
            {
                return true;
            }
            return false;
        }
    }
}
