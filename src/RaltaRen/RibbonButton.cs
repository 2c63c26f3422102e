/*
 * Models one ribbon button in a CUI document. It holds an id, text, button style, key tip and
 * orientation, plus an optional GroupName and ModifiedRev child, and exposes some of these through
 * attributed Prop* properties for a property grid. read takes attributes from the filer's current
 * node, walks its child nodes and returns to the owner; write mirrors that order when it emits a
 * node. clone/copyFrom copy the UID as well, while wclone/wcopyFrom give the copy a fresh UID. In
 * the tree the button is always a leaf.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.ComponentModel;
using ZwXML;

namespace RaltaRen
{
    [TypeConverter(typeof(PropertySorter))]
    public class RibbonButton: CommandItemCuiObject, ICuiControl ,ICuiData ,ICuiRibbonPanelSourceChildren, ICuiTreeNode ,ICuiPanelPreview
    {
        protected string mId;
        /// <summary>
        /// Defaults to the same style that the ButtonStyle getter and setter fall back to, so the
        /// stored style starts non-empty.
        /// </summary>
        protected string mButtonStyle = "SmallWithoutText";
        /// <summary>
        /// Stays null until set through PropGroupName, GroupName, read or a copy; write emits no
        /// GroupName child while it is null.
        /// </summary>
        protected GroupName mGroupName;
        /// <summary>
        /// Orientation is copied by copyFrom but not by wcopyFrom, and neither read nor write
        /// stores it.
        /// </summary>
        protected int mnOrientation;

        // 扩拓属性

        /// <summary>
        /// 按钮显示文本
        /// </summary>
        [CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDisplayText_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonTabSource_PropDisplayText_Description")]
        [CuiPropertyOrder(1)]
        public string PropDisplayText
        {
            get
            {
                return this.mText;
            }
            set
            {
                this.mText = value;
            }
        }

        /// <summary>
        /// 按钮样式
        /// </summary>
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropButtonStyle_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonToggleButton_PropertyButtonStyle_Description")]
        [CuiPropertyOrder(2)]
        public eButtonStyle PropButtonStyle
        {
            get
            {
                // "LargeWithHorizontalText" is shown as "LargeWithText" before parsing; the
                // comparison ignores case, so "largewithhorizontaltext" maps the same way.
                string style = this.ButtonStyle;
                if (string.Compare(style, "LargeWithHorizontalText", true, CultureInfo.InvariantCulture) == 0)
                {
                    style = "LargeWithText";
                }
                eButtonStyle result = eButtonStyle.SmallWithoutText;
                // Parsing ignores case; a stored name that fails to parse falls back to
                // SmallWithoutText instead of throwing.
                if (Enum.TryParse<eButtonStyle>(style, true, out result))
                {
                    return result;
                }
                return eButtonStyle.SmallWithoutText;
            }
            set
            {
                // Stores the member name, so choosing a style in the grid replaces a stored
                // "LargeWithHorizontalText"; an undefined enum value yields a null name, which the
                // ButtonStyle setter turns into "SmallWithoutText".
                this.ButtonStyle = System.Enum.GetName(typeof(eButtonStyle), value);
            }
        }

        /// <summary>
        /// 组名
        /// </summary>
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropGroupName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonCommandButton_PropGroupName_Description")]
        [CuiPropertyOrder(3)]
        public string PropGroupName
        {
            get 
            {
                // Reading never creates a GroupName; it reports null until one exists.
                if (this.mGroupName != null)
                {
                    return this.mGroupName.AbcText;
                }
                return null;
            }
            set
            {
                if (this.mGroupName != null)
                {
                    this.mGroupName.AbcText = value;
                }
                else
                {
                    // The first assignment creates the GroupName in this button's Database, even
                    // when the value is null, so later writes emit a GroupName child.
                    this.mGroupName = new GroupName(this.Database);
                    mGroupName.AbcText = value;
                }
            }
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [CuiPropertyCategroy("IDPC_ACCESS_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropKeyHints_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropKeyHints_Description")]
        [CuiPropertyOrder(4)]
        public string PropKeyHints
        {
            get 
            {
                return this.mKeyTip;
            }
            set
            {
                // A value that fails KeyHintsCheck is dropped without error, and the previous key
                // tip is kept.
                if (CuiAttributeHelper.KeyHintsCheck(value))
                {
                    this.mKeyTip = value;
                }
            }
        }

        /// <summary>
        /// ElementID
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description")]
        [System.ComponentModel.Browsable(false)]
        [CuiPropertyOrder(5)]
        public override string PropElementID
        {
            get
            {
                // Read-only view of the UID, which init, read and the copy methods assign.
                return mUID;
            }
        }

        /// <summary>
        /// ID
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description")]
        [System.ComponentModel.Browsable(true)]
        [CuiPropertyOrder(6)]
        public string PropID
        {
            get
            {
                // Read-only view of Id; it is changed only through the Id property, read and the
                // copy methods.
                return Id;
            }
        }

        ///////////////////////////////////////////////////////////////////////////
        // Property
        [System.ComponentModel.Browsable(false)]
        public bool HasSubNode
        {
            // HasSubNode, SubNodeCount and SubNodeList together describe a leaf: false, zero and a
            // null list, so callers must check before enumerating.
            get
            {
                return false;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                return 0;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Not written by write, filled by read or set by copyFrom.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public RibbonPanelSource RibbonPanelSource { get; set; }

        [System.ComponentModel.Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The control's name is its display text and can be null or empty.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string ControlName { get { return Text; } }

        [System.ComponentModel.Browsable(false)]
        public string ControlType { get { return "RibbonControl"; } }

        [System.ComponentModel.Browsable(false)]
        public string Id 
        {
            get
            {
                return mId;
            }
            set
            {
                mId = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int Orientation
        {
            get
            {
                return this.mnOrientation;
            }
            set
            {
                this.mnOrientation = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string ButtonStyle
        {
            get
            {
                // Null or empty is normalised to "SmallWithoutText" on both get and set, so this
                // property never returns null or empty.
                if (string.IsNullOrEmpty(mButtonStyle))
                {
                    return "SmallWithoutText";
                }
                return mButtonStyle;
            }
            set 
            {
                if (string.IsNullOrEmpty(value))
                {
                    mButtonStyle = "SmallWithoutText";
                    return;
                }
                this.mButtonStyle = value; 
            }
        }

        [System.ComponentModel.Browsable(false)]
        public GroupName GroupName 
        {
            get
            {
                return mGroupName;
            }
            set
            {
                this.mGroupName = value;
            }        
        }

        /// <summary>
        /// Built per instance by looking up the four category keys used by the Prop* attributes, in
        /// their display order.
        /// </summary>
        private List<String> categorys = new List<string>() { DbResourceUtil.GetString("IDPC_DISPLAY_NAME"), DbResourceUtil.GetString("IDPC_APPEARANCE_NAME"), DbResourceUtil.GetString("IDPC_ACCESS_NAME"), DbResourceUtil.GetString("IDPC_ADVANCE_NAME") };

        public RibbonButton(Database db)
            : base(db)
        {
            // Only the base name is set here; UID, text, style and revision are filled by init, by
            // read or by a copy.
            mName = "RibbonButton";
        }

        public void init()
        {

            // The UID is "ID_RBTN_" followed by a random part from CuiRandom; uniqueness is not
            // checked here.
            this.UID = "ID_RBTN_" + CuiRandom.GetRandom(5, true);
            this.Id = string.Empty;
            this.Text = string.Empty;
            this.ButtonStyle = "SmallWithoutText";            
            // Any existing revision is replaced by a new one, which is then initialised.
            this.ModifiedRev = new ModifiedRev(this.Database);
            if (this.ModifiedRev != null)
            {
                this.ModifiedRev.init();
            }            
        }

        public override bool isBrother(CuiObject dragObj)
        {

            // A dragged object counts as a sibling only when it is a MenuMacro or one of the
            // listed ribbon control types; any other type, or null, gives false.
            if (dragObj is MenuMacro
                || dragObj is RibbonCommandButton
                || dragObj is RibbonSplitButton
                || dragObj is RibbonSeparator
                || dragObj is RibbonRowPanel
                || dragObj is RibbonButton
                || dragObj is RibbonControl
                || dragObj is RibbonGalleryControl
                || dragObj is RibbonToggleButton
                || dragObj is RibbonDataBoundDropDown
                )
            {
                return true;
            }
            return false;
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus referenceStatus = FilerStatus.kOk;
            // The base read runs first, and its failure status is returned before this button is
            // changed.
            if ((referenceStatus = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return referenceStatus;
            }
            Node current = filer.CurrentNode;
            // An attribute that is missing becomes null, except ButtonStyle, which defaults to
            // "SmallWithoutText".
            this.UID = current.getAttribute("UID", null);
            Id = current.getAttribute("Id", null);
            Text = current.getAttribute("Text", null);
            ButtonStyle = current.getAttribute("ButtonStyle", "SmallWithoutText");
            KeyTip = current.getAttribute("KeyTip", null);
            // seekChild(1) steps into the children. Only GroupName and ModifiedRev nodes are used
            // and others are skipped; when a name repeats, the later node replaces the earlier
            // one.
            current = filer.seekChild(1);
            while (current != null)
            {
                string nodeName;
                switch ((nodeName = current.Name))
                {
                    case "GroupName":
                        GroupName newGN = new GroupName(this.Database);
                        newGN.read(filer, cc);
                        this.GroupName = newGN;
                        break;
                    case "ModifiedRev":
                        ModifiedRev newMR = new ModifiedRev(this.Database);
                        newMR.read(filer, cc);
                        this.ModifiedRev = newMR;
                        break;
                }
                current = filer.nextNode();
            }
            // Moves the filer back to this button's node so the caller keeps traversing at its own
            // level; the overall filer status is then returned.
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Attributes are added only when non-null, so a null Id or Text is left out and read
            // gives back null for it.
            Node nodeData = filer.createAndAddNode("RibbonButton", false);
            if (this.UID != null)
            {
                nodeData.setAttribute("UID", null, this.UID);
            }
            if (Id != null)
            {
                nodeData.setAttribute("Id", null, Id);
            }
            if (Text != null)
            {
                nodeData.setAttribute("Text", null, Text);
            }
            if (ButtonStyle != null)
            {
                nodeData.setAttribute("ButtonStyle", null, ButtonStyle);
            }
            if (KeyTip != null)
            {
                nodeData.setAttribute("KeyTip", null, KeyTip);
            }
            // Children must be attached under this node, so CurrentNode is switched before
            // GroupName and ModifiedRev are written and restored by seekOwner afterwards.
            filer.CurrentNode = nodeData;
            if (GroupName != null)
            {
                GroupName.write(filer);
            }
            // Writing creates a missing revision without calling init, so each written button gets
            // a ModifiedRev child and the object itself is changed.
            if (ModifiedRev == null)
            {
                this.mModifiedRev = new ModifiedRev(this.Database);
            }
            if (this.ModifiedRev != null)
            {
                ModifiedRev.write(filer);
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            RibbonButton result = new RibbonButton(db);
            // The new button is bound to db, and copyFrom fills it, UID included.
            result.copyFrom(this, true);
            return result;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode= true)
        {
            // Runs only when the base copy succeeds. GroupName and ModifiedRev are cloned into
            // this button's Database; when the source lacks one, this button keeps its own.
            if (base.copyFrom(cuiObjSrc))
            {
                RibbonButton srcRBtn = cuiObjSrc as RibbonButton;
                this.UID = srcRBtn.UID;
                this.Id = srcRBtn.Id;
                this.Text = srcRBtn.Text;
                this.ButtonStyle = srcRBtn.ButtonStyle;
                this.KeyTip = srcRBtn.KeyTip;
                this.Orientation = srcRBtn.Orientation;
                if (srcRBtn.GroupName != null)
                {
                    this.GroupName = srcRBtn.GroupName.clone(this.Database) as GroupName;
                }
                if (srcRBtn.ModifiedRev != null)
                {
                    this.ModifiedRev = srcRBtn.ModifiedRev.clone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            RibbonButton result = new RibbonButton(db);
            result.wcopyFrom(this);
            return result;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                RibbonButton srcRBtn = cuiObjSrc as RibbonButton;
                // Unlike copyFrom, the copy gets a new UID and no Orientation, and its children
                // come from wclone rather than clone.
                this.UID = "ID_RBTN_" + CuiRandom.GetRandom(5, true);
                this.Id = srcRBtn.Id;
                this.Text = srcRBtn.Text;
                this.ButtonStyle = srcRBtn.ButtonStyle;
                this.KeyTip = srcRBtn.KeyTip;
                if (srcRBtn.GroupName != null)
                {
                    this.GroupName = srcRBtn.GroupName.wclone(this.Database) as GroupName;
                }
                if (srcRBtn.ModifiedRev != null)
                {
                    this.ModifiedRev = srcRBtn.ModifiedRev.wclone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }
    }

}
