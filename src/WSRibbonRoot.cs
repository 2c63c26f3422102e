/*
 * Models the ribbon part of a workspace: four display settings kept as strings, and an ordered
 * container of WSRibbonTabSourceReference children. Children are added by read, AddSubElement and
 * insertCuiObject, and removed by RemoveSubElement and removeCuiObject. SubNodeList builds tree
 * labels by resolving each child's menu group and tab id through the database set. write and read
 * store the attributes, then ModifiedRev, then the children as nested XML elements. clone/copyFrom
 * copy children with clone, wclone/wcopyFrom with wclone, and insertions and removals through the
 * Cui object calls mark the root changed with ChangeModifiedRev(true).
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using ZwXML;
using System.Windows;
using ICSharpCode.SharpZipLib.Core;

namespace RaltaRen
{
    /// <summary>
    /// 工作空间中的菜单组
    /// </summary>
    public class WSRibbonRoot : CuiObject, ICuiWSTreeNode
    {
        /// <summary>
        /// 自动隐藏
        /// </summary>
        protected string mAutoHideMode;

        /// <summary>
        /// 锁定
        /// </summary>
        protected string mLockMode;

        /// <summary>
        /// 是否显示面板标题栏（水平）
        /// </summary>
        protected string mShowPanelTitleInHorizontalOrientation;

        /// <summary>
        /// 是否显示面板标题栏（垂直）
        /// </summary>
        protected string mShowPanelTitleInVerticalOrientation;

        /// <summary>
        /// 子节点的项集
        /// </summary>
        protected CuiObjectContainer mWSRibbonTabSourceReferences;



        /// <summary>
        /// 是否有子节点列表
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // Reports false both when the container was never created and when it is empty.
                if(mWSRibbonTabSourceReferences == null)
                {
                    return false;
                }

                if(mWSRibbonTabSourceReferences.ChildCount > 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// 子节点的个数
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount {
            get
            {
                if(mWSRibbonTabSourceReferences == null)
                {
                    return 0;
                }

                return mWSRibbonTabSourceReferences.ChildCount;
            }
        }

        /// <summary>
        /// 子节点列表
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                if(mWSRibbonTabSourceReferences == null)
                {
                    return null;
                }

                // An existing but empty container also yields null, not an empty list.
                if(mWSRibbonTabSourceReferences.ChildCount <= 0)
                {
                    return null;
                }

                List<ICuiTreeNode> retContainer = new List<ICuiTreeNode>();

                // A new list is built on each call. A child is skipped when it is null, is not a
                // WSRibbonTabSourceReference, has a null TabId, has no database or database set to
                // resolve through, or its tab source is not found.
                foreach(CuiObject obj in mWSRibbonTabSourceReferences)
                {
                    if(obj == null)
                    {
                        continue;
                    }

                    WSRibbonTabSourceReference cuiObject = obj as WSRibbonTabSourceReference;

                    if(cuiObject == null)
                    {
                        continue;
                    }

                    string strTabId = cuiObject.TabId;
                    if(strTabId == null)
                    {
                        continue;
                    }

                    Database db = Database;
                    if(db == null)
                    {
                        continue;
                    }

                    IDatabaseSet dbSetCtx = db.DatabaseSetContext;
                    if(dbSetCtx == null)
                    {
                        continue;
                    }

                    // The reference's MenuGroup name selects which database in the set holds the
                    // tab source.
                    Database db0 = dbSetCtx.getDatabaseByName(cuiObject.MenuGroup);
                    if(db0 != null)
                    {
                        bool bTag = false;
                        Database firstDb = dbSetCtx.FirstDatabase;
                        // Tabs that come from any database other than the set's first one are
                        // marked, so their labels get a group suffix.
                        if(!object.ReferenceEquals(firstDb, db0))
                        {
                            bTag = true;
                        }

                        RibbonTabSource ribbonTSource = db0.GetRibbonTabSource(strTabId);
                        if(ribbonTSource == null)
                        {
                            continue;
                        }


                        // The label prefers PropName and falls back to the tab source's Text when
                        // PropName is null or empty.
                        string strN = ribbonTSource.PropName;
                        if(String.IsNullOrEmpty(strN))
                        {
                            strN = ribbonTSource.Text;
                        }
                       
                        // For example, a reference whose MenuGroup "X" resolves to a database that
                        // is not first gets PropName followed by the ID_WSNODE_GROUP format filled
                        // with "X".
                        if(bTag)
                        {
                            strN += string.Format(DbResourceUtil.GetString("ID_WSNODE_GROUP"), cuiObject.MenuGroup);
                        }
                        // The label is stored on the child itself, so reading this property also
                        // updates each listed child's data.
                        cuiObject.setData(strN);
                        retContainer.Add(cuiObject);
                    }
                    else
                    {
                        // When the menu group cannot be resolved, the child is still listed,
                        // labelled with the ID_WSNode1 text plus the group suffix.
                        string strNn = DbResourceUtil.GetString("ID_WSNode1") + 
                            string.Format(DbResourceUtil.GetString("ID_WSNODE_GROUP"), cuiObject.MenuGroup);

                        cuiObject.setData(strNn);
                        retContainer.Add(cuiObject);
                    }
                }

                return retContainer;
            }
        }

        /// <summary>
        /// 设置/读取 是否允许属性表打开
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// 获取 项集
        /// </summary>
        [Browsable(false)]
        public System.Collections.IEnumerable WSRibbonTabSourceReferences
        {
            // Exposes the container as a plain IEnumerable, which RemoveWSPanelSourceRef
            // enumerates.
            get { return mWSRibbonTabSourceReferences; }
        }

        /// <summary>
        /// 获取或设置 自动隐藏
        /// </summary>
        [Browsable(false)]
        public string AutoHideMode
        {
            get { return mAutoHideMode; }
            set { mAutoHideMode = value; }
        }

        /// <summary>
        /// 获取或设置 锁定模式
        /// </summary>
        [Browsable(false)]
        public string LockMode
        {
            get { return mLockMode; }
            set { mLockMode = value; }
        }

        /// <summary>
        /// 获取或设置 是否显示面板标题栏（水平）
        /// </summary>
        [Browsable(false)]
        public string ShowPanelTitleInHorizontalOrientation
        {
            get { return mShowPanelTitleInHorizontalOrientation; }
            set { mShowPanelTitleInHorizontalOrientation = value; }
        }

        /// <summary>
        /// 获取或设置 是否显示面板标题栏（垂直）
        /// </summary>
        [Browsable(false)]
        public string ShowPanelTitleInVerticalOrientation
        {
            get { return mShowPanelTitleInVerticalOrientation; }
            set { mShowPanelTitleInVerticalOrientation = value; }
        }

        /// <summary>
        /// 获取或设置 是否显示面板标题栏（水平）
        /// </summary>
        [Browsable(false)]
        public bool BShowPanelTitleInHorizontalOrientation
        {
            get
            {
                // Convert.ToBoolean returns false for null, accepts "true"/"false" in any case,
                // and throws FormatException for any other text.
                return Convert.ToBoolean(mShowPanelTitleInHorizontalOrientation);
            }
            set
            {
                // bool.ToString stores "True" or "False"; init stores lowercase "true"; the getter
                // parses both.
                mShowPanelTitleInHorizontalOrientation = value.ToString();
            }
        }

        /// <summary>
        /// 获取或设置 是否显示面板标题栏（垂直）
        /// </summary>
        [Browsable(false)]
        public bool BShowPanelTitleInVerticalOrientation
        {
            get
            {
                return Convert.ToBoolean(mShowPanelTitleInVerticalOrientation);
            }
            set
            {
                mShowPanelTitleInVerticalOrientation = value.ToString();
            }
        }


        /// <summary>
        /// 元素节点是叶节点？ 
        /// </summary>
        [Browsable(false)]
        public override bool IsContainer
        {
            get
            {
                // Marks this node as holding children in the tree, unlike the leaf reference
                // nodes.
                return true;
            }
        }

        /// <summary>
        /// 是否支持工作空间的树自定义 
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 重命名
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
            }
        }



        public WSRibbonRoot(Database db) : base(db)
        {
            mName = "WSRibbonRoot";
            // The node's display text comes from the resource string ID_INFO3722.
            setData(DbResourceUtil.GetString("ID_INFO3722"));
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // Default settings for a new root: no auto-hide, no lock, panel titles shown in both
            // orientations.
            mAutoHideMode = "NONE";
            mLockMode = "NONE";
            mShowPanelTitleInHorizontalOrientation = "true";
            mShowPanelTitleInVerticalOrientation = "true";
            ModifiedRev = new ModifiedRev(Database);
            if(ModifiedRev != null)
            {
                ModifiedRev.init();
            }


            // An existing container is kept, so calling init again does not drop children already
            // added.
            if(mWSRibbonTabSourceReferences == null)
            {
                mWSRibbonTabSourceReferences = new CuiObjectContainer();
            }
        }

        /// <summary>
        /// 写
        /// </summary> 
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Attributes are written only when non-null; the filer then moves into this node so
            // ModifiedRev and the children nest inside it, in that order.
            ZwXML.Node node = filer.createAndAddNode("WSRibbonRoot", false); //<WSRibbonRoot>
            if(AutoHideMode != null)
            {
                node.setAttribute("AutoHideMode", null, AutoHideMode.ToString());
            }

            if(LockMode != null)
            {
                node.setAttribute("LockMode", null, LockMode.ToString());
            }

            if(ShowPanelTitleInHorizontalOrientation != null)
            {
                node.setAttribute("ShowPanelTitleInHorizontalOrientation", null, ShowPanelTitleInHorizontalOrientation.ToString());
            }

            if(ShowPanelTitleInVerticalOrientation != null)
            {
                node.setAttribute("ShowPanelTitleInVerticalOrientation", null, ShowPanelTitleInVerticalOrientation.ToString());
            }


            filer.CurrentNode = node;
            if(ModifiedRev == null)
            {
                // A missing ModifiedRev is created so that it is always written before the
                // children.
                mModifiedRev = new ModifiedRev(Database); //<ModifiedRev>
            }
            if(mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }

            if(mWSRibbonTabSourceReferences != null)
            {
                // Children are written in container order, which read rebuilds in the same order;
                // null entries are skipped.
                foreach(CuiObject obj in mWSRibbonTabSourceReferences)
                {
                    if(obj != null)
                    {
                        obj.write(filer);
                    }
                }
            }

            // Returns the filer to the parent level after all children are written.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 修改子节点的ModifiedRev
        /// </summary>
        /// <param name="userRev"></param>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            if(mWSRibbonTabSourceReferences != null)
            {
                foreach(CuiObject obj in mWSRibbonTabSourceReferences)
                {
                    if(obj != null)
                    {
                        // A child with no ModifiedRev is given this root's Database before it is
                        // marked changed.
                        if(obj.ModifiedRev == null)
                        {
                            obj.Database = Database;
                        }
                        // Each child is marked changed and then asked to mark its own sub nodes,
                        // so the change spreads down the whole subtree.
                        obj.ChangeModifiedRev(true);

                        // 左面板子节点
                        obj.ChangeSubNodesModifiedRev(true);
                    }
                }
            }
        }

        /// <summary>
        /// 读
        /// </summary> 
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fs = FilerStatus.kOk;
            // Base state is read first; any failure status is returned and no attributes here are
            // read.
            if((fs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fs;
            }

            AutoHideMode = filer.CurrentNode.getAttribute("AutoHideMode", null);
            LockMode = filer.CurrentNode.getAttribute("LockMode", null);
            ShowPanelTitleInHorizontalOrientation = filer.CurrentNode.getAttribute("ShowPanelTitleInHorizontalOrientation", null);
            ShowPanelTitleInVerticalOrientation = filer.CurrentNode.getAttribute("ShowPanelTitleInVerticalOrientation", null);


            // The container is replaced on every read, so children held before the read are
            // dropped even when the node has none.
            mWSRibbonTabSourceReferences = new CuiObjectContainer();

            // With no child nodes the method returns here, leaving an empty container and the
            // earlier ModifiedRev.
            Node child = filer.seekChild(1);
            if(child == null)
            {
                return filer.Status;
            }

            while(child != null)
            {
                if(child.Name == "ModifiedRev")
                {
                    mModifiedRev = new ModifiedRev(Database);
                    if((fs = mModifiedRev.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return fs;
                    }
                }
                else if(child.Name == "WSRibbonTabSourceReference")
                {
                    WSRibbonTabSourceReference cuiPanelSourceReference = new WSRibbonTabSourceReference(Database);
                    // A child that fails to read stops the whole read; children read before it
                    // stay in the container.
                    if((fs = cuiPanelSourceReference.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return fs;
                    }

                    mWSRibbonTabSourceReferences.add(cuiPanelSourceReference);
                }

                // Child elements with other names are stepped over without being read.
                child = filer.nextNode();
            }

            filer.seekOwner();
            // After the loop the result is kOk, whatever the filer's status is.
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 克隆Cui对象
        /// </summary>
        /// <param name="db">拥有的数据库对象</param>
        /// <returns>克隆后的Cui对象</returns>
        public override CuiObject clone(Database db)
        {
            // A null target database gives null instead of a copy.
            if(db == null)
            {
                return null;
            }

            WSRibbonRoot cuiObj = new WSRibbonRoot(db);

            cuiObj.copyFrom(this, true);

            return cuiObj;
        }

        /// <summary>
        /// 拷贝cuiObjSrc到当前对象
        /// </summary>
        /// <param name="cuiObjSrc">被拷贝的Cui对象</param>
        /// <returns>是否成功</returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base copy is always asked to include sub nodes, whatever value bCopySubNode has.
            if(!base.copyFrom(cuiObjSrc, true))
            {
                return false;
            }

            WSRibbonRoot objSrc = cuiObjSrc as WSRibbonRoot;

            AutoHideMode = objSrc.AutoHideMode;
            LockMode = objSrc.LockMode;
            ShowPanelTitleInHorizontalOrientation = objSrc.ShowPanelTitleInHorizontalOrientation;
            ShowPanelTitleInVerticalOrientation = objSrc.ShowPanelTitleInVerticalOrientation;

            if(objSrc.ModifiedRev != null)
            {
                // ModifiedRev is cloned into this object's Database. When the source has none, the
                // current value is left in place.
                ModifiedRev = objSrc.ModifiedRev.clone(Database) as ModifiedRev;
            }

            // 子节点的项集
            if(objSrc.mWSRibbonTabSourceReferences != null && bCopySubNode)
            {
                mWSRibbonTabSourceReferences = new CuiObjectContainer();
                foreach(CuiObject obj in objSrc.mWSRibbonTabSourceReferences)
                {
                    CuiObject objClone = null;
                    if(obj != null)
                    {
                        // Each child is cloned into this object's Database; null children and null
                        // clones are left out.
                        objClone = obj.clone(Database);
                        if(objClone != null)
                        {
                            mWSRibbonTabSourceReferences.add(objClone);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 克隆Cui对象
        /// </summary>
        /// <param name="db">拥有的数据库对象</param>
        /// <returns>克隆后的Cui对象</returns>
        public override CuiObject wclone(Database db)
        {
            // A null target database gives null instead of a copy.
            if(db == null)
            {
                return null;
            }

            WSRibbonRoot cuiObj = new WSRibbonRoot(db);

            cuiObj.wcopyFrom(this);

            return cuiObj;
        }

        /// <summary>
        /// 拷贝cuiObjSrc到当前对象
        /// </summary>
        /// <param name="cuiObjSrc">被拷贝的Cui对象</param>
        /// <returns>是否成功</returns>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            // The base wcopy must succeed before any field here is changed.
            if(!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }

            WSRibbonRoot objSrc = cuiObjSrc as WSRibbonRoot;

            AutoHideMode = objSrc.AutoHideMode;
            LockMode = objSrc.LockMode;
            ShowPanelTitleInHorizontalOrientation = objSrc.ShowPanelTitleInHorizontalOrientation;
            ShowPanelTitleInVerticalOrientation = objSrc.ShowPanelTitleInVerticalOrientation;

            if(objSrc.ModifiedRev != null)
            {
                ModifiedRev = objSrc.ModifiedRev.wclone(Database) as ModifiedRev;
            }

            // 子节点的项集
            if(objSrc.mWSRibbonTabSourceReferences != null)
            {
                // Unlike copyFrom, children are always copied here. Each goes through wclone so it
                // follows that copy mode.
                mWSRibbonTabSourceReferences = new CuiObjectContainer();
                foreach(CuiObject obj in objSrc.mWSRibbonTabSourceReferences)
                {
                    CuiObject objClone = null;
                    if(obj != null)
                    {
                        objClone = obj.wclone(Database);
                        if(objClone != null)
                        {
                            mWSRibbonTabSourceReferences.add(objClone);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 增加子元素
        /// </summary>
        /// <param name="subElement">要添加的子元素</param>
        /// <param name="nIndex">添加到列表中的位置，若为-1则添加到最后</param>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // Null elements and indexes below -1 are ignored without any signal to the caller.
            if(subElement == null || nIndex < -1)
            {
                return;
            }

            // Only WSRibbonTabSourceReference objects are accepted; anything else is dropped
            // silently.
            WSRibbonTabSourceReference pSubElement = subElement as WSRibbonTabSourceReference;
            if(pSubElement == null)
            {
                return;
            }

            if(mWSRibbonTabSourceReferences == null)
            {
                mWSRibbonTabSourceReferences = new CuiObjectContainer();
            }

            // With three children, nIndex 1 puts the new element before the old second child,
            // making it index 1. nIndex 3, 5 or -1 appends it at the end.
            if(nIndex >= mWSRibbonTabSourceReferences.ChildCount || nIndex == -1)
            {
                mWSRibbonTabSourceReferences.add(subElement);
            }
            else
            {
                mWSRibbonTabSourceReferences.insertBefore(mWSRibbonTabSourceReferences[nIndex], subElement);
            }


            // This path does not mark the root as modified, unlike insertCuiObject.
            return;
        }

        /// <summary>
        /// 移除子元素
        /// </summary>
        /// <param name="removeObj">要移除的子元素</param>
        /// <returns>true:成功，false:退出</returns>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if(removeObj == null)
            {
                return false;
            }

            if(mWSRibbonTabSourceReferences == null)
            {
                return false;
            }

            // Returns false when the object is not a direct child, so callers can tell whether
            // anything was removed.
            if(!mWSRibbonTabSourceReferences.contains(removeObj))
            {
                return false;
            }
            mWSRibbonTabSourceReferences.remove(removeObj);

            return true;
        }

        /// <summary>
        /// 确定是否可以插入cui对象
        /// </summary>
        /// <param name="obj">节点对象</param>
        /// <param name="bClone">是否拷贝节点</param>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if(obj == null)
            {
                return false;
            }

            // 是否为WSRibbonTabSourceReference
            if(obj.Name != "WSRibbonTabSourceReference")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///  插入面板分类
        /// </summary>
        /// <param name="objRef">参考对象</param>
        /// <param name="obj">要插入的对象</param>
        /// <param name="bForward">true:插入到objRef前，false:插入到objRef后</param>
        /// <returns>true:成功。false:失败</returns>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            // The container is created on demand so insertion works on a root that was never
            // initialised or read.
            if(mWSRibbonTabSourceReferences == null)
            {
                mWSRibbonTabSourceReferences = new CuiObjectContainer();
            }


            // obj, its Database and that database's MenuGroup must be non-null, since each is
            // dereferenced here.
            string strCurMGName = obj.Database.MenuGroup.MenuGroupName;
            CuiObject objTemp = null;
            // 移动时不拷贝
            if(bClone)
            {
                // A copy is made with wclone into this root's Database, leaving the source object
                // where it is.
                objTemp = obj.wclone(Database);
            }
            else
            {
                // For a move, obj is first taken out of the container so it is not held twice. If
                // obj is also objRef, it is then no longer found and goes to the end.
                mWSRibbonTabSourceReferences.remove(obj);
                objTemp = obj;
            }

            // When objRef is not a child, the object is appended instead of placed beside it.
            if(mWSRibbonTabSourceReferences.contains(objRef))
            {
                if(bForward)
                {
                    mWSRibbonTabSourceReferences.insertBefore(objRef, objTemp);
                }
                else
                {
                    mWSRibbonTabSourceReferences.insertAfter(objRef, objTemp);
                }
            }
            else
            {
                mWSRibbonTabSourceReferences.add(objTemp);
            }


            // Every insertion marks the root as changed, and the method always reports success.
            ChangeModifiedRev(true);
            return true;
        }

        /// <summary>
        /// 移除cui对象
        /// </summary>
        /// <param name="obj">节点对象</param>
        /// <returns>true:成功，false:退出</returns>
        public override bool removeCuiObject(CuiObject obj)
        {
            // 移除的为RibbonTabSource
            if(obj.Name == "RibbonTabSource")
            {
                // 1.判断当前工作空间是否引用了RibbonTabSource
                RibbonTabSource objTemp = obj as RibbonTabSource;
                if(objTemp != null)
                {
                    if(objTemp.UID != null)
                    {
                        string strUID = objTemp.UID;
                        if(!String.IsNullOrEmpty(strUID))
                        {
                            string strMGName = obj.MGroupName;
                            // The tab source's UID is matched against each reference's TabId
                            // within the same menu group.
                            WSRibbonTabSourceReference refTabSource = getWSRTabSourRefByTabId(strMGName, strUID);
                            if(refTabSource != null)
                            {
                                if(RemoveSubElement(refTabSource))
                                {
                                    ChangeModifiedRev(true);
                                    return true;
                                }
                            }
                        }
                    }
                }
                // A RibbonTabSource that no child references, or whose UID is empty, gives false.
                return false;
            }

            // 删除克隆的，被复制的节点
            if(RemoveSubElement(obj) == true)
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 得到Cui对象的菜单命令
        /// </summary>
        /// <param name="cmds">菜单命令容器</param>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
        }

        /// <summary>
        /// 通过面板分类ID得到WSRibbonTabSourceReference
        /// </summary>
        /// <param name="strMenuGroupName">菜单组名称</param>
        /// <param name="strTabId">分类ID</param>
        /// <param name="tag">索引</param>
        public WSRibbonTabSourceReference getWSRTabSourRefByTabId(string strMenuGroupName, string strTabId, object tag = null)
        {
            // An empty group name or tab id, or a missing container, gives null.
            if(string.IsNullOrEmpty(strMenuGroupName) || string.IsNullOrEmpty(strTabId) || mWSRibbonTabSourceReferences == null)
            {
                return null;
            }

            foreach(WSRibbonTabSourceReference obj in mWSRibbonTabSourceReferences)
            {
                // Group name and tab id are compared ignoring case with the invariant culture, so
                // "main" matches "MAIN".
                if(obj != null && string.Compare(obj.MenuGroup, strMenuGroupName, true, System.Globalization.CultureInfo.InvariantCulture) == 0 &&
                    string.Compare(obj.TabId, strTabId, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    // When no tag is given, or the matching child has no tag, the first group and
                    // id match wins. Otherwise the tags must be Equal, and a mismatch keeps the
                    // search going.
                    if(tag == null || obj.getTag() == null)
                    {
                        return obj;
                    }
                    else if(tag.Equals(obj.getTag()))
                    {
                        return obj;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// 移除工作空间中的RibbonTab引用
        /// </summary>
        public bool RemoveWSPanelSourceRef(CuiObject removeObj)
        {
            if(removeObj == null)
            {
                return false;
            }

            if(WSRibbonTabSourceReferences == null)
            {
                return false;
            }


            bool bRu = false;
            // 工作空间->面板分组引用->面板源引用->RibbonTab->RibbonPanel

            foreach(WSRibbonTabSourceReference objRibbon in WSRibbonTabSourceReferences)
            {
                if(objRibbon != null)
                {
                    // Each child reference is asked to remove the object from its own sub
                    // elements, and the search stops at the first one that reports success.
                    bRu = objRibbon.RemoveSubElement(removeObj);
                    if(bRu == true)
                    {
                        break;
                    }
                }
            }

            // False when no child held the object.
            return bRu;
        }
    }
}
