/*
 * Represents a ribbon tab reference inside a workspace as a tree node that is shown in a property
 * grid. It holds a menu group, a tab id, show and active flags kept as strings, an optional tool
 * palette group and a container of explicit panel references. The tree queries use the explicit
 * panel references first. When there are none, they fall back to the panels of the tab that has
 * the same TabId, in the database of the set whose name matches MenuGroup. write emits the
 * attributes and then the ModifiedRev, ToolPaletteGroup and panel-reference children, and read
 * rebuilds them from child nodes in any order. The copy, insert and remove methods keep only panel
 * references as children and mark the modified revision.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.ComponentModel;


namespace RaltaRen
{
    /// <summary>
    /// A workspace tree node: HasSubNode, SubNodeCount and SubNodeList decide which children appear
    /// under the tab in the tree, and the overrides below decide what may be inserted.
    /// </summary>
    public class WSRibbonTabSourceReference : CuiObject, ICuiWSTreeNode
    {
        //缺省Show=true， 定义为eRibbonTabDisplay枚举
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]// 属性在属性框中的分类
        [CuiPropertyDisplayName("RaltaRen_PropyDisplay_DisplayName")]//属性在属性框中的显示名称
        [CuiPropertyDescription("RaltaRen_RibbonPanelSource_PropShow_Description")]//属性在属性框中的介绍文本
        public eRibbonTabDisplay AttShow
        {
            get 
            {
                // TryParse overwrites this value, and a failed parse leaves it at the enum
                // default, so the explicit fallback below is what makes unparsable Show text
                // display as True.
                eRibbonTabDisplay result = eRibbonTabDisplay.True;
                // The parse ignores case, so a stored "true" and a stored "True" both map to
                // eRibbonTabDisplay.True.
                if (Enum.TryParse<eRibbonTabDisplay>(Show, true, out result))
                {
                    return result;
                }
                return eRibbonTabDisplay.True;
            }
            set
            {
                // Stores the member name with the enum's own casing, for example "True". BShow can
                // still convert that, because Convert.ToBoolean ignores case.
                Show = Enum.GetName(typeof(eRibbonTabDisplay), value);
            }
        }
        //缺省MenuGroup。AdvanceC,自定义，属性框中显示:MenuGroup。
        [Browsable(false)]//自定义属性必须添加[Browsabel(false)]，阻止所有默认属性输出
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]// 属性在属性框中的分类
        [CuiPropertyDisplayName("RaltaRen_PropMenuGroup_DisplayName")]//属性在属性框中的显示名称
        [CuiPropertyDescription("RaltaRen_RibbonTabSourceReference_PropMenuGroup_Description")]//属性在属性框中的介绍文本
        public string AttMenuGroup
        {
            //2016.12.6, 由于要求“快捷引用标签”中的“菜单组”归属于面板组，所以“菜单组”属性需要从 WSRibbonTabSourceReference 中删除，移动到 WSRibbon 中。也就是“快捷引用标签”中的“菜单组”属性统一为面板组的Name。
            get 
            {
                // The menu group is not kept in mMenuGroup but in the text of the ToolPaletteGroup
                // child, so the property reads null until a group exists.
                if (mToolPaletteGroup == null)
                {
                    return null;
                }
                return mToolPaletteGroup.AbcText;
            }
            set
            {
                if (mToolPaletteGroup != null)
                {
                    mToolPaletteGroup.AbcText = value;
                }
                else
                {
                    // The group is created lazily and bound to this Database, even when the
                    // assigned value is null. From then on write serializes it as a
                    // ToolPaletteGroup child.
                    mToolPaletteGroup = new ToolPaletteGroup(this.Database);
                    mToolPaletteGroup.AbcText = value;
                }
            }
        }
        //缺省TabId:10连串需固定. 内容不定，刷新标签总览树再确认名称
        //缺省Show:true， 定义为bool
        //缺省IsActive:true. 初始化必须处理，统一在此 init() 处理

        private RibbonTabSource getRibbonRootTabSource()
        {
            // Resolves the tab that this reference points at. It finds the database in the set
            // whose name equals MenuGroup and then the tab source with the same TabId, returning
            // null at the first missing link.
            Database db = this.Database;
            if (db == null)
            {
                return null;
            }
            IDatabaseSet databaseSet = db.DatabaseSetContext;
            if (databaseSet == null)
            {
                return null;
            }
            //在 databaseSet 中查找 根cui中对应的同一菜单组的菜单组
            Database root = databaseSet.getDatabaseByName(this.MenuGroup);
            if (root == null)
            {
                return null;
            }
            return root.GetRibbonTabSource(this.TabId);
        }

        /// <summary>
        /// Returns the panel references held by that tab, or null when the tab cannot be found, has
        /// no references, or holds them in something other than a CuiObjectContainer.
        /// </summary>
        private CuiObjectContainer getRibbonRootPanelSourceReferences()
        {
            RibbonTabSource rootRibbonTabSouce = getRibbonRootTabSource();
            if (rootRibbonTabSouce == null)
            {
                return null;
            }
            if (rootRibbonTabSouce.RibbonPanelSourceReferences == null)
            {
                return null;
            }
            return rootRibbonTabSouce.RibbonPanelSourceReferences as CuiObjectContainer;
        }

        /// <summary>
        /// Explicit children take precedence. An explicit container that is empty counts as absent,
        /// so the fallback to the tab's panels is consulted.
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                if (mWSRibbonPanelSourceReferences != null)
                {
                    if (mWSRibbonPanelSourceReferences.ChildCount > 0)
                    {
                        return true;
                    }
                }
                CuiObjectContainer cuiObjContainer = getRibbonRootPanelSourceReferences();
                if (cuiObjContainer != null)
                {
                    if (cuiObjContainer.ChildCount > 0)
                    {
                        return true;
                    }
                }
                // 没有来源
                return false;
            }
        }

        /// <summary>
        /// Uses the same precedence as HasSubNode and returns the child count of whichever source
        /// is chosen.
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                if (mWSRibbonPanelSourceReferences != null)
                {
                    if (mWSRibbonPanelSourceReferences.ChildCount > 0)
                    {
                        return mWSRibbonPanelSourceReferences.ChildCount;
                    }
                }
                CuiObjectContainer cuiObjContainer = getRibbonRootPanelSourceReferences();
                if (cuiObjContainer != null)
                {
                    if (cuiObjContainer.ChildCount > 0)
                    {
                        return cuiObjContainer.ChildCount;
                    }
                }
                // 没有来源
                return 0;
            }
        }

        /// <summary>
        /// Builds the display list and labels each node through setData. Explicit references are
        /// resolved against their own menu group, and the fallback references against the database
        /// named by MenuGroup.
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                if (mWSRibbonPanelSourceReferences != null)
                {
                    if (mWSRibbonPanelSourceReferences.ChildCount > 0)
                    {
                        List<ICuiTreeNode> objList = new List<ICuiTreeNode>();
                        WSRibbonPanelSourceReference WSRibbonPanelSourceRef;// 取出的引用
                        foreach (var obj in mWSRibbonPanelSourceReferences)
                        {
                            WSRibbonPanelSourceRef = obj as WSRibbonPanelSourceReference;
                            if (WSRibbonPanelSourceRef != null)
                            {
                                string sPanelId = WSRibbonPanelSourceRef.PanelId;
                                // References with a null PanelId are left out of the list.
                                if (sPanelId != null)
                                {
                                    int iIndexPoint = -1;
                                    string sPanelIdMenuGroup = null;
                                    // Splits at the first dot only. For example, "GRP.Panel1"
                                    // gives the prefix "GRP" and the short id "Panel1", and
                                    // "Panel1" alone keeps the whole id with a null prefix.
                                    iIndexPoint = sPanelId.IndexOf('.');
                                    if (-1 != iIndexPoint)
                                    {
                                        sPanelIdMenuGroup = sPanelId.Substring(0, iIndexPoint);// 该面板来自的菜单组完整名称：如 ACAD.BASE
                                        sPanelId = sPanelId.Substring(iIndexPoint + 1, sPanelId.Length - (iIndexPoint + 1));// 该 panelId 的短名称
                                    }
                                    Database dbThis = this.Database;
                                    // When this object has no Database, the reference is still
                                    // added below with whatever label it already had.
                                    if (dbThis != null)
                                    {
                                        IDatabaseSet databaseSet = dbThis.DatabaseSetContext;
                                        if (databaseSet == null)
                                        {
                                            // Without a database set, this reference is skipped
                                            // entirely and does not appear in the list.
                                            continue;
                                        }
                                        bool bShowMenuGroup = false;
                                        Database root = null;
                                        // A prefixed id is looked up in the database with that
                                        // name and gets a group suffix in its label. An unprefixed
                                        // id is looked up in the set's first database and gets no
                                        // suffix.
                                        if (!string.IsNullOrEmpty(sPanelIdMenuGroup))
                                        {
                                            bShowMenuGroup = true;
                                            root = databaseSet.getDatabaseByName(sPanelIdMenuGroup);
                                        }
                                        else
                                        {
                                            root = databaseSet.FirstDatabase;
                                        }
                                        if (root != null)
                                        {
                                            // The lookup uses the short id. If no panel source
                                            // matches, the label is left unchanged, but the
                                            // reference is still listed.
                                            RibbonPanelSource ribbonPanelSouce = root.GetRibbonPanelSource(sPanelId);
                                            if (ribbonPanelSouce != null)
                                            {
                                                string sName = string.Empty;
                                                Name cuiName = ribbonPanelSouce.PanelName;
                                                if (cuiName != null)
                                                {
                                                    sName = cuiName.AbcText;
                                                }
                                                if (bShowMenuGroup)
                                                {
                                                    // The resource string is used as a format string,
                                                    // with the prefix as its only argument.
                                                    sName = sName + string.Format(DbResourceUtil.GetString("ID_WSNODE_GROUP"), sPanelIdMenuGroup);
                                                }
                                                WSRibbonPanelSourceRef.setData(sName);
                                            }
                                        }
                                        else
                                        {
                                            // 某指定配置文件集中可能不存在这个引用
                                            string sName = DbResourceUtil.GetString("ID_WSNode1") + string.Format(DbResourceUtil.GetString("ID_WSNODE_GROUP"), sPanelIdMenuGroup);
                                            // The label is built from two resource strings and the
                                            // prefix. This branch also runs when an unprefixed id
                                            // finds no first database, in which case the prefix
                                            // argument is null.
                                            WSRibbonPanelSourceRef.setData(sName);
                                        }
                                    }
                                    objList.Add(WSRibbonPanelSourceRef);
                                }
                            }
                        }
                        // A list is returned even when every entry was skipped, so it may be empty
                        // rather than null.
                        return objList;
                    }
                }
                // 如果没有在“快捷引用标签”中显性指定面板，则从ROOT管理文件中的同一菜单组中取出同一标签来源的面板，并将之临时显示
                CuiObjectContainer cuiObjContainer = getRibbonRootPanelSourceReferences();
                if (cuiObjContainer != null)
                {
                    if (cuiObjContainer.ChildCount > 0)
                    {
                        List<ICuiTreeNode> objList = new List<ICuiTreeNode>();
                        foreach (var r in cuiObjContainer)
                        {
                            if (r != null)
                            {
                                RibbonPanelSourceReference rPSRer = r as RibbonPanelSourceReference;
                                if (rPSRer != null)
                                {
                                    // Each fallback reference is looked up in the database named
                                    // by MenuGroup, and references whose panel source is not found
                                    // are dropped from the list.
                                    RibbonPanelSource rPS = this.Database.DatabaseSetContext.getDatabaseByName(this.MenuGroup).GetRibbonPanelSource(rPSRer.PanelId);
                                    if (rPS != null)
                                    {
                                        if (rPS.PanelName != null)
                                        {
                                            rPSRer.setData(rPS.PanelName.AbcText);
                                        }
                                        objList.Add(rPSRer);
                                    }
                                }
                            }
                        }
                        return objList;
                    }
                }
                // null, not an empty list, when neither source has any panel.
                return null;
            }
        }

        // 主要用于管理的IEnumerable数据集合
        [Browsable(false)]
        public System.Collections.IEnumerable WSRibbonPanelSourceReferences
        {
            // Exposes the live container, so callers see later changes. It stays null until init,
            // read, a copy or an insert creates it.
            get { return mWSRibbonPanelSourceReferences; }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get { return true; }
        }

        [Browsable(false)]
        public string MenuGroup { get { return mMenuGroup; } set { mMenuGroup = value; } }

        [Browsable(false)]
        public string TabId { get { return mTabId; } set { mTabId = value; } }

        /// <summary>
        /// Null or empty text becomes "true" on both read and write, so Show is never empty and
        /// write always emits it.
        /// </summary>
        [Browsable(false)]
        public string Show { get { if (string.IsNullOrEmpty(mShow)) { return "true"; } return mShow; } set { if (string.IsNullOrEmpty(value)) { mShow = "true"; } else { mShow = value; } } }

        [Browsable(false)]
        public string IsActive { get { return mIsActive; } set { mIsActive = value; } }

        /// <summary>
        /// Reads the field directly. Convert.ToBoolean accepts "true" or "false" in any case,
        /// returns false for null and throws FormatException for any other text.
        /// </summary>
        [Browsable(false)]
        public bool BShow { get { return Convert.ToBoolean(mShow); } set { mShow = value.ToString(); } }

        /// <summary>
        /// mIsActive is null until init, read or a copy sets it, and until then this property
        /// yields false.
        /// </summary>
        [Browsable(false)]
        public bool BIsActive { get { return Convert.ToBoolean(mIsActive); } set { mIsActive = value.ToString(); } }

        [Browsable(false)]
        public ToolPaletteGroup ToolPaletteGroup { get { return mToolPaletteGroup; } set { mToolPaletteGroup = value; } }

        [Browsable(false)]// 
        public override bool IsContainer { get { return true; } }//基本缺省

        [Browsable(false)]// 
        public override bool IsSupportWSCustom { get { return true; } }//非缺省 WSCustom

        [Browsable(false)]//RenameCmd并不是菜单项重命名，而是函数允许与否
        public override bool IsSupportRenameCmd { get { return false; } }//缺省true
        // 定义属性值, 对象继承类中定义类型、缺省值
        protected string mMenuGroup;
        /// <summary>
        /// Kept as text exactly as read from or written to the file. The Att and B properties above
        /// convert it.
        /// </summary>
        protected string mTabId;
        /// <summary>
        /// Starts as "true", so BShow works on a freshly constructed object before init.
        /// </summary>
        protected string mShow = "true";
        protected string mIsActive;
        protected ToolPaletteGroup mToolPaletteGroup;
        /// <summary>
        /// Holds only WSRibbonPanelSourceReference objects when filled through read, AddSubElement
        /// or canInsertCuiObject-checked inserts.
        /// </summary>
        protected CuiObjectContainer mWSRibbonPanelSourceReferences;

        public WSRibbonTabSourceReference(Database db)
            : base(db)
        {
            // The Name string identifies the element kind, and canInsertCuiObject compares child
            // Names in the same way.
            mName = "WSRibbonTabSourceReference";
        }
    
        // 输入参数刷新缺省值
        public void init()
        {
            //属性值缺省设置
            this.MenuGroup = this.Database.MenuGroup.MenuGroupName;
            // The tab id gets a newly generated suffix from CuiRandom.GetRandom(5, true), so a
            // freshly initialized reference does not match any existing tab id read from a file.
            TabId = "ID_RBTS_" + CuiRandom.GetRandom(5, true);
            Show = "true";
            IsActive = "true";
            //容器对象new!
            //规格考虑，将WSRibbonPanelSourceReference设计为可众多辑选，但在单状态选时，不会显示
            UID = "ID_WSRTSREF_" + CuiRandom.GetRandom(5, true);
            // An existing container is kept, so calling init again does not drop the panel
            // references.
            if (mWSRibbonPanelSourceReferences == null)
            {
                this.mWSRibbonPanelSourceReferences = new CuiObjectContainer();
            }
            // A new ModifiedRev replaces any previous one each time init runs.
            this.ModifiedRev = new ModifiedRev(this.Database);
            this.ModifiedRev.init();
        }

        // 输入输出写对象
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Each attribute below is written only when non-null. Show can never be null, so it is
            // always present.
            ZwXML.Node thisNode = filer.createAndAddNode("WSRibbonTabSourceReference", false);

            if (MenuGroup != null) { thisNode.setAttribute("MenuGroup", null, MenuGroup.ToString()); }

            if (TabId != null) { thisNode.setAttribute("TabId", null, TabId.ToString()); }

            if (Show != null) { thisNode.setAttribute("Show", null, Show.ToString()); }
    
            if (IsActive != null) { thisNode.setAttribute("IsActive", null, IsActive.ToString()); }

            if (UID != null) { thisNode.setAttribute("UID", null, UID.ToString()); }

            // Makes this node the current one, so the child writes nest inside it. The seekOwner
            // call at the end returns the filer to the parent.
            filer.CurrentNode = thisNode;

            // Guarantees that a ModifiedRev child is always written, even for an object that never
            // ran init.
            if (this.ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(this.Database);
            }
            if (mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }
            
            // Written before the panel references. read does not depend on this order, because it
            // dispatches children by node name.
            if (mToolPaletteGroup != null)
            {
                mToolPaletteGroup.write(filer);
            }

            if (mWSRibbonPanelSourceReferences != null)
            {
                foreach (CuiObject c in mWSRibbonPanelSourceReferences)
                {
                    if (c != null)
                    {
                        c.write(filer);
                    }
                }
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Marks every non-null child and then its descendants as modified. Both calls pass true,
        /// whatever userRev holds.
        /// </summary>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            if (mWSRibbonPanelSourceReferences != null)
            {
                foreach (CuiObject c in mWSRibbonPanelSourceReferences)
                {
                    if (c != null)
                    {
                        // A child without a ModifiedRev first receives this Database before it is
                        // marked.
                        if (c.ModifiedRev == null)
                        {
                            c.Database = this.Database;
                        }
                        c.ChangeModifiedRev(true); //WSRibbonPanel自身变更
                        c.ChangeSubNodesModifiedRev(true);
                    }
                }
            }
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            // read(filer)将属性内容放入属性中！
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }

            MenuGroup = filer.CurrentNode.getAttribute("MenuGroup");
            TabId = filer.CurrentNode.getAttribute("TabId");
            // A missing Show attribute defaults to "true", which matches the field's initial
            // value.
            Show = filer.CurrentNode.getAttribute("Show", "true");
            IsActive = filer.CurrentNode.getAttribute("IsActive");
            UID = filer.CurrentNode.getAttribute("UID");

            // 遇见下一个节点时，自动执行 seekOwner(); // 遇见上一级节点时，自动执行 seekChild(1) 的“回退”动作
            // 下一级存在点历遍！
            mWSRibbonPanelSourceReferences = new CuiObjectContainer();
            ZwXML.Node thisNode = filer.seekChild(1);
            if (thisNode == null)
            {
                // With no child nodes, the container stays empty and the filer's own status is
                // returned.
                return filer.Status;
            }
            while (thisNode != null)
            {
                // Children are dispatched by node name, and any other node name is passed over
                // without being read.
                if (thisNode.Name == "ModifiedRev")
                {
                    //必须先生成一个实例，将数据库类型传入这个实例，而后不仅能自动判断本实例所属数据库，还能用这个实例读外界数据库的实例内容
                    mModifiedRev = new ModifiedRev(this.Database);
                    if ((status = mModifiedRev.read(filer, cc)) != FilerStatus.kOk)
                    {
                        // The first child that fails to read aborts the whole read with its
                        // status, and the container keeps only the children read so far.
                        return status;
                    }

                }// 改为专属类型
                else if (thisNode.Name == "ToolPaletteGroup")
                {
                    mToolPaletteGroup = new ToolPaletteGroup(this.Database);
                    if ((status = mToolPaletteGroup.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return status;
                    }
                }
                else if (thisNode.Name == "WSRibbonPanelSourceReference")
                {
                    WSRibbonPanelSourceReference tmpRibbonPanelSourceReference = new WSRibbonPanelSourceReference(this.Database);
                    if ((status = tmpRibbonPanelSourceReference.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return status;
                    }
                    mWSRibbonPanelSourceReferences.add(tmpRibbonPanelSourceReference);// 添加显式指定WSRibbonPanelSourceReferences.
                }
                thisNode = filer.nextNode();//逐级读，如果不够，添加支持
            }
            filer.seekOwner();

            return FilerStatus.kOk;
        }

        // 克隆方法、从已有继承类改写
        public override CuiObject clone(Database db)
        {
            // Produces a full copy bound to db, keeping the same UID and copying the children
            // through copyFrom's default bCopySubNode of true.
            if (db == null)
            {
                return null;
            }
            WSRibbonTabSourceReference ribbonTabRef = new WSRibbonTabSourceReference(db);
            ribbonTabRef.copyFrom(this);//调用拷贝方法
            return ribbonTabRef;
        }

        // 拷贝方法、从已有继承类改写
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base class copies its data first, and a false result stops the copy before any
            // field is changed.
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            WSRibbonTabSourceReference ribbonTabRef = cuiObjSrc as WSRibbonTabSourceReference;
            this.MenuGroup = ribbonTabRef.MenuGroup;
            this.TabId = ribbonTabRef.TabId;
            this.Show = ribbonTabRef.Show;
            this.IsActive = ribbonTabRef.IsActive;
            // The UID is copied verbatim, so the clone and the source share an identity. Use
            // wclone when a distinct element is needed.
            this.UID = ribbonTabRef.UID;

            if (ribbonTabRef.ModifiedRev != null)
            {
                // ModifiedRev and ToolPaletteGroup are cloned into this object's Database and are
                // not shared with the source.
                this.ModifiedRev = ribbonTabRef.ModifiedRev.clone(this.Database) as ModifiedRev;
            }
            if(ribbonTabRef.ToolPaletteGroup != null)
            {
                this.ToolPaletteGroup = ribbonTabRef.ToolPaletteGroup.clone(this.Database) as ToolPaletteGroup;
            }
            // 拷贝容器内容
            if (ribbonTabRef.mWSRibbonPanelSourceReferences != null & bCopySubNode)
            {
                // A fresh container receives clones of the non-null children. Children whose clone
                // returns null are dropped.
                this.mWSRibbonPanelSourceReferences = new CuiObjectContainer();
                foreach (CuiObject c in ribbonTabRef.mWSRibbonPanelSourceReferences)
                {
                    CuiObject tmp = null;
                    if (c != null)
                    {
                        tmp = c.clone(this.Database);
                        if (tmp != null)
                        {
                            this.mWSRibbonPanelSourceReferences.add(tmp);
                        }
                    }
                }
            }
            return true;
        }

        // clone 和 copyFrom 中的“cuiObjSrc基类”都是“自我类型“转换为CuiObject类型”
        // wclone 和 wcopyFrom，较clone和copyFrom，将后者“数据拷贝”强制修改为“对象初始化”规则
        public override CuiObject wclone(Database db)
        {
            // Like clone, but through wcopyFrom, so the copy gets a new UID and its children are
            // built with wclone.
            if (db == null)
            {
                return null;
            }
            WSRibbonTabSourceReference ribbonTabRef = new WSRibbonTabSourceReference(db);
            ribbonTabRef.wcopyFrom(this);//调用强制初始化方法
            return ribbonTabRef;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }

            // 在clone或copy函数中有1种强制转换 CuiObject -> 自我类型
            WSRibbonTabSourceReference ribbonTabRef = cuiObjSrc as WSRibbonTabSourceReference;
            // MenuGroup, TabId and the flags are copied unchanged, so the new element still points
            // at the same tab.
            this.MenuGroup = ribbonTabRef.MenuGroup;
            this.TabId = ribbonTabRef.TabId;
            this.Show = ribbonTabRef.Show;
            this.IsActive = ribbonTabRef.IsActive;

            // Only the UID is regenerated, using the same pattern as init.
            this.UID = "ID_WSRTSREF_" + CuiRandom.GetRandom(5, true);//强制修改UID

            if (ribbonTabRef.ModifiedRev != null)
            {
                this.ModifiedRev = ribbonTabRef.ModifiedRev.wclone(this.Database) as ModifiedRev;
            }
            if (ribbonTabRef.ToolPaletteGroup != null)
            {
                this.ToolPaletteGroup = ribbonTabRef.ToolPaletteGroup.wclone(this.Database) as ToolPaletteGroup;
            }
            //拷贝容器内容
            if (ribbonTabRef.mWSRibbonPanelSourceReferences != null)
            {
                this.mWSRibbonPanelSourceReferences = new CuiObjectContainer();
                foreach (CuiObject c in ribbonTabRef.mWSRibbonPanelSourceReferences)
                {
                    CuiObject tmp = null;
                    if (c != null)
                    {
                        // Children go through their own wclone, so each one follows its type's
                        // reinitialization rules rather than a plain data copy.
                        tmp = c.wclone(this.Database);
                        if (tmp != null)
                        {
                            this.mWSRibbonPanelSourceReferences.add(tmp);
                        }
                    }
                }
            }
            return true;
        }

        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // An nIndex of -1 means append. Any index below -1 makes the call do nothing, as does
            // a null element.
            if(subElement == null || nIndex < -1)
            {
                return;
            }
            WSRibbonPanelSourceReference WSRibPanelSourceRef = subElement as WSRibbonPanelSourceReference;
            // Any element that is not a panel reference is silently ignored.
            if(WSRibPanelSourceRef == null)
            {
                return;
            }
            if(mWSRibbonPanelSourceReferences == null)
            {
                mWSRibbonPanelSourceReferences = new CuiObjectContainer();
            }
            // An index at or past the end appends. For example, with 3 children, nIndex 1 inserts
            // before the current child 1, so the new element becomes index 1, while nIndex 3 or 7
            // appends.
            if(nIndex >= mWSRibbonPanelSourceReferences.ChildCount || nIndex == -1)
            {
                mWSRibbonPanelSourceReferences.add(WSRibPanelSourceRef);
                return;
            }
            mWSRibbonPanelSourceReferences.insertBefore(mWSRibbonPanelSourceReferences[nIndex], subElement);
        }

        /// <summary>
        /// Removes the element only when it is held here and reports whether it did. Marking the
        /// revision is left to removeCuiObject.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null && mWSRibbonPanelSourceReferences != null && mWSRibbonPanelSourceReferences.contains(removeObj))
            {
                mWSRibbonPanelSourceReferences.remove(removeObj);
                return true;
            }
            return false;
        }

        // 实现CuiObject.canInsertCuiObject & insertCuiObject & removeCuiObject特殊继承类方法：规则细分
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // bClone does not affect the answer. Only the element's Name decides.
            if (obj == null)
            {
                return false;
            }
            //将子元素的类型锁定为 WSRibbonPanelSourceReference
            if (obj.Name == "WSRibbonPanelSourceReference")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Places obj before or after objRef depending on bForward. When objRef is not held here,
        /// obj is appended instead.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mWSRibbonPanelSourceReferences == null)
            {
                mWSRibbonPanelSourceReferences = new CuiObjectContainer();
            }
            CuiObject tagetObject = null;
            if (bClone)
            {
                // The clone path uses wclone, so the inserted copy gets a new UID and the source
                // stays where it was.
                tagetObject = obj.wclone(this.Database);
            }
            else
            {
                // A move first takes obj out of this container, so reordering within the same tab
                // does not leave a duplicate. It removes nothing from any other owner.
                mWSRibbonPanelSourceReferences.remove(obj);// 非clone在转移数据，先删除，后添加
                tagetObject = obj;
            }
            if (mWSRibbonPanelSourceReferences.contains(objRef))
            {
                if (bForward)
                {
                    mWSRibbonPanelSourceReferences.insertBefore(objRef, tagetObject);
                }
                else
                {
                    mWSRibbonPanelSourceReferences.insertAfter(objRef, tagetObject);
                }
            }
            else
            {
                mWSRibbonPanelSourceReferences.add(tagetObject);
            }
            //触发修改本元素以及所属顶层的所有父元素的脏位
            ChangeModifiedRev(true);
            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // The revision is marked only when something was actually removed.
            if (RemoveSubElement(obj))
            {
                //触发修改本元素以及所属顶层的所有父元素的脏位
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        // 增加右键菜单值
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
        }

        /// <summary>
        /// Returns the first reference whose full PanelId, including any group prefix, equals
        /// strPanelId in a case-insensitive invariant comparison. It returns null for an empty id
        /// or when no container exists.
        /// </summary>
        public WSRibbonPanelSourceReference getWSRPanelSourRefByPanelId(string strPanelId)
        {
            if ((string.IsNullOrEmpty(strPanelId)) || (mWSRibbonPanelSourceReferences == null))
            {
                return null;
            }
            foreach (var c in mWSRibbonPanelSourceReferences)
            {
                WSRibbonPanelSourceReference wsrPanelSourceRef = c as WSRibbonPanelSourceReference;
                if (wsrPanelSourceRef != null && (String.Compare(wsrPanelSourceRef.PanelId, strPanelId, true, System.Globalization.CultureInfo.InvariantCulture) == 0))
                {
                    return wsrPanelSourceRef;
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the nth match among references that share a PanelId, using the same
        /// case-insensitive comparison. For example, with ids A, B, a, A, the id "a" with index 1
        /// returns the third child, index 2 returns the fourth and index 3 returns null.
        /// </summary>
        public WSRibbonPanelSourceReference getWSRPanelSourRefByPanelIdAndIndex(string sDestPanelId, int destIndexFromZero)
        {
            if ((string.IsNullOrEmpty(sDestPanelId)) || (destIndexFromZero < 0))
            {
                return null;
            }
            //选择源【面板标记】引用
            if (WSRibbonPanelSourceReferences == null)
            {
                return null;
            }
            // The counter starts at -1, so the first match counts as index 0.
            int iCount = -1;
            foreach (var c in WSRibbonPanelSourceReferences)
            {
                WSRibbonPanelSourceReference wsrPanelSourceRef = c as WSRibbonPanelSourceReference;
                if (wsrPanelSourceRef != null && (String.Compare(wsrPanelSourceRef.PanelId, sDestPanelId, true, System.Globalization.CultureInfo.InvariantCulture) == 0))
                {
                    iCount++;
                    if (iCount == destIndexFromZero)
                    {
                        return wsrPanelSourceRef;
                    }
                }
            }
            return null;
        }
    }
}
