/*
 * Models a separator between ribbon panel items, stored as a RibbonSeparator XML element that
 * holds a UID, an Id, a separator style and a ModifiedRev child. The style string is normalized so
 * that null or empty becomes Line, and the grid shows it as an eSeparatorStyle enum parsed
 * case-insensitively with Line as the fallback. init gives a new separator an ID_RSPTR_ UID and a
 * set Id. read and write enter and leave the ModifiedRev child through seekChild or CurrentNode
 * and seekOwner. copyFrom keeps the source UID, while wcopyFrom generates a new one.
 */
using System;
using System.Collections.Generic;
using ZwXML;
using System.ComponentModel;

namespace RaltaRen
{
	/// <summary>
	/// 功能区分割线节点
	/// </summary>
    public class RibbonSeparator : ItemCuiObject, ICuiRibbonPanelSourceChildren, ICuiTreeNode, ICuiData, ICuiPanelPreview
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="db"></param>
        public RibbonSeparator(Database db)
            : base(db)
        {
            // Only the node name is set here; init, read or copyFrom supply the UID, Id and
            // ModifiedRev.
            mName = "RibbonSeparator";
        }

        /// <summary>
        /// 分割线样式属性，分割线样式属性，分割线样式属性，分割线样式属性，分割线样式属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_SeparatorStyle_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSeparator_PropertySeparatorStyle_Description")]
        public eSeparatorStyle PropSeparatorStyle
        {
            get
            {
                // Case-insensitive parse of SeparatorStyle, falling back to Line for text that
                // names no member; since SeparatorStyle never returns null or empty, that is the
                // only case where the fallback is used. Example: "line" parses to Line.
                eSeparatorStyle tempstyle = eSeparatorStyle.Line;
                if (Enum.TryParse<eSeparatorStyle>(SeparatorStyle, true, out tempstyle))
                {
                    return tempstyle;
                }
                return eSeparatorStyle.Line;
            }
            set
            {
                SeparatorStyle = Enum.GetName(typeof(eSeparatorStyle), value);
            }
        }

        /// <summary>
        /// 是否有子节点
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            // Leaf node: there are no children, and SubNodeList returns null rather than an empty
            // list, so callers should test HasSubNode first.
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
        /// Separator Id, set by init and otherwise read or copied as it is.
        /// </summary>
        protected string mId;

        /// <summary>
        /// Id属性，Id属性，Id属性，Id属性，Id属性
        /// </summary>
        [Browsable(false)]
        public string Id
        {
            get { return mId; }
            set { mId = value; }
        }

        /// <summary>
        /// Starts as Line, so a separator built without init or read still has a style.
        /// </summary>
        protected string mSeparatorStyle = "Line";

        /// <summary>
        /// SeparatorStyle属性，SeparatorStyle属性，SeparatorStyle属性，SeparatorStyle属性，SeparatorStyle属性
        /// </summary>
        [Browsable(false)]
        public string SeparatorStyle
        {
            get
            {
                // Both accessors map null or empty to Line, the getter for the field and the
                // setter by storing Line instead. An empty attribute in read, copyFrom and the
                // enum setter therefore all leave a non-empty style, and write's null check always
                // passes.
                if (String.IsNullOrEmpty(mSeparatorStyle))
                {
                    return "Line";
                }
                else
                {
                    return mSeparatorStyle;
                }
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    mSeparatorStyle = "Line";
                }
                else
                {
                    mSeparatorStyle = value;
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // Separator UIDs use the ID_RSPTR_ prefix, distinct from the ID_RCTRL_ prefix used by
            // controls; wcopyFrom generates the same form.
            mUID = "ID_RSPTR_" + CuiRandom.GetRandom(5, true);
            this.mId = "ZwRibbonSeparator";
            mSeparatorStyle = "Line";
            // A fresh ModifiedRev is created and initialized for the new separator.
            mModifiedRev = new ModifiedRev(this.Database);
            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="filer"></param>
        /// <param name="cc"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fs = FilerStatus.kOk;
            // The base reads first, and a failing status is returned before this node's attributes
            // are read.
            if ((fs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fs;
            }

            Node curNode = filer.CurrentNode;
            this.UID = curNode.getAttribute("UID", null);
            this.Id = curNode.getAttribute("Id", null);
            // An absent SeparatorStyle reads as Line, while UID and Id read as null when absent.
            this.SeparatorStyle = curNode.getAttribute("SeparatorStyle", "Line");
            // Moves into the child node and returns at once when there is none. Otherwise the
            // child is read as the ModifiedRev only if it carries that name, and seekOwner then
            // steps back out.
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
        /// 写
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Writes the element with UID and Id only when they are non-null, and writes
            // SeparatorStyle every time.
            Node node = filer.createAndAddNode("RibbonSeparator", false);
            if (UID != null)
            {
                node.setAttribute("UID", null, UID);
            }
            if (Id != null)
            {
                node.setAttribute("Id", null, Id);
            }
            if (SeparatorStyle != null)
            {
                node.setAttribute("SeparatorStyle", null, SeparatorStyle);
            }
            // The new node becomes current so ModifiedRev.write nests under it, and a missing
            // ModifiedRev is replaced with a new one first.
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

        /// <summary>
        /// clone
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public override CuiObject clone(Database db)
        {
            // Copy into the given database that keeps the source UID, by way of copyFrom.
            RibbonSeparator obj = new RibbonSeparator(db);
            obj.copyFrom(this);
            return obj;
        }

        /// <summary>
        /// copy
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <param name="bCopySubNode"></param>
        /// <returns></returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // After a successful base copy, the UID is taken from the source, so the copy shares
            // its identity. The ModifiedRev is cloned into this object's database when the source
            // has one.
            if (base.copyFrom(cuiObjSrc))
            {
                RibbonSeparator obj = cuiObjSrc as RibbonSeparator;
                this.UID = obj.UID;
                this.Id = obj.Id;
                this.SeparatorStyle = obj.SeparatorStyle;
                if (obj.ModifiedRev != null)
                {
                    this.ModifiedRev = obj.ModifiedRev.clone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// wclone
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public override CuiObject wclone(Database db)
        {
            // Copy with a new identity, by way of wcopyFrom.
            RibbonSeparator obj = new RibbonSeparator(db);
            obj.wcopyFrom(this);
            return obj;
        }

        /// <summary>
        /// wcopyFrom
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                RibbonSeparator obj = cuiObjSrc as RibbonSeparator;

                // A fresh ID_RSPTR_ UID gives the duplicate its own identity, while Id and style
                // are copied unchanged.
                this.UID = "ID_RSPTR_" + CuiRandom.GetRandom(5, true);
                this.Id = obj.Id;
                this.SeparatorStyle = obj.SeparatorStyle;
                if (obj.ModifiedRev != null)
                {
                    this.ModifiedRev = obj.ModifiedRev.wclone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 加入节点右键菜单
        /// </summary>
        /// <param name="cmds"></param>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // Delete is the only command offered, and rename is reported as unsupported below.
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
            // True for the same ten ribbon item types, or their subclasses, that the control
            // classes accept; false for anything else, including null.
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
