/*
 * Models a ribbon panel control item that the customization editor stores as a RibbonControl XML
 * element and edits through a property grid. Its values live as strings in protected fields. The
 * Prop* properties are the grid-facing views and check key tips, the 50 to 1000 width range and
 * min-not-above-max in their setters. The plain Id, MinWidth, MaxWidth, SmallImage and LargeImage
 * properties store values without checks, and read, write and the copy methods use them. A new
 * control gets its UID, blank Id and Text and a ModifiedRev from init. read and write step into a
 * child node for the ModifiedRev and back out with seekOwner, while clone keeps the source UID and
 * wclone draws a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZwXML;
using System.ComponentModel;

namespace RaltaRen
{
    /// <summary>
    /// 功能区工具栏中的控件
    /// </summary>
	[TypeConverter(typeof(PropertySorter))]
    public class RibbonControl : ItemCuiObject, ICuiControl, ICuiData, ICuiRibbonPanelSourceChildren, ICuiTreeNode, ICuiPanelPreview
    {
        /// <summary>
        /// Localized names of the property-grid categories this control uses, resolved through
        /// DbResourceUtil each time an instance is constructed.
        /// </summary>
        private List<string> categorys = new List<string>()
            {
                DbResourceUtil.GetString("IDPC_DISPLAY_NAME"),
                DbResourceUtil.GetString("IDPC_APPEARANCE_NAME"),
                DbResourceUtil.GetString("IDPC_ADVANCE_NAME"),
                DbResourceUtil.GetString("IDPC_IMAGE_NAME"),
            };

        /// <summary>
        /// Backing fields hold the strings as read from or written to XML, and null means the
        /// attribute is absent, in which case write omits it. The width fields are shared by the
        /// checked Prop setters, the unchecked MinWidth/MaxWidth setters and the numeric
        /// DMinWidth/DMaxWidth views.
        /// </summary>
        protected string mId;
        protected string mMinWidth;
        protected string mMaxWidth;

        /// <summary>
        /// PropName属性，PropName属性，PropName属性，PropName属性，PropName属性
        /// </summary>
        /// <value></value>
        [CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonGalleryControl_PropName_Description")]
        [CuiPropertyOrder(1)]
        public override string PropName
        {
            // The grid shows mText here and there is no setter, so the name cannot be edited from
            // the grid.
            get { return mText; }
        }

        /// <summary>
        /// KeyTip属性，KeyTip属性，KeyTip属性，KeyTip属性，KeyTip属性，
        /// </summary>
        [Browsable(false)]
		[CuiPropertyCategroy("IDPC_ACCESS_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropKeyHints_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropKeyHints_Description")]
		[CuiPropertyOrder(4)]
        public string PropKeytip
        {
            get { return mKeyTip; }
            // A key tip that CuiAttributeHelper.KeyHintsCheck rejects is dropped without notice
            // and the previous mKeyTip stays. Browsable(false) hides this entry from the grid.
            set { if (CuiAttributeHelper.KeyHintsCheck(value)) { mKeyTip = value; } }
        }

        /// <summary>
        /// Id属性，Id属性，Id属性，Id属性，Id属性，
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_QuickAccessToolbarStandardItem_PropId_Description")]
		[CuiPropertyOrder(5)]
        public string PropID
        {
            // Read-only view of mId; the Id itself changes only through the non-browsable Id
            // property, which read and the copy methods use.
            get { return mId; }
        }

        /// <summary>
        /// Shared store for PropSmallImage and SmallImage, so an edit through either one is what
        /// write emits.
        /// </summary>
        protected string mSmallImage;
        /// <summary>
        /// SmallImage属性，SmallImage属性，SmallImage属性，SmallImage属性，SmallImage属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropSmallImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropSmallImage_Description")]
        [System.ComponentModel.Editor(typeof(CuiProertyImageEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [CuiPropertyOrder(6)]
		public string PropSmallImage
        {
            get { return mSmallImage; }
            set { mSmallImage = value; }
        }

        /// <summary>
        /// Shared store for PropLargeImage and LargeImage; write emits whatever either of them last
        /// set.
        /// </summary>
        protected string mLargeImage;
        /// <summary>
        /// LargeImage属性，LargeImage属性，LargeImage属性，LargeImage属性，LargeImage属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLargeImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropLargeImage_Description")]
        [System.ComponentModel.Editor(typeof(CuiProertyImageEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [CuiPropertyOrder(7)]
		public string PropLargeImage
        {
            // Goes through LargeImage rather than the field, and both paths end in mLargeImage.
            get { return LargeImage; }
            set { LargeImage = value; }
        }

        /// <summary>
        /// MinWidth属性，MinWidth属性，MinWidth属性，MinWidth属性，MinWidth属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropMinWidth_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonGalleryControl_PropMinWidth_Description")]
        [CuiPropertyOrder(2)]
        public string PropMinWidth
        {
            get { return mMinWidth; }
            set
            {
                // Both checks must pass or the old value stays: the text must satisfy
                // IntRangeCheck for 50 to 1000, and when a maximum is set the new minimum may not
                // exceed it. Example: with mMaxWidth "300", "400" is ignored, "200" is stored, and
                // "300" is accepted because equality is allowed.
                if (CuiAttributeHelper.IntRangeCheck(50, 1000, value))
                {
                    // With no maximum set yet, any in-range minimum is accepted; otherwise both
                    // strings are parsed with Convert.ToInt32 and compared.
                    if (mMaxWidth == null
                        || (mMaxWidth != null
                        && Convert.ToInt32(value) <= Convert.ToInt32(this.mMaxWidth)))
                    {
                        mMinWidth = value;
                    }
                }
            }
        }

        /// <summary>
        /// MaxWidth属性，MaxWidth属性，MaxWidth属性，MaxWidth属性，MaxWidth属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropMaxWidth_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonGalleryControl_PropMaxWidth_Description")]
        [CuiPropertyOrder(3)]
        public string PropMaxWidth
        {
            get
            {
                return mMaxWidth;
            }
            set
            {
                // Mirror of PropMinWidth: the value must be in the 50 to 1000 range and not below
                // a set minimum. Example: with mMinWidth "600", "400" is ignored while "600" or
                // "800" is stored, so setting a pair in the wrong order can drop one of them.
                if (CuiAttributeHelper.IntRangeCheck(50, 1000, value))
                {
                    if (mMinWidth == null
                        || (mMinWidth != null
                        && Convert.ToInt32(value) >= Convert.ToInt32(this.mMinWidth)))
                    {
                        mMaxWidth = value;
                    }
                }
            }
        }

        /// <summary>
        /// 是否有子节点
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            // Leaf node in the tree: there are no children, SubNodeCount is 0, and SubNodeList
            // returns null rather than an empty list, so callers should test HasSubNode first.
            get { return false; }
        }

        /// <summary>
        /// 子节点数目
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get { return 0; }
        }

        /// <summary>
        /// 子节点列表
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get { return null; }
        }

        /// <summary>
        /// 父节点的面板源，在所有ICuiRibbonPanelSourceChildren
        /// 节点中，都必须定义
        /// </summary>
        /// <value></value>
        [Browsable(false)]
        public RibbonPanelSource RibbonPanelSource { get; set; }

        /// <summary>
        /// 属性表是否可见
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get { return true; }
        }

        /// <summary>
        /// ControlName属性，ControlName属性，ControlName属性，ControlName属性，ControlName属性，
        /// </summary>
        [Browsable(false)]
        public string ControlName
        {
            // The display text of the control, taken from Text; ControlType gives the fixed type
            // string instead.
            get { return Text; }
        }

        /// <summary>
        /// ControlType属性，ControlType属性，ControlType属性，ControlType属性，ControlType属性，
        /// </summary>
        [Browsable(false)]
        public string ControlType
        {
            get { return "RibbonControl"; }
        }

        /// <summary>
        /// Id属性，Id属性，Id属性，Id属性，Id属性
        /// </summary>
        [Browsable(false)]
        public string Id
        {
            // Unchecked setters: Id, MinWidth and MaxWidth store whatever they are given,
            // including null or text outside 50 to 1000, which lets read and copyFrom restore
            // saved values exactly.
            get { return mId; }
            set { mId = value; }
        }

        /// <summary>
        /// MinWidth属性，MinWidth属性，MinWidth属性，MinWidth属性，MinWidth属性
        /// </summary>
        [Browsable(false)]
        public string MinWidth
        {
            // Bypasses PropMinWidth's range and ordering checks.
            get { return mMinWidth; }
            set { mMinWidth = value; }
        }

        /// <summary>
        /// MaxWidth属性，MaxWidth属性，MaxWidth属性，MaxWidth属性，MaxWidth属性
        /// </summary>
        [Browsable(false)]
        public string MaxWidth
        {
            get { return mMaxWidth; }
            set { mMaxWidth = value; }
        }

        [Browsable(false)]
        public double DMinWidth
        {
            get { return Convert.ToDouble(this.mMinWidth); }
            set { mMinWidth = value.ToString(); }
        }

        /// <summary>
        /// Double.NaN marks an unset maximum so it can be told apart from a stored number; any
        /// comparison against NaN is false.
        /// </summary>
        [Browsable(false)]
        public double DMaxWidth
        {
            get { return (this.mMaxWidth == null) ? Double.NaN : Convert.ToDouble(this.mMaxWidth); }
            set { mMaxWidth = value.ToString(); }
        }

        /// <summary>
        /// SmallImage属性，SmallImage属性，SmallImage属性，SmallImage属性，SmallImage属性
        /// </summary>
        [Browsable(false)]
        public string SmallImage
        {
            get { return mSmallImage; }
            set { mSmallImage = value; }
        }

        /// <summary>
        /// LargeImage属性，LargeImage属性，LargeImage属性，LargeImage属性，LargeImage属性
        /// </summary>
        [Browsable(false)]
        public string LargeImage
        {
            get { return mLargeImage; }
            set { mLargeImage = value; }
        }

        public RibbonControl(Database db)
            : base(db)
        {          
            // Only the node name is set here. UID, Id, Text and ModifiedRev come from init for a
            // new control, or from read or copyFrom for a loaded or copied one.
            mName = "RibbonControl"; 
        }

		 public void init()
        {
            // A fresh UID with the ID_RCTRL_ prefix, the same form wcopyFrom generates. Id and
            // Text start as empty strings rather than null, so write still emits them.
            this.UID = "ID_RCTRL_" + CuiRandom.GetRandom(5, true);
            this.Id = string.Empty;
            this.Text = string.Empty;
			// A new control gets its own initialized ModifiedRev, so write has revision data to
			// emit.
			this.ModifiedRev = new ModifiedRev(this.Database);
            this.ModifiedRev.init();
        }
        #region XML以及内存数据读取和复制

        /// <summary>
        /// 读一个类的内容
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fs = FilerStatus.kOk;
            // Base fields are read first, and a failing base status is returned before any
            // attribute of this node is touched.
            if ((fs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fs;
            }

            Node curNode = filer.CurrentNode;
            // Absent attributes come back as the null passed as the second argument. The unchecked
            // setters are used, so saved widths outside 50 to 1000, or a minimum above the
            // maximum, are kept as they are.
            this.UID = curNode.getAttribute("UID", null);
            this.Id = curNode.getAttribute("Id", null);
            this.Text = curNode.getAttribute("Text", null);
            this.MinWidth = curNode.getAttribute("MinWidth", null);
            this.MaxWidth = curNode.getAttribute("MaxWidth", null);
            this.KeyTip = curNode.getAttribute("KeyTip", null);
            this.SmallImage = curNode.getAttribute("SmallImage", null);
            this.LargeImage = curNode.getAttribute("LargeImage", null);
            // Moves the filer into this node's child. With no child the filer has not moved, so
            // the status is returned without seekOwner.
            curNode = filer.seekChild(1);
            if (curNode == null)
            {
                return filer.Status;
            }
            // Only a child named ModifiedRev is read; any other child leaves the existing
            // ModifiedRev as it was.
            if (curNode.Name == "ModifiedRev")
            {
                ModifiedRev mf = new ModifiedRev(this.Database);
                mf.read(filer, cc);
                this.ModifiedRev = mf;
            }
            // Steps the filer back up out of the child, so the caller finds it at this node.
            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// 写一个类的内容
        /// </summary>
        /// <param name="filer"></param>
        /// <returns> FilerStatus </returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Writes a RibbonControl element and adds each attribute only when its value is
            // non-null, so read gets null back for everything left unset.
            Node node = filer.createAndAddNode("RibbonControl", false);
            if (UID != null)
            {
                node.setAttribute("UID", null, UID);
            }
            if (Id != null)
            {
                node.setAttribute("Id", null, Id);
            }
            if (Text != null)
            {
                node.setAttribute("Text", null, Text);
            }
            if (MinWidth != null)
            {
                node.setAttribute("MinWidth", null, MinWidth);
            }
            if (MaxWidth != null)
            {
                node.setAttribute("MaxWidth", null, MaxWidth);
            }
            if (KeyTip != null)
            {
                node.setAttribute("KeyTip", null, KeyTip);
            }
            if (this.SmallImage != null)
            {
                node.setAttribute("SmallImage", null, this.SmallImage);
            }
            if (this.LargeImage != null)
            {
                node.setAttribute("LargeImage", null, this.LargeImage);
            }
            // Making the new node current lets ModifiedRev.write nest its element under this one.
            // A missing ModifiedRev is first replaced with a new, uninitialized instance, and
            // seekOwner afterwards restores the filer's position.
            filer.CurrentNode = node;
            if (this.ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(this.Database);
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
            // Copy into the given database that keeps the source UID, by way of copyFrom.
            RibbonControl obj = new RibbonControl(db);
            obj.copyFrom(this);
            return obj;
        }

        /// <summary>
        /// 从目标cui objcet复制数据
        /// 本身的UID不变
        /// 其他的各个属性复制
        /// 没有子节点
        /// </summary>
        /// <param name="cuiObjSrc">目标节点</param>
        /// <param name="bCopySubNode">是否复制子节点</param>
        /// <returns>复制是否成功</returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The control's own fields, including the source UID, are taken over only after the
            // base copy succeeds; bCopySubNode is not consulted since the control has no child
            // nodes. The ModifiedRev is cloned into this object's database, and a source without
            // one leaves the current ModifiedRev in place.
            if (base.copyFrom(cuiObjSrc))
            {
                RibbonControl obj = cuiObjSrc as RibbonControl;
                this.UID = obj.UID;
                this.Id = obj.Id;
                this.Text = obj.Text;
                this.MinWidth = obj.MinWidth;
                this.MaxWidth = obj.MaxWidth;
                this.KeyTip = obj.KeyTip;
                this.SmallImage = obj.SmallImage;
                this.LargeImage = obj.LargeImage;

                if (obj.ModifiedRev != null)
                {
                    this.ModifiedRev = obj.ModifiedRev.clone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 带子节点的复制，就是把
        /// 目标数据复制给自己，所有子结点都重建
        /// 本来该类没有子节点，但是控制类不一样
        /// </summary>
        /// <param name="db">目标数据库</param>
        /// <returns>复制出的节点</returns>
        public override CuiObject wclone(Database db)
        {
            // Copy with a new identity: wcopyFrom draws a fresh ID_RCTRL_ UID and wclones the
            // ModifiedRev, while the other fields are copied unchanged.
            RibbonControl obj = new RibbonControl(db);
            obj.wcopyFrom(this);
            return obj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                RibbonControl obj = cuiObjSrc as RibbonControl;
                // Unlike copyFrom, the UID is regenerated, so the copy does not share its identity
                // with the source.
                this.UID = "ID_RCTRL_" + CuiRandom.GetRandom(5, true);
                this.Id = obj.Id;
                this.Text = obj.Text;
                this.MinWidth = obj.MinWidth;
                this.MaxWidth = obj.MaxWidth;
                this.KeyTip = obj.KeyTip;
                this.SmallImage = obj.SmallImage;
                this.LargeImage = obj.LargeImage;

                if (obj.ModifiedRev != null)
                {
                    this.ModifiedRev = obj.ModifiedRev.wclone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// 加入节点右键菜单
        /// 包括自己不能使用的命令
        /// </summary>
        /// <param name="cmds"></param>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // Delete is the only command offered here; the properties below report rename as
            // unsupported and copy as supported.
            DeleteMenuCmd cmd = new DeleteMenuCmd(this);
            cmds.Add(cmd);
        }

        /// <summary>
        /// 是否支持重命名，是否支持重命名，是否支持重命名，是否支持重命名，是否支持重命名
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }

        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get { return true; }
        }

        /// <summary>
        /// 是否是兄弟节点
        /// </summary>
        /// <param name="dragObj"></param>
        /// <returns></returns>
        public override bool isBrother(CuiObject dragObj)
        {
            // Returns true when dragObj is one of these ten ribbon item types or a subclass of
            // one, and false for anything else, including null. RibbonDataBoundDropDown derives
            // from RibbonSplitButton, so it already matches the split-button test.
            if (dragObj is MenuMacro || dragObj is RibbonCommandButton
                || dragObj is RibbonSplitButton|| dragObj is RibbonSeparator
                ||dragObj is RibbonRowPanel || dragObj is RibbonButton
                || dragObj is RibbonControl || dragObj is RibbonGalleryControl
                || dragObj is RibbonToggleButton || dragObj is RibbonDataBoundDropDown)
            {
                return true;
            }
            return false;
        }
    }
}
