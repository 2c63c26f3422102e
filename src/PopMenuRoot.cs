/*
 * Owns the PopMenu collection of a menu database and keeps it consistent through loading, saving,
 * copying, merging and interactive edits. read fills the container from PopMenu child nodes, and
 * write serializes them back, skipping menus flagged as external. SubNodeList exposes only menus
 * without a POP0 or POP500–POP999 alias, leaving those to AcceleratorMenuRoot, which reads this
 * same container. insertCuiObject runs a fixed sequence (clone or move, rename, regenerate
 * aliases, position, create workspace WSPop links), and removeCuiObject cascades through
 * referenced menus, both relying on the alias helpers at the end to keep POPn aliases unique. The
 * container stays null until something creates it, so each method checks it first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace RaltaRen
{
    public class PopMenuRoot : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        /// <summary>
        /// Default namespace values written as xmlns:xsi and xmlns:xsd; read replaces them from the
        /// loaded node, falling back to these same strings.
        /// </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";
        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";
        #region property

        //pop menus
        protected CuiObjectContainer mPopMenus;
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // Counts all children, including external and quick menus that SubNodeList leaves
                // out.
                CuiObjectContainer subElements = mPopMenus;
                if (subElements == null)
                {
                    return false;
                }

                if (subElements.ChildCount > 0)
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
                CuiObjectContainer subElements = mPopMenus;
                if (subElements == null)
                {
                    return 0;
                }

                return subElements.ChildCount;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                CuiObjectContainer subElements = mPopMenus;
                if (subElements == null)
                {
                    return null;
                }

                List<ICuiTreeNode> popMenuList = new List<ICuiTreeNode>();
                // Lists non-external menus with a non-null UID and at least one alias, excluding
                // any that carries a POP0 or POP500–POP999 alias, which AcceleratorMenuRoot lists
                // instead. Example: aliases {POP3} is listed, {POP3, POP512} is not.
                foreach (PopMenu popMenu in subElements)
                {
                    if (popMenu != null && !popMenu.fromExternal)
                    {
                        string menuUID = popMenu.UID;
                        if (menuUID != null)
                        {
                            CuiObjectContainer aliases = popMenu.Aliass as CuiObjectContainer;
                            if (aliases != null && aliases.ChildCount > 0)
                            {
                                // Starts true and turns false only on a matching quick-menu alias;
                                // an unparsable suffix such as POPX leaves the menu listed.
                                bool alreadyAdd = true;
                                foreach (Alias tagAlias in aliases)
                                {
                                    if (tagAlias != null)
                                    {
                                        string strAlias = tagAlias.NameText;
                                        if (strAlias != null)
                                        {
                                            if (strAlias.StartsWith("POP", true, CultureInfo.CurrentCulture))
                                            {
                                                string strTmp = strAlias.Substring(3, strAlias.Length - 3);
                                                if (!String.IsNullOrEmpty(strTmp))
                                                {
                                                    try
                                                    {
                                                        int valTmp = Convert.ToInt32(strTmp);
                                                        if (valTmp == 0
                                                            || (valTmp >= 500 && valTmp < 1000))
                                                        {
                                                            alreadyAdd = false;
                                                            break;
                                                        }
                                                    }
                                                    catch (System.Exception)
                                                    {
                                                        alreadyAdd = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                if (alreadyAdd)
                                {
                                    // Reading the list also sets each listed menu's data from its
                                    // PropName.
                                    popMenu.setData(popMenu.PropName);
                                    popMenuList.Add(popMenu);
                                }
                            }
                        }
                    }
                }

                return popMenuList;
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

        public string Information
        {
            get
            {
                string _information1 = DbResourceUtil.GetString("ID_INFO3653");
                string _information2 = DbResourceUtil.GetString("ID_INFO3716");
                string _information = _information1 + "\n\n" + _information2;

                return _information;
            }
        }

        public string InfoTitle
        {
            get
            {
                string _title = DbResourceUtil.GetString("ID_INFO3540");
                return _title;
            }
        }

        [Browsable(false)]
        public System.Collections.IEnumerable PopMenus
        {
            get
            {
                // Hands out the live container; AcceleratorMenuRoot casts it back to
                // CuiObjectContainer to read the same children. Null until the container is
                // created.
                return mPopMenus;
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
                // Goes through the virtual IsDocLessPopMenuRoot, so document-less roots report
                // themselves as non-containers.
                if (IsDocLessPopMenuRoot)
                {
                    return false;
                }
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

        /// <summary>
        /// Field copied by copyFrom; the type-level answer comes from the virtual
        /// IsDocLessPopMenuRoot getter below.
        /// </summary>
        protected bool mbIsDocLessPopMenuRoot = false;
        [Browsable(false)]
        public virtual bool IsDocLessPopMenuRoot
        {
            get
            {
                return false;
            }
        }

        #endregion


        #region function

        //constructor & init
        public PopMenuRoot(Database db)
            : base(db)
        {
            mName = "PopMenuRoot";
            // The data text is ID_INFO3540, the same resource used as InfoTitle and as the base
            // name for menus created with kNewOp.
            setData(DbResourceUtil.GetString("ID_INFO3540"));
        }

        /// <summary>
        /// Creates an empty container; without this or a later read, add or insert, PopMenus stays
        /// null and SubNodeList returns null.
        /// </summary>
        public void init()
        {
            mPopMenus = new CuiObjectContainer();
        }

        //read
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // With no root node, returns the status the filer already holds, without calling
            // base.read.
            ZwXML.Node rootNode = filer.rewind();
            if (rootNode == null)
            {
                return filer.Status;
            }

            FilerStatus retStatus = FilerStatus.kOk;
            if (FilerStatus.kOk != (retStatus = base.read(filer, cc)))
            {
                return retStatus;
            }

            mXmlnsXsd = rootNode.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            mXmlnsXsi = rootNode.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

            // Moves to the children; each sibling named PopMenu becomes a new menu in this
            // database, and nodes with any other name are skipped.
            ZwXML.Node childNode = filer.seekChild(1);
            if (childNode == null)
            {
                return filer.Status;
            }

            while (childNode != null)
            {
                if (childNode.Name == "PopMenu")
                {
                    PopMenu popMenu = new PopMenu(this.Database);
                    // The document-less flag is set before read so the child is loaded as a
                    // document-less menu.
                    if (IsDocLessPopMenuRoot)
                    {
                        popMenu.IsDocLessPopMenu = true;
                    }

                    popMenu.read(filer, cc);

                    if (mPopMenus == null)
                    {
                        mPopMenus = new CuiObjectContainer();
                    }
                    mPopMenus.add(popMenu);
                }

                childNode = filer.nextNode();
            }

            // Returns the filer to the owner level after the children have been walked.
            filer.seekOwner();
            return filer.Status;
        }

        //write
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Opens a PopMenuRoot element and makes it the current node so each child's write
            // nests under it.
            ZwXML.Node node = filer.createAndAddNode("PopMenuRoot", true);
            if (mXmlnsXsi != null)
            {
                node.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
            }
            if (mXmlnsXsd != null)
            {
                node.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            }

            filer.CurrentNode = node;
            if (mPopMenus != null)
            {
                foreach (CuiObject obj in mPopMenus)
                {
                    if (obj != null)
                    {
                        if (obj is PopMenu)
                        {
                            PopMenu menu = obj as PopMenu;
                            // Menus flagged external are left out of the saved output, as they are
                            // left out of SubNodeList; children that are not PopMenus are still
                            // written.
                            if (menu != null && menu.fromExternal)
                            {
                                continue;
                            }
                        }

                        obj.write(filer);
                    }
                }
            }

            // Child write results are not collected; the method reports kOk.
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            // Makes a root in the target database and deep-copies this one into it; copyFrom's
            // default includes the children.
            PopMenuRoot result = new PopMenuRoot(db);
            result.copyFrom(this);

            return result;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // Namespaces and the flag are copied only after the base copy succeeds. Children are
            // cloned into this object's database only when bCopySubNode is true and the source has
            // a container; otherwise the current container is kept.
            if (base.copyFrom(cuiObjSrc))
            {
                PopMenuRoot menuRoot = cuiObjSrc as PopMenuRoot;
                XmlnsXsd = menuRoot.XmlnsXsd;
                XmlnsXsi = menuRoot.XmlnsXsi;
                this.mbIsDocLessPopMenuRoot = menuRoot.mbIsDocLessPopMenuRoot;

                if (menuRoot.mPopMenus != null && bCopySubNode)
                {
                    mPopMenus = new CuiObjectContainer();
                    foreach (CuiObject obj in menuRoot.mPopMenus)
                    {
                        if (obj != null)
                        {
                            mPopMenus.add(obj.clone(this.Database));
                        }
                    }
                }

                return true;
            }

            return false;
        }

        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // An nIndex of -1 means append; any smaller value is ignored and nothing is added.
            if (subElement == null || nIndex < -1)
            {
                return;
            }

            if (mPopMenus == null)
            {
                mPopMenus = new CuiObjectContainer();
            }

            //-1表示直接插入
            subElement.ChangeModifiedRev(true);
            subElement.ChangeSubNodesModifiedRev(true);
            // Indexes at or past the end also append. Example: with 3 menus, nIndex 1 inserts
            // before the menu at position 1 so the new one takes index 1, while nIndex 5 appends
            // it as the fourth.
            if (nIndex >= mPopMenus.ChildCount || nIndex == -1)
            {
                mPopMenus.add(subElement);
            }
            else
            {
                mPopMenus.insertBefore(mPopMenus[nIndex], subElement);
            }
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Removes only a direct child; it neither marks the root modified nor touches
            // workspaces, which removeCuiObject adds on top of this.
            if (removeObj != null && mPopMenus != null && mPopMenus.contains(removeObj))
            {
                mPopMenus.remove(removeObj);
                return true;
            }

            return false;
        }

        #region cui operations

        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // Acceptance is decided by the object's Name string rather than its type.
            if (obj != null && obj.Name == "PopMenu")
            {
                return true;
            }
            return false;
        }

        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (!(obj is PopMenu))
            {
                return false;
            }

            if (mPopMenus == null)
            {
                mPopMenus = new CuiObjectContainer();
            }

            // Menu group name of the loaded menu file; stamped onto each WSPop created in step 5
            // and used to look up existing ones.
            string strNewMenuGroup = this.Database.MenuGroup.MenuGroupName;      //获取用户加载的菜单文件名[MenuGroup]

            //common operation 1:克隆
            CuiObject newCuiObj = null;
            // Step 1: a clone is made in this database and marked modified together with its
            // sub-nodes. Otherwise the object is moved, being taken out of this container first so
            // step 4 can place it again.
            if (bClone)
            {
                newCuiObj = obj.wclone(this.Database);
                newCuiObj.ChangeModifiedRev(true);
                newCuiObj.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                bool removed = mPopMenus.remove(obj);
                newCuiObj = obj;
                // A drop whose object was not a child here inserts a fresh clone instead of the
                // object itself.
                if (removed == false && menuCmdOp == CuiMenuCmdOp.kDropOp)
                {
                    newCuiObj = obj.wclone(this.Database);
                    newCuiObj.ChangeModifiedRev(true);
                    newCuiObj.ChangeSubNodesModifiedRev(true);
                }
            }
            PopMenu popMenu = newCuiObj as PopMenu;           
            
            //common operation 2:如果新建PopMenu或者粘贴PopMenu则替换其PopMenuName
            if (menuCmdOp == CuiMenuCmdOp.kNewOp)
            {
                // Step 2 names new menus from a resource base, ID_INFO3540 for kNewOp and
                // ID_INFO3655 for kNewQuickPopMenuOp, with genNewName picking a variant not
                // already used among PopMenus.
                string strNewPopMenuName = CuiObject.genNewName(this.PopMenus, DbResourceUtil.GetString("ID_INFO3540"));
                if (!String.IsNullOrEmpty(strNewPopMenuName))
                {
                    if (popMenu.PopMenuName != null)
                    {
                        popMenu.PopMenuName.AbcText = strNewPopMenuName;
                    }
                }
            }
            else if (menuCmdOp == CuiMenuCmdOp.kNewQuickPopMenuOp)
            {
                string strNewPopMenuName = CuiObject.genNewName(this.PopMenus, DbResourceUtil.GetString("ID_INFO3655"));
                if (!String.IsNullOrEmpty(strNewPopMenuName))
                {
                    if (popMenu.PopMenuName != null)
                    {
                        popMenu.PopMenuName.AbcText = strNewPopMenuName;
                    }
                }
            }
            else if (menuCmdOp == CuiMenuCmdOp.kPasteOp
                    || menuCmdOp == CuiMenuCmdOp.kPasteQuickPopMenuOp)
            {
                string strNewPopMenuName = null;
                // Pastes derive a fresh name from the pasted menu's current name via genPasteName,
                // so the name does not clash with existing menus.
                strNewPopMenuName = CuiObject.genPasteName(this.PopMenus, popMenu.PopMenuName.AbcText, 0);
                if (!String.IsNullOrEmpty(strNewPopMenuName))
                {
                    if (popMenu.PopMenuName != null)
                    {
                        popMenu.PopMenuName.AbcText = strNewPopMenuName;
                    }
                }
            }
            else if (menuCmdOp == CuiMenuCmdOp.kCrossDBPasteOp
                    || menuCmdOp == CuiMenuCmdOp.kCrossDBDropOp
                    || menuCmdOp == CuiMenuCmdOp.kCrossDBPasteQuickPopMenuOp
                    || menuCmdOp == CuiMenuCmdOp.kCrossDBDropQuickPopMenuOp)
            {
                //添加名称冲验证
                PopMenu duplicatedPopMenu = null;
                // Cross-database operations keep the incoming name unless it equals, ignoring
                // case, the name of a menu listed by SubNodeList, so quick and external menus are
                // not checked.
                duplicatedPopMenu = isDuplicatedPopMenuName(popMenu.PopMenuName.AbcText);
                if (duplicatedPopMenu != null)
                {
                    string strInformation = String.Format(DbResourceUtil.GetString("ID_DLG0023"), popMenu.PopMenuName.AbcText);
                    // Falls back to a fixed caption when no OEM product name is available.
                    string strCaption = DbResourceUtil.GetOemProductName();
                    if(String.IsNullOrEmpty(strCaption))
                    {
                        strCaption = "ZALDELIX";
                    }
                    
                    // The user decides: No ends the insert with false before step 4 places the
                    // menu, and Yes keeps the menu under a paste-style new name.
                    if (DialogResult.Yes != MessageBox.Show(strInformation, strCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    {
                        return false;
                    }
                    else
                    {
                        string strNewPopMenuName = null;
                        strNewPopMenuName = CuiObject.genPasteName(this.PopMenus, popMenu.PopMenuName.AbcText, 0);

                        if (!String.IsNullOrEmpty(strNewPopMenuName))
                        {
                            if (popMenu.PopMenuName != null)
                            {
                                popMenu.PopMenuName.AbcText = strNewPopMenuName;
                            }
                        }
                    }
                }
            }

            //common operation 3:如果新建或粘贴，替换其Aliass
            if (menuCmdOp == CuiMenuCmdOp.kNewOp
                    || menuCmdOp == CuiMenuCmdOp.kNewQuickPopMenuOp
                    || menuCmdOp == CuiMenuCmdOp.kPasteOp
                    || menuCmdOp == CuiMenuCmdOp.kPasteQuickPopMenuOp
                    || menuCmdOp == CuiMenuCmdOp.kCrossDBPasteOp
                    || menuCmdOp == CuiMenuCmdOp.kCrossDBDropOp
                    || menuCmdOp == CuiMenuCmdOp.kCrossDBPasteQuickPopMenuOp
                    || menuCmdOp == CuiMenuCmdOp.kCrossDBDropQuickPopMenuOp)
            {
                // Step 3 regenerates aliases for every operation except a plain kDropOp. Numbering
                // starts at POP1, or at POP500 for the quick variants, so those menus fall in the
                // range AcceleratorMenuRoot lists. Example: a new quick menu without aliases, in a
                // root already using POP500, receives POP501.
                int idx = 1;
                if (menuCmdOp == CuiMenuCmdOp.kPasteQuickPopMenuOp
                    || menuCmdOp == CuiMenuCmdOp.kNewQuickPopMenuOp
                    || menuCmdOp == CuiMenuCmdOp.kCrossDBPasteQuickPopMenuOp
                    || menuCmdOp == CuiMenuCmdOp.kCrossDBDropQuickPopMenuOp)
                {
                    idx = 500;
                }

                CuiObjectContainer newAliases = new CuiObjectContainer();
                newAliases = genNewAliass(popMenu, idx);
                CuiObjectContainer destAliases = popMenu.Aliass as CuiObjectContainer;
                if (newAliases != null && destAliases != null)
                {
                    // The menu's own alias container is emptied and refilled from the generated
                    // list, dropping entries whose name is null or empty.
                    destAliases.clear();
                    foreach (Alias al in newAliases)
                    {
                        if (al != null && !String.IsNullOrEmpty(al.NameText))
                        {
                            destAliases.add(al);
                        }
                    }
                }
            }

            //operation 4:加入选区中（框选）
            if (mPopMenus.contains(objRef))
            {
                // Step 4: when objRef is a child, bForward places the menu before it and otherwise
                // after it; any other objRef appends at the end.
                if (bForward)
                {
                    mPopMenus.insertBefore(objRef, newCuiObj);
                }
                else
                {
                    mPopMenus.insertAfter(objRef, newCuiObj);
                }
            }
            else
            {
                mPopMenus.add(newCuiObj);
            }

            //operation 5:为所有工作空间创建关联WSPop对象
            if ( (menuCmdOp == CuiMenuCmdOp.kNewOp)  || (menuCmdOp == CuiMenuCmdOp.kPasteOp) 
                || menuCmdOp == CuiMenuCmdOp.kCrossDBPasteOp || menuCmdOp == CuiMenuCmdOp.kCrossDBDropOp)
            {
                // Step 5 runs only for kNewOp, kPasteOp and the two generic cross-database
                // operations, so the quick variants and kDropOp create no WSPop. Entries go into
                // the workspaces of the first database in the set context.
                if (this.Database.DatabaseSetContext == null)
                {
                    return false;
                }

                Database dbFirst = this.Database.DatabaseSetContext.FirstDatabase;
                if (dbFirst == null)
                {
                    return false;
                }

                CuiObjectContainer subWorkspaceSet = dbFirst.Workspaces as CuiObjectContainer;
                if (subWorkspaceSet == null)
                {
                    return false;
                }

                string popmenuUID = popMenu.UID;
                foreach (Workspace tagWorkspace in subWorkspaceSet)
                {
                    if (tagWorkspace != null && tagWorkspace.WSPopRoot != null)
                    {
                        // A WSPop is built for each workspace that has a WSPop root, but it is
                        // added only when the UID is non-empty and no entry for this menu group
                        // and UID exists yet.
                        WSPop wspop = new WSPop(this.Database);
                        wspop.init();
                        wspop.pUID = popmenuUID;
                        wspop.MenuGroup = strNewMenuGroup;

                        if (!String.IsNullOrEmpty(popmenuUID) && tagWorkspace.WSPopRoot.getWSPopByPUID(strNewMenuGroup, popmenuUID) == null)
                        {
                            tagWorkspace.WSPopRoot.AddSubElement(wspop);
                        }
                    }
                }
            }

            // The root is marked modified only on this path.
            ChangeModifiedRev(true);
            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // Removal cascades: once this menu leaves the container, each menu it references
            // through PopMenuRef children is removed the same way. A referenced menu that is
            // already gone makes RemoveSubElement return false, which ends that branch of the
            // recursion.
            bool retVal = RemoveSubElement(obj);
            if (retVal)
            {
                ChangeModifiedRev(true);

                PopMenu popMenu = obj as PopMenu;
                if (popMenu == null)
                {
                    return retVal;
                }

                if (popMenu.SubNodeCount > 0)
                {
                    foreach (CuiObject tagCuiObject in popMenu.PopMenuSubElements)
                    {
                        if (tagCuiObject is PopMenuRef)
                        {
                            PopMenuRef popRef = tagCuiObject as PopMenuRef;
                            PopMenu childMenu = popRef.getRefPopMenu();
                            if (childMenu != null)
                            {
                                removeCuiObject(childMenu);
                            }
                        }
                    }
                }

                //查看在当前Cui工程各工作空间是否存在与该PopMenu关联的WSPopChild，如果存在一并删除
                string popmenuUID = popMenu.UID;
                // Cleanup searches this database's own workspaces, whereas step 5 of
                // insertCuiObject uses the first database of the set.
                CuiObjectContainer subWorkspaceSet = this.Database.Workspaces as CuiObjectContainer;
                if (subWorkspaceSet == null)
                {
                    return retVal;
                }

                foreach(Workspace tagWorkspace in subWorkspaceSet)
                {
                    if (tagWorkspace != null && tagWorkspace.WSPopRoot != null && !String.IsNullOrEmpty(popmenuUID))
                    {
                        // The lookup key is the removed object's MGroupName together with its UID.
                        string mMenuGroup = obj.MGroupName;
                        WSPop wspop = tagWorkspace.WSPopRoot.getWSPopByPUID(mMenuGroup, popmenuUID);
                        if (wspop != null)
                        {
                            tagWorkspace.WSPopRoot.removeCuiObject(wspop);
                        }
                    }
                }
            }

            return retVal;
        }

        #endregion

        #region merge function

        public override eMergeResult merge(CuiObject cuiObj, MergeContext mctx)
        {
            eMergeResult retVal = eMergeResult.kNotSupportMerge;
            if (cuiObj == null)
            {
                return retVal;
            }

            PopMenuRoot popMenuRootSrc = cuiObj as PopMenuRoot;
            eMergeControl ctr = eMergeControl.kContinueMerge;
            if (mctx != null)
            {
                // The merge context can stop the merge; without a context the merge goes ahead.
                ctr = mctx.continueMerge(retVal, this.Database, this, cuiObj.Database, cuiObj);
            }

            if (ctr == eMergeControl.kContinueMerge && popMenuRootSrc.mPopMenus != null)
            {
                // Each source menu is cloned against the source object's database and appended as
                // is, with no renaming or alias regeneration. The returned value stays
                // kNotSupportMerge whether or not menus were appended.
                foreach (CuiObject obj in popMenuRootSrc.mPopMenus)
                {
                    PopMenu menu = null;
                    if (obj != null && ((menu = obj.clone(obj.Database) as PopMenu) != null))
                    {
                        if (mPopMenus == null)
                        {
                            mPopMenus = new CuiObjectContainer();
                        }

                        mPopMenus.add(menu);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Linear search by exact, case-sensitive UID; returns the first match, or null when none
        /// matches or the container is null.
        /// </summary>
        public PopMenu GetPopMenuByUID(string sUID)
        {
            if (mPopMenus != null)
            {
                foreach (PopMenu popMenu in mPopMenus)
                {
                    if(popMenu != null && popMenu.UID == sUID)
                        return popMenu;
                }
            }
            return null;
        }
#endregion

        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // The root offers one command, for creating a regular pop menu.
            NewPopMenuMenuCmd newMenuCmd = new NewPopMenuMenuCmd(this);
            cmds.Add(newMenuCmd);
        }

        #endregion

        #region private function

        /// <summary>
        /// Returns the first "POP"+n, with n counting up from idx, that no alias of any menu here
        /// matches exactly (case-sensitive); each hit bumps n and rescans all menus from the start.
        /// Example: with POP1 and POP2 taken and idx 1, POP1 hits, POP2 hits, and POP3 is returned.
        /// With a null container it returns "POP"+idx unchecked.
        /// </summary>
        protected string getNewAliasName(int idx = 1)
        {
            int num = idx;          //取值整数部分
            bool getNewName = true;
            bool valTmp = false;    //是否存在

            string tagName = "POP" + num.ToString();
            if (mPopMenus != null)
            {
                while (getNewName)
                {
                    valTmp = false;
                    foreach (PopMenu popMenu in mPopMenus)
                    {
                        if (popMenu != null && popMenu.Aliass != null)
                        {
                            foreach (Alias tagObj in popMenu.Aliass)
                            {
                                if (tagObj != null && tagObj.NameText != null)
                                {
                                    string curMenuName = tagObj.NameText;
                                    if (curMenuName == tagName)
                                    {
                                        //存在该名称的Alias
                                        valTmp = true;
                                        num = num + 1;
                                        tagName = "POP" + num.ToString();
                                        break;
                                    }
                                }
                            }

                            if (valTmp)
                            {
                                break;
                            }
                        }
                    }

                    if (valTmp == false)
                    {
                        getNewName = false;
                        break;
                    }
                }
            }

            return tagName;
        }

        /// <summary>
        /// Compares case-insensitively against every alias of every menu here, and empty input is
        /// never a duplicate. It enumerates mPopMenus directly, so it is called only from
        /// genNewAliass after that container has been found non-empty.
        /// </summary>
        protected bool isDuplicatedAlias(string strAliasName)
        {
            if (String.IsNullOrEmpty(strAliasName))
            {
                return false;
            }

            foreach (PopMenu popMenu in mPopMenus)
            {
                if (popMenu != null && popMenu.Aliass != null)
                {
                    foreach (Alias tagObj in popMenu.Aliass)
                    {
                        if (tagObj != null && !String.IsNullOrEmpty(tagObj.NameText) && String.Compare(strAliasName, tagObj.NameText, true, CultureInfo.InvariantCulture) == 0)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Compares case-insensitively against the names of the menus returned by SubNodeList only,
        /// returning the first match or null; building that list also updates those menus' data.
        /// </summary>
        protected PopMenu isDuplicatedPopMenuName(string strPopMenuName)
        {
            if (String.IsNullOrEmpty(strPopMenuName))
            {
                return null;
            }

            List<ICuiTreeNode> listSubNodeList = this.SubNodeList;
            if (listSubNodeList != null)
            {
                for (int i = 0; i < listSubNodeList.Count; i++)
                {
                    ICuiTreeNode iter = listSubNodeList[i];
                    if (iter != null)
                    {
                        if (iter is PopMenu)
                        {
                            PopMenu popMenu = iter as PopMenu;
                            if (popMenu != null && popMenu.PopMenuName != null && !String.IsNullOrEmpty(popMenu.PopMenuName.AbcText))
                            {
                                string val = popMenu.PopMenuName.AbcText;
                                if (String.Compare(strPopMenuName, val, true, CultureInfo.InvariantCulture) == 0)
                                {
                                    return popMenu;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the alias set a menu should carry after an insert. When called from
        /// insertCuiObject, the menu is not yet in the container (it was moved out or freshly
        /// cloned), so its aliases are compared only with those of other menus.
        /// </summary>
        public CuiObjectContainer genNewAliass(PopMenu clonedPopMenu, int idx = 1)
        {
            CuiObjectContainer newAliases = new CuiObjectContainer();
            if (clonedPopMenu != null && clonedPopMenu.Aliass != null)
            {
                foreach (CuiObject tagC in clonedPopMenu.Aliass)
                {
                    if (tagC != null)
                    {
                        newAliases.add(tagC);
                    }
                }
            }

            // A menu without aliases gets one fresh alias numbered from idx. When the root has no
            // menus, a fresh alias is appended after the menu's existing ones, which then cannot
            // collide with anything.
            if (newAliases.ChildCount == 0 || (mPopMenus == null || mPopMenus.ChildCount == 0))
            {
                Alias tagAlias = new Alias(this.Database);
                tagAlias.NameText = getNewAliasName(idx);
                newAliases.add(tagAlias);

                return newAliases;
            }
            else
            {
                // First pass records, by index, each alias that already exists elsewhere in the
                // root, with true when it has the form POPn (prefix in any case, integer suffix)
                // and can be renumbered.
                List<KeyValuePair<int, bool>> processCuiObject = new List<KeyValuePair<int, bool>>();
                for (int i = 0; i < newAliases.ChildCount; i++)
                {
                    Alias tagAlias = newAliases[i] as Alias;
                    if (tagAlias != null && !String.IsNullOrEmpty(tagAlias.NameText))
                    {
                        if (isDuplicatedAlias(tagAlias.NameText))
                        {
                            bool newGenName = false;
                            string val = tagAlias.NameText;
                            if (val.StartsWith("POP", true, CultureInfo.CurrentCulture))
                            {
                                string strTmp = val.Substring(3, val.Length - 3);
                                if (!String.IsNullOrEmpty(strTmp))
                                {
                                    int valTmp = 0;
                                    if (int.TryParse(strTmp, out valTmp))
                                    {
                                        newGenName = true;
                                    }
                                }
                            }

                            KeyValuePair<int, bool> pairTmp = new KeyValuePair<int, bool>(i, newGenName);
                            processCuiObject.Add(pairTmp);
                        }
                    }
                }

                if (processCuiObject.Count == 0)
                {
                    return newAliases;
                }

                // Second pass: renumberable duplicates get a replacement inserted right after
                // them, and then each recorded original is removed, so a duplicate with a custom
                // name is dropped rather than renamed. Example with idx 1, menu aliases [POP1,
                // MYPOP], both already in use and POP2 free: POP2 is inserted after POP1, POP1 is
                // removed, then MYPOP is removed, giving [POP2].
                for (int i = 0; i < processCuiObject.Count; i++)
                {
                    KeyValuePair<int, bool> pairTmp = processCuiObject[i];
                    CuiObject processObj = newAliases[pairTmp.Key];
                    if (pairTmp.Value)
                    {
                        Alias newAlias = new Alias(this.Database);
                        int newIdx = idx;

                        // getNewAliasName checks only other menus, so a candidate that equals,
                        // ignoring case, an alias still in this list is rejected and the search
                        // resumes from its number plus one. For example, POP2 already present here
                        // moves the search on to POP3.
                        while (true)
                        {
                            newAlias.NameText = getNewAliasName(newIdx);
                            bool targetExist = false;
                            foreach (Alias tagAlias in newAliases)
                            {
                                if (tagAlias != null && !String.IsNullOrEmpty(tagAlias.NameText) && String.Compare(newAlias.NameText, tagAlias.NameText, true, CultureInfo.InvariantCulture) == 0)
                                {
                                    targetExist = true;
                                    break;
                                }
                            }

                            if (targetExist == false)
                            {
                                break;
                            }
                            else
                            {
                                string strTmp = newAlias.NameText.Substring(3, newAlias.NameText.Length - 3);
                                if (String.IsNullOrEmpty(strTmp))
                                {
                                    break;
                                }

                                int valTmp = 0;
                                if (!int.TryParse(strTmp, out valTmp))
                                {
                                    break;
                                }

                                newIdx = valTmp + 1;
                            }
                        }
                        newAliases.insertAfter(processObj, newAlias);
                    }

                    newAliases.remove(processObj);
                }

                // If every alias was dropped, the menu still ends up with one fresh alias numbered
                // from idx.
                if (newAliases.ChildCount == 0)
                {
                    Alias tagAlias = new Alias(this.Database);
                    tagAlias.NameText = getNewAliasName(idx);
                    newAliases.add(tagAlias);
                }

                return newAliases;
            }
        }
        #endregion

        /// <summary>
        /// Rename and copy commands are not offered on the root node.
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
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
    }
}
