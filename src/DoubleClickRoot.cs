/*
 * The root of the double-click tree: it owns an ordered container of DoubleClickAction objects and
 * the two XML namespace declarations written on the root element. The tree view lists the actions,
 * each labelled with its Name text. read rewinds the filer, reads the root element and then reads
 * every child element as an action. write emits the root element with each action inside it.
 * Insertion accepts an action, or a MenuItem that gets wrapped in a new, automatically named
 * action, and places it before or after a reference action or at the end.
 */
using System.Collections.Generic;
using System.Text;

namespace RaltaRen
{
    public class DoubleClickRoot : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        /// <summary>
        /// Stays null until read, AddSubElement or insertCuiObject creates it; every accessor
        /// treats null as "no actions".
        /// </summary>
        protected CuiObjectContainer mDoubleClickActions = null;

        /// <summary>
        /// Defaults give a new root the standard schema-instance and schema namespace declarations.
        /// read replaces them with the file's values, or these same defaults when the attributes
        /// are missing.
        /// </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";
        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";


        #region ICuiTreeNode
        //是否有子节点
        [System.ComponentModel.Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                if (mDoubleClickActions == null)
                    return false;

                if (mDoubleClickActions.ChildCount > 0)
                    return true;

                return false;
            }
        }
        //子节点数量
        [System.ComponentModel.Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                if (mDoubleClickActions == null)
                    return 0;

                return mDoubleClickActions.ChildCount;
            }
        }
        //子节点
        [System.ComponentModel.Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            // Builds a fresh list on each call and sets each action's tree label to its Name text.
            // The foreach casts every element, so the container must hold only DoubleClickAction
            // objects, which AddSubElement enforces.
            get
            {
                if (mDoubleClickActions == null)
                    return null;


                List<ICuiTreeNode> nodes = new List<ICuiTreeNode>();
                foreach (DoubleClickAction action in mDoubleClickActions)
                {
                    if (action != null)
                    {
                        if (action.DoubleClickActionName != null)
                        {
                            action.setData(action.DoubleClickActionName.AbcText);
                        }

                        nodes.Add(action);
                    }
                }

                return nodes;
            }
        }

        //是否在PropertyGrid中可见
        [System.ComponentModel.Browsable(false)]
        public bool PropertyGridVisible
        {
            // The root has no editable properties, so it is hidden from the property grid.
            get
            {
                return false;
            }
        }

        #endregion

        #region 属性
        /// <summary>
        /// Both texts come from resource IDs; InfoTitle uses the same ID as the tree label set in
        /// the constructor.
        /// </summary>
        public string Information
        {
            get
            {
                return DbResourceUtil.GetString("ID_INFO3666");
            }
        }

        public string InfoTitle
        {
            get
            {
                return DbResourceUtil.GetString("ID_INFO3658");
            }
        }

        public System.Collections.IEnumerable DoubleClickActions
        {
            get
            {
                return mDoubleClickActions;
            }
        }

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

        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        #endregion

        public DoubleClickRoot(Database db)
            : base(db)
        {
            this.mName = "DoubleClickRoot";
            this.setData(DbResourceUtil.GetString("ID_INFO3658"));
        }

        #region IO
        /// <summary>
        /// Rewinds first, so the root is read from the document start wherever the filer was left.
        /// A failure on the first action returns that action's status. A later failure stops the
        /// loop and keeps the actions already read, and the method then returns filer.Status.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;

            //调到开始位置
            ZwXML.Node node = filer.rewind();

            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }

            mXmlnsXsi = filer.CurrentNode.getAttribute("xmlns:xsi",
                "http://www.w3.org/2001/XMLSchema-instance");

            mXmlnsXsd = filer.CurrentNode.getAttribute("xmlns:xsd",
                "http://www.w3.org/2001/XMLSchema");

            // With no child elements the method returns here and leaves the container unset.
            node = filer.seekChild(1);
            if (node == null)
            {
                return filer.Status;
            }

            DoubleClickAction child_first = new DoubleClickAction(this.Database);
            status = child_first.read(filer, cc);
            if (status != FilerStatus.kOk)
            {
                return status;
            }

            // A new container replaces any earlier one, so reading again discards the actions
            // loaded before.
            mDoubleClickActions = new CuiObjectContainer();
            mDoubleClickActions.add(child_first);

            // Each successful DoubleClickAction.read returns the filer to that action's element,
            // so nextNode steps to the following sibling.
            while ((node = filer.nextNode()) != null)
            {
                DoubleClickAction child_other = new DoubleClickAction(this.Database);
                status = child_other.read(filer, cc);
                if (status != FilerStatus.kOk)
                {
                    break;
                }

                mDoubleClickActions.add(child_other);
            }

            return filer.Status;
        }

        /// <summary>
        /// Namespace attributes are written in the xmlns namespace and only when non-null. The root
        /// is made current so each action nests under it. Per-action statuses are overwritten in
        /// the loop, and the result is filer.Status.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            FilerStatus status = FilerStatus.kOk;

            ZwXML.Node node = filer.createAndAddNode("DoubleClickRoot", true);
            if (mXmlnsXsi != null)
            {
                node.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
            }

            if (mXmlnsXsd != null)
            {
                node.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            }

            filer.CurrentNode = node;

            if (mDoubleClickActions != null)
            {
                foreach (CuiObject action in mDoubleClickActions)
                {
                    if (action != null)
                    {
                        status = action.write(filer);
                    }
                }
            }

            return filer.Status;
        }

        #endregion

        #region copy info
        public override CuiObject clone(Database db)
        {
            DoubleClickRoot root = new DoubleClickRoot(db);
            if (root == null)
            {
                return null;
            }

            root.copyFrom(this);

            return root;
        }


        /// <summary>
        /// Each action is copied with clone, so the copies keep the source UIDs. When bCopySubNode
        /// is false or the source has no container, this root's existing container is kept. The
        /// namespace strings are always copied.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }

            DoubleClickRoot cuiObjSrcT = cuiObjSrc as DoubleClickRoot;
            if (cuiObjSrcT.mDoubleClickActions != null & bCopySubNode)
            {
                mDoubleClickActions = new CuiObjectContainer();
                foreach (CuiObject temp in cuiObjSrcT.mDoubleClickActions)
                {
                    if (temp != null)
                    {
                        CuiObject o = temp.clone(this.Database);
                        if (o != null)
                        {
                            mDoubleClickActions.add(o);
                        }
                    }
                }
            }

            this.XmlnsXsi = cuiObjSrcT.XmlnsXsi;
            this.XmlnsXsd = cuiObjSrcT.XmlnsXsd;

            return true;
        }


        #endregion

        #region 实体发生
        /// <summary>
        /// Only actions are accepted. An index of -1 or one at or past the count appends; any other
        /// index inserts before the action at that position. Example: with 3 actions, nIndex 1 puts
        /// the new action second and shifts the old second one to third, while nIndex 5 appends.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null || nIndex < -1)
                return;

            if (!(subElement is DoubleClickAction))
                return;

            if (mDoubleClickActions == null)
            {
                mDoubleClickActions = new CuiObjectContainer();
            }

            if (nIndex >= mDoubleClickActions.ChildCount || nIndex == -1)
            {
                mDoubleClickActions.add(subElement);
            }
            else
            {
                mDoubleClickActions.insertBefore(mDoubleClickActions[nIndex], subElement);
            }
        }

        /// <summary>
        /// Returns false, changing nothing, when the object is null, there is no container, or the
        /// object is not in it.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj == null ||
                mDoubleClickActions == null ||
                !mDoubleClickActions.contains(removeObj))
                return false;

            mDoubleClickActions.remove(removeObj);

            return true;
        }


        #endregion

        #region 拖拽
        /// <summary>
        /// Checked by the mName type tag, so only actions and menu items may be dropped on the
        /// root.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj != null)
            {
                if (obj.Name == "DoubleClickAction" || obj.Name == "MenuItem")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// There are three sources. A MenuItem is wrapped in a new initialised action named through
        /// genNewName. A cloned drop is copied with wclone and marked as modified. A move takes the
        /// object out of the container first, so it appears only once after reinsertion. For kNewOp
        /// the action gets a generated name. It goes before or after objRef when objRef is in the
        /// container; otherwise it is appended.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef,
            CuiObject obj, bool bClone,
            bool bForward = true,
            CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (obj == null || !(obj is DoubleClickAction) && !(obj is MenuItem))
                return false;

            if (mDoubleClickActions == null)
            {
                this.mDoubleClickActions = new CuiObjectContainer();
            }

            CuiObject newObj = null;

            if (obj.Name == "MenuItem")
            {
                DoubleClickAction action = new DoubleClickAction(this.Database);
                action.init();
                string name = CuiObject.genNewName(DoubleClickActions, DbResourceUtil.GetString("IDS_DOUBLE_CLICK"));
                if (!string.IsNullOrEmpty(name) && action.DoubleClickActionName != null)
                {
                    action.DoubleClickActionName.AbcText = name;
                }
                action.MenuItem = obj as MenuItem;
                newObj = action;
            }
            else if (bClone)
            {
                newObj = obj.wclone(this.Database);


                newObj.ChangeModifiedRev(true);
                newObj.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                this.mDoubleClickActions.remove(obj);
                newObj = obj;
            }

            DoubleClickAction doubleClickAction = newObj as DoubleClickAction;
            if (menuCmdOp == CuiMenuCmdOp.kNewOp)
            {
                string name1 = CuiObject.genNewName(DoubleClickActions, DbResourceUtil.GetString("IDS_DOUBLE_CLICK"));
                if (!string.IsNullOrEmpty(name1) && doubleClickAction.DoubleClickActionName != null)
                {
                    doubleClickAction.DoubleClickActionName.AbcText = name1;
                }
            }

            // If a move uses the moved action itself as objRef, the earlier remove means contains
            // is false here, and the action goes to the end.
            if (this.mDoubleClickActions.contains(objRef))
            {
                if (bForward)
                {
                    this.mDoubleClickActions.insertBefore(objRef, newObj);
                }
                else
                {
                    this.mDoubleClickActions.insertAfter(objRef, newObj);
                }
            }
            else
            {
                this.mDoubleClickActions.add(newObj);
            }

            this.ChangeModifiedRev(true);

            return true;
        }
        #endregion

        #region 修改记录相关
        public override bool removeCuiObject(CuiObject obj)
        {
            if (RemoveSubElement(obj))
            {
                this.ChangeModifiedRev(true);

                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// The root offers only the new-action command, with no delete entry like the one actions
        /// and menu items add.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            NewDoubleClickMenuCmd cmd = new NewDoubleClickMenuCmd(this);
            cmds.Add(cmd);
        }

        #region ICuiPropertyGrid
        /// <summary>
        /// Renaming and copying are turned off for the root node.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
