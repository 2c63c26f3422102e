/*
 * Three tree-node containers each keep an ordered list of child entries: WSToolBarRoot holds
 * WSToolBar entries, WSPopRoot holds WSPop entries and WSESWRoot holds WSESW entries. Each root
 * reads its children from filer nodes with a matching name, writes them back under its own named
 * node, deep-copies them through clone/copyFrom or wclone/wcopyFrom, and adds, moves or removes
 * them for the editor. The toolbar and pop roots turn a dropped Toolbar or PopMenu into a new
 * entry keyed by menu group name and UID. Their SubNodeList finds each entry's source in the
 * database set to build its display text, and it skips entries marked fromExternal, as write does.
 * In every root the child container stays null until read, a copy, an add or an insert creates it,
 * so each member checks for null first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.ComponentModel;

using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// Root node for WSToolBar entries. Each entry points at a Toolbar through a menu group name
    /// and a UID (pUID). The root adds no own state beyond the child container.
    /// </summary>
    public class WSToolBarRoot : CuiObject, ICuiWSTreeNode
    {
        /// <summary>
        /// Stays null until read, copyFrom, wcopyFrom, AddSubElement or insertCuiObject creates it.
        /// AddSubElement only admits WSToolBar, but insertCuiObject's non-Toolbar branch inserts
        /// whatever it is given.
        /// </summary>
        protected CuiObjectContainer mWSToolbars = null;

        #region ICuiTreeNode成员
        /// <summary>
        /// Counts every child, including fromExternal entries and entries SubNodeList drops. So
        /// this can be true while SubNodeList returns an empty list.
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                if (mWSToolbars == null)
                {
                    return false;
                }
                if (mWSToolbars.ChildCount > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Raw child count, so it can be larger than the number of items SubNodeList returns.
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                if (mWSToolbars == null)
                {
                    return 0;
                }
                return mWSToolbars.ChildCount;
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when there are no children. For each listed entry, the
        /// getter builds the display text and stores it on the entry through setData, so every read
        /// of this property rewrites the children's data.
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                if (mWSToolbars == null || mWSToolbars.ChildCount <= 0)
                {
                    return null;
                }
                // Numbers only the entries whose menu group cannot be resolved; it rises only in
                // that branch. Example: if the first and third listed entries have unknown groups,
                // they get numbers 1 and 2.
                int idx = 1;
                List<ICuiTreeNode> SubNodeList = new List<ICuiTreeNode>();
                foreach (CuiObject obj in mWSToolbars)
                {
                    if (obj != null)
                    {
                        // Children that are not WSToolBar are skipped silently.
                        WSToolBar wsObj = obj as WSToolBar;
                        if (wsObj == null)
                        {
                            continue;
                        }

                        // Entries marked fromExternal are not shown here and are not written
                        // either.
                        if (wsObj.fromExternal == true)
                        {
                            continue;
                        }

                        // Without a pUID there is nothing to look up, so the entry is left out of
                        // the list.
                        string uid = wsObj.pUID;
                        if (uid == null)
                        {
                            continue;
                        }

                        // 为了处理从外部引用的菜单
                        Database db = Database;
                        // Without a database or a database set, no entry can be resolved, so every
                        // entry is skipped.
                        if (db == null)
                        {
                            continue;
                        }

                        IDatabaseSet dbSetContext = db.DatabaseSetContext;
                        if (dbSetContext == null)
                        {
                            continue;
                        }

                        // Finds the database whose name equals the entry's MenuGroup inside the
                        // current database set.
                        Database sdb = dbSetContext.getDatabaseByName(wsObj.MenuGroup);
                        if (sdb == null)
                        {
                            // The group is unknown, but the entry is still listed with a
                            // placeholder label: resource text ID_WSNode1, then the running
                            // number, then ID_WSNODE_GROUP formatted with the group name. Example:
                            // with idx 2 and group "G", the label is that text, then "2", then the
                            // formatted group suffix.
                            string vname1 = DbResourceUtil.GetString("ID_WSNode1") + idx.ToString() + string.Format(DbResourceUtil.GetString("ID_WSNODE_GROUP"), wsObj.MenuGroup);
                            wsObj.setData(vname1);
                            SubNodeList.Add(wsObj);

                            // 递增序号
                            idx++;
                            continue;
                        }
                        // bExt marks toolbars from any database other than the set's first one.
                        // Those names get the group suffix so equal names from different groups
                        // can be told apart.
                        bool bExt = false;
                        Database firstDb = dbSetContext.FirstDatabase;
                        if (firstDb != sdb)
                        {
                            bExt = true;
                        }

                        // 从工具条列表中获取对应的菜单条
                        ToolbarRoot root = sdb.ToolbarRoot;
                        // Unlike an unknown group, a missing toolbar root or a missing toolbar
                        // removes the entry from the list entirely.
                        if (root == null)
                        {
                            continue;
                        }

                        // The entry's pUID is matched against the toolbar's UID in the resolved
                        // database.
                        Toolbar tb = root.GetToolBarById(uid);
                        if (tb == null)
                        {
                            continue;
                        }

                        // A toolbar without a name is also left out of the list.
                        Name tbname = tb.ToolbarName;
                        if (tbname == null)
                        {
                            continue;
                        }
                        // Shows the toolbar's AbcText, with the group suffix added only when bExt
                        // is set.
                        string vname = tbname.AbcText;
                        if (bExt == true)
                        {
                            vname += string.Format(DbResourceUtil.GetString("ID_WSNODE_GROUP"), wsObj.MenuGroup);
                        }

                        wsObj.setData(vname);
                        SubNodeList.Add(wsObj);
                    }
                }
                return SubNodeList;
            }
        }

        /// <summary>
        /// Always lets the property grid show this node.
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region ICuiWSTreeNode成员

        /// <summary>
        /// Exposes the raw container, which may be null and includes fromExternal entries.
        /// </summary>
        [Browsable(false)]
        public IEnumerable WSToolbars
        {
            get
            {
                return mWSToolbars;
            }
        }
        #endregion

        #region CuiObject成员
        /// <summary>
        /// The container flags below tell callers that this node holds children, supports WS
        /// customisation and cannot be renamed.
        /// </summary>
        [Browsable(false)]
        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// mName is fixed to "WSToolbarRoot", and the display data comes from resource ID_INFO3729.
        /// The child container stays null until it is filled.
        /// </summary>
        public WSToolBarRoot(Database db)
            : base(db)
        {
            mName = "WSToolbarRoot";

            setData(DbResourceUtil.GetString("ID_INFO3729"));
        }

        /// <summary>
        /// Reads the base part first, then rebuilds the child list from the filer's child nodes.
        /// The first failing step ends the read and its status is returned.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fs = FilerStatus.kOk;
            if ((fs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fs;
            }

            // A fresh container replaces any earlier children, so reading twice does not duplicate
            // entries.
            mWSToolbars = new CuiObjectContainer();

            // 菜单的响应条
            Node node = filer.seekChild(1);
            // With no child node, returns the filer's own status with an empty container and skips
            // seekOwner.
            if (node == null)
            {
                return filer.Status;
            }

            // Walks sibling nodes with nextNode until it returns null.
            for (; node != null; node = filer.nextNode())
            {
                // Only nodes named "WSToolbar" become entries; any other node is passed over.
                if (node.Name == "WSToolbar")
                {
                    WSToolBar wsObj = new WSToolBar(Database);
                    fs = wsObj.read(filer, cc);
                    // A failing child stops the whole read at once, so entries after it are not
                    // loaded and seekOwner is not called.
                    if (fs != FilerStatus.kOk)
                    {
                        return fs;
                    }

                    mWSToolbars.add(wsObj);
                }
            }

            // Balances the seekChild call above before success is reported.
            filer.seekOwner();

            return FilerStatus.kOk;
        }

        /// <summary>
        /// Creates a "WSToolbarRoot" node and makes it current, so each child's write lands under
        /// it, then calls seekOwner. Always returns kOk, whatever the children return.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("WSToolbarRoot", false);
            filer.CurrentNode = node;

            if (mWSToolbars != null)
            {
                foreach (CuiObject obj in mWSToolbars)
                {
                    if (obj != null)
                    {
                        // 为了处理从外部引用的菜单
                        if (obj is WSToolBar)
                        {
                            WSToolBar wsObj = obj as WSToolBar;
                            // fromExternal entries are not saved with this root.
                            if (wsObj!=null && wsObj.fromExternal == true)
                            {
                                continue;
                            }
                        }

                        obj.write(filer);
                    }
                }
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Ignores userRev and always passes true down. Each non-null child is marked and then
        /// recurses into its own children.
        /// </summary>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            if (mWSToolbars != null)
            {
                foreach (CuiObject cuiObj in mWSToolbars)
                {
                    if (cuiObj != null)
                    {
                        // A child with no ModifiedRev is first bound to this root's Database
                        // before its revision is changed.
                        if (cuiObj.ModifiedRev == null)
                        {
                            cuiObj.Database = Database;
                        }

                        cuiObj.ChangeModifiedRev(true);
                        cuiObj.ChangeSubNodesModifiedRev(true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a null target database. Otherwise it builds a new root in db and copies
        /// this one into it, children included.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            if (db == null)
            {
                return null;
            }

            WSToolBarRoot newObj = new WSToolBarRoot(db);
            newObj.copyFrom(this, true);
            return newObj as CuiObject;
        }

        /// <summary>
        /// cuiObjSrc must be a WSToolBarRoot, because the result of the cast is used without a null
        /// check. The base part is always copied with true, whatever bCopySubNode is. If the source
        /// has no container or bCopySubNode is false, this root keeps its current children.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            bool ret = base.copyFrom(cuiObjSrc, true);
            if (ret == false)
            {
                return false;
            }

            WSToolBarRoot node = cuiObjSrc as WSToolBarRoot;
            if (node.mWSToolbars != null && bCopySubNode == true)
            {
                mWSToolbars = new CuiObjectContainer();
                foreach (CuiObject cuiObj in node.mWSToolbars)
                {
                    CuiObject newObj = null;
                    if (cuiObj != null)
                    {
                        // Each child is cloned into this root's Database, not the source's. Null
                        // children and failed clones are dropped, so the copy can have fewer
                        // children.
                        if ((newObj = cuiObj.clone(Database))
                            != null)
                        {
                            mWSToolbars.add(newObj);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Same shape as clone, but it goes through wcopyFrom and wclone.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            WSToolBarRoot newobj = new WSToolBarRoot(db);
            newobj.wcopyFrom(this);

            return newobj as CuiObject;
        }

        /// <summary>
        /// Like copyFrom, but there is no subnode flag: the children are always rebuilt through
        /// wclone whenever the source has a container.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            bool ret = base.wcopyFrom(cuiObjSrc);
            if (ret == false)
            {
                return false;
            }

            WSToolBarRoot node = cuiObjSrc as WSToolBarRoot;
            if (node.mWSToolbars != null)
            {
                mWSToolbars = new CuiObjectContainer();
                foreach (CuiObject cuiObj in node.mWSToolbars)
                {
                    CuiObject newObj = null;
                    if (cuiObj != null)
                    {
                        if ((newObj = cuiObj.wclone(Database))
                            != null)
                        {
                            mWSToolbars.add(newObj);
                        }
                    }
                }
            }

            return true;
        }

        #region CuiObject
        /// <summary>
        /// Ignores null elements, indexes below -1 and anything that is not a WSToolBar. An index
        /// of -1, or one at or past the count, appends. Otherwise the element is inserted before
        /// the element at nIndex, so it ends up at nIndex. Example: with 3 children, nIndex 1 puts
        /// it second, and nIndex 5 appends. No revision is changed here.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null || nIndex < -1)
            {
                return;
            }

            if (!(subElement is WSToolBar))
            {
                return;
            }

            if (mWSToolbars == null)
            {
                mWSToolbars = new CuiObjectContainer();
            }

            if (nIndex >= mWSToolbars.ChildCount || nIndex == -1)
            {
                mWSToolbars.add(subElement);
            }
            else
            {
                mWSToolbars.insertBefore(mWSToolbars[nIndex], subElement);
            }

        }

        /// <summary>
        /// Returns true only when the object was present and removed. The revision is left to the
        /// caller.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null && mWSToolbars != null
                && mWSToolbars.contains(removeObj))
            {
                mWSToolbars.remove(removeObj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts only by Name: "WSToolbar" entries and "Toolbar" objects, which get mapped to
        /// entries. bClone does not affect the answer.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj.Name == "WSToolbar")
            {
                return true;
            }

            // 将工具条映射为响应工具条
            if (obj.Name == "Toolbar")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// obj must be non-null and its Database must have a MenuGroup. objRef decides the
        /// position: before it when bForward is true, after it otherwise, and at the end if objRef
        /// is not a child. menuCmdOp is not used. A successful insert marks this root modified.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj
            , bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mWSToolbars == null)
            {
                mWSToolbars = new CuiObjectContainer();
            }

            // The group key comes from the dropped object's own database, not from this root's
            // database.
            string vname = obj.Database.MenuGroup.MenuGroupName;

            CuiObject loadObj = null;
            if (obj.Name == "Toolbar")
            {
                Toolbar tb = obj as Toolbar;
                // A toolbar without a UID cannot be mapped, so nothing is inserted.
                if (tb == null || string.IsNullOrEmpty(tb.UID) == true)
                {
                    return false;
                }

                // 工具条与响应工具条 一一对应
                WSToolBar tobj = getWSToolBarByPUID(vname, tb.UID);
                // Each group plus UID pair has at most one entry. If one already exists, it is
                // made visible again (Display "1") and the call returns false without inserting or
                // changing the revision.
                if (tobj != null)
                {
                    tobj.Display = "1";

                    return false;
                }

                // The new entry belongs to this root's Database, starts from init and copies the
                // toolbar's row count, position and orientation.
                tobj = new WSToolBar(Database);

                tobj.init();
                tobj.MenuGroup = vname;
                tobj.pUID = tb.UID;
                tobj.rows = tb.rows;
                tobj.xval = tb.xval;
                tobj.yval = tb.yval;
                tobj.ToolbarOrient = tb.ToolbarOrient;

                loadObj = tobj;
            }
            else
            {
                // No type check is made on this path, so any object is inserted. A clone is made
                // through wclone into this database.
                if (bClone == true)
                {
                    loadObj = obj.wclone(Database);
                }
                else
                {
                    // A move first removes the object so it is not held twice. If obj is also
                    // objRef, that removal makes objRef absent, so the object is appended.
                    mWSToolbars.remove(obj);
                    loadObj = obj;
                }
            }

            if (mWSToolbars.contains(objRef) == true)
            {
                if (bForward == true)
                {
                    mWSToolbars.insertBefore(objRef, loadObj);
                }
                else
                {
                    mWSToolbars.insertAfter(objRef, loadObj);
                }
            }
            else
            {
                mWSToolbars.add(loadObj);
            }

            ChangeModifiedRev(true);

            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // For a Toolbar, the matching entry is found by the toolbar's MGroupName and UID,
            // compared without regard to case. If no entry matches, the call returns false.
            if (obj.Name == "Toolbar")
            {
                Toolbar tb = obj as Toolbar;
                if (tb != null && tb.UID != null)
                {
                    string pUid = tb.UID;
                    if (!string.IsNullOrEmpty(pUid))
                    {
                        string MenuGroup = obj.MGroupName;
                        WSToolBar ws = getWSToolBarByPUID(MenuGroup, pUid);
                        if (ws != null)
                        {
                            // The revision is marked before removal, and the result of
                            // RemoveSubElement is returned.
                            ChangeModifiedRev(true);
                            return RemoveSubElement(ws);
                        }
                    }
                }

                return false;
            }

            // Any other object is removed directly. The revision changes only when it was actually
            // a child.
            if (RemoveSubElement(obj) == true)
            {
                ChangeModifiedRev(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds no menu commands for this node.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {

        }
        #endregion

        /// <summary>
        /// Returns the first entry whose pUID and MenuGroup both equal the arguments under a
        /// case-insensitive invariant compare. Returns null for empty arguments or an empty root.
        /// The typed foreach casts every child, so the container is expected to hold only WSToolBar
        /// entries.
        /// </summary>
        public WSToolBar getWSToolBarByPUID(string strMenuGroupName, string strPuid)
        {
            if (string.IsNullOrEmpty(strMenuGroupName) || string.IsNullOrEmpty(strPuid)
                          || mWSToolbars == null)
            {
                return null;
            }

            foreach (WSToolBar wstb in mWSToolbars)
            {
                if (wstb != null)
                {
                    if (string.Compare(wstb.pUID, strPuid, true, CultureInfo.InvariantCulture) == 0
                        && string.Compare(wstb.MenuGroup, strMenuGroupName, true, CultureInfo.InvariantCulture) == 0)
                    {
                        return wstb;
                    }
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Root node for WSPop entries. Each entry points at a PopMenu through a menu group name and a
    /// UID. Its logic mirrors the toolbar root, with a few differences in listing and insertion.
    /// </summary>
    public class WSPopRoot : CuiObject, ICuiWSTreeNode
    {
        /// <summary>
        /// Null until read, a copy, AddSubElement or insertCuiObject creates it. The typed loops
        /// and the indexer below treat every child as a WSPop.
        /// </summary>
        protected CuiObjectContainer mWSPops = null;

        #region ICuiTreeNode成员
        /// <summary>
        /// Counts every child, including hidden and fromExternal ones that SubNodeList leaves out.
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                if (mWSPops == null)
                {
                    return false;
                }
                if (mWSPops.ChildCount > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Raw child count, so it can be larger than the number of items SubNodeList returns.
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                if (mWSPops == null)
                {
                    return 0;
                }
                return mWSPops.ChildCount;
            }
        }

        /// <summary>
        /// Returns null when there are no children. Otherwise it lists the visible, resolvable
        /// entries and writes each one's display text through setData, so reading this property
        /// changes the children.
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                if (mWSPops == null || mWSPops.ChildCount <= 0)
                {
                    return null;
                }
                // Numbers only entries whose menu group cannot be found, counting from 1.
                int idx = 1;
                List<ICuiTreeNode> SubNodeList = new List<ICuiTreeNode>();
                // The typed foreach casts each child to WSPop, so the container must hold only
                // WSPop entries.
                foreach (WSPop wsPop in mWSPops)
                {
                    if (wsPop == null)
                    {
                        continue;
                    }

                    if (wsPop.fromExternal == true)
                    {
                        continue;
                    }

                    string uid = wsPop.pUID;
                    // Unlike the toolbar list, an entry is shown only when Display is exactly "1".
                    // insertCuiObject sets that value when it re-shows an entry.
                    if (uid == null || wsPop.Display != "1")
                    {
                        continue;
                    }

                    // 为了处理从外部引用的菜单
                    Database db = Database;
                    if (db == null)
                    {
                        continue;
                    }

                    IDatabaseSet dbSetContext = db.DatabaseSetContext;
                    if (dbSetContext == null)
                    {
                        continue;
                    }

                    // Resolves the entry's MenuGroup to a database of the current set by name.
                    Database sdb = dbSetContext.getDatabaseByName(wsPop.MenuGroup);
                    if (sdb == null)
                    {
                        // An unknown group still yields a listed entry, labelled from resource
                        // ID_WSNode1, the running number and the formatted group suffix.
                        string vname1 = DbResourceUtil.GetString("ID_WSNode1") + idx.ToString() + string.Format(DbResourceUtil.GetString("ID_WSNODE_GROUP"), wsPop.MenuGroup);
                        wsPop.setData(vname1);
                        SubNodeList.Add(wsPop);

                        // 递增序号
                        idx++;
                        continue;
                    }

                    // Pop menus from a database other than the set's first get the group suffix
                    // added to their name.
                    bool bExt = false;
                    Database firstDb = dbSetContext.FirstDatabase;
                    if (firstDb != sdb)
                    {
                        bExt = true;
                    }


                    // 从快捷菜单列表中获取对应的快捷菜单
                    PopMenuRoot root = sdb.PopMenuRoot;
                    // A missing pop menu root or a missing pop menu drops the entry from the list.
                    if (root == null)
                    {
                        continue;
                    }

                    PopMenu pm = root.GetPopMenuByUID(uid);
                    if (pm == null)
                    {
                        continue;
                    }

                    Name pmname = pm.PopMenuName;
                    // A pop menu without a name keeps whatever data the entry already had, but is
                    // still listed. The toolbar list instead drops such an entry.
                    if (pmname != null)
                    {
                        string vname = pmname.AbcText;
                        if (bExt == true)
                        {
                            vname += string.Format(DbResourceUtil.GetString("ID_WSNODE_GROUP"), wsPop.MenuGroup);
                        }

                        wsPop.setData(vname);
                    }
                    
                    SubNodeList.Add(wsPop);
                }
                return SubNodeList;
            }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region ICuiWSTreeNode成员

        /// <summary>
        /// Exposes the raw container, which may be null.
        /// </summary>
        [Browsable(false)]
        public IEnumerable WSPops
        {
            get
            {
                return mWSPops;
            }
        }
        #endregion

        #region 显示属性

        /// <summary>
        /// Uses an as-cast, so a child that is not a WSPop comes back as null. The range check and
        /// the null-container case are left to the container's own indexer.
        /// </summary>
        [Browsable(false)]
        public WSPop this[int idx]
        {
            get
            {
                return mWSPops[idx] as WSPop;
            }
        }

        #endregion

        #region CuiObject成员
        /// <summary>
        /// This node holds children, supports WS customisation and cannot be renamed.
        /// </summary>
        [Browsable(false)]
        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// mName is fixed to "WSPopRoot", with display data from resource ID_INFO3540. The
        /// container stays null.
        /// </summary>
        public WSPopRoot(Database db)
            : base(db)
        {
            mName = "WSPopRoot";

            setData(DbResourceUtil.GetString("ID_INFO3540"));
        }

        /// <summary>
        /// Base part first, then a fresh container filled from child nodes named "WSPop". The first
        /// failing child aborts the read and its status is returned.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fs = FilerStatus.kOk;
            if ((fs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fs;
            }

            mWSPops = new CuiObjectContainer();

            // 菜单的响应条
            Node node = filer.seekChild(1);
            // With no child node, returns the filer status with an empty container and without
            // seekOwner.
            if (node == null)
            {
                return filer.Status;
            }

            for (; node != null; node = filer.nextNode())
            {
                // Nodes with any other name are skipped.
                if (node.Name == "WSPop")
                {
                    WSPop wsObj = new WSPop(Database);
                    fs = wsObj.read(filer, cc);
                    if (fs != FilerStatus.kOk)
                    {
                        return fs;
                    }

                    mWSPops.add(wsObj);
                }
            }

            // Balances the seekChild above.
            filer.seekOwner();

            return FilerStatus.kOk;
        }

        /// <summary>
        /// Writes a "WSPopRoot" node holding each non-null child except fromExternal entries.
        /// Always reports kOk.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("WSPopRoot", false);
            filer.CurrentNode = node;

            if (mWSPops != null)
            {
                foreach (CuiObject obj in mWSPops)
                {
                    if (obj != null)
                    {
                        // 为了处理从外部引用的菜单
                        if (obj is WSPop)
                        {
                            WSPop wsObj = obj as WSPop;
                            if (wsObj != null && wsObj.fromExternal == true)
                            {
                                continue;
                            }
                        }

                        obj.write(filer);
                    }
                }
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Ignores userRev. A child with no ModifiedRev is first bound to this Database, then
        /// marked and recursed into.
        /// </summary>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            if (mWSPops != null)
            {
                foreach (CuiObject cuiObj in mWSPops)
                {
                    if (cuiObj != null)
                    {
                        if (cuiObj.ModifiedRev == null)
                        {
                            cuiObj.Database = Database;
                        }

                        cuiObj.ChangeModifiedRev(true);
                        cuiObj.ChangeSubNodesModifiedRev(true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a null database. Otherwise it returns a new root holding clones of this
        /// root's children.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            if (db == null)
            {
                return null;
            }

            WSPopRoot newObj = new WSPopRoot(db);
            newObj.copyFrom(this, true);
            return newObj as CuiObject;
        }

        /// <summary>
        /// The source must be a WSPopRoot, since the cast result is used without a null check. The
        /// base part is always copied with true. Children are cloned into this root's Database, and
        /// null children or failed clones are dropped.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            bool ret = base.copyFrom(cuiObjSrc, true);
            if (ret == false)
            {
                return false;
            }

            WSPopRoot node = cuiObjSrc as WSPopRoot;
            if (node.mWSPops != null && bCopySubNode == true)
            {
                mWSPops = new CuiObjectContainer();
                foreach (CuiObject wsObj in node.mWSPops)
                {
                    CuiObject newObj = null;
                    if (wsObj != null)
                    {
                        if ((newObj = wsObj.clone(Database)) != null)
                        {
                            mWSPops.add(newObj);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a new root in db and fills it through wcopyFrom.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            WSPopRoot newobj = new WSPopRoot(db);
            newobj.wcopyFrom(this);

            return newobj as CuiObject;
        }

        /// <summary>
        /// Rebuilds the children through wclone whenever the source has a container. There is no
        /// flag to skip them.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            bool ret = base.wcopyFrom(cuiObjSrc);
            if (ret == false)
            {
                return false;
            }

            WSPopRoot node = cuiObjSrc as WSPopRoot;
            if (node.mWSPops != null)
            {
                mWSPops = new CuiObjectContainer();
                foreach (CuiObject wsObj in node.mWSPops)
                {
                    CuiObject newObj = null;
                    if (wsObj != null)
                    {
                        if ((newObj = wsObj.wclone(Database)) != null)
                        {
                            mWSPops.add(newObj);
                        }
                    }
                }
            }

            return true;
        }

        #region CuiObject
        /// <summary>
        /// Rejects null, indexes below -1 and anything that is not a WSPop. An index of -1, or one
        /// at or past the count, appends. Otherwise the element lands at nIndex. The revision is
        /// not changed.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null || nIndex < -1)
            {
                return;
            }

            if (!(subElement is WSPop))
            {
                return;
            }

            if (mWSPops == null)
            {
                mWSPops = new CuiObjectContainer();
            }

            if (nIndex >= mWSPops.ChildCount || nIndex == -1)
            {
                mWSPops.add(subElement);
            }
            else
            {
                mWSPops.insertBefore(mWSPops[nIndex], subElement);
            }

        }

        /// <summary>
        /// Returns true only if the object was a child and has been removed.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null && mWSPops != null
                && mWSPops.contains(removeObj))
            {
                mWSPops.remove(removeObj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts "WSPop" entries and "PopMenu" objects by Name alone, whatever bClone is.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj.Name == "WSPop")
            {
                return true;
            }

            // 将快捷菜单映射为响应快捷菜单
            if (obj.Name == "PopMenu")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// obj must be non-null and have a Database with a MenuGroup. The position follows objRef
        /// and bForward, and falls back to the end when objRef is not a child. menuCmdOp is
        /// ignored.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj
            , bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mWSPops == null)
            {
                mWSPops = new CuiObjectContainer();
            }

            string vname = obj.Database.MenuGroup.MenuGroupName;

            CuiObject loadObj = null;
            if (obj.Name == "PopMenu")
            {
                PopMenu pm = obj as PopMenu;
                // A pop menu without a UID is refused.
                if (pm == null || string.IsNullOrEmpty(pm.UID) == true)
                {
                    return false;
                }

                // 快捷菜单与响应快捷菜单 一一对应
                WSPop pobj = getWSPopByPUID(vname, pm.UID);
                // Re-shows an existing entry for the same group and UID, and returns false without
                // inserting or changing the revision.
                if (pobj != null)
                {
                    pobj.Display = "1";

                    return false;
                }

                // The new entry copies only the group and the UID. No position or layout values
                // are taken from the pop menu.
                pobj = new WSPop(Database);

                pobj.init();
                pobj.MenuGroup = vname;
                pobj.pUID = pm.UID;

                loadObj = pobj;
            }
            else
            {
                // No type check on this path: clone through wclone, or move by removing the object
                // first so it is held only once.
                if (bClone == true)
                {
                    loadObj = obj.wclone(Database);
                }
                else
                {
                    mWSPops.remove(obj);
                    loadObj = obj;
                }
            }

            if (mWSPops.contains(objRef) == true)
            {
                if (bForward == true)
                {
                    mWSPops.insertBefore(objRef, loadObj);
                }
                else
                {
                    mWSPops.insertAfter(objRef, loadObj);
                }
            }
            else
            {
                mWSPops.add(loadObj);
            }

            // Only a successful insert reaches this point and marks the root modified.
            ChangeModifiedRev(true);

            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // For a PopMenu, the matching entry is found by its MGroupName and UID. If none
            // matches, the call returns false.
            if (obj.Name == "PopMenu")
            {
                PopMenu pm = obj as PopMenu;
                if (pm != null && pm.UID != null)
                {
                    string pUid = pm.UID;
                    if (!string.IsNullOrEmpty(pUid))
                    {
                        string MenuGroup = pm.MGroupName;
                        WSPop ws = getWSPopByPUID(MenuGroup, pUid);
                        if (ws != null)
                        {
                            ChangeModifiedRev(true);
                            return RemoveSubElement(ws);
                        }
                    }
                }

                return false;
            }

            if (RemoveSubElement(obj) == true)
            {
                ChangeModifiedRev(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds no menu commands.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {

        }
        #endregion

        /// <summary>
        /// Returns the first WSPop whose pUID and MenuGroup both match without regard to case.
        /// Returns null for empty arguments or no container.
        /// </summary>
        public WSPop getWSPopByPUID(string strMenuGroupName, string strPuid)
        {
            if (string.IsNullOrEmpty(strMenuGroupName) || string.IsNullOrEmpty(strPuid)
                          || mWSPops == null)
            {
                return null;
            }

            foreach (WSPop wspop in mWSPops)
            {
                if (wspop != null)
                {
                    if (string.Compare(wspop.pUID, strPuid, true, CultureInfo.InvariantCulture) == 0
                        && string.Compare(wspop.MenuGroup, strMenuGroupName, true, CultureInfo.InvariantCulture) == 0)
                    {
                        return wspop;
                    }
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Root node for WSESW entries. Unlike the other two roots, it does no lookup in the database
    /// set, no fromExternal filtering and no mapping of other object types.
    /// </summary>
    public class WSESWRoot : CuiObject, ICuiWSTreeNode
    {
        /// <summary>
        /// Null until init, read, a copy, AddSubElement or insertCuiObject creates it.
        /// </summary>
        protected CuiObjectContainer mWSESWs = null;

        #region ICuiTreeNode成员
        /// <summary>
        /// True only when the container exists and has at least one child.
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                if (mWSESWs == null)
                {
                    return false;
                }
                if (mWSESWs.ChildCount > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Raw child count. Every non-null child is also listed by SubNodeList.
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                if (mWSESWs == null)
                {
                    return 0;
                }
                return mWSESWs.ChildCount;
            }
        }

        /// <summary>
        /// Returns null when empty. Otherwise every non-null child is listed, and its data is set
        /// to WSESWName's AbcText when a name exists. The typed foreach casts each child to WSESW.
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                if (mWSESWs == null || mWSESWs.ChildCount <= 0)
                {
                    return null;
                }
                List<ICuiTreeNode> SubNodeList = new List<ICuiTreeNode>();
                foreach (WSESW obj in mWSESWs)
                {
                    if (obj != null)
                    {
                        Name en = obj.WSESWName;
                        if (en != null)
                        {
                            obj.setData(en.AbcText);
                        }

                        SubNodeList.Add(obj);
                    }
                }
                return SubNodeList;
            }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region ICuiWSTreeNode成员

        /// <summary>
        /// Exposes the raw container, which may be null.
        /// </summary>
        [Browsable(false)]
        public IEnumerable WSESWs
        {
            get
            {
                return mWSESWs;
            }
        }
        #endregion

        #region CuiObject成员
        /// <summary>
        /// This node holds children, supports WS customisation and cannot be renamed.
        /// </summary>
        [Browsable(false)]
        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
            }
        }
        #endregion
        /// <summary>
        /// mName is fixed to "WSESWRoot", with display data from resource ID_WSNode4.
        /// </summary>
        public WSESWRoot(Database db)
            : base(db)
        {
            mName = "WSESWRoot";

            setData(DbResourceUtil.GetString("ID_WSNode4"));
        }

        /// <summary>
        /// Creates an empty container only if none exists, so calling it again keeps the current
        /// children.
        /// </summary>
        public void init()
        {
            if (mWSESWs == null)
            {
                mWSESWs = new CuiObjectContainer();
            }
        }

        /// <summary>
        /// Writes a "WSESWRoot" node with every non-null child. Nothing is filtered, and the result
        /// is always kOk.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("WSESWRoot", false);
            filer.CurrentNode = node;

            if (mWSESWs != null)
            {
                foreach (CuiObject obj in mWSESWs)
                {
                    if (obj != null)
                    {
                        obj.write(filer);
                    }
                }
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Ignores userRev. Children with no ModifiedRev are bound to this Database, then marked
        /// and recursed into.
        /// </summary>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            if (mWSESWs != null)
            {
                foreach (CuiObject cuiObj in mWSESWs)
                {
                    if (cuiObj != null)
                    {
                        if (cuiObj.ModifiedRev == null)
                        {
                            cuiObj.Database = Database;
                        }

                        cuiObj.ChangeModifiedRev(true);
                        cuiObj.ChangeSubNodesModifiedRev(true);
                    }
                }
            }
        }

        /// <summary>
        /// Base part first, then a fresh container built from child nodes named "WSESW". A failing
        /// child returns its status at once, without seekOwner.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fs = FilerStatus.kOk;
            if ((fs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fs;
            }

            mWSESWs = new CuiObjectContainer();

            // 菜单的响应条
            Node node = filer.seekChild(1);
            // No child node means an empty container and the filer's own status.
            if (node == null)
            {
                return filer.Status;
            }

            for (; node != null; node = filer.nextNode())
            {
                if (node.Name == "WSESW")
                {
                    WSESW wsObj = new WSESW(Database);
                    fs = wsObj.read(filer, cc);
                    if (fs != FilerStatus.kOk)
                    {
                        return fs;
                    }

                    mWSESWs.add(wsObj);
                }
            }

            // Balances the seekChild above.
            filer.seekOwner();

            return FilerStatus.kOk;
        }

        /// <summary>
        /// Returns null for a null database. Otherwise it returns a new root with cloned children.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            if (db == null)
            {
                return null;
            }

            WSESWRoot newObj = new WSESWRoot(db);
            newObj.copyFrom(this, true);
            return newObj as CuiObject;
        }

        /// <summary>
        /// The source must be a WSESWRoot. The base part is always copied with true, and children
        /// are cloned into this root's Database only when bCopySubNode is true. Null children or
        /// failed clones are dropped.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            bool ret = base.copyFrom(cuiObjSrc, true);
            if (ret == false)
            {
                return false;
            }

            WSESWRoot node = cuiObjSrc as WSESWRoot;
            if (node.mWSESWs != null && bCopySubNode == true)
            {
                mWSESWs = new CuiObjectContainer();
                foreach (CuiObject cuiObj in node.mWSESWs)
                {
                    CuiObject newObj = null;
                    if (cuiObj != null)
                    {
                        if ((newObj = cuiObj.clone(Database))
                            != null)
                        {
                            mWSESWs.add(newObj);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a new root in db and fills it through wcopyFrom.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            WSESWRoot newobj = new WSESWRoot(db);
            newobj.wcopyFrom(this);

            return newobj as CuiObject;
        }

        /// <summary>
        /// Always rebuilds the children through wclone when the source has a container.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            bool ret = base.wcopyFrom(cuiObjSrc);
            if (ret == false)
            {
                return false;
            }

            WSESWRoot node = cuiObjSrc as WSESWRoot;
            if (node.mWSESWs != null)
            {
                mWSESWs = new CuiObjectContainer();
                foreach (CuiObject cuiObj in node.mWSESWs)
                {
                    CuiObject newObj = null;
                    if (cuiObj != null)
                    {
                        if ((newObj = cuiObj.wclone(Database))
                            != null)
                        {
                            mWSESWs.add(newObj);
                        }
                    }
                }
            }

            return true;
        }

        #region CuiObject
        /// <summary>
        /// No type check here, unlike the other two roots. An index of -1, or one at or past the
        /// count, appends. Otherwise the element is inserted so it ends up at nIndex. Example: with
        /// 2 children, nIndex 0 puts it first.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null || nIndex < -1)
            {
                return;
            }

            if (mWSESWs == null)
            {
                mWSESWs = new CuiObjectContainer();
            }

            if (nIndex >= mWSESWs.ChildCount || nIndex == -1)
            {
                mWSESWs.add(subElement);
            }
            else
            {
                mWSESWs.insertBefore(mWSESWs[nIndex], subElement);
            }

        }

        /// <summary>
        /// True only when the object was present and removed. The revision is left to the caller.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null && mWSESWs != null
                && mWSESWs.contains(removeObj))
            {
                mWSESWs.remove(removeObj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only objects named "WSESW" may be inserted.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj.Name == "WSESW")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clones through wclone or moves the given object, then places it before or after objRef,
        /// or at the end if objRef is not a child. A move removes the object first so it is not
        /// held twice. Always returns true and marks the root modified.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj
            , bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mWSESWs == null)
            {
                mWSESWs = new CuiObjectContainer();
            }

            CuiObject loadObj = null;
            if (bClone == true)
            {
                loadObj = obj.wclone(Database);
            }
            else
            {
                mWSESWs.remove(obj);
                loadObj = obj;
            }

            if (mWSESWs.contains(objRef) == true)
            {
                if (bForward == true)
                {
                    mWSESWs.insertBefore(objRef, loadObj);
                }
                else
                {
                    mWSESWs.insertAfter(objRef, loadObj);
                }
            }
            else
            {
                mWSESWs.add(loadObj);
            }

            ChangeModifiedRev(true);

            return true;
        }

        /// <summary>
        /// Marks the root modified only when the object was actually removed.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            if (RemoveSubElement(obj) == true)
            {
                ChangeModifiedRev(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds no menu commands.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {

        }

        #endregion

        /// <summary>
        /// Returns the first entry whose CommandName equals strCmdName without regard to case.
        /// Entries with an empty CommandName never match. Returns null for an empty name or no
        /// container.
        /// </summary>
        public WSESW getWSESWObjByCmdName(string strCmdName)
        {
            if (mWSESWs == null || string.IsNullOrEmpty(strCmdName))
            {
                return null;
            }
            foreach (WSESW wse in mWSESWs)
            {
                if (wse != null)
                {
                    if (string.IsNullOrEmpty(wse.CommandName))
                    {
                        continue;
                    }

                    if (string.Compare(wse.CommandName, strCmdName, true, CultureInfo.InvariantCulture) == 0)
                    {
                        return wse;
                    }
                }
            }

            return null;
        }
    }
}
