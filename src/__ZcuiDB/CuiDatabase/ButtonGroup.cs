/*
 * Stores a mouse-button group for the customization database as a tree node holding an ordered
 * list of ButtonItem children plus alias and revision data. The child and alias containers are
 * created lazily, so a group read from XML with no ButtonItem elements keeps a null child list and
 * reports no sub-nodes. read and write walk the same XML layout (UID attribute, then ModifiedRev,
 * Alias and ButtonItem child nodes), while clone/copyFrom and the insert/remove methods let the
 * tree editor copy, paste, drag and delete buttons. Each successful edit through insertCuiObject
 * or removeCuiObject marks this group's revision as changed.
 */
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// 鼠标按钮组
    /// </summary>
    public class ButtonGroup : CuiObject, ICuiTreeNode, ICuiData
    {
         #region 属性
        /// <summary>
        /// （ReadOnly）是否有子结点
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            // An empty container counts the same as a missing one, so only a group with at least
            // one stored entry reports children.
            get 
            { 
                if (mButtonItems == null)
                {
                    return false;
                }
                if (mButtonItems.ChildCount > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// （ReadOnly）子结点的数量
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                if (mButtonItems == null)
                {
                    return 0;
                }
                return mButtonItems.ChildCount;
            }
        }

        /// <summary>
        /// （ReadOnly）子结点的容器
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            // Builds a new list on every read and relabels each button through setData as a side
            // effect, so the labels always reflect the current order and command names.
            get 
            {
                if (mButtonItems == null)
                {
                    return null;
                }
                // The list holds the same ButtonItem objects as the container, not copies, so
                // edits made through tree nodes affect this group directly.
                List<ICuiTreeNode> subNodeList = new List<ICuiTreeNode>();
                subNodeList.Clear();
                // The counter is raised before use, so the first non-null button is labelled with
                // 2, the next with 3, and so on; null entries are skipped and do not advance it.
                int nIndex = 1;
                // The cast is per element, so the loop assumes the container holds only ButtonItem
                // objects, which AddSubElement and read enforce.
                foreach (ButtonItem button in mButtonItems)
                {
                    if (button != null)
                    {
                        nIndex++;
                        string strBtnName = DbResourceUtil.GetString("IDS_BUTTON");
                        string strCommandName = button.PropCommandName;
                        // A button with no resolvable macro returns a null command name, so a
                        // localized placeholder is shown instead of an empty label.
                        if (strCommandName == null)
                        {
                            strCommandName = DbResourceUtil.GetString("IDS_NONE_PROPCMDNAME");
                        }
                        strBtnName += nIndex.ToString()+": "+strCommandName;
                        // Example: for the second non-null button with command name X the label is
                        // the IDS_BUTTON text followed by "3: X".
                        button.setData(strBtnName);
                        subNodeList.Add(button);
                    }
                }
                return subNodeList;
            }
        }
        /// <summary>
        /// （ReadOnly）是否在属性编辑器中显示自己的属性
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get { return true; }
        }

        /// <summary>
        /// The alias text is stored as Alias objects in mAliass; the setter and getter both go
        /// through CuiAttributeHelper, so its format is defined there.
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropAlias_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonGroup_PropAlias_Description")]
        [Editor(typeof(CuiAliasEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [ReadOnly(true)]
        public string PropAliasName
        {
            // The container must exist before SetAlias runs because the helper writes into it and
            // also receives the owning Database.
            set
            {
                if (mAliass == null)
                {
                    mAliass = new CuiObjectContainer();
                }
                CuiAttributeHelper.SetAlias(value, mAliass, Database);
            }
            get
            {
                return CuiAttributeHelper.GetAlias(mAliass);
            }
        }
        #endregion

        /// <summary>
        /// Gives a newly created group a fresh UID and a new revision record; objects loaded by
        /// read take their UID from the XML instead.
        /// </summary>
        public void init()
        {
            // The two integers are joined as text, not added, then an underscore and a random part
            // from CuiRandom follow the "BGU_" prefix.
            UID = "BGU_" + 18.ToString() + 1.ToString() + "_" + CuiRandom.GetRandom(5, true);
            ModifiedRev = new ModifiedRev(Database);
            ModifiedRev.init();
        }

        /// <summary>
        /// Ordered ButtonItem children; stays null until the first item is read, added or copied.
        /// </summary>
        protected CuiObjectContainer mButtonItems = null;
        /// <summary>
        /// Alias objects for this group; created lazily by the alias property, Aliass, read and
        /// copyFrom.
        /// </summary>
        protected CuiObjectContainer mAliass = null;
        [Browsable(false)]
        public IEnumerable ButtonItems
        {
            get { return mButtonItems; }
        }
        /// <summary>
        /// Reading this property always leaves mAliass non-null, which changes later null checks in
        /// write and copyFrom from skipping to iterating an empty container.
        /// </summary>
        [Browsable(false)]
        public override IEnumerable Aliass
        {
            get
            {
                if (mAliass == null)
                {
                    mAliass = new CuiObjectContainer();
                }
                return mAliass;
            }
        }
        /// <summary>
        /// （ReadOnly）此类型是否为容器类
        /// </summary>
        [Browsable(false)]
        public override bool IsContainer
        {
            get { return true; }
        }
        /// <summary>
        /// （ReadOnly）此类型是否提供拷贝菜单命令操作
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get { return false; }
        }

        /// <summary>
        /// （ReadOnly）此类型是否提供重命名菜单命令操作
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }

        /// <summary>
        /// The fixed name is what canInsertCuiObject-style checks elsewhere compare against, as
        /// this class does with "MenuMacro" and "ButtonItem".
        /// </summary>
        public ButtonGroup(Database db)
            : base(db)
        {
            mName = "ButtonGroup";
        }
        /// <summary>
        /// 从XML文件节点读数据
        /// </summary>
        /// <param name="filer">XML文档读取类</param>
        /// <param name="cc">版本转换类</param>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // The base class reads the shared data first; any non-kOk status stops reading so no
            // partial children are added.
            FilerStatus status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }
            // A missing UID attribute leaves mUID null rather than failing.
            mUID = filer.CurrentNode.getAttribute("UID", null);
            // Moves the reader to the first child node; a group with no children returns here with
            // the filer status and leaves both containers null.
            Node current = filer.seekChild(1);
            if (current == null)
            {
                return filer.Status;
            }
            // Children may appear in any order, and nodes with other names are skipped without
            // error.
            while (current != null)
            {
                if (current.Name == "ModifiedRev")
                {
                    mModifiedRev = new ModifiedRev(Database);
                    if ((status = mModifiedRev.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return status;
                    }
                }
                else if (current.Name == "Alias")
                {
                    // Alias read status is ignored, so a bad alias is still added while a bad
                    // ButtonItem or ModifiedRev aborts the whole read.
                    Alias alias = new Alias(Database);
                    alias.read(filer, cc);
                    if (mAliass == null)
                    {
                        mAliass = new CuiObjectContainer();
                    }
                    mAliass.add(alias);
                }
                else if (current.Name == "ButtonItem")
                {
                    // Each ButtonItem is appended in document order, which becomes the button
                    // numbering shown by SubNodeList.
                    ButtonItem bt = new ButtonItem(Database);
                    if ((status = bt.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return status;
                    }
                    if (mButtonItems == null)
                    {
                        mButtonItems = new CuiObjectContainer();
                    }
                    mButtonItems.add(bt);
                }
                // Advances along the sibling nodes at the child level.
                current = filer.nextNode();
            }
            // Returns the reader to this group's node so the caller continues with the next
            // sibling; the early returns above do not do this.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 将数据写入到XML文件节点
        /// </summary>
        /// <param name="filer">XML文档写入类</param>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Creates the ButtonGroup element and makes it current so every child write below
            // nests inside it.
            Node childNode = filer.createAndAddNode("ButtonGroup", false);
            childNode.setAttribute("UID", null, mUID);
            filer.CurrentNode = childNode;
            // Children are written as ModifiedRev, then aliases, then buttons; read accepts them
            // in any order, and null entries are skipped.
            if (mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }
            if (mAliass != null)
            {
                foreach (CuiObject aliasObj in mAliass)
                {
                    if (aliasObj != null)
                    {
                        aliasObj.write(filer);
                    }
                }
            }
            // Button order in the container is preserved in the XML, so reading back reproduces
            // the same numbering.
            if (mButtonItems != null)
            {
                foreach (CuiObject button in mButtonItems)
                {
                    if (button != null)
                    {
                        button.write(filer);
                    }
                }
            }
            // Restores the writer to the parent node so the caller's next element is a sibling,
            // not a child, of this group.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <param name="db">克隆对象隶属的数据库对象</param>
        /// <returns>克隆出的对象</returns>
        public override CuiObject clone(Database db)
        {
            ButtonGroup buttonGroup = new ButtonGroup(db);
            buttonGroup.copyFrom(this);
            return buttonGroup;
        }

        /// <summary>
        /// 从一个CuiObject对象中复制数据
        /// </summary>
        /// <param name="cuiObjSrc">源对象</param>
        /// <param name="bCopySubNode">是否拷贝子结点</param>
        /// <returns>
        /// 操作是否成功
        /// </returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode=true)
        {
            // The base copy is called without bCopySubNode; the cast below assumes the source is a
            // ButtonGroup once the base copy succeeds.
            if (base.copyFrom(cuiObjSrc))
            {
                ButtonGroup buttonSrc = cuiObjSrc as ButtonGroup;
                // The copy keeps the same UID as the source, unlike a write-clone of the child
                // ButtonItem which gets a new one.
                UID = buttonSrc.UID;
                if (buttonSrc.ModifiedRev != null)
                {
                    ModifiedRev = buttonSrc.ModifiedRev.clone(Database) as ModifiedRev;
                }
                // Aliases are replaced only when the source has a container; if the source's is
                // null, any aliases already on this object are kept.
                if (buttonSrc.mAliass != null)
                {
                    mAliass = new CuiObjectContainer();
                    foreach (CuiObject ao in buttonSrc.mAliass)
                    {
                        if (ao != null)
                        {
                            mAliass.add(ao.clone(Database));
                        }
                    }
                }
                // With bCopySubNode false, or a source without buttons, this object's existing
                // button list is left untouched rather than cleared.
                if (buttonSrc.mButtonItems != null && bCopySubNode)
                {
                    mButtonItems = new CuiObjectContainer();
                    foreach (CuiObject button in buttonSrc.mButtonItems)
                    {
                        if (button != null)
                        {
                            mButtonItems.add(button.clone(Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 添加子结点对象
        /// <param name="subElement">子节点对象</param>
        /// <param name="nIndex">子结点插入的位置。-1表示插入到最后</param>
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // Indices below -1 and null elements are ignored silently.
            if (subElement == null || nIndex < -1)
                return;
            if (!(subElement is ButtonItem))
                return;
            if (mButtonItems == null)
                mButtonItems = new CuiObjectContainer();
            // Example: with 3 buttons, nIndex 1 inserts before the second button, while nIndex -1,
            // 3 or 5 all append at the end.
            if (nIndex >= mButtonItems.ChildCount || nIndex == -1)
                mButtonItems.add(subElement);
            else
                mButtonItems.insertBefore(mButtonItems[nIndex], subElement);
        }

        /// <summary>
        /// 删除子节点对象
        /// <param name="removeObj">子节点对象指针</param>
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Returns false without change when the object is null, the list does not exist or the
            // object is not one of this group's buttons.
            if (removeObj != null && mButtonItems != null && mButtonItems.contains(removeObj))
            {
                mButtonItems.remove(removeObj);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断是否提供插入obj的菜单命令操作
        /// <param name="obj">要插入的对象</param>
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // Both a macro (which insertCuiObject wraps in a new ButtonItem) and a ButtonItem can
            // be inserted; anything else disables the insert command.
            if (obj != null)
            {
                if (obj.Name == "MenuMacro" || obj.Name == "ButtonItem")
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// 插入一个对象
        /// <param name="objRef">当前界面中的对象，表示插入的位置</param>
        /// <param name="obj">新的对象</param>
        /// <param name="bClone">是否克隆新对象</param>
        /// <param name="bForward">True，表示插前；False，表示插后</param>
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            // The container is created up front so the remove and contains calls below always have
            // a target.
            if (mButtonItems == null)
            {
                mButtonItems = new CuiObjectContainer();
            }
            CuiObject newObj = null;
            bool isInContainer = false;
            bool isMarco = false;

            // A macro drop is converted into a new non-blank ButtonItem whose MenuItem references
            // the macro by ID.
            if (obj.Name == "MenuMacro")
            {
                ButtonItem newbtn = new ButtonItem(Database);
                newbtn.init();
                newbtn.BlankLine = false;
                MenuItem newmi = new MenuItem(Database);
                newmi.init();

                MenuMacro macro = obj as MenuMacro;
                // Returning here adds nothing, though the button and menu item above were already
                // built.
                if (macro == null || Database == null || Database.MenuGroup==null)
                {
                    return false;
                }
                string strMacroId = macro.UID;
                // Looks up the database's own macro by the dropped macro's UID so the button
                // references a macro that belongs to this database.
                MenuMacro macroInDB = Database.MenuGroup.GetmMenuMarcoByMacroId(strMacroId);
                // If the macro is missing, or its command name, UID or command name text differ
                // from the dropped one, a write-clone of the dropped macro is referenced instead.
                if (macroInDB == null)
                {
                    macroInDB =  macro.wclone(Database) as MenuMacro;
                }
                else if (string.Compare(macroInDB.PropCommandName, macro.PropCommandName) != 0
                    || string.Compare(macroInDB.UID, macro.UID) != 0
                    || string.Compare(macroInDB.Macro.Command?.NameText, macro.Macro.Command?.NameText) != 0)
                {
                    macroInDB = macro.wclone(Database) as MenuMacro;
                }
                // The button's element ID becomes the chosen macro's UID, which ButtonItem later
                // uses to resolve the macro from the database.
                newbtn.MenuItem = newmi;
                newbtn.MenuItem.MacroRef.MenuMacroID = macroInDB.UID;
                // Sets the command name through the button, which only takes effect if the button
                // can already resolve a macro from the database by that ID.
                if (macro.Macro != null && macro.Macro.MacroName != null)
                {
                    newbtn.PropCommandName = macro.Macro.MacroName.AbcText;
                }
                newObj= newbtn;
                isMarco = true;
            }
            else if (bClone)
            {
                // A write-clone gets new identifiers, and marking it and all its sub-nodes as
                // modified records them as changed content.
                newObj = obj.wclone(Database);
                newObj.ChangeModifiedRev(true);
                newObj.ChangeSubNodesModifiedRev(true);
            }
            else
            {
               // Without cloning this is a move: the object is removed from this group first so
               // re-inserting it does not create a duplicate.
               bool rst= mButtonItems.remove(obj);
                newObj = obj;
                if (rst == false)
                {
                    // For a drop whose object was not in this group, a write-clone is inserted
                    // instead of the object itself, so the source keeps its own instance; other
                    // operations insert the object as is.
                    if (menuCmdOp == CuiMenuCmdOp.kDropOp || menuCmdOp == CuiMenuCmdOp.kCrossDBDropOp)
                    {
                        newObj = obj.wclone(Database);
                        newObj.ChangeModifiedRev(true);
                        newObj.ChangeSubNodesModifiedRev(true);
                    }
                }
                // Set on every non-clone path, even when the object was not found in this group.
                isInContainer = true;
            }
            // If the reference is not a button of this group, including null or the moved object
            // itself after removal, the new object is appended.
            if (mButtonItems.contains(objRef))
            {

                // Paste replaces the reference button: the new one takes its position and the old
                // one is removed.
                if (menuCmdOp == CuiMenuCmdOp.kPasteOp || menuCmdOp == CuiMenuCmdOp.kCrossDBPasteOp)
                {
                    mButtonItems.insertBefore(objRef, newObj);
                    mButtonItems.remove(objRef);
                }
                else if (((menuCmdOp == CuiMenuCmdOp.kDropOp || menuCmdOp == CuiMenuCmdOp.kCrossDBDropOp) && !isInContainer) && isMarco)
                {
                    // A dropped macro likewise replaces the button it was dropped on instead of
                    // being placed beside it.
                    mButtonItems.insertBefore(objRef, newObj);
                    mButtonItems.remove(objRef);
                }
                else if (bForward)
                {
                    // Otherwise bForward chooses placement before or after the reference button.
                    mButtonItems.insertBefore(objRef, newObj);
                }
                else
                {
                    mButtonItems.insertAfter(objRef, newObj);
                }
            }
            else
            {
                // Appending is the fallback for any reference outside this group.
                mButtonItems.add(newObj);
            }
            // The group's own revision is marked changed on every successful insert, whichever
            // branch ran.
            ChangeModifiedRev(true);
            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // The revision is only marked changed when a button was actually removed.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 取得一个结点的所有菜单命令
        /// </summary>
        /// <param name="cmds">菜单命令集合</param>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            if (cmds != null)
            {
                // The group node offers only the new mouse button command.
                NewMouseButtonMenuCmd newBtn = new NewMouseButtonMenuCmd(this);
                if (newBtn != null)
                {
                    cmds.Add(newBtn);
                }
            }
        }
    }
}
