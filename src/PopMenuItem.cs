/*
 * Models one entry of a pop-up menu as an editable, serializable tree node. Most command
 * properties are not stored here: they are forwarded to a MenuMacro that GetMenuMacro finds
 * through MenuItem.MacroRef.MenuMacroID and then caches, so MenuItem must be set before those
 * properties return anything. The display name lives in a NameRef that is built on demand, and the
 * flags live in plain fields. read and write move the flags, the UID and the ModifiedRev, NameRef
 * and MenuItem children through XML nodes. copyFrom and wcopyFrom copy the same data, the latter
 * with a fresh UID and weak clones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Drawing.Design;

namespace RaltaRen
{
    /// <summary>
    /// Acts as a tree node, data item and command for the editor, and is always a leaf: HasSubNode
    /// is false, SubNodeCount is 0 and SubNodeList is null.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class PopMenuItem : CuiObject, ICuiTreeNode, ICuiData, ICuiCommand
    {
        /// <summary>
        /// Cache filled by GetMenuMacro. Once it is non-null it is not looked up again, so
        /// replacing MenuItem later does not change which macro the macro-backed properties use.
        /// </summary>
        protected MenuMacro mMenuMarco;
        protected bool mbIsSeparator;
        protected bool mbHasDiesel;
        /// <summary>
        /// This flag is neither written by write nor read by read, and wcopyFrom does not carry it;
        /// only copyFrom does. When set, it hides the copy command and the new-sub-item menu
        /// command.
        /// </summary>
        protected bool mbIsDocLessPopMenuItem;
        protected NameRef mNameRef;
        /// <summary>
        /// Link to the macro: PropElementID reads MenuItem.MacroRef.MenuMacroID, so every
        /// macro-backed property depends on this field being set.
        /// </summary>
        protected MenuItem mMenuItem;

        [Browsable(true)]
        [CuiPropertyCategroy("IDPC_DISPLAY_NAME"), CuiPropertyDisplayName("RaltaRen_PropName_DisplayName"), CuiPropertyDescription("RaltaRen_PopMenuItem_PropName_Description"), CuiPropertyOrder(1)]
        public override string PropName
        {
            // The NameRef getter creates a NameRef when none exists, so the text comes from that
            // object even on a fresh item.
            get
            {
                if (NameRef != null)
                {
                    return NameRef.AbcText;
                }
                return null;
            }
            set
            {
                if (NameRef != null)
                {
                    NameRef.AbcText = value;
                }
                else
                {
                    NameRef = new NameRef(Database);
                    NameRef.init();
                    NameRef.AbcText = value;
                }
            }
        }

        [CuiPropertyCategroy("IDPC_COMMAND_NAME"), CuiPropertyDisplayName("RaltaRen_PropCommandName_DisplayName"), CuiPropertyDescription("RaltaRen_MenuMacro_PropCommandName_Description"), CuiPropertyOrder(2)]
        public string PropCommandName
        {
            get
            {
                // Resolves the macro first. If MenuItem, its MacroRef or the Database is missing,
                // mMenuMarco stays null and the getter yields null.
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropCommandName;
            }
            set
            {
                // When no macro can be resolved, the value is silently dropped and nothing is
                // stored on this item. The other macro-backed properties below follow the same get
                // and set pattern.
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropCommandName = value;
                }
            }
        }

        [CuiPropertyCategroy("IDPC_COMMAND_NAME"), CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName"), CuiPropertyDescription("RaltaRen_MenuMacro_PropDescription_Description"), CuiPropertyOrder(3)]
        public string PropDescription
        {
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropDescription;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropDescription = value;
                }
            }
        }

        /// <summary>
        /// Hidden from the property grid, but still read and written through the macro when called
        /// from code.
        /// </summary>
        [Browsable(false), CuiPropertyCategroy("IDPC_COMMAND_NAME"), CuiPropertyDisplayName("RaltaRen_PropExtendedHelpFile_DisplayName"), CuiPropertyDescription("RaltaRen_ButtonItem_PropExtendedHelpFile_Description"), CuiPropertyOrder(4)]
        public string PropExtendedHelpFile
        {
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropExtendedHelpFile;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropExtendedHelpFile = value;
                }
            }
        }

        [CuiPropertyCategroy("IDPC_COMMAND_NAME"), CuiPropertyDisplayName("RaltaRen_PropCommandDisplayName_DisplayName"), CuiPropertyDescription("RaltaRen_ToolbarButton_PropCommandDisplayName_Description"), CuiPropertyOrder(5)]
        public string PropCommandDisplayName
        {
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropCommandDisplayName;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropCommandDisplayName = value;
                }
            }
        }

        [CuiPropertyCategroy("IDPC_COMMAND_NAME"), CuiPropertyDisplayName("RaltaRen_PropMacro_DisplayName"), CuiPropertyDescription("RaltaRen_ButtonItem_PropMacro_Description"), Editor(typeof(CuiLongStringEditAttribute), typeof(UITypeEditor)), CuiPropertyOrder(6)]
        public string PropMacro
        {
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropMacro;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropMacro = value;
                }
            }
        }

        /// <summary>
        /// Marked read-only for the grid, yet the setter still writes through to the macro when
        /// called from code.
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMAND_NAME"), CuiPropertyDisplayName("RaltaRen_PropLabel_DisplayName"), CuiPropertyDescription("RaltaRen_ButtonItem_PropLabel_Description"), Editor(typeof(CuiLabelEditAttribute), typeof(UITypeEditor)), ReadOnly(true), CuiPropertyOrder(7)]
        public string PropLabel
        {
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropLabel;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropLabel = value;
                }
            }
        }

        /// <summary>
        /// Derived rather than stored. If MenuItem.MacroRef.MenuMacroID is "ID_X", this returns
        /// "ID_X"; a missing MenuItem or MacroRef gives null. GetMenuMacro uses this value as its
        /// lookup key, and CommandMenuMacroID returns the same value.
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME"), CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName"), CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description"), Browsable(true), CuiPropertyOrder(8)]
        public override string PropElementID
        {
            get
            {
                MenuItem menuItem = MenuItem;
                if (menuItem == null)
                {
                    return null;
                }
                MacroRef macroRef = menuItem.MacroRef;
                if (macroRef == null)
                {
                    return null;
                }
                string menuMacroID = macroRef.MenuMacroID;
                return menuMacroID;
            }
        }

        /// <summary>
        /// Carries CuiPropertyOrder 10, one above the 9 on PropSmallImage, although it is declared
        /// first.
        /// </summary>
        [CuiPropertyCategroy("IDPC_IMAGE_NAME"), CuiPropertyDisplayName("RaltaRen_PropLargeImage_DisplayName"), CuiPropertyDescription("RaltaRen_PopMenuItem_PropLargeImage_Description"), Editor(typeof(CuiProertyImageEditAttribute), typeof(UITypeEditor)), CuiPropertyOrder(10)]
        public string PropLargeImage
        {
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropLargeImage;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropLargeImage = value;
                }
            }
        }

        [CuiPropertyCategroy("IDPC_IMAGE_NAME"), CuiPropertyDisplayName("RaltaRen_PropSmallImage_DisplayName"), CuiPropertyDescription("RaltaRen_PopMenuItem_PropSmallImage_Description"), Editor(typeof(CuiProertyImageEditAttribute), typeof(UITypeEditor)), CuiPropertyOrder(9)]
        public string PropSmallImage
        {
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropSmallImage;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropSmallImage = value;
                }
            }
        }

        /// <summary>
        /// Strings looked up from the four category keys used in the property attributes, in the
        /// order display, command, advance, image. They are resolved once per instance, when the
        /// instance is constructed.
        /// </summary>
        private List<string> categorys = new List<string>() {
			DbResourceUtil.GetString("IDPC_DISPLAY_NAME"),
			DbResourceUtil.GetString("IDPC_COMMAND_NAME"),
			DbResourceUtil.GetString("IDPC_ADVANCE_NAME"),
			DbResourceUtil.GetString("IDPC_IMAGE_NAME")
		};

        /// <summary>
        /// Sets only the type name. UID, ModifiedRev and NameRef are left for init or read to fill.
        /// </summary>
        public PopMenuItem(Database db) : base(db)
        {
            mName = "PopMenuItem";
        }

        /// <summary>
        /// Lookup chain: PropElementID gives the macro ID, then Database.GetMenuMarco maps that ID
        /// to the object. Each early return leaves the cache null, so a later call tries again, for
        /// example after MenuItem has been assigned.
        /// </summary>
        private void GetMenuMacro()
        {
            if (mMenuMarco != null)
            {
                return;
            }
            string tempUID = PropElementID;
            if (tempUID == null)
            {
                return;
            }
            Database db = Database;
            if (db == null)
            {
                return;
            }
            mMenuMarco = db.GetMenuMarco(tempUID);
        }

        /// <summary>
        /// Leaf node: callers must check HasSubNode or handle null before enumerating SubNodeList.
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                return 0;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                return null;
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
                if (IsDocLessPopMenuItem)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Command-facing aliases over the macro properties. The big image maps to PropLargeImage,
        /// while both the small and normal images map to PropSmallImage, so setting either of those
        /// two overwrites the other.
        /// </summary>
        [Browsable(false)]
        public string CmdBigImage
        {
            get
            {
                return PropLargeImage;
            }
            set
            {
                PropLargeImage = value;
            }
        }

        [Browsable(false)]
        public string CmdSmallImage
        {
            get
            {
                return PropSmallImage;
            }
            set
            {
                PropSmallImage = value;
            }
        }

        [Browsable(false)]
        public string CmdNormalImage
        {
            get
            {
                return PropSmallImage;
            }
            set
            {
                PropSmallImage = value;
            }
        }

        [Browsable(false)]
        public string CommandLocalName
        {
            get
            {
                return PropCommandName;
            }
            set
            {
                PropCommandName = value;
            }
        }

        /// <summary>
        /// Taken from the database's MenuGroup name, not from the item itself; null when the
        /// Database or its MenuGroup is missing.
        /// </summary>
        [Browsable(false)]
        public string CommandSource
        {
            get
            {
                Database db = Database;
                if (db == null)
                {
                    return null;
                }
                MenuGroup mg = db.MenuGroup;
                if (mg == null)
                {
                    return null;
                }
                return mg.MenuGroupName;
            }
        }

        [Browsable(false)]
        public string CommandMenuMacroID
        {
            get
            {
                return PropElementID;
            }
        }

        /// <summary>
        /// Read-only view of the same flag that IsSeparator sets.
        /// </summary>
        [Browsable(false)]
        public bool CmdIsSeparator
        {
            get
            {
                return mbIsSeparator;
            }
        }

        [Browsable(false)]
        public bool IsSeparator
        {
            get
            {
                return mbIsSeparator;
            }
            set
            {
                mbIsSeparator = value;
            }
        }

        [Browsable(false)]
        public bool HasDiesel
        {
            get
            {
                return mbHasDiesel;
            }
            set
            {
                mbHasDiesel = value;
            }
        }

        [Browsable(false)]
        public bool IsDocLessPopMenuItem
        {
            get
            {
                return mbIsDocLessPopMenuItem;
            }
            set
            {
                mbIsDocLessPopMenuItem = value;
            }
        }

        /// <summary>
        /// Never returns null: it creates a NameRef on first access and then fills gaps in place.
        /// An empty Value is seeded from PropCommandName, which is itself null when no macro
        /// resolves. An empty UID gets "ID_PMI_NMREF_" plus a CuiRandom suffix. As a result, merely
        /// reading this property can change the object that write later saves, and the NameRef
        /// created here is not passed through init.
        /// </summary>
        public NameRef NameRef
        {
            get
            {
                if (mNameRef == null)
                {
                    mNameRef = new NameRef(Database);
                }
                if (string.IsNullOrEmpty(mNameRef.Value))
                {
                    mNameRef.Value = PropCommandName;
                }
                if (string.IsNullOrEmpty(mNameRef.UID))
                {
                    mNameRef.UID = "ID_PMI_NMREF_" + CuiRandom.GetRandom(5, true);
                }
                return mNameRef;
            }
            // Accepts null; the next get then builds a fresh NameRef.
            set
            {
                mNameRef = value;
            }
        }

        [Browsable(false)]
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

        /// <summary>
        /// Prepares a brand-new item: flags cleared, a UID of "ID_PMI_" plus a CuiRandom suffix,
        /// and a fresh ModifiedRev and NameRef that are each initialised. MenuItem is not created,
        /// so the macro-backed properties stay null until one is assigned.
        /// </summary>
        public void init()
        {
            mbIsSeparator = false;
            mbHasDiesel = false;
            mUID = "ID_PMI_" + CuiRandom.GetRandom(5, true);
            mModifiedRev = new ModifiedRev(Database);
            mNameRef = new NameRef(Database);
            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }
            if (mNameRef != null)
            {
                mNameRef.init();
            }
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            // Any non-zero status from the base read returns before the attributes are touched.
            status = base.read(filer, cc);
            if (status != 0)
            {
                return status;
            }
            ZwXML.Node node = filer.CurrentNode;
            // bool.Parse accepts "true" or "false" in any case and throws FormatException on any
            // other text. A missing attribute defaults to "false".
            IsSeparator = bool.Parse(node.getAttribute("IsSeparator", "false"));
            HasDiesel = bool.Parse(node.getAttribute("hasDiesel", "false"));
            // A missing UID attribute sets UID to null, and write then omits the attribute.
            UID = node.getAttribute("UID", null);
            // Descends to the children. When there are none, it returns at once without calling
            // seekOwner.
            node = filer.seekChild(1);
            if (node == null)
            {
                return filer.Status;
            }
            while (node != null)
            {
                // Each known child replaces the matching member, and unknown names are skipped. If
                // a name repeats, the last one read wins.
                switch (node.Name)
                {
                    case "ModifiedRev":
                        {
                            ModifiedRev modifiedRev = new ModifiedRev(Database);
                            modifiedRev.read(filer, cc);
                            ModifiedRev = modifiedRev;
                            break;
                        }
                    case "NameRef":
                        {
                            NameRef nameref = new NameRef(Database);
                            nameref.read(filer, cc);
                            NameRef = nameref;
                            break;
                        }
                    case "MenuItem":
                        {
                            MenuItem menuItem = new MenuItem(Database);
                            menuItem.read(filer, cc);
                            MenuItem = menuItem;
                            break;
                        }
                }
                node = filer.nextNode();
            }
            // Climbs back to the owner node so the caller's next read continues from the right
            // place.
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Mirrors read: attributes first, then the ModifiedRev, NameRef and MenuItem children.
            // The booleans are lower-cased to "true" or "false", which bool.Parse in read accepts.
            ZwXML.Node node = filer.createAndAddNode("PopMenuItem", false);
            node.setAttribute("IsSeparator", null, IsSeparator.ToString().ToLower());
            node.setAttribute("hasDiesel", null, HasDiesel.ToString().ToLower());
            if (UID != null)
            {
                node.setAttribute("UID", null, UID);
            }
            // Makes the new node current so the children are added beneath it.
            filer.CurrentNode = node;
            // Ensures a ModifiedRev child is always written, using a new uninitialised one when
            // none is present.
            if (ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(Database);
            }
            ModifiedRev?.write(filer);
            // NameRef is non-null here because its getter creates one, so a NameRef child is
            // always written. MenuItem is written only when set.
            NameRef?.write(filer);
            MenuItem?.write(filer);
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Equal only when the other object is a PopMenuItem with the same separator and diesel
        /// flags, the same UID and matching NameRefs. MenuItem, ModifiedRev and the doc-less flag
        /// are not compared.
        /// </summary>
        public override bool compare(CuiObject cuiObjSrc)
        {
            PopMenuItem comPopMenuItem = cuiObjSrc as PopMenuItem;
            if (comPopMenuItem == null)
            {
                return false;
            }
            if (IsSeparator != comPopMenuItem.IsSeparator)
            {
                return false;
            }
            if (HasDiesel != comPopMenuItem.HasDiesel)
            {
                return false;
            }
            if (UID != comPopMenuItem.UID)
            {
                return false;
            }
            // Passes when NameRef.compare accepts the other item's NameRef. Because both getters
            // create a NameRef on demand, the both-null case does not arise through these
            // properties.
            if ((NameRef == null || !NameRef.compare(comPopMenuItem.NameRef)) && (NameRef != null || comPopMenuItem.NameRef != null))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Full copy into db through copyFrom, keeping the source UID.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            PopMenuItem popMenuItem = new PopMenuItem(db);
            popMenuItem.copyFrom(this);
            return popMenuItem;
        }

        /// <summary>
        /// Copies the flags, the UID and clones of the three child objects into this item's
        /// Database. A child that is absent on the source leaves this item's own child in place
        /// instead of clearing it. The cast result is used without a check, so the source must be a
        /// PopMenuItem, and the cached macro is not reset.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                PopMenuItem popMenuItem = cuiObjSrc as PopMenuItem;
                IsSeparator = popMenuItem.IsSeparator;
                HasDiesel = popMenuItem.HasDiesel;
                IsDocLessPopMenuItem = popMenuItem.IsDocLessPopMenuItem;
                UID = popMenuItem.UID;
                if (popMenuItem.ModifiedRev != null)
                {
                    ModifiedRev = popMenuItem.ModifiedRev.clone(Database) as ModifiedRev;
                }
                if (popMenuItem.NameRef != null)
                {
                    NameRef = popMenuItem.NameRef.clone(Database) as NameRef;
                }
                if (popMenuItem.MenuItem != null)
                {
                    MenuItem = popMenuItem.MenuItem.clone(Database) as MenuItem;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copy variant that uses wcopyFrom, which gives the new item its own UID.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            PopMenuItem popMenuItem = new PopMenuItem(db);
            popMenuItem.wcopyFrom(this);
            return popMenuItem;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                PopMenuItem popMenuItem = cuiObjSrc as PopMenuItem;
                IsSeparator = popMenuItem.IsSeparator;
                HasDiesel = popMenuItem.HasDiesel;
                // A fresh "ID_PMI_" UID keeps the copy distinct from its source. The doc-less flag
                // is not carried over, so the copy starts as a normal item.
                UID = "ID_PMI_" + CuiRandom.GetRandom(5, true);
                if (popMenuItem.ModifiedRev != null)
                {
                    ModifiedRev = popMenuItem.ModifiedRev.wclone(Database) as ModifiedRev;
                }
                if (popMenuItem.NameRef != null)
                {
                    NameRef = popMenuItem.NameRef.wclone(Database) as NameRef;
                }
                if (popMenuItem.MenuItem != null)
                {
                    MenuItem = popMenuItem.MenuItem.wclone(Database) as MenuItem;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends commands in this order: insert separator, new sub-item (skipped for doc-less
        /// items), then delete.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            InsertPopMenuSeparatorMenuCmd popSeparatorCmd = new InsertPopMenuSeparatorMenuCmd(this);
            cmds.Add(popSeparatorCmd);
            if (!IsDocLessPopMenuItem)
            {
                NewSubMenuItemMenuCmd subitemCmd = new NewSubMenuItemMenuCmd(this);
                cmds.Add(subitemCmd);
            }
            DeleteMenuCmd deleteCmd = new DeleteMenuCmd(this);
            cmds.Add(deleteCmd);
        }

        /// <summary>
        /// Dragged macros and other pop-menu items count as siblings. For example, a dropped
        /// MenuMacro gives true, while any other type, including PopMenuRef, gives false.
        /// </summary>
        public override bool isBrother(CuiObject dragObj)
        {
            if (dragObj is MenuMacro || dragObj is PopMenuItem)
            {
                return true;
            }
            return false;
        }
    }
}
