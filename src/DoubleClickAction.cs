/*
 * A double-click action is a tree node that holds a DXF object name, a UID, a revision record, a
 * name, a description and at most one MenuItem child. The name and description are shown in the
 * property grid through Name and Description objects, which are created the first time a value is
 * set. For the tree view, the MenuItem is the only child, and its label is refreshed from the menu
 * macro it references in the Database. read and write map these fields to an XML element, with one
 * child element for each non-null part. clone and copyFrom keep the UID, while wclone and
 * wcopyFrom create a new one. insertCuiObject turns a dropped MenuMacro into a MenuItem that
 * points at a macro in this Database.
 */
using System.Collections.Generic;

namespace RaltaRen
{
    public class DoubleClickAction : CuiObject, ICuiTreeNode, ICuiData
    {
        /// <summary>
        /// List reused by SubNodeList and rebuilt on every call, so a list a caller got earlier
        /// changes when the property is read again.
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes = null;

        /// <summary>
        /// One backing field shared by the visible PropObjectName and the hidden DxfName, so a
        /// property-grid edit is what write emits as the DxfName attribute.
        /// </summary>
        protected string mDxfName;

        protected ModifiedRev mModRev;

        protected Name mNameObj;
        protected Description mDescription;

        /// <summary>
        /// The single child slot. Null means the action has no sub node, which HasSubNode,
        /// SubNodeCount and SubNodeList all check.
        /// </summary>
        protected MenuItem mMenuItem;

        #region 右侧Property属性
        /// <summary>
        /// The getter returns null while there is no Name object. The setter creates and
        /// initialises one on first assignment, so it works both on an action read from a file and
        /// on one that was never given a name.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_DoubleClickAction_PropName_Description")]
        public override string PropName
        {
            get
            {
                if (mNameObj == null)
                    return null;
                return mNameObj.AbcText;
            }
            set
            {
                if (mNameObj != null)
                    mNameObj.AbcText = value;
                else
                {
                    // The new Name is built against this action's Database and initialised before
                    // its text is set, the same order init uses.
                    mNameObj = new Name(this.Database);
                    mNameObj.init();
                    mNameObj.AbcText = value;
                }
            }
        }

        /// <summary>
        /// Same lazy pattern as PropName: init does not create a Description, so the first edit in
        /// the grid creates it, and write emits a Description element only after that.
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName")]
        [CuiPropertyDescription("RaltaRen_DoubleClickAction_PropDescription_Description")]
        public string AttDescription
        {
            get
            {
                if (mDescription != null)
                    return mDescription.AbcText;
                return null;
            }
            set
            {
                if (mDescription != null)
                    mDescription.AbcText = value;
                else
                {
                    mDescription = new Description(this.Database);
                    mDescription.init();
                    mDescription.AbcText = value;
                }
            }
        }

        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropObjectName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_DoubleClickAction_PropObjectName_Description")]
        public string PropObjectName
        {
            get
            {
                return mDxfName;
            }
            set
            {
                mDxfName = value;
            }
        }

        /// <summary>
        /// Read-only view of the UID that init, wcopyFrom or read assigns, so it is null on an
        /// action that had none of these.
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_DoubleClickAction_PropElementID_Description")]
        public string AttElementID
        {
            get
            {
                return UID;
            }
        }
        #endregion

        #region ICuiTreeNode
        //是否有子节点
        [System.ComponentModel.Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                if (mMenuItem == null)
                    return false;
                else
                    return true;
            }
        }
        //子节点数量
        [System.ComponentModel.Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                if (mMenuItem == null)
                    return 0;
                else
                    return 1;
            }
        }
        //子节点
        [System.ComponentModel.Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            // Follows MenuItem, then MacroRef, then MenuMacroID, then the Database macro. It
            // returns null when the item, its MacroRef or the ID is missing. If only the macro
            // lookup fails, the item is still returned with its previous label.
            get
            {
                if (mMenuItem == null)
                    return null;

                //找菜单命令的Name名称，
                MacroRef macroRef = mMenuItem.MacroRef;
                if (macroRef == null)
                    return null;

                string strMenuMarcoID = macroRef.MenuMacroID;
                if (strMenuMarcoID == null)
                    return null;

                if (this.Database != null)
                {
                    MenuMacro menuMacro = this.Database.GetMenuMarco(strMenuMarcoID);
                    if (menuMacro != null)
                    {
                        // Copies the macro's current command name into the item's tree label, so
                        // renaming the macro elsewhere shows up the next time the tree reads this
                        // list.
                        mMenuItem.setData(menuMacro.PropCommandName);
                    }
                }

                if (m_SubNodes == null)
                {
                    m_SubNodes = new List<ICuiTreeNode>();
                }
                // Clearing before the single Add keeps the list at exactly one element, however
                // many times the tree reads the property.
                m_SubNodes.Clear();

                m_SubNodes.Add(mMenuItem);

                return m_SubNodes;
            }
        }

        //是否在PropertyGrid中可见
        [System.ComponentModel.Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }

        #endregion


        #region 属性
        [System.ComponentModel.Browsable(false)]
        public string DxfName
        {
            get
            {
                return mDxfName;
            }
            set
            {
                mDxfName = value;
            }
        }


        [System.ComponentModel.Browsable(false)]
        public ModifiedRev ModifiedRev
        {
            get
            {
                return this.mModRev;
            }
            set
            {
                this.mModRev = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Name DoubleClickActionName
        {
            get
            {
                return mNameObj;
            }
            set
            {
                mNameObj = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Description Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
            }
        }


        [System.ComponentModel.Browsable(false)]
        public MenuItem MenuItem
        {
            get
            {
                return mMenuItem;
            }
            set
            {
                mMenuItem = value;
            }
        }
        #endregion

        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// mName is the type tag that canInsertCuiObject in DoubleClickRoot compares against
        /// "DoubleClickAction".
        /// </summary>
        public DoubleClickAction(Database db) : base(db)
        {
            mName = "DoubleClickAction";
        }

        /// <summary>
        /// Only another double-click action counts as a sibling for drag and drop.
        /// </summary>
        public override bool isBrother(CuiObject dragObj)
        {
            if (dragObj is DoubleClickAction)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Call this on newly created actions only; read does not call it. The UID is "DCU_" + "18"
        /// + "1" + "_", giving the prefix "DCU_181_", followed by a random part. Only ModifiedRev
        /// and Name are created here; Description and MenuItem stay null until they are set or
        /// added.
        /// </summary>
        public void init()
        {
            this.UID = "DCU_" + 18.ToString() + 1.ToString() + "_" + CuiRandom.GetRandom(5, true);

            this.ModifiedRev = new ModifiedRev(this.Database);
            this.ModifiedRev.init();

            this.DoubleClickActionName = new Name(this.Database);
            this.DoubleClickActionName.init();
        }


        #region IO
        /// <summary>
        /// The base state is read first, then the DxfName and UID attributes of the current node,
        /// then each child element. A child that fails to read returns its status at once.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;

            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }

            ZwXML.Node node = filer.CurrentNode;
            if (node == null)
            {
                return filer.Status;
            }

            // A missing attribute gives null, and write then leaves it out, so a round trip keeps
            // the attribute absent.
            DxfName = node.getAttribute("DxfName",null);

            UID = node.getAttribute("UID", null);


            // Moves the filer into this element's children. With no children the method returns
            // here, and the child-backed fields keep whatever values they had.
            node = filer.seekChild(1);
            if (node == null)
            {
                return filer.Status;
            }

            // Children are matched by element name, not position. Unknown names are skipped, and a
            // repeated element replaces the one read before it.
            while (node != null)
            {
                if (node.Name == "ModifiedRev")
                {
                    ModifiedRev modRev = new ModifiedRev(this.Database);
                    if ((status = modRev.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return status;
                    }

                    ModifiedRev = modRev;
                }
                else if (node.Name == "Name")
                {
                    Name name = new Name(this.Database);
                    if ((status = name.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return status;
                    }

                    DoubleClickActionName = name;
                }
                else if (node.Name == "Description")
                {
                    Description desc = new Description(this.Database);
                    if ((status = desc.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return status;
                    }

                    Description = desc;
                }
                else if (node.Name == "MenuItem")
                {
                    MenuItem menuItem = new MenuItem(this.Database);
                    if ((status = menuItem.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return status;
                    }

                    this.MenuItem = menuItem;
                }
                
                node = filer.nextNode();
            }

            //返回上一层
            filer.seekOwner();

            return status;
        }

        /// <summary>
        /// Creates the action element and makes it current, so every child write nests inside it.
        /// Children are emitted in the order ModifiedRev, Name, Description, MenuItem, and the
        /// first child that fails stops the write with its status.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node node = filer.createAndAddNode("DoubleClickAction", false);
            filer.CurrentNode = node;


            if (DxfName != null)
            {
                node.setAttribute("DxfName", null, DxfName);
            }

            if (UID != null) {
                node.setAttribute("UID", null, UID);
            }


            FilerStatus status = FilerStatus.kOk;

            if (mModRev != null)
            {
                status = mModRev.write(filer);
                if (status != FilerStatus.kOk)
                {
                    return status;
                }
            }

            if (mNameObj != null)
            {
                status = mNameObj.write(filer);
                if (status != FilerStatus.kOk)
                {
                    return status;
                }
            }

            if (mDescription != null)
            {
                status = mDescription.write(filer);
                if (status != FilerStatus.kOk)
                {
                    return status;
                }
            }
                

            if (mMenuItem != null)
            {
                status = mMenuItem.write(filer);
                if (status != FilerStatus.kOk)
                {
                    return status;
                }
            }

            // Moves the filer back to the parent element, so the next action written by
            // DoubleClickRoot.write becomes a sibling and does not nest inside this one.
            filer.seekOwner();


            return status;
        }
        #endregion

        #region copy interface
        public override CuiObject clone(Database db)
        {
            DoubleClickAction newObj = new DoubleClickAction(db);
            if (newObj == null)
            {
                return null;
            }

            newObj.copyFrom(this);

            return newObj;
        }

        /// <summary>
        /// The base copy comes first, then the fields of this class. The UID is copied unchanged,
        /// so the copy has the same identity as the source. Each child that is present is
        /// deep-cloned into this object's Database; a child that is null on the source leaves the
        /// target's field as it was.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }

            DoubleClickAction cuiObjSrcT = cuiObjSrc as DoubleClickAction;
            this.mDxfName = cuiObjSrcT.mDxfName;

            this.mUID = cuiObjSrcT.mUID;

            if (cuiObjSrcT.mModRev != null)
            {
                this.mModRev = cuiObjSrcT.mModRev.clone(this.Database) as ModifiedRev;
            }

            if (cuiObjSrcT.mNameObj != null)
            {
                this.mNameObj = cuiObjSrcT.mNameObj.clone(this.Database) as Name;
            }

            if (cuiObjSrcT.mDescription != null)
            {
                this.mDescription = cuiObjSrcT.mDescription.clone(this.Database) as Description;
            }
                

            if (cuiObjSrcT.mMenuItem != null)
            {
                this.mMenuItem = cuiObjSrcT.mMenuItem.clone(this.Database) as MenuItem;
            }
                

            return true;
        }

        /// <summary>
        /// Like clone, but through wcopyFrom, so the new action gets a new UID and its children are
        /// copied with wclone.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            DoubleClickAction newObj = new DoubleClickAction(db);
            if (newObj == null)
            {
                return null;
            }

            newObj.wcopyFrom(this);

            return newObj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }

            DoubleClickAction cuiObjSrcT = cuiObjSrc as DoubleClickAction;
            this.mDxfName = cuiObjSrcT.mDxfName;

            // Same UID format as init, so a duplicated action does not share its UID with the
            // source.
            this.mUID = "DCU_" + 18.ToString() + 1.ToString() + "_" + CuiRandom.GetRandom(5, true);

            if (cuiObjSrcT.mModRev != null)
            {
                this.mModRev = cuiObjSrcT.mModRev.wclone(this.Database) as ModifiedRev;
            }

            if (cuiObjSrcT.mNameObj != null)
            {
                this.mNameObj = cuiObjSrcT.mNameObj.wclone(this.Database) as Name;
            }

            if (cuiObjSrcT.mDescription != null)
            {
                this.mDescription = cuiObjSrcT.mDescription.wclone(this.Database) as Description;
            }


            if (cuiObjSrcT.mMenuItem != null)
            {
                this.mMenuItem = cuiObjSrcT.mMenuItem.wclone(this.Database) as MenuItem;
            }


            return true;
        }
        #endregion

        #region 实体发生
        /// <summary>
        /// Only a MenuItem is accepted, and it replaces any current item. nIndex is only checked to
        /// be at least -1, because there is a single slot.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null || nIndex < -1)
                return;

            if (!(subElement is MenuItem))
                return;

            mMenuItem = subElement as MenuItem;
        }

        /// <summary>
        /// Matches by reference, so it succeeds only when removeObj is exactly the current
        /// MenuItem. In that case the slot is emptied.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj == null ||
                mMenuItem == null ||
                !(mMenuItem == removeObj))
                return false;

            mMenuItem = null;

            return true;
        }

        #endregion


        #region 拖拽相关
        /// <summary>
        /// Decided by the mName type tag, so a menu macro or a menu item dragged from another tree
        /// can be dropped onto an action.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            //双击动作中插入菜单宏
            if (obj != null)
            {
                if (obj.Name == "MenuMacro" || obj.Name == "MenuItem")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A dropped MenuMacro becomes a new MenuItem whose MacroRef points at a macro in this
        /// Database. Any other object is copied with wclone and marked as modified together with
        /// its sub nodes. The result then replaces the current item, and this action is marked as
        /// modified.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef,
            CuiObject obj, bool bClone,
            bool bForward = true,
            CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            CuiObject newObj = null;

            if (obj.Name == "MenuMacro")
            {
                MenuItem menuItem = new MenuItem(this.Database);
                menuItem.init();

                //菜单宏
                MenuMacro menuMacro = obj as MenuMacro;
                string strMacroId = menuMacro.UID;


                //检查当前文件是否有这个菜单宏
                if (this.Database == null || this.Database.MenuGroup == null)
                {
                    return false;
                }

                // Reuses the macro already stored under the same UID, unless its command name, UID
                // or command NameText differs from the dropped one. For example, a dropped macro
                // named "A" whose stored counterpart is named "B" gets copied with wclone. The ?.
                // lets a macro without a Command compare as null.
                MenuMacro menuMacro2 = this.Database.MenuGroup.GetmMenuMarcoByMacroId(strMacroId);
                if (menuMacro2 == null)
                {
                    menuMacro2 = menuMacro.wclone(this.Database) as MenuMacro;
                }
                else
                {
                    //检查是否变化
                    if ((string.Compare(menuMacro2.PropCommandName, menuMacro.PropCommandName) != 0) ||
                        (string.Compare(menuMacro2.UID, menuMacro.UID) != 0) ||
                        (string.Compare(menuMacro2.Macro.Command?.NameText, menuMacro.Macro.Command?.NameText) != 0))
                    {
                        menuMacro2 = menuMacro.wclone(this.Database) as MenuMacro;
                    }
                }

                // Overwrites the random ID that menuItem.init generated, so the item resolves to
                // the chosen macro.
                menuItem.MacroRef.MenuMacroID = menuMacro2.UID;
                newObj = menuItem;
            }
            else
            {
                newObj = obj.wclone(this.Database);


                newObj.ChangeModifiedRev(true);
                newObj.ChangeSubNodesModifiedRev(true);
            }

            mMenuItem = newObj as MenuItem;

            this.ChangeModifiedRev(true);

            return true;
        }
        #endregion

        #region 修改记录相关
        /// <summary>
        /// The revision is stamped only when RemoveSubElement actually cleared the item.
        /// </summary>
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
        /// Context menu of an action offers a new double-click command and a delete command, both
        /// bound to this action.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            NewDoubleClickMenuCmd cmd = new NewDoubleClickMenuCmd(this);
            cmds.Add(cmd);

            DeleteMenuCmd deleteMenuCmd = new DeleteMenuCmd(this);
            cmds.Add(deleteMenuCmd);
        }
    }
}
