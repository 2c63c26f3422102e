/*
 * Holds the workspace part of a customization database. That is a config root, whose
 * WorkspaceConfig entries are the visible tree children, and a separate container of Workspace
 * objects used by write, copy and the command lookup. The two are kept paired by workspace name:
 * removing a config removes the matching Workspace, and insertCuiObject can add a Workspace next
 * to an inserted config. Reading builds both from XML child elements, and writing emits the config
 * root followed by each workspace. A root made by the constructor alone has neither part until
 * init or read creates them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using RaltaRen;

using System.Resources;

using ZwXML;
using System.Text;


namespace RaltaRen
{
    /// <summary>
    /// 工作空间根节点类
    /// </summary>
    public class WorkspaceRoot : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        /// <summary>
        /// Namespace values written on the root element; read replaces them with the file's
        /// attributes, falling back to the standard XML Schema instance and schema namespaces.
        /// </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";
        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";

        /// <summary>
        /// A scratch list that SubNodeList rebuilds on every call to hand the tree; the config
        /// container, not this list, holds the real children.
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes;
        /// <summary>
        /// Supplies the tree children through its WorkspaceConfigs container.
        /// </summary>
        protected WorkspaceConfigRoot workspaceConfigRoot;
        /// <summary>
        /// Workspace objects paired with configs by name; write, copyFrom and getWSESWObjByCmdName
        /// walk this container.
        /// </summary>
        protected CuiObjectContainer mWorkspaces;

        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // Children are the config root's entries, so a missing config root, or a
                // WorkspaceConfigs value that is not a CuiObjectContainer, both count as having no
                // children.
                WorkspaceConfigRoot pWSConfigRoot = workspaceConfigRoot;
                if (pWSConfigRoot == null)
                {
                    return false;
                }
                object pWorkspaceConfigscObj = pWSConfigRoot.WorkspaceConfigs;
                CuiObjectContainer pWorkspaceConfigs = pWorkspaceConfigscObj as CuiObjectContainer;
                if (pWorkspaceConfigs == null)
                {
                    return false;
                }
                if (pWorkspaceConfigs.ChildCount > 0)
                {
                    return true;
                }
                return false;
            }
        }
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                // Same rule as HasSubNode, giving 0 in both missing cases.
                WorkspaceConfigRoot pWSConfigRoot = workspaceConfigRoot;
                if (pWSConfigRoot == null)
                {
                    return 0;
                }
                object pWorkspaceConfigscObj = pWSConfigRoot.WorkspaceConfigs;
                CuiObjectContainer pWorkspaceConfigs = pWorkspaceConfigscObj as CuiObjectContainer;
                if (pWorkspaceConfigs == null)
                {
                    return 0;
                }
                return pWorkspaceConfigs.ChildCount;
            }
        }
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                // Returns null, not an empty list, when there is no config container, so callers
                // must check before iterating.
                WorkspaceConfigRoot pWSConfigRoot = workspaceConfigRoot;
                if (pWSConfigRoot == null)
                {
                    return null;
                }
                object pWorkspaceConfigscObj = pWSConfigRoot.WorkspaceConfigs;
                CuiObjectContainer pWorkspaceConfigs = pWorkspaceConfigscObj as CuiObjectContainer;
                if (pWorkspaceConfigs == null)
                {
                    return null;
                }
                if (m_SubNodes == null)
                {
                    m_SubNodes = new List<ICuiTreeNode>();
                }
                // The same list object is cleared and refilled on each call, so a list obtained
                // earlier changes under its holder whenever this getter runs again.
                m_SubNodes.Clear();
                foreach (WorkspaceConfig pWScofig in pWorkspaceConfigs)
                {
                    if (pWScofig != null)
                    {
                        Name pWSName = pWScofig.WorkspaceName;
                        if (pWSName != null)
                        {
                            // Each config's tree label is refreshed from its workspace name before
                            // it is handed out; a config without a name keeps its previous label.
                            pWScofig.setData(pWSName.AbcText);
                        }
                        m_SubNodes.Add(pWScofig);
                    }
                }
                return m_SubNodes;
            }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return false;
            }
        }

        #region ICuiInformation 成员

        public string Information
        {
            get
            {
                string strDescription = DbResourceUtil.GetString("ID_INFO3639");
                string strIntroduce = DbResourceUtil.GetString("ID_INFO3707");
                // Description and introduction are joined by one blank line.
                string strAllInfo = strDescription + "\n\n" + strIntroduce;
                return strAllInfo;
            }
        }

        public string InfoTitle
        {
            get
            {
                // Uses the same resource key as the constructor's label, so the title matches the
                // tree label.
                return DbResourceUtil.GetString("ID_INFO3005");
            }
        }

        #endregion

        [Browsable(false)]
        public System.Collections.IEnumerable Workspaces
        {
            get
            {
                // Null until init, read, copyFrom, AddSubElement or insertCuiObject creates the
                // container.
                return mWorkspaces;
            }
        }

        [Browsable(false)]
        public WorkspaceConfigRoot WorkspaceConfigRoot
        {
            get
            {
                return workspaceConfigRoot;
            }
            set
            {
                workspaceConfigRoot = value;
            }
        }

        [Browsable(false)]
        public string XmlnsXsi
        {
            get
            {
                return mXmlnsXsi;
            }
            set
            {
                mXmlnsXsi = value;
            }
        }

        [Browsable(false)]
        public string XmlnsXsd
        {
            get
            {
                return mXmlnsXsd;
            }
            set
            {
                mXmlnsXsd = value;
            }
        }

        [Browsable(false)]
        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get
            {
                return false;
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
        
        [Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get
            {
                return true;
            }
        }

        public WorkspaceRoot(Database db)
            : base(db)
        {
            mName = "WorkspaceRoot";
            setData(DbResourceUtil.GetString("ID_INFO3005"));
        }

        /// <summary>
        /// 初始化节点
        /// </summary>
        public void init()
        {
            // Replaces both parts with empty ones, dropping any earlier configs and workspaces.
            // insertCuiObject returns false while there is no config root.
            workspaceConfigRoot = new WorkspaceConfigRoot(Database);
            mWorkspaces = new CuiObjectContainer();
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fs = FilerStatus.kOk;
            // The base read runs first, and any non-kOk status is returned unchanged before this
            // root's fields are touched.
            if ((fs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fs;
            }
            //workspace root 属性
            mXmlnsXsi = filer.CurrentNode.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // Like the xsi attribute above, a missing xsd attribute falls back to the standard
            // schema namespace given as the default.
            mXmlnsXsd = filer.CurrentNode.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            // The workspace container is replaced before children are parsed, so reading never
            // appends to earlier workspaces. The config root is replaced only when the file has a
            // WorkspaceConfigRoot element.
            mWorkspaces = new CuiObjectContainer();
            //解析节点
            var node = filer.seekChild(1);
            // With no child elements the filer's status is returned at once, leaving an empty
            // workspace container.
            if (node == null)
            {
                return filer.Status;
            }
            // Elements with other names are skipped. Each recognized child reads itself from the
            // filer, and the first failing child stops the read with its status, keeping the
            // workspaces read so far.
            for (; node != null; node = filer.nextNode())
            {
                //WorkspaceConfigRoot
                if (node.Name == "WorkspaceConfigRoot")
                {
                    // A second WorkspaceConfigRoot element would replace the one read before it.
                    workspaceConfigRoot = new WorkspaceConfigRoot(Database);
                    if ((fs = workspaceConfigRoot.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return fs;
                    }
                }
                //Workspace
                else if (node.Name == "Workspace")
                {
                    Workspace ws = new Workspace(Database);
                    if ((fs = ws.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return fs;
                    }
                    mWorkspaces.add(ws);
                }
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The namespace attributes are written in the xmlns namespace, and a null value omits
            // that attribute entirely.
            ZwXML.Node wsRootNode = filer.createAndAddNode("WorkspaceRoot", true);
            if (mXmlnsXsi != null)
            {
                wsRootNode.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
            }
            if (mXmlnsXsd != null)
            {
                wsRootNode.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            }
            // Making the new element current before the children write places their elements
            // inside it.
            filer.CurrentNode = wsRootNode;
            //WorkspaceConfigRoot
            if (workspaceConfigRoot != null)
            {
                // The config root is written before the workspaces; read accepts the two kinds in
                // any order, since it dispatches on each element's name.
                workspaceConfigRoot.write(filer);
            }
            //Workspaces
            if (mWorkspaces != null)
            {
                // Workspaces are written in container order, with null entries skipped.
                foreach (CuiObject elem in mWorkspaces)
                {
                    if (elem != null)
                    {
                        elem.write(filer);
                    }
                }
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            // Without a target database no copy is made and null is returned. Otherwise a new root
            // in db takes copies of both parts through copyFrom.
            if (db == null)
            {
                return null;
            }
            WorkspaceRoot dst = new WorkspaceRoot(db);
            dst.copyFrom(this, true);
            return dst;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base copy is always asked to include sub nodes whatever bCopySubNode says, and a
            // failed base copy stops before any field here changes.
            if (base.copyFrom(cuiObjSrc, true) == false)
            {
                return false;
            }
            WorkspaceRoot pSrc = cuiObjSrc as WorkspaceRoot;
            XmlnsXsi = pSrc.XmlnsXsi;
            XmlnsXsd = pSrc.XmlnsXsd;
            // The config root is cloned into this root's own Database rather than shared. When the
            // source has none, this root keeps its current config root.
            if (pSrc.WorkspaceConfigRoot != null)
            {
                WorkspaceConfigRoot = pSrc.WorkspaceConfigRoot.clone(Database) as WorkspaceConfigRoot;
            }
            //Workspace容器
            if (pSrc.mWorkspaces != null && bCopySubNode)
            {
                // Only when bCopySubNode is true is the whole container replaced. Each non-null
                // source workspace is cloned into this root's database, and a clone that returns
                // null is dropped.
                mWorkspaces = new CuiObjectContainer();
                //每个Workspace
                foreach (CuiObject elem in pSrc.mWorkspaces)
                {
                    CuiObject pNewElem = null;
                    if (elem != null)
                    {
                        if ((pNewElem = elem.clone(Database)) != null)
                        {
                            mWorkspaces.add(pNewElem);
                        }
                    }
                }
            }
            return true;
        }

        //此节点下增加子节点
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // A null element or an index below -1 is ignored. An index of -1, or one at or past
            // the end, appends; an index inside the range inserts before the element there. With
            // three workspaces, 1 places the new one second and 5 places it last.
            if (subElement == null || nIndex < -1)
            {
                return;
            }
            if (mWorkspaces == null)
            {
                mWorkspaces = new CuiObjectContainer();
            }

            if (nIndex >= mWorkspaces.ChildCount || nIndex == -1)
            {
                mWorkspaces.add(subElement);
            }
            else
            {
                mWorkspaces.insertBefore(mWorkspaces[nIndex], subElement);
            }
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Looks for the first Workspace whose name text equals the config's name text exactly,
            // with case counting. The pair is removed only when both sit in their containers;
            // otherwise nothing changes and false is returned.
            if (removeObj != null && mWorkspaces != null && workspaceConfigRoot != null)
            {
                Workspace pWS = null;
                WorkspaceConfig pWSConfig = removeObj as WorkspaceConfig;
                foreach (Workspace ws in mWorkspaces)
                {
                    if (ws == null)
                    {
                        continue;
                    }
                    if (ws.WorkspaceName.AbcText == pWSConfig.WorkspaceName.AbcText)
                    {
                        pWS = ws;
                        break;
                    }
                }
                if (pWS != null)
                {
                    CuiObjectContainer pWSConfigs = workspaceConfigRoot.WorkspaceConfigs as CuiObjectContainer;
                    if (pWSConfigs.contains(pWSConfig) && mWorkspaces.contains(pWS))
                    {
                        pWSConfigs.remove(pWSConfig);
                        mWorkspaces.remove(pWS);
                        return true;
                    }
                }
            }
            return false;
        }
        //是否能够插入相应CuiObject
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // Only objects whose Name is "WorkspaceConfig" may be inserted; bClone does not affect
            // the answer.
            if (obj == null)
            {
                return false;
            }
            if (obj.Name == "WorkspaceConfig")
            {
                return true;
            }
            return false;
        }
        //将CuiObject插入到指定CuiObject之前（之后）
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            // Here the runtime type decides, while canInsertCuiObject decides by the Name string.
            if (WorkspaceConfigRoot == null || !(obj is WorkspaceConfig))
            {
                return false;
            }
            CuiObjectContainer pWorkspaceConfigs = WorkspaceConfigRoot.WorkspaceConfigs as CuiObjectContainer;
            if (pWorkspaceConfigs == null)
            {
                return false;
            }
            if (mWorkspaces == null)
            {
                mWorkspaces = new CuiObjectContainer();
            }
            CuiObject pNodeNewObj = null;
            // Copy keeps the original in place and inserts a wclone in this root's database,
            // marked modified along with its sub nodes. Move first takes the object out of the
            // config container, so the insert below does not list it twice.
            if (bClone) // 如果需要保留参照对象
            {
                pNodeNewObj = obj.wclone(Database);
                pNodeNewObj.ChangeModifiedRev(true);
                pNodeNewObj.ChangeSubNodesModifiedRev(true);
            }
            else // 如过是移动操作
            {
                pWorkspaceConfigs.remove(obj);
                pNodeNewObj = obj;
            }

            // When objRef is not one of the configs, the new config goes to the end.
            if (pWorkspaceConfigs.contains(objRef))// 如果所属节点包含当前参照节点
            {
                if (bForward)
                {
                    pWorkspaceConfigs.insertBefore(objRef, pNodeNewObj);
                }
                else
                {
                    pWorkspaceConfigs.insertAfter(objRef, pNodeNewObj);
                }
            }
            else // 不包含当前参照节点
            {
                pWorkspaceConfigs.add(pNodeNewObj);
            }

            // 添加对应的Workspace
            Workspace ws = new Workspace(Database);
            // The new Workspace copies the database's workspace named by the config's PropName. It
            // is added unless a held workspace has the same UID, and a config without a database
            // gets none.
            if (pNodeNewObj.Database != null)
            {
                ws.copyFrom(pNodeNewObj.Database.GetWorkspace(pNodeNewObj.PropName), true);
                bool bContin = false;
                foreach (object obj2 in mWorkspaces)
                {
                    var existWS = obj2 as Workspace;
                    if (existWS != null && existWS.UID == ws.UID)
                    {
                        bContin = true;
                    }
                }
                if (!bContin)
                {
                    mWorkspaces.add(ws);
                }
            }

            // Marks this root modified after either the copy or the move path.
            ChangeModifiedRev(true);

            return true;
        }
        //移除相应CuiObject
        public override bool removeCuiObject(CuiObject obj)
        {
            // The root is marked modified only when a config and its workspace were actually
            // removed.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            if (cmds != null)
            {
                // The new-workspace command is offered whenever a list is given, independent of
                // this root's contents.
                NewWorkSpaceMenuCmd cmdNewWorkSpace = new NewWorkSpaceMenuCmd(this);
                if (cmdNewWorkSpace != null)
                {
                    cmds.Add(cmdNewWorkSpace);
                }
            }
        }

        public WSESW getWSESWObjByCmdName(string strWsName, string strCmdName)
        {
            // Finds the first workspace whose name matches strWsName, ignoring case under the
            // invariant culture, and delegates the command lookup to it; "work" finds a workspace
            // named "WORK". A missing container, an empty argument or no matching workspace gives
            // null.
            if (Workspaces == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(strWsName) || string.IsNullOrEmpty(strCmdName))
            {
                return null;
            }

            Workspace fworkSpace = null;
            foreach (Workspace workSpace in Workspaces)
            {
                if (workSpace != null)
                {
                    if (workSpace.WorkspaceName != null)
                    {
                        string strTmpWsName = workSpace.WorkspaceName.AbcText;
                        if (!string.IsNullOrEmpty(strTmpWsName))
                        {
                            if (string.Compare(strTmpWsName, strWsName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                            {
                                fworkSpace = workSpace;
                                break;
                            }
                        }
                    }
                }
            }
            if (fworkSpace == null)
            {
                return null;
            }

            return fworkSpace.getWSESWObjByCmdName(strCmdName);
        }
    }
}
