/*
 * Stands in a menu tree for a PopMenu that lives in the Database's PopMenuRoot, holding only that
 * pop-menu's UID in pUID plus its own UID. Name and description edits are forwarded to the
 * PopMenu, which GetPopMenu finds and caches, and the tree-node members list that PopMenu's
 * sub-elements. Insert, remove and can-insert requests go to the same PopMenu through
 * getRefPopMenu, which looks it up afresh on each call. Serialization stores just the two UIDs and
 * a ModifiedRev, while wcopyFrom duplicates the referenced PopMenu into the target Database.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace RaltaRen
{
    /// <summary>
    /// A container node whose children belong to the referenced PopMenu, not to this object.
    /// </summary>
    public class PopMenuRef : CuiObject, ICuiTreeNode, ICuiData
    {
        /// <summary>
        /// Cache set by GetPopMenu. Once found, it is kept even if pUID is changed later.
        /// </summary>
        protected PopMenu mPopMenu;

        /// <summary>
        /// UID of the referenced PopMenu, which is separate from this object's own UID.
        /// </summary>
        protected string mPUID;

        [Browsable(true)]
        [CuiPropertyCategroy("IDPC_COMMON_NAME"), CuiPropertyDisplayName("RaltaRen_PropName_DisplayName"), CuiPropertyDescription("RaltaRen_PopMenu_PropName_Description")]
        public override string PropName
        {
            // Returns null when the PopMenu or its Name cannot be found.
            get
            {
                GetPopMenu();
                if (mPopMenu == null)
                {
                    return null;
                }
                Name name = mPopMenu.PopMenuName;
                if (name == null)
                {
                    return null;
                }
                return name.AbcText;
            }
            set
            {
                GetPopMenu();
                if (mPopMenu != null)
                {
                    Name name = mPopMenu.PopMenuName;
                    if (name != null)
                    {
                        // An existing name changes only when CuiAttributeHelper.StringCheck
                        // accepts the value with key "ID_DLG0024"; otherwise the edit is dropped.
                        // A missing name is created and attached below without that check.
                        if (CuiAttributeHelper.StringCheck(value, "ID_DLG0024"))
                        {
                            name.AbcText = value;
                        }
                    }
                    else
                    {
                        name = new Name(Database);
                        name.init();
                        name.AbcText = value;
                        mPopMenu.PopMenuName = name;
                    }
                }
            }
        }

        [CuiPropertyCategroy("IDPC_COMMON_NAME"), CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName"), CuiPropertyDescription("RaltaRen_PopMenuRef_PropDescription_Description")]
        public string PropDescription
        {
            get
            {
                GetPopMenu();
                if (mPopMenu == null)
                {
                    return null;
                }
                if (mPopMenu.Description == null)
                {
                    return null;
                }
                return mPopMenu.Description.AbcText;
            }
            set
            {
                GetPopMenu();
                if (mPopMenu != null)
                {
                    // Updates the description in place when it exists; otherwise creates, inits
                    // and attaches a new Description. Nothing happens when the PopMenu cannot be
                    // resolved.
                    if (mPopMenu.Description != null)
                    {
                        mPopMenu.Description.AbcText = value;
                        return;
                    }
                    Description des = new Description(Database);
                    des.init();
                    des.AbcText = value;
                    mPopMenu.Description = des;
                }
            }
        }

        /// <summary>
        /// Shows the referenced PopMenu's UID (pUID), not this object's UID.
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME"), CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName"), CuiPropertyDescription("RaltaRen_PopMenu_PropElementId_Description")]
        public string PropertyElementID
        {
            get
            {
                return pUID;
            }
        }

        /// <summary>
        /// Resolves pUID through Database.PopMenuRoot.GetPopMenuByUID. Any missing link leaves the
        /// cache null, so the next call tries again.
        /// </summary>
        private void GetPopMenu()
        {
            if (mPopMenu != null)
            {
                return;
            }
            string tempUID = pUID;
            if (tempUID == null)
            {
                return;
            }
            Database db = Database;
            if (db == null)
            {
                return;
            }
            PopMenuRoot mmr = db.PopMenuRoot;
            if (mmr == null)
            {
                return;
            }
            mPopMenu = mmr.GetPopMenuByUID(tempUID);
        }

        [Browsable(false)]
        public bool HasSubNode
        {
            // Children are counted only when PopMenuSubElements is a CuiObjectContainer; any other
            // type counts as having no children.
            get
            {
                GetPopMenu();
                if (mPopMenu == null)
                {
                    return false;
                }
                CuiObjectContainer container = mPopMenu.PopMenuSubElements as CuiObjectContainer;
                if (container == null)
                {
                    return false;
                }
                if (container.ChildCount > 0)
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
                GetPopMenu();
                if (mPopMenu == null)
                {
                    return 0;
                }
                CuiObjectContainer container = mPopMenu.PopMenuSubElements as CuiObjectContainer;
                if (container == null)
                {
                    return 0;
                }
                return container.ChildCount;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                GetPopMenu();
                if (mPopMenu == null)
                {
                    return null;
                }
                CuiObjectContainer container = mPopMenu.PopMenuSubElements as CuiObjectContainer;
                if (container == null)
                {
                    return null;
                }
                // A new list is built on each call.
                List<ICuiTreeNode> subNodeList = new List<ICuiTreeNode>();
                foreach (CuiObject subObj in container)
                {
                    if (subObj == null)
                    {
                        continue;
                    }
                    // Only PopMenuItem and nested PopMenuRef children are listed; other kinds and
                    // null entries are skipped. As a side effect, each listed child receives its
                    // display text through setData: "- -" for a separator, otherwise the NameRef
                    // text, which for a fresh item may come from its command name.
                    if (subObj is PopMenuItem)
                    {
                        PopMenuItem item = subObj as PopMenuItem;
                        if (item.IsSeparator)
                        {
                            item.setData("- -");
                        }
                        else
                        {
                            NameRef name = item.NameRef;
                            if (name != null)
                            {
                                item.setData(name.AbcText);
                            }
                        }
                        subNodeList.Add(item);
                    }
                    else if (subObj is PopMenuRef)
                    {
                        // A nested ref's text is its own PropName, which in turn resolves that
                        // ref's PopMenu.
                        PopMenuRef item = subObj as PopMenuRef;
                        item.setData(item.PropName);
                        subNodeList.Add(item);
                    }
                }
                return subNodeList;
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

        [Browsable(false)]
        public string pUID
        {
            get
            {
                return mPUID;
            }
            set
            {
                mPUID = value;
            }
        }

        /// <summary>
        /// Reported as a container so the tree treats it as one, even though the children live in
        /// the PopMenu.
        /// </summary>
        [Browsable(false)]
        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        public PopMenuRef(Database db) : base(db)
        {
            mName = "PopMenuRef";
        }

        /// <summary>
        /// Generates both UIDs, "ID_PM_" for pUID and "ID_PMR_" for UID, each with a CuiRandom
        /// suffix. No PopMenu is created here, so lookups fail until a PopMenu with that UID exists
        /// in PopMenuRoot.
        /// </summary>
        public void init()
        {
            mPUID = "ID_PM_" + CuiRandom.GetRandom(5, true);
            mUID = "ID_PMR_" + CuiRandom.GetRandom(5, true);
            mModifiedRev = new ModifiedRev(Database);
            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            status = base.read(filer, cc);
            if (status != 0)
            {
                return status;
            }
            ZwXML.Node node = filer.CurrentNode;
            // Missing attributes become null.
            pUID = node.getAttribute("pUID", null);
            UID = node.getAttribute("UID", null);
            // Only the first child is inspected, and only as a ModifiedRev; anything else is
            // ignored.
            node = filer.seekChild(1);
            if (node == null)
            {
                return filer.Status;
            }
            if (node.Name == "ModifiedRev")
            {
                ModifiedRev modifiedRev = new ModifiedRev(Database);
                modifiedRev.read(filer, cc);
                ModifiedRev = modifiedRev;
            }
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // pUID and UID attributes are omitted when null. A ModifiedRev child is always
            // written, created uninitialised if absent. The referenced PopMenu itself is not
            // written here.
            ZwXML.Node node = filer.createAndAddNode("PopMenuRef", false);
            if (pUID != null)
            {
                node.setAttribute("pUID", null, pUID);
            }
            if (UID != null)
            {
                node.setAttribute("UID", null, UID);
            }
            filer.CurrentNode = node;
            if (ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(Database);
            }
            ModifiedRev?.write(filer);
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Compares identity only: two refs are equal when both pUID and UID match, regardless of
        /// the PopMenu's contents.
        /// </summary>
        public override bool compare(CuiObject cuiObjSrc)
        {
            PopMenuRef comPopMenuRef = cuiObjSrc as PopMenuRef;
            if (comPopMenuRef == null)
            {
                return false;
            }
            if (pUID != comPopMenuRef.pUID)
            {
                return false;
            }
            if (UID != comPopMenuRef.UID)
            {
                return false;
            }
            return true;
        }

        public override CuiObject clone(Database db)
        {
            PopMenuRef obj = new PopMenuRef(db);
            obj.copyFrom(this);
            return obj;
        }

        /// <summary>
        /// Keeps the same pUID, so the copy refers to the same PopMenu rather than duplicating it;
        /// ModifiedRev is cloned when present.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                PopMenuRef popMenuRef = cuiObjSrc as PopMenuRef;
                pUID = popMenuRef.pUID;
                UID = popMenuRef.UID;
                if (popMenuRef.ModifiedRev != null)
                {
                    ModifiedRev = popMenuRef.ModifiedRev.clone(Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            PopMenuRef obj = new PopMenuRef(db);
            obj.wcopyFrom(this);
            return obj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                PopMenuRef popMenuRef = cuiObjSrc as PopMenuRef;
                // Each failure below returns false with nothing yet added to the target
                // PopMenuRoot.
                if (popMenuRef == null || popMenuRef.Database == null || popMenuRef.Database.PopMenuRoot == null)
                {
                    return false;
                }
                // Looks up the PopMenu in the source's database, weak-clones it into this
                // database, and registers it in this database's PopMenuRoot with position argument
                // -1 before taking its UID.
                PopMenu pm = popMenuRef.Database.PopMenuRoot.GetPopMenuByUID(popMenuRef.pUID);
                if (pm == null)
                {
                    return false;
                }
                PopMenu npm = pm.wclone(Database) as PopMenu;
                if (npm == null)
                {
                    return false;
                }
                if (Database == null || Database.PopMenuRoot == null)
                {
                    return false;
                }
                Database.PopMenuRoot.AddSubElement(npm, -1);
                mPUID = npm.UID;
                // A fresh own UID keeps the copy distinct. Since pUID now names the cloned
                // PopMenu, edits made through the copy do not reach the original.
                mUID = "ID_PMR_" + CuiRandom.GetRandom(5, true);
                if (popMenuRef.ModifiedRev != null)
                {
                    ModifiedRev = popMenuRef.ModifiedRev.wclone(Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uncached counterpart of GetPopMenu: it looks up pUID on every call and leaves mPopMenu
        /// untouched, so it reflects a pUID change immediately.
        /// </summary>
        public PopMenu getRefPopMenu()
        {
            Database db = Database;
            if (db == null)
            {
                return null;
            }
            string _pUID = pUID;
            if (_pUID == null)
            {
                return null;
            }
            PopMenuRoot pmr = db.PopMenuRoot;
            if (pmr == null)
            {
                return null;
            }
            PopMenu pm = pmr.GetPopMenuByUID(_pUID);
            if (pm == null)
            {
                return null;
            }
            return pm;
        }

        /// <summary>
        /// Offers the same commands as a PopMenuItem, except that the new sub-item command is
        /// always included.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            InsertPopMenuSeparatorMenuCmd popSeparatorCmd = new InsertPopMenuSeparatorMenuCmd(this);
            cmds.Add(popSeparatorCmd);
            NewSubMenuItemMenuCmd subitemCmd = new NewSubMenuItemMenuCmd(this);
            cmds.Add(subitemCmd);
            DeleteMenuCmd deleteCmd = new DeleteMenuCmd(this);
            cmds.Add(deleteCmd);
        }

        /// <summary>
        /// Delegates to the referenced PopMenu; false for a null object or an unresolvable pUID.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
            {
                return false;
            }
            PopMenu pm = getRefPopMenu();
            if (pm == null)
            {
                return false;
            }
            return pm.canInsertCuiObject(obj, bClone);
        }

        /// <summary>
        /// Insertions go into the referenced PopMenu with all arguments passed through, so every
        /// ref holding the same pUID sees the new child.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (obj == null)
            {
                return false;
            }
            PopMenu pm = getRefPopMenu();
            if (pm == null)
            {
                return false;
            }
            return pm.insertCuiObject(objRef, obj, bClone, bForward, menuCmdOp);
        }

        /// <summary>
        /// Removal happens on the referenced PopMenu; a null object or an unresolvable pUID gives
        /// false.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            if (obj == null)
            {
                return false;
            }
            PopMenu pm = getRefPopMenu();
            if (pm == null)
            {
                return false;
            }
            return pm.removeCuiObject(obj);
        }
    }
}
