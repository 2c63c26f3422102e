/*
 * Models a tablet menu node that carries area, row and column attributes, a list of aliases and a
 * list of tablet menu items. read fills the attributes from a TabletMenu XML element and sends
 * each child element, by name, to the modified revision, the alias list or the item list. write
 * emits the same parts in a fixed order and then returns the filer to the parent. copyFrom keeps
 * the source's identity, while wcopyFrom assigns a newly generated UID and deep-copies the
 * children with new identities of their own. The add, insert and remove methods work only on the
 * item list, and only items appear as tree children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace RaltaRen
{
    /// <summary>
    /// 数字化仪菜单
    /// </summary>
    class TabletMenu: CuiObject, ICuiTreeNode, ICuiData
    {
        #region 属性值
        /// <summary>
        /// 数字化仪区域
        /// </summary>
        protected string mTabletArea;

        /// <summary>
        /// 行数
        /// </summary>
        protected string mRows;
        /// <summary>
        /// The row count as shown in the property grid under the size category. This property reads
        /// and writes the same field as Rows, and PropColumnsName shares its field with Columns.
        /// </summary>
        [CuiPropertyCategroy("IDPC_SIZE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_Propyrows_DisplayName")]
        [CuiPropertyDescription("RaltaRen_TabletMenu_PropRows_Description")]
        public string PropRowsName
        {
            get
            {
                return mRows;
            }
            // A new value is stored only when CuiAttributeHelper.IntMultiCheck approves it, given
            // the current column count, the current row count, the constant 32766 and the proposed
            // text; a rejected value is dropped silently. Before the check runs, Convert.ToInt32
            // turns a null count into 0 and throws FormatException for text that is not a number.
            set
            {
                // 先进行属性的合法性检查，合法性检查通过之后再相应的修改设置
                if (CuiAttributeHelper.IntMultiCheck(Convert.ToInt32(mColumns),Convert.ToInt32(mRows),32766,value))       
                {
                    mRows = value;
                }
            }
        }

        /// <summary>
        /// 列数
        /// </summary>
        protected string mColumns;
        [CuiPropertyCategroy("IDPC_SIZE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropColumns_DisplayName")]
        [CuiPropertyDescription("RaltaRen_TabletMenu_PropColumns_Description")]
        public string PropColumnsName
        {
            get
            {
                return mColumns;
            }
            // Works like the row setter with the operands swapped: the current rows come first,
            // then the current columns, the constant and the proposed value.
            set
            {
                // 先进行属性的合法性检查，合法性检查通过之后再相应的修改设置
                if (CuiAttributeHelper.IntMultiCheck(Convert.ToInt32(mRows), Convert.ToInt32(mColumns), 32766, value))
                {
                    mColumns = value;
                }
            }
        }

        /// <summary>
        /// 别名集合
        /// </summary>
        protected CuiObjectContainer mAliass;

        /// <summary>
        /// 数字化仪菜单项集合
        /// </summary>
        protected CuiObjectContainer mTabletMenuItems;


        #region ------globalgroupalias-------
        /// <summary>
        /// 全局组别名
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropAlias_DisplayName")]
        [CuiPropertyDescription("RaltaRen_TabletMenu_PropAlias_Description")]
        // 指定当前这个属性关联的编辑器
        [Editor(typeof(CuiAliasEditAttribute), typeof(UITypeEditor))]
        [ReadOnly(true)]
        public string PropAliasName { get; set; }
        #endregion
        #endregion

        #region ------overrideicontree-------
        /// <summary>
        /// 是否有子节点
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // The fields are copied into locals so both checks see the same container
                // references within one call.
                CuiObjectContainer tabletMenuItems = mTabletMenuItems;
                CuiObjectContainer objCtn = mAliass;
                // Reports children if either list is non-empty, so an alias alone makes the node
                // expandable even though SubNodeList never returns aliases.
                if (tabletMenuItems == null && objCtn == null)
                {
                    return false;
                }
                else
                {
                    if (tabletMenuItems != null && tabletMenuItems.ChildCount > 0)
                    {
                        return true;
                    }
                    if(objCtn != null && objCtn.ChildCount > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 获取子节点数目
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                CuiObjectContainer tabletMenuItems = mTabletMenuItems;
                CuiObjectContainer objCtn = mAliass;
                if (tabletMenuItems == null && objCtn == null)
                {
                    return 0;
                }
                else
                {
                    // Counts menu items only. A menu with aliases and no items therefore reports
                    // zero here while HasSubNode returns true.
                    return tabletMenuItems == null ? 0 : tabletMenuItems.ChildCount;
                }
            }
        }

        /// <summary>
        /// 子节点列表
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                CuiObjectContainer tabletMenuItems = mTabletMenuItems;
                CuiObjectContainer objCtn = mAliass;
                if (tabletMenuItems == null && objCtn == null)
                {
                    return null;
                }
                else
                {
                    // The same m_SubNodes list is cleared and refilled on every call, so a list
                    // returned earlier changes under its holder the next time this property is
                    // read.
                    m_SubNodes.Clear();
                    if (tabletMenuItems != null)
                    {
                        foreach (CuiObject obj in tabletMenuItems)
                        {
                            // Only TabletMenuItem elements are listed; anything else in the item
                            // container is left out of the tree.
                            if (obj != null && obj is TabletMenuItem)
                            {
                                m_SubNodes.Add(obj as TabletMenuItem);
                            }
                        }
                    }
                    return m_SubNodes;
                }
            }
        }

        /// <summary>
        /// 获取或设置是否可以在属性列表中显示
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            // Always true, so the menu's size and alias properties can be edited in the property
            // grid.
            get { return true; }

        }
        #endregion

        #region ------overridecuiobject-------

        /// <summary>
        /// 获取或设置别名集合
        /// </summary>
        [Browsable(false)]
        public override IEnumerable Aliass
        {
            get
            {
                // Reading Aliass creates an empty container as a side effect. After that,
                // HasSubNode and SubNodeList take their non-null branch even though no alias
                // exists.
                if (mAliass == null)
                {
                    mAliass = new CuiObjectContainer();
                }
                return mAliass as IEnumerable;
            }
        }

        /// <summary>
        /// 数字化仪菜单项集合
        /// </summary>
        [Browsable(false)]
        public IEnumerable TabletMenuItems
        {
            // Returns the raw container, which is null until an item is added, inserted, read or
            // copied.
            get { return mTabletMenuItems; }
        }

        /// <summary>
        /// 获取或设置 tabletarea
        /// </summary>
        [Browsable(false)]
        public string TabletArea
        {
            get
            {
                return mTabletArea;
            }
            set { mTabletArea = value; }
        }

        /// <summary>
        /// 获取或设置 rows
        /// </summary>
        [Browsable(false)]
        public string Rows
        {
            get
            {
                return mRows;
            }
            // A plain setter without the check done by PropRowsName; read uses it, so values are
            // stored exactly as found in the file.
            set { mRows = value; }
        }

        /// <summary>
        /// 获取或设置columns
        /// </summary>
        [Browsable(false)]
        public string Columns
        {
            get
            {
                return mColumns;
            }
            set { mColumns = value; }
        }

        /// <summary>
        /// 获取是否为容器类型
        /// </summary>
        [Browsable(false)]
        public override bool IsContainer
        {
            get { return true; }
        }

        /// <summary>
        /// 是否支持重命名操作
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }
        #endregion

        /// <summary>
        /// 子节点列表
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes = new List<ICuiTreeNode>();

        public TabletMenu(Database db)
            : base(db)
        {
            // Only the object name is set here; the attributes and lists stay null until read,
            // copyFrom or wcopyFrom fills them.
            mName = "TabletMenu";
        }
        #region ---------virtualfunction---------

        /// <summary>
        /// 从文件中读取该对象数据
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus ret = FilerStatus.kOk;

            if ((ret = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return ret;
            }

            ZwXML.Node xmlnode = filer.CurrentNode;

            // A missing current node ends the read with kOk and no attributes set.
            if (xmlnode == null)
            {
                return ret;
            }

            // The element must be named TabletMenu; any other element is reported as
            // kWrongObjectType before any attribute is taken.
            if (xmlnode.Name != "TabletMenu")
            {
                return FilerStatus.kWrongObjectType;
            }

            // Absent attributes become null, and write then leaves them out, so they remain absent
            // when the menu is written back.
            TabletArea = xmlnode.getAttribute("TabletArea", null);

            Rows = xmlnode.getAttribute("Rows", null);

            Columns = xmlnode.getAttribute("Columns", null);

            // The UID is taken from the element, so a menu that has been read keeps the identity
            // stored in the file.
            UID = xmlnode.getAttribute("UID", null);

            // seekChild(1) moves into the children. If there are none, the status is returned
            // directly and the filer is not sought back to the owner.
            xmlnode = filer.seekChild(1);
            if (xmlnode == null)
            {
                return filer.Status;
            }
            // Each child is handled according to its element name, and unknown names are skipped.
            // The statuses of the child reads are not checked, so a child whose read fails is
            // still added to its list.
            while (xmlnode != null)
            {
                if (xmlnode.Name == "ModifiedRev")
                {
                    // A later ModifiedRev element replaces an earlier one, so only the last one is
                    // kept.
                    ModifiedRev modifiedRev = new ModifiedRev(Database);
                    modifiedRev.read(filer, cc);
                    ModifiedRev = modifiedRev;
                }
                else if (xmlnode.Name == "Alias")
                {
                    if (mAliass == null)
                    {
                        mAliass = new CuiObjectContainer();
                    }
                    Alias pAlias = new Alias(Database);
                    pAlias.read(filer, cc);
                    mAliass.add(pAlias);
                }
                else if (xmlnode.Name == "TabletMenuItem")
                {
                    if (mTabletMenuItems == null)
                    {
                        mTabletMenuItems = new CuiObjectContainer();
                    }
                    TabletMenuItem pTabletMenuItem = new TabletMenuItem(Database);
                    pTabletMenuItem.read(filer, cc);
                    mTabletMenuItems.add(pTabletMenuItem);
                }
            
            // nextNode returns null after the last sibling, which ends the loop.
            xmlnode = filer.nextNode();
        }
            // Seeking back to the owner leaves the filer at the menu's parent. The result returned
            // is the base read status, which is kOk at this point.
            filer.seekOwner();
            return ret;
        }


        /// <summary>
        /// 产出xml数据
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node xmlNode = filer.createAndAddNode("TabletMenu", false);
            // The new element is made current before the attributes are set and the children are
            // written, so the child writes nest inside it.
            filer.CurrentNode = xmlNode;

            if (TabletArea != null)
            {
                xmlNode.setAttribute("TabletArea", null, TabletArea);
            }

            if (Rows != null)
            {
                xmlNode.setAttribute("Rows", null, Rows);
            }

            if (Columns != null)
            {
                xmlNode.setAttribute("Columns", null, Columns);
            }

            if (UID != null)
            {
                xmlNode.setAttribute("UID", null, UID);
            }

            FilerStatus ret = FilerStatus.kOk;

            // A missing revision is created before writing, so every written menu carries a
            // ModifiedRev element. The check reads the ModifiedRev property, while the assignment
            // sets the field directly.
            if (ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(Database);
            }
            if (mModifiedRev != null)
            {
                ret = mModifiedRev.write(filer);
            }

            // Children are written in a fixed order: revision, then aliases, then items. read
            // accepts them in any order because it goes by name. The statuses of the alias and
            // item writes are not collected.
            if (mAliass != null)
            {
                foreach (CuiObject obj in mAliass)
                {
                    if (obj != null)
                    {
                        obj.write(filer);
                    }
                }
            }

            if (mTabletMenuItems != null)
            {
                foreach (CuiObject obj in mTabletMenuItems)
                {
                    if (obj != null)
                    {
                        obj.write(filer);
                    }
                }
            }

            // Seeking back to the owner returns the filer to the parent, so the next sibling is
            // added beside this menu. The result is the filer status, not ret.
            filer.seekOwner();
            return filer.Status;
        }


        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override CuiObject clone(Database db)
        {
            TabletMenu obj = new TabletMenu(db);
            if (obj == null)
            {
                return null;
            }
            // The copy keeps the source's UID; wclone is the way to get a distinct identity.
            obj.copyFrom(this, true);
            return obj;
        }

        /// <summary>
        /// 复制函数
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base copy runs with its default sub-node setting; this method then copies the
            // attributes and the UID field by field.
            if (base.copyFrom(cuiObjSrc) == false)
            {
                return false;
            }

            TabletMenu smenu = cuiObjSrc as TabletMenu;
            mTabletArea = smenu.mTabletArea;
            mRows = smenu.mRows;
            mColumns = smenu.mColumns;
            mUID = smenu.mUID;
            if (smenu.mModifiedRev != null)
            {
                // The revision is cloned rather than shared, so changing one menu's revision does
                // not affect the other.
                mModifiedRev = smenu.mModifiedRev.clone(Database) as ModifiedRev;
            }
            // Aliases are copied whenever the source has them, whatever bCopySubNode says; only
            // the item list depends on that flag.
            if (smenu.mAliass != null)
            {
                mAliass = new CuiObjectContainer();
                foreach (CuiObject obj in smenu.mAliass)
                {
                    if (obj != null)
                    {
                        CuiObject cloneObj = obj.clone(Database);
                        if (cloneObj != null)
                        {
                            mAliass.add(cloneObj);
                        }
                    }
                }
            }
            // When the source has no items, or bCopySubNode is false, this object's existing items
            // are left unchanged.
            if (smenu.mTabletMenuItems != null & bCopySubNode)
            {
                mTabletMenuItems = new CuiObjectContainer();
                foreach (CuiObject obj in smenu.mTabletMenuItems)
                {
                    if (obj != null)
                    {
                        CuiObject cloneObj = obj.clone(Database);
                        if (cloneObj != null)
                        {
                            mTabletMenuItems.add(cloneObj);
                        }
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// 克隆（绝对唯一对象，其中的 UID 的值是通过系统随机生成的）
        /// </summary>
        /// <returns></returns>
        public override CuiObject wclone(Database db)
        {
            TabletMenu obj = new TabletMenu(db);
            if (obj == null)
            {
                return null;
            }
            obj.wcopyFrom(this);
            return obj;
        }

        /// <summary>
        /// 绝对唯一复制函数
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc) == false)
            {
                return false;
            }

            TabletMenu smenu = cuiObjSrc as TabletMenu;
            mTabletArea = smenu.mTabletArea;
            mRows = smenu.mRows;
            mColumns = smenu.mColumns;
            // Builds a new UID from the TMU_ prefix, the numeric values of the kTabletMenuItem and
            // kTabletMenu object types written back to back, an underscore, and the text from
            // CuiRandom.GetRandom(5, true). It replaces whatever UID base.wcopyFrom produced.
            mUID = "TMU_" + ((int)ObjectType.kTabletMenuItem).ToString() + (int)ObjectType.kTabletMenu + "_" + CuiRandom.GetRandom(5,true);
            if (smenu.mModifiedRev != null)
            {
                // The revision, aliases and items are all copied with wclone, so every nested
                // object also receives a new identity.
                mModifiedRev = smenu.mModifiedRev.wclone(Database) as ModifiedRev;
            }
            if (smenu.mAliass != null)
            {
                mAliass = new CuiObjectContainer();
                foreach (CuiObject obj in smenu.mAliass)
                {
                    if (obj != null)
                    {
                        CuiObject cloneObj = obj.wclone(Database);
                        if (cloneObj != null)
                        {
                            mAliass.add(cloneObj);
                        }
                    }
                }
            }
            // Items are always copied here, because wcopyFrom has no sub-node flag.
            if (smenu.mTabletMenuItems != null)
            {
                mTabletMenuItems = new CuiObjectContainer();
                foreach (CuiObject obj in smenu.mTabletMenuItems)
                {
                    if (obj != null)
                    {
                        CuiObject cloneObj = obj.wclone(Database);
                        if (cloneObj != null)
                        {
                            mTabletMenuItems.add(cloneObj);
                        }
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// 添加一个子对象
        /// </summary>
        /// <param name="subElement">要添加的子对象</param>
        /// <param name="nIndex">子对象添加第几位（默认末尾添加）</param>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // 参数检查
            if (subElement == null || nIndex < -1)
            {
                // Null elements and indices below -1 are ignored without any error.
                return;
            }

            // 检查能否添加这个子控件
            if (!(subElement is TabletMenuItem))
            {
                // Only TabletMenuItem objects are accepted, so aliases cannot be added through
                // this method.
                return;
            }

            // 默认能够添加
            if (mTabletMenuItems == null)
            {
                mTabletMenuItems = new CuiObjectContainer();
            }

            // 判断当前位置是否越界
            if (nIndex >= mTabletMenuItems.ChildCount || nIndex == -1)
            {
                // An index of -1, or one at or beyond the item count, appends. A smaller index
                // inserts before the item currently there, so with four items index 0 makes the
                // new item the first.
                mTabletMenuItems.add(subElement);
            }
            else
            {
                mTabletMenuItems.insertBefore(mTabletMenuItems[nIndex], subElement);
            }
        }
        
        /// <summary>
        /// 删除一个子对象
        /// </summary>
        /// <param name="removeObj">要删除的子对象</param>
        /// <returns></returns>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null)
            {
                if (mTabletMenuItems != null && mTabletMenuItems.contains(removeObj))
                {
                    // Only the item list is searched, so an alias passed in is not removed and
                    // false is returned. The revision is not changed here.
                    mTabletMenuItems.remove(removeObj);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否可以插入命令对象到自身
        /// </summary>
        /// <param name="obj">被判断的对象</param>
        /// <param name="bClone">是否克隆</param>
        /// <returns></returns>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null) return false;

            // The test is on the Name string rather than the type, so any object whose Name is
            // TabletMenuItem passes; bClone is not consulted.
            if (obj.Name == "TabletMenuItem")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// 插入命令对象到自身的指定位置
        /// </summary>
        /// <param name="objRef">指定插入的对象</param>
        /// <param name="objUid"></param>
        /// <param name="bClone">是否克隆</param>
        /// <param name="bForward">插入位置</param>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            // The item container is created on demand before the insert.
            if (mTabletMenuItems == null)
            {
                mTabletMenuItems = new CuiObjectContainer();
            }

            CuiObject objClone = null;
            if (bClone)
            {
                // A cloned insert uses wclone, so the new item gets its own UID and the source
                // object stays where it was.
                objClone = obj.wclone(Database);
            }
            else
            {
                // A move first removes the object from this list, so moving an item within the
                // menu does not duplicate it. An object from elsewhere is inserted as it is,
                // without a copy.
                mTabletMenuItems.remove(obj);
                objClone = obj;
            }

            // bForward inserts before objRef and false inserts after it. An objRef that is not in
            // the list, such as the moved object itself, causes an append.
            if (mTabletMenuItems.contains(objRef))
            {
                if (bForward)
                {
                    mTabletMenuItems.insertBefore(objRef, objClone);
                }
                else
                {
                    mTabletMenuItems.insertAfter(objRef, objClone);
                }
            }
            else
            {
                mTabletMenuItems.add(objClone);
            }
            // The menu's revision changes after each insert. Unlike LSPFiles.insertCuiObject, this
            // method does not touch the inserted item's own revision.
            ChangeModifiedRev();
            return true;
        }
        
        /// <summary>
        /// 移除某个指定的子对象
        /// </summary>
        /// <param name="objCui"></param>
        /// <returns></returns>
        public override bool removeCuiObject(CuiObject obj)
        {
            // Removing an item changes the menu's revision; a failed removal leaves the revision
            // unchanged.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev();
                return true;
            }
            return false;
        }
        #endregion
        #region ---------override---------
        /// <summary>
        /// 获得右键菜单命令集合
        /// </summary>
        /// <param name="cmds">右键菜单命令集合</param>
        /// <returns></returns>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            if (cmds == null) 
                return;

            // The menu offers only the delete command.
            DeleteMenuCmd deleteCmd = new DeleteMenuCmd(this);
            if (deleteCmd != null) 
                cmds.Add(deleteCmd);
        }
        #endregion
    }
}
