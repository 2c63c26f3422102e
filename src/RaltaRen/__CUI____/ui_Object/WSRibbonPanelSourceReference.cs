/*
 * Models a reference to a ribbon panel source as a leaf node in a workspace tree. It keeps panel
 * id, orientation, show flag, floating group, order and orientation, and resize order as strings,
 * plus two double coordinates and a UID. Typed wrappers convert to and from the string fields:
 * AttShow and AttOrientation feed the property grid, and the BShow and I-prefixed properties give
 * bool and int views. write emits the values as attributes of one XML node with a ModifiedRev
 * child, and read restores them after base.read. clone and copyFrom keep the source UID, while
 * wclone and wcopyFrom give the copy a new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RaltaRen
{
    public class WSRibbonPanelSourceReference : CuiObject, ICuiWSTreeNode
    {
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]// 属性在属性框中的分类
        [CuiPropertyDisplayName("RaltaRen_PropyDisplay_DisplayName")]//属性在属性框中的显示名称
        [CuiPropertyDescription("RaltaRen_RibbonPanelSource_PropShow_Description")]//属性在属性框中的介绍文本
        public eRibbonTabDisplay AttShow
        {
            get
            {
                // Enum.TryParse with ignoreCase set accepts "true", "True" or "TRUE"; any text
                // that matches no member, such as "maybe", falls back to True.
                eRibbonTabDisplay result = eRibbonTabDisplay.True;
                if (Enum.TryParse<eRibbonTabDisplay>(Show, true, out result))
                {
                    return result;
                }
                return eRibbonTabDisplay.True;
            }
            set
            {
                // Enum.GetName returns the member name, so True is stored as "True"; for an
                // undefined value it returns null, which the Show setter turns back into "true".
                Show = Enum.GetName(typeof(eRibbonTabDisplay), value);
            }
        }

        // 缺省Orientation:Docked. AdvanceC,自定义，属性框中显示：AttOrientation
        [Browsable(false)]//自定义属性必须添加[Browsable(false)]，阻止所有默认属性输出
        //缺省Show:true, eRibbonTabDisplay
        // 自定义：格式的属性
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]// 属性在属性框中的分类 IDPC_APPEARANCE_NAME 完整分类
        [CuiPropertyDisplayName("RaltaRen_PropDirection_DisplayName")]//属性在属性框中的显示名称 方向
        [CuiPropertyDescription("RaltaRen_RibbonPanelSourceReference_PropOrientation_Description")]//属性在属性框中的介绍文本
        public eRibbonPanelOrientation AttOrientation
        {
            get
            {
                eRibbonPanelOrientation result = eRibbonPanelOrientation.Docked;
                // Parsing ignores case like AttShow; unrecognised or missing text reads as Docked.
                if (Enum.TryParse<eRibbonPanelOrientation>(Orientation, true, out result))
                {
                    return result;
                }
                return eRibbonPanelOrientation.Docked;
            }
            set
            {
                Orientation = Enum.GetName(typeof(eRibbonPanelOrientation), value);
            }
        }

        // 缺省FloatingGroup:0?xml文件定义为 属性变量xmlTextClass
        // 缺省FloatingOrder:0?xml文件定义为 属性变量xmlTextClass
        // 缺省FloatingOrientation:Vertical?xml文件定义为 属性变量xmlTextClass
        // 缺省PanelResizeOrder:100, AdvanceC, 自定义属性，属性栏分类显示为AttPanelResizeOrder

        //缺省Order命令框中忽略属性PanelResizeOrder赋值
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]// 属性在属性框中的分类
        [CuiPropertyDisplayName("RaltaRen_PropPanelResizeOrder_DisplayName")]//属性在属性框中的显示名称
        [CuiPropertyDescription("RaltaRen_RibbonPanelSourceReference_PropPanelResizeOrder_Description")]//属性在属性框中的介绍文本
        public string AttPanelResizeOrder
        {
            get
            {
                return mPanelResizeOrder;
            }
            set
            {
                // Only values that pass IntCheck are stored; anything else is dropped without
                // error and the previous value stays.
                if (CuiAttributeHelper.IntCheck(value))
                {
                    mPanelResizeOrder = value;
                }
            }
        }

        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // A panel reference is always a leaf, so the tree never expands it.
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
                // Returns null rather than an empty list, so callers must test HasSubNode or check
                // for null before iterating.
                return null;
            }
        }

        //缺省PanelId
        //缺省Orientation:Docked
        //缺省Show:True

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public string PanelId { get { return mPanelId; } set { mPanelId = value; } }

        /// <summary>
        /// The property below turns null or empty into "Docked" in both directions, so reads
        /// through it never return empty text.
        /// </summary>
        protected string mOrientation = "Docked";
        [Browsable(false)]
        public string Orientation { get { if (string.IsNullOrEmpty(mOrientation)) { return "Docked"; } return mOrientation; } set { if (string.IsNullOrEmpty(value)) { mOrientation = "Docked"; } else { mOrientation = value; } } }

        /// <summary>
        /// Like Orientation, Show maps null or empty to "true" on get and on set.
        /// </summary>
        protected string mShow = "true";
        [Browsable(false)]
        public string Show { get { if (string.IsNullOrEmpty(mShow)) { return "true"; } return mShow; } set { if (string.IsNullOrEmpty(value)) { mShow = "true"; } else { mShow = value; } } }

        /// <summary>
        /// Reads mShow directly rather than through Show; the setter stores bool.ToString(), such
        /// as "True", which Show and AttShow still parse.
        /// </summary>
        [Browsable(false)]
        public bool BShow { get { return Convert.ToBoolean(mShow); } set { mShow = value.ToString(); } }

        /// <summary>
        /// Convert.ToInt32 turns a null string into 0 and throws FormatException on non-numeric
        /// text, so these int views assume the string fields hold integers.
        /// </summary>
        [Browsable(false)]
        public int IFloatingGroup { get { return Convert.ToInt32(mFloatingGroup); } set { mFloatingGroup = value.ToString(); } }

        [Browsable(false)]
        public int IFloatingOrder { get { return Convert.ToInt32(mFloatingOrder); } set { mFloatingOrder = value.ToString(); } }

        [Browsable(false)]
        public int IPanelResizeOrder { get { return Convert.ToInt32(mPanelResizeOrder); } set { mPanelResizeOrder = value.ToString(); } }

        /// <summary>
        /// The coordinates are written with ToString and read back through safeParseDouble, which
        /// falls back to 0.0.
        /// </summary>
        [Browsable(false)]
        public double xval { get { return mxval; } set { mxval = value; } }

        [Browsable(false)]
        public double yval { get { return myval; } set { myval = value; } }

        [Browsable(false)]
        public string FloatingGroup { get { return mFloatingGroup; } set { mFloatingGroup = value; } }

        [Browsable(false)]
        public string FloatingOrder { get { return mFloatingOrder; } set { mFloatingOrder = value; } }

        [Browsable(false)]
        public string FloatingOrientation { get { return mFloatingOrientation; } set { mFloatingOrientation = value; } }

        [Browsable(false)]
        public string PanelResizeOrder { get { return mPanelResizeOrder; } set { mPanelResizeOrder = value; } }

        [Browsable(false)]//
        public override bool IsSupportWSCustom { get { return true; } }//非缺省 WSCustom

        [Browsable(false)]//RenameCmd并不是菜单项重命名，而是函数允许与否
        public override bool IsSupportRenameCmd { get { return false; } }//缺省true

        // 定义属性值, 对象继承类中定义类型、缺省值
        protected string mPanelId;
        /// <summary>
        /// These fields stay null after construction until init, read or a copy fills them; write
        /// skips null string attributes.
        /// </summary>
        protected double mxval;
        protected double myval;
        protected string mFloatingGroup;
        protected string mFloatingOrder;
        protected string mFloatingOrientation;
        protected string mPanelResizeOrder;

        /// <summary>
        /// Sets only the name; call init to get the defaults and a UID, since mOrientation and
        /// mShow are the only fields with initial values.
        /// </summary>
        public WSRibbonPanelSourceReference(Database db)
            : base(db)
        {
            mName = "WSRibbonPanelSourceReference";
        }

        // 输入参数刷新缺省值
        public void init()
        {
            // WSRibbonPanelSourceReference类三个属性PanelId, Orientation, Show
            PanelId = string.Empty;
            // Defaults: Docked, shown, origin coordinates, floating group and order 0, vertical
            // floating orientation, resize order 100.
            Orientation = "Docked";
            Show = "true";
            //坐标
            xval = 0.0;
            yval = 0.0;
            FloatingGroup = "0";
            FloatingOrder = "0";
            FloatingOrientation = "Vertical";
            PanelResizeOrder = "100";
            
            // A UID is the fixed prefix followed by five characters from CuiRandom, so each init
            // gives a new identity.
            UID = "ID_WSRPSREF_" + CuiRandom.GetRandom(5, true);
        }

        // 输入输出写对象
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The node is named after the class, and read expects its attributes under that node.
            ZwXML.Node thisNode = filer.createAndAddNode("WSRibbonPanelSourceReference", false);

            if (PanelId != null) { thisNode.setAttribute("PanelId", null, PanelId.ToString()); }

            // Orientation and Show never return null through their getters, so these two
            // attributes are always written.
            if (Orientation != null) { thisNode.setAttribute("Orientation", null, Orientation.ToString()); }

            if (Show != null) { thisNode.setAttribute("Show", null, Show.ToString()); }

            // The coordinates are value types and are written every time, even at 0.
            thisNode.setAttribute("xval", null, xval.ToString());

            thisNode.setAttribute("yval", null, yval.ToString());

            if (FloatingGroup != null) { thisNode.setAttribute("FloatingGroup", null, FloatingGroup.ToString()); }

            if (FloatingOrder != null) { thisNode.setAttribute("FloatingOrder", null, FloatingOrder.ToString()); }

            if (FloatingOrientation != null) { thisNode.setAttribute("FloatingOrientation", null, FloatingOrientation.ToString()); }

            if (PanelResizeOrder != null) { thisNode.setAttribute("PanelResizeOrder", null, PanelResizeOrder.ToString()); }

            if (UID != null) { thisNode.setAttribute("UID", null, UID.ToString()); }

            // Making this node current puts the ModifiedRev written next under it as a child;
            // seekOwner afterwards moves the filer back out so the next sibling lands at the right
            // level.
            filer.CurrentNode = thisNode;

            //CuiObject一定要有mModifiedRev预定义对象,对存取意义重大
            if (this.ModifiedRev == null)
            {
                // With no revision, one is made with MajorVersion 25, so each written node carries
                // a ModifiedRev child.
                mModifiedRev = new ModifiedRev(this.Database);
                mModifiedRev.MajorVersion = 25;
            }
            if (mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        // 面板源 read方法
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            //虚继承类调用基础类读方法
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }

            // PanelId has no default and may come back null; Orientation and Show get defaults
            // here and also pass through setters that replace empty text.
            PanelId = filer.CurrentNode.getAttribute("PanelId", null);
            Orientation = filer.CurrentNode.getAttribute("Orientation", "Docked");
            Show = filer.CurrentNode.getAttribute("Show", "true");
            // 为安全起见，采用提高可读性、容错率较高的封装函数格式
            xval = DataConvert.safeParseDouble(filer.CurrentNode.getAttribute("xval", null), 0.0);
            yval = DataConvert.safeParseDouble(filer.CurrentNode.getAttribute("yval", null), 0.0);
            // These reads pass no default, so a missing attribute yields whatever getAttribute
            // returns for absent names.
            FloatingGroup = filer.CurrentNode.getAttribute("FloatingGroup");
            FloatingOrder = filer.CurrentNode.getAttribute("FloatingOrder");
            FloatingOrientation = filer.CurrentNode.getAttribute("FloatingOrientation");
            PanelResizeOrder = filer.CurrentNode.getAttribute("PanelResizeOrder");
            // The stored UID is kept as is, so a round trip keeps the object's identity.
            UID = filer.CurrentNode.getAttribute("UID");

            // 遇见下一个节点时，自动执行 seekOwner(); // 遇见上一级节点时，自动执行 seekChild(1) 的“回退”动作
            // 下一级存在点历遍！
            ZwXML.Node thisNode = filer.seekChild(1);
            if (thisNode == null)
            {
                return filer.Status;// 只有属性，无下一级节点数据，与读写规则相吻合
            }
            while (thisNode != null)
            {
                // Only ModifiedRev children are read; children with other names are stepped over
                // by nextNode.
                if (thisNode.Name == "ModifiedRev")
                {
                    //必须先生成一个实例，将数据库类型传入这个实例，而后不仅能自动判断本实例所属数据库，还能用这个实例读外界数据库的实例内容
                    mModifiedRev = new ModifiedRev(this.Database);
                    // A failed revision read returns at once, before seekOwner runs.
                    if ((status = mModifiedRev.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return status;
                    }
                }
                thisNode = filer.nextNode();//逐级读，如果不够，添加支持
            }
            // Leaves the child level entered by seekChild so the caller continues at this node's
            // level.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        // 克隆方法、从已有继承类改写
        public override CuiObject clone(Database db)
        {
            // A null database gives a null clone rather than an exception.
            if (db == null)
            {
                return null;
            }
            WSRibbonPanelSourceReference ribbonPanelSourceRef = new WSRibbonPanelSourceReference(db);
            // copyFrom also copies the UID, so the clone has the same identity as the source.
            ribbonPanelSourceRef.copyFrom(this);//调用拷贝方法
            return ribbonPanelSourceRef;
        }

        // 拷贝方法、从已有继承类改写
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // Base fields are copied first; if the base copy fails, none of this class's fields
            // are changed.
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }

            // 在clone或copy函数中有1种强制转换 CuiObject -> 自我类型
            WSRibbonPanelSourceReference ribbonPanelSourceRef = cuiObjSrc as WSRibbonPanelSourceReference;
            // Assignments go through the setters, so an empty Orientation or Show becomes Docked
            // or true on the target.
            this.PanelId = ribbonPanelSourceRef.PanelId;
            this.Orientation = ribbonPanelSourceRef.Orientation;
            this.Show = ribbonPanelSourceRef.Show;
            this.xval = ribbonPanelSourceRef.xval;
            this.yval = ribbonPanelSourceRef.yval;
            this.FloatingGroup = ribbonPanelSourceRef.FloatingGroup;
            this.FloatingOrder = ribbonPanelSourceRef.FloatingOrder;
            this.FloatingOrientation = ribbonPanelSourceRef.FloatingOrientation;
            this.PanelResizeOrder = ribbonPanelSourceRef.PanelResizeOrder;
            this.UID = ribbonPanelSourceRef.UID;
            
            if (ribbonPanelSourceRef.ModifiedRev != null)
            {
                // The revision is cloned into this object's database rather than shared; if the
                // source has none, the target keeps its current one.
                this.ModifiedRev = ribbonPanelSourceRef.ModifiedRev.clone(this.Database) as ModifiedRev;
            }
            return true;
        }

        // clone 和 copyFrom 中的“cuiObjSrc基类”都是“自我类型“转换为CuiObject类型”
        // wclone 和 wcopyFrom，较clone和copyFrom，将后者“数据拷贝”强制修改为“对象初始化”规则
        public override CuiObject wclone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            WSRibbonPanelSourceReference ribbonPanelSourceRef = new WSRibbonPanelSourceReference(db);
            // wcopyFrom copies the same values as copyFrom but replaces the UID.
            ribbonPanelSourceRef.wcopyFrom(this);//调用强制初始化方法
            return ribbonPanelSourceRef;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            // As in copyFrom, a failed base copy leaves this object's fields untouched.
            if (!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }

            // 在clone或copy函数中有1种强制转换 CuiObject -> 自我类型
            WSRibbonPanelSourceReference ribbonPanelSourceRef = cuiObjSrc as WSRibbonPanelSourceReference;
            this.PanelId = ribbonPanelSourceRef.PanelId;
            this.Orientation = ribbonPanelSourceRef.Orientation;
            this.Show = ribbonPanelSourceRef.Show;
            this.xval = ribbonPanelSourceRef.xval;
            this.yval = ribbonPanelSourceRef.yval;
            this.FloatingGroup = ribbonPanelSourceRef.FloatingGroup;
            this.FloatingOrder = ribbonPanelSourceRef.FloatingOrder;
            this.FloatingOrientation = ribbonPanelSourceRef.FloatingOrientation;
            this.PanelResizeOrder = ribbonPanelSourceRef.PanelResizeOrder;
            
            //强制修改成新的UID，设计规则，确保新的UID对于当前数据库是唯一的。例如比较现有WSRibbonTabSourceReference的面板来源，应该是只有其来源的UID是等同的，“快捷引用标签中”又一次添加同一“面板来源”时，其UID需要保留为新UID.
            this.UID = "ID_WSRPSREF_" + CuiRandom.GetRandom(5, true);
            if (ribbonPanelSourceRef.ModifiedRev != null)
            {
                // wclone is used instead of clone so the revision follows the same new-object rule
                // as its owner.
                this.ModifiedRev = ribbonPanelSourceRef.ModifiedRev.wclone(this.Database) as ModifiedRev;
            }
            return true;
        }
    }
}
