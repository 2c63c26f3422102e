/*
 * Models a ribbon drop-down item that builds on RibbonSplitButton and is stored as a
 * RibbonDataBoundDropDown XML element. Its list and button styles are kept as strings and shown in
 * the property grid as enums, parsed case-insensitively with fixed fallbacks. In place of
 * RibbonControl's width values, read, write and the copy methods carry ListStyle and ButtonStyle.
 * Attributes go on the node, and a ModifiedRev child is entered through seekChild or CurrentNode
 * and left through seekOwner. copyFrom keeps the source UID, while wcopyFrom draws a new one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZwXML;
using System.ComponentModel;

namespace RaltaRen
{
    /// <summary>
    /// 功能区下拉按钮
    /// </summary>
	[TypeConverter(typeof(PropertySorter))]
    public class RibbonDataBoundDropDown : RibbonSplitButton, ICuiControl, ICuiData, ICuiRibbonPanelSourceChildren, ICuiTreeNode, ICuiPanelPreview
    {
        /// <summary>
        /// Localized category names for the grid, resolved per instance. The list includes the
        /// access category that the key-tip property is tagged with.
        /// </summary>
        private List<string> categorys = new List<string>()
            {
                DbResourceUtil.GetString("IDPC_DISPLAY_NAME"),
                DbResourceUtil.GetString("IDPC_APPEARANCE_NAME"),
                DbResourceUtil.GetString("IDPC_ACCESS_NAME"),
                DbResourceUtil.GetString("IDPC_ADVANCE_NAME"),
                DbResourceUtil.GetString("IDPC_IMAGE_NAME"),
            };


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="db"></param>
        public RibbonDataBoundDropDown(Database db)
            : base(db)
        {
            // Unlike RibbonControl, this type draws a UID at construction, with the same ID_RCTRL_
            // prefix; read, copyFrom and wcopyFrom then overwrite it.
            this.UID = "ID_RCTRL_" + CuiRandom.GetRandom(5, true);
            mName = "RibbonDataBoundDropDown";
        }

        /// <summary>
        /// ControlName属性，ControlName属性，ControlName属性，ControlName属性，ControlName属性，
        /// </summary>
        [Browsable(true)]
        [CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonGalleryControl_PropName_Description")]
        [CuiPropertyOrder(1)]
        public override string PropName
        {
            // Unlike RibbonControl's read-only PropName, this one is browsable and editable and
            // writes straight into mText.
            get { return mText; }
            set { mText = value; }
        }

        /// <summary>
        /// PropDivStyle属性，PropDivStyle属性，PropDivStyle属性，PropDivStyle属性，PropDivStyle属性，
        /// </summary>
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropListStyle_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonToggleButton_PropertyButtonStyle_Description")]
        [CuiPropertyOrder(2)]
        public eListStyle PropDivStyle
        {
            get
            {
                // Parses ListStyle case-insensitively, and null, empty or unknown text falls back
                // to IconText, the same default that read uses. Example: "icontext" yields
                // IconText. The setter stores the member's name as text.
                eListStyle tempstyle = eListStyle.IconText;
                if (Enum.TryParse<eListStyle>(ListStyle, true, out tempstyle))
                {
                    return tempstyle;
                }
                return eListStyle.IconText;
            }
            set
            {
                ListStyle = Enum.GetName(typeof(eListStyle), value);
            }
        }

        /// <summary>
        /// PropButtonStyle属性，PropButtonStyle属性，PropButtonStyle属性，PropButtonStyle属性，PropButtonStyle属性，
        /// </summary>
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropButtonStyle_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonToggleButton_PropertyButtonStyle_Description")]
        [CuiPropertyOrder(3)]
        public eButtonStyle PropButtonStyle
        {
            get
            {
                string tempString = ButtonStyle;
                // The alternate spelling LargeWithHorizontalText, matched case-insensitively with
                // the invariant culture, is mapped to LargeWithText before parsing, so such a file
                // shows LargeWithText in the grid. The stored string changes only when the grid
                // sets a value, and the setter then writes the enum name.
                if (String.Compare(tempString, "LargeWithHorizontalText", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    tempString = "LargeWithText";
                }
                eButtonStyle tempstyle = eButtonStyle.SmallWithoutText;
                if (Enum.TryParse<eButtonStyle>(tempString, true, out tempstyle))
                {
                    return tempstyle;
                }
                // Anything unparsable, including null, shows as SmallWithoutText, which matches
                // read's default.
                return eButtonStyle.SmallWithoutText;
            }
            set
            {
                ButtonStyle = Enum.GetName(typeof(eButtonStyle), value);
            }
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
            set
            {
                // A key tip that KeyHintsCheck rejects is ignored and the old value stays.
                if (CuiAttributeHelper.KeyHintsCheck(value))
                {
                    mKeyTip = value;
                }
            }
        }

        /// <summary>
        /// ElementID属性，ElementID属性，ElementID属性，ElementID属性，ElementID属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description")]
        [Browsable(false)]
		[CuiPropertyOrder(5)]
        public override string PropElementID
        {
            // Hidden grid entry that reports the internal UID.
            get { return mUID; }
        }

        /// <summary>
        /// Id属性，Id属性，Id属性，Id属性，Id属性，
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description")]
        [Browsable(true)]
		[CuiPropertyOrder(8)]
        public string PropID
        {
            // Browsable, read-only view of Id; in this class the Id is set only by read and the
            // copy methods.
            get { return Id; }
        }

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
        /// LargeImage属性，LargeImage属性，LargeImage属性，LargeImage属性，LargeImage属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLargeImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropLargeImage_Description")]
        [System.ComponentModel.Editor(typeof(CuiProertyImageEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [CuiPropertyOrder(7)]
		public string PropLargeImage
        {
            // Goes through LargeImage, so the grid and write see the same value.
            get { return LargeImage; }
            set { LargeImage = value; }
        }

        /// <summary>
        /// ControlName属性，ControlName属性，ControlName属性，ControlName属性，ControlName属性，
        /// </summary>
        [Browsable(false)]
        public string ControlName
        {
            // Display text of the drop-down, taken from Text.
            get { return Text; }
        }

        /// <summary>
        /// ControlType属性，ControlType属性，ControlType属性，ControlType属性，ControlType属性，
        /// </summary>
        [Browsable(false)]
        public string ControlType
        {
            // Reports the same type string as RibbonControl, while write names its element
            // RibbonDataBoundDropDown.
            get { return "RibbonControl"; }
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
            // The split-button base reads first, and a failing status is returned before any
            // attribute here is read.
            if ((fs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fs;
            }

            Node curNode = filer.CurrentNode;
            this.UID = curNode.getAttribute("UID", null);
            this.Id = curNode.getAttribute("Id", null);
            this.Text = curNode.getAttribute("Text", null);
            // Missing ListStyle and ButtonStyle attributes default to IconText and
            // SmallWithoutText, so the enum views and write get concrete values; the other
            // attributes default to null.
            this.ListStyle = curNode.getAttribute("ListStyle", "IconText");
            this.ButtonStyle = curNode.getAttribute("ButtonStyle", "SmallWithoutText");
            this.KeyTip = curNode.getAttribute("KeyTip", null);
            this.SmallImage = curNode.getAttribute("SmallImage", null);
            this.LargeImage = curNode.getAttribute("LargeImage", null);
            // Enters this node's child, returning right away without seekOwner when there is none.
            // A child not named ModifiedRev is skipped but still left through seekOwner.
            curNode = filer.seekChild(1);
            if (curNode == null)
            {
                return filer.Status;
            }
            if (curNode.Name == "ModifiedRev")
            {
                ModifiedRev mf = new ModifiedRev(this.Database);
                mf.read(filer, cc);
                this.ModifiedRev = mf;
            }
            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// 写一个类的内容
        /// </summary>
        /// <param name="filer">写Filer</param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The element is built here without calling the base write, and only non-null
            // attributes are emitted.
            Node node = filer.createAndAddNode("RibbonDataBoundDropDown", false);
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
            if (ListStyle != null)
            {
                node.setAttribute("ListStyle", null, ListStyle);
            }
            if (ButtonStyle != null)
            {
                node.setAttribute("ButtonStyle", null, ButtonStyle);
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
            // The ModifiedRev goes in as a child of the new node, and a missing one is replaced
            // with a new instance first. seekOwner then steps the filer back out.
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
            // Copy into the given database that keeps the source UID.
            RibbonDataBoundDropDown obj = new RibbonDataBoundDropDown(db);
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
            if (base.copyFrom(cuiObjSrc))
            {
                RibbonDataBoundDropDown obj = cuiObjSrc as RibbonDataBoundDropDown;
                // When the source is not a RibbonDataBoundDropDown, only the base copy has
                // happened and the call still returns true; the drop-down's own fields keep their
                // values.
                if (obj == null)
                {
                    return true;
                }
                this.UID = obj.UID;
                this.Id = obj.Id;
                this.Text = obj.Text;
                this.ListStyle = obj.ListStyle;
                this.ButtonStyle = obj.ButtonStyle;
                this.KeyTip = obj.KeyTip;
                this.SmallImage = obj.SmallImage;
                this.LargeImage = obj.LargeImage;
                
                // A source without a ModifiedRev leaves this object's current one unchanged.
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
            // Copy with a new identity, by way of wcopyFrom.
            RibbonDataBoundDropDown obj = new RibbonDataBoundDropDown(db);
            obj.wcopyFrom(this);
            return obj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                RibbonDataBoundDropDown obj = cuiObjSrc as RibbonDataBoundDropDown;
                // A fresh UID replaces the source's, so the copy does not share its identity; the
                // ModifiedRev is copied with wclone as well.
                this.UID = "ID_RCTRL_" + CuiRandom.GetRandom(5, true);
                this.Id = obj.Id;
                this.Text = obj.Text;
                this.ListStyle = obj.ListStyle;
                this.ButtonStyle = obj.ButtonStyle;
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
        /// 是否是兄弟节点
        /// </summary>
        /// <param name="dragObj"></param>
        /// <returns></returns>
        public override bool isBrother(CuiObject dragObj)
        {
            // Same ten-type list as RibbonControl and RibbonSeparator. Since this type subclasses
            // RibbonSplitButton, it already matches the split-button test.
            if (dragObj is MenuMacro || dragObj is RibbonCommandButton
                || dragObj is RibbonSplitButton || dragObj is RibbonSeparator
                || dragObj is RibbonRowPanel || dragObj is RibbonButton 
                || dragObj is RibbonControl || dragObj is RibbonGalleryControl
                || dragObj is RibbonToggleButton || dragObj is RibbonDataBoundDropDown)
            {
                return true;
            }
            return false;
        }
    }
}
