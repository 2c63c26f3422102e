/*
 * Represents the MenuGroup element, a container of MacroGroup objects, and offers lookups and
 * edits over the menu macros they hold. read takes its node from rewind and captures the namespace
 * declarations, name and display name. It then reads every child as a MacroGroup and appends it to
 * the container. write emits the same attributes and then each group in container order. The
 * container is created on demand by init, read, AddSubElement, insertCuiObject and
 * NewCustomMenuMacro. Macro lookups and Search ask each MacroGroup in turn and return the first
 * hit or the combined results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// UI File Element [MenuGroup].
    /// </summary>
    public class MenuGroup : CuiObject
    {
        /// <summary>
        /// This specifies the name of this menu group. Menu names are simple identifiers and do not need quoted strings. Menu group names may contain only alphanumeric characters and underscores.
        /// </summary>
        protected string mMenuGroupName;

        /// <summary>
        /// This specifies the name to display for this group in the menu browser. This attribute is optional; if it is not specified, the normal menu name is used.
        /// </summary>
        protected string mDisplayName;

        /// <summary>
        /// UI File Element [MacroGroup].
        /// <comment> This specifies a set of hotkeys, toolbars, and menus. Files may have multiple groups, but only one may be specified as the main group.</comment>
        /// </summary>
        protected CuiObjectContainer mMacroGroups;
        /// <summary>
        /// Exposes the container for enumeration only; it is null until one of the creating methods
        /// has run, and the lookups below treat each item as a MacroGroup.
        /// </summary>
        public IEnumerable MacroGroups
        {
            get { return mMacroGroups; }
        }

        public string MenuGroupName
        {
            get { return mMenuGroupName; }
            set { mMenuGroupName = value;  }
        }

        public string DisplayName
        {
            get { return mDisplayName; }
            set { mDisplayName = value;  }
        }

        public string XmlnsXsi
        {
            get { return mXmlnsXsi; }
            set { mXmlnsXsi = value; }
        }

        public string XmlnsXsd
        {
            get { return mXmlnsXsd; }
            set { mXmlnsXsd = value; }
        }

        /// <summary>
        /// Marks this element as one that holds sub-elements, which the add, insert and remove
        /// overrides below manage.
        /// </summary>
        public override bool IsContainer
        {
            get { return true; }
        }


        #region   owner function

        /// <summary>
        /// Both declarations default to the standard XML Schema instance and XML Schema namespace
        /// URIs; a null value makes write leave that attribute out.
        /// </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";//http://www.w3.org/2001/XMLSchema-instance,Xsi
        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";//http://www.w3.org/2001/XMLSchema,Xsd

        /// <summary>
        /// constructor
        /// <param name="db">Database object.</param>
        /// </summary>
        public MenuGroup(Database db) : base(db) 
        {
            mName = "MenuGroup";
        }

        /// <summary>
        /// Clears the name and display name but keeps an existing container and its groups,
        /// creating an empty one only when none exists.
        /// </summary>
        public void init()
        {
            mMenuGroupName = null;
            mDisplayName = null;

            if (mMacroGroups == null)
            {
                mMacroGroups = new CuiObjectContainer(); 
            }
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // save status
            FilerStatus ret = FilerStatus.kOk;
            // The node is taken from rewind before base.read runs, and its name is not compared
            // with MenuGroup here.
            Node xNode = filer.rewind();
            if (xNode == null)
            {
                return filer.Status;
            }
            // save base info
            ret = base.read(filer, cc);
            if ((FilerStatus.kOk != ret))
            {
                return (ret);
            }
            // The standard URIs are passed as the second argument, matching the fields' starting
            // values.
            mXmlnsXsd = xNode.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            mXmlnsXsi = xNode.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // Name and DisplayName are plain attributes; either may be absent.
            MenuGroupName = xNode.getAttribute("Name");
            this.DisplayName = xNode.getAttribute("DisplayName");
            // save all CMacroGroup child info
            Node xChildNode = filer.seekChild(1);
            if (xChildNode == null)
            {
                return filer.Status;
            }
            // Only the first child's name is tested; the siblings read in the loop below are
            // handed to MacroGroup.read without a name test here.
            if (xChildNode.Name != "MacroGroup")
            {
                return FilerStatus.kWrongObjectType;
            }

            // Groups are appended to any already held, so reading into an object that already has
            // groups adds to them rather than replacing them.
            if (mMacroGroups == null)
            { 
                mMacroGroups = new CuiObjectContainer();
            }
            MacroGroup pm = new MacroGroup(this.Database);
            ret = pm.read(filer, cc);
            // A failing group returns its status at once; groups read before it stay in the
            // container and seekOwner is not reached.
            if (ret != FilerStatus.kOk)
            {
                return ret;
            }

            mMacroGroups.add(pm);
            while ((xChildNode = filer.nextNode()) != null)
            {
                pm = new MacroGroup(this.Database);
                ret = pm.read(filer, cc);
                if (ret != FilerStatus.kOk)
                {
                    return ret;
                }

                mMacroGroups.add(pm);
            }
            // seekOwner returns the filer from the group nodes to this element.
            filer.seekOwner();

            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node xNode = filer.createAndAddNode("MenuGroup", true);
            filer.CurrentNode = xNode;
            if (xNode != null)
            {
                // Prefix declarations go in the reserved xmlns namespace, while Name and
                // DisplayName are written with no namespace.
                string xmlnsNamespace = "http://www.w3.org/2000/xmlns/";
                if (mXmlnsXsd != null)
                {
                    xNode.setAttribute("xmlns:xsd", xmlnsNamespace,mXmlnsXsd);
                }
                if (mXmlnsXsi != null)
                {
                    xNode.setAttribute("xmlns:xsi",xmlnsNamespace , mXmlnsXsi);
                }
                if (MenuGroupName != null)
                {
                    xNode.setAttribute("Name", null, MenuGroupName);
                }
                if (this.DisplayName != null)
                {
                    xNode.setAttribute("DisplayName", null, this.DisplayName);
                }
                // write all CMacroGroup child nodes info
                if (mMacroGroups != null)
                {
                    // Groups are written in container order with null entries skipped; each
                    // group's own status is dropped and the filer status is returned instead.
                    foreach (CuiObject item in mMacroGroups)
                    {
                        if (item != null)
                        {
                            item.write(filer);
                        }
                    }
                }
            }

            return filer.Status;
        }

        /// <summary>
        /// clone this MenuGroup object from the database that add to
        /// </summary>
        /// <param name="db">the database according to the copying</param>
        /// <returns>new MenuGroup object references.</returns>
        public override CuiObject clone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            MenuGroup pMenuGroup = new MenuGroup(db);
            pMenuGroup.copyFrom(this);
            return pMenuGroup;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            MenuGroup pMenuGroup = cuiObjSrc as MenuGroup;

            // The scalar fields are copied whatever bCopySubNode says.
            MenuGroupName = pMenuGroup.MenuGroupName;
            this.DisplayName = pMenuGroup.DisplayName;
            XmlnsXsi = pMenuGroup.XmlnsXsi;
            XmlnsXsd = pMenuGroup.XmlnsXsd;
            // With bCopySubNode false the target keeps its current groups; otherwise they are
            // replaced by clones of the source's groups made in this Database, and a group whose
            // clone comes back null is left out.
            if ((pMenuGroup.mMacroGroups != null) && bCopySubNode)
            {
                mMacroGroups = new CuiObjectContainer();
                foreach (CuiObject item in pMenuGroup.mMacroGroups)
                {
                    CuiObject newChildObj = null;
                    if (item != null)
                    {
                        newChildObj = item.clone(this.Database);
                        if (newChildObj != null)
                        {
                            mMacroGroups.add(newChildObj);
                        }
                    }
                }
            }
            return true;
        }

        public override void AddSubElement(CuiObject subElement,int nIndex = -1)
        {
            // Null elements and indices below -1 are ignored without any change.
            if (subElement == null || nIndex < -1)
            {
                return;
            }
            if (mMacroGroups == null)
            { 
                mMacroGroups = new CuiObjectContainer();
            }
            // Index -1 or any index at or past the count appends; a smaller index inserts before
            // the group at that index so the new one takes its place. For example, with three
            // groups nIndex 1 makes it the second group and nIndex 7 appends it.
            if (nIndex >= mMacroGroups.ChildCount || nIndex == -1)
            {
                mMacroGroups.add(subElement);
            }
            else
            {
                mMacroGroups.insertBefore(mMacroGroups[nIndex], subElement);
            }
            return;
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj == null)
            {
                return false;
            }
            if (mMacroGroups == null)
            {
                return false;
            }
            // Returns true only when the object was in the container, which removeCuiObject relies
            // on to decide whether to mark a change.
            if (mMacroGroups.contains(removeObj))
            {
                mMacroGroups.remove(removeObj);
                return true;
            }
            return false;
        }

        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj != null)
            {
                // Acceptance depends on the element name alone, so only objects named MacroGroup
                // are accepted.
                if (obj.Name == "MacroGroup")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// add new macroGroup
        /// </summary>
        /// <param name="objRef">null insert in the end</param>
        /// <param name="obj">new MacroGroup</param>
        /// <param name="bClone">clone new macroGroup to obj</param>
        /// <param name="bForward">false,add after the current; true,default,insert before the current</param>
        /// <param name="menuCmdOp">not used</param>
        /// <returns></returns>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mMacroGroups == null)
            {
                mMacroGroups = new CuiObjectContainer();
            }
            CuiObject newObj = null;
            // Cloning leaves obj where it was and inserts a copy bound to this Database; without
            // cloning obj is first removed from this container, so moving a group within this
            // container does not list it twice.
            if (bClone)
            {
                  newObj = obj.clone(this.Database);
            }
            else
            {
                mMacroGroups.remove(obj);
                newObj = obj;
            }
            // An objRef not held in this container makes the new group append at the end; when obj
            // and objRef are the same uncloned object, the removal above means it ends up
            // appended.
            if (mMacroGroups.contains(objRef))
            {
                if (bForward)
                {
                    mMacroGroups.insertBefore(objRef, newObj);
                }
                else
                {
                    mMacroGroups.insertAfter(objRef, newObj);
                }
            }
            else
            {
                mMacroGroups.add(newObj);
            }
            // The object is marked modified, and the method reports success on every path.
            this.ChangeModifiedRev(true);
            return true;

        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // The modified mark is set only when something was actually removed.
            if (RemoveSubElement(obj))
            {
                this.ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        { 
        }
 
        /// <summary>
        /// find menu macro element according to UID.
        /// </summary>
        /// <param name="menuMacroId">menu macro UID</param>
        /// <returns>found MenuMacro object</returns>
        public MenuMacro GetmMenuMarcoByMacroId(string menuMacroId)
        {
            if (MacroGroups == null)
            {
                return null;
            }

            // Groups are searched in container order and the first macro found wins, so an ID
            // present in two groups resolves to the earlier group.
            foreach (MacroGroup item in MacroGroups)
            {
                if (item != null)
                {
                    MenuMacro inMeun = item.GetMenuMacroById(menuMacroId);
                    if (inMeun != null)
                    {
                        return inMeun;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// find menu macro according to CommandString element
        /// </summary>
        /// <param name="cmdStr"></param>
        /// <returns></returns>
        public MenuMacro GetMenuMacroByCommandStr(string cmdStr)
        { 
            // A null or empty command string returns null without searching.
            if (MacroGroups == null || string.IsNullOrEmpty(cmdStr))
            {
                return null;
            }
            foreach (MacroGroup mGroup in MacroGroups)
            {
                if (mGroup != null)
                {
                    MenuMacro inMeun = mGroup.GetMenuMacroByCommandStr(cmdStr);
                    if (inMeun != null)
                    {
                        return inMeun;
                    }
                }
            }
            return null;
         }

        /// <summary>
        /// Create new CustomMenuMacro
        /// </summary>
        /// <returns></returns>
        public MenuMacro NewCustomMenuMacro()
        {
            // The container is created before the Database check, so a call with no Database still
            // leaves an empty container behind.
            if (mMacroGroups == null)
            {
                mMacroGroups = new CuiObjectContainer();
            }
            if (this.Database == null)
            {
                return null;
            }
            // The User group is looked up through the Database; only when that lookup finds
            // nothing is a new User group created and appended to this menu group.
            MacroGroup mMacroGroup = this.Database.GetMacroGroup("User");
            if (mMacroGroup == null)
            {
                mMacroGroup = new MacroGroup(this.Database);
                mMacroGroup.MacroGroupName = "User";
                mMacroGroups.add(mMacroGroup);
            }
            // The new macro is initialised and added to the group before it is returned, so the
            // caller receives a macro already placed in that group.
            MenuMacro mMenuMacro = new MenuMacro(this.Database, mMacroGroup);
            mMenuMacro.init();
            mMacroGroup.AddSubElement(mMenuMacro);
            return mMenuMacro;
        }

        /// <summary>
        /// find all menu according help string.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public List<MenuMacro> Search(string s)
        {
            // Always returns a list, empty for a null or empty search string or when no group
            // matches; results keep the group order.
            List<MenuMacro> ls = new List<MenuMacro>();
            if (string.IsNullOrEmpty(s))
            {
                return ls;
            }
            if (MacroGroups == null)
            {
                return ls;
            } 
            foreach (MacroGroup mGroup in MacroGroups)
            {
                if (mGroup == null)
                {
                    continue;
                }
                List<MenuMacro> mml = mGroup.Search(s);
                if (mml == null || mml.Count <= 0)
                {
                    continue;
                }
                ls.AddRange(mml);
            }
            return ls;
        }

        /// <summary>
        /// Finds the macro with macroID in the source database's menu group and the one with the
        /// same ID in this database's menu group, returning null if either database or the source
        /// macro is missing.
        /// </summary>
        public MenuMacro CloneInsertedMenuMacro(string macroID, Database srcDb)
        {
            if (srcDb == null || srcDb.MenuGroup == null)
            {
                return null;
            }
            MenuMacro menuMacro1 = srcDb.MenuGroup.GetmMenuMarcoByMacroId(macroID);
            if (menuMacro1 == null)
            {
                return null;
            }
            if (this.Database == null || this.Database.MenuGroup == null)
            {
                return null;
            }
            MenuMacro menuMacro2 = this.Database.MenuGroup.GetmMenuMarcoByMacroId(macroID);
            // The local macro is returned only when its command name, UID and command NameText all
            // match the source. Otherwise the source macro is wcloned into this Database, for
            // example when the local macro shares the ID but has a different command name. That
            // wclone is only returned and is not added to any group here.
            if (menuMacro2 == null || string.Compare(menuMacro1.PropCommandName, menuMacro2.PropCommandName) != 0 
                || string.Compare(menuMacro1.UID, menuMacro2.UID) != 0
                || string.Compare(menuMacro1.Macro.Command.NameText, menuMacro2.Macro.Command.NameText) != 0)
            {
                menuMacro2 = menuMacro1.wclone(this.Database) as MenuMacro;
            }
            return menuMacro2;
        }
        #endregion
    }
}
