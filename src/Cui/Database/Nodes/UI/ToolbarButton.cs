/*
 * Models one toolbar button in a CUI database tree as a leaf node that holds a separator flag, a
 * UID and three child objects: a ModifiedRev, a Name and a MenuItem. Most command and image
 * properties are not stored here. They are forwarded to a MenuMacro found in the Database through
 * the element ID on the MenuItem's MacroRef, and that macro is cached in mMenuMarco. The display
 * name is kept in the Name child, which is created on demand. read and write move the flag, UID
 * and children to and from XML nodes through filers. clone and copyFrom keep the UID, while wclone
 * and wcopyFrom give the button and its Name fresh random UIDs.
 */
using System;
using System.Collections.Generic;
using System.Text;


using  ZwXML;
using System.ComponentModel;
using System.Windows;

namespace RaltaRen
{
    /// <summary>
    /// The CuiPropertyOrder values on its grid properties run 1 to 10, and the small image (9) sits
    /// before the large image (10).
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class ToolbarButton : CuiObject, ICuiTreeNode, ICuiData, ICuiCommand, ICuiToolBarPreview
    {
        //按钮--工具栏按钮

        #region 
        [Browsable(true)]
        [CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropName_Description")]
        [CuiPropertyOrder(1)]
        public override string PropName
        {
            get
            {
                // The display name is not a field of its own; it is the AbcText of the Name child.
                Name name = ToolbarButtonName;
                if (name == null)
                {
                    // A button with no Name child, for example one read from XML without a Name
                    // element, reports a null display name.
                    return null;
                }
                return name.AbcText;
            }

            set
            {
                Name name = ToolbarButtonName;
                if (name != null)
                {
                    ToolbarButtonName.AbcText = value;
                }
                else
                {
                    // When no Name child exists yet, setting the display name creates and
                    // initialises one, which gives it a UID with the ID_TBBTN_NM_ prefix, before
                    // storing the text.
                    name = new Name(Database);
                    name.init();
                    name.AbcText = value;
                    ToolbarButtonName = name;
                }
            }
        }


        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropCommandName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropCommandName_Description")]
        [CuiPropertyOrder(2)]
        public string PropCommandName
        {
            get
            {
                // Each macro-backed property resolves the macro first; when none can be found, the
                // getter returns null and the setter drops the value without error.
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropCommandName;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropCommandName = value;
                }
            }
        }

        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropDescription_Description")]
        [CuiPropertyOrder(3)]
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
        /// This property is hidden from the property grid but can still be read and written from
        /// code through the macro.
        /// </summary>
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropExtendedHelpFile_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropExtendedHelpFile_Description")]
        [CuiPropertyOrder(4)]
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

        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropCommandDisplayName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ToolbarButton_PropCommandDisplayName_Description")]
        [CuiPropertyOrder(5)]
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

        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropMacro_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropMacro_Description")]
        [Editor(typeof(CuiLongStringEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [CuiPropertyOrder(6)]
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
        /// This property is read-only in the grid only; a setter call from code still writes
        /// through to the macro.
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLabel_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropLabel_Description")]
        [Editor(typeof(CuiLabelEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [ReadOnly(true)]
        [CuiPropertyOrder(7)]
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

        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description")]
        [Browsable(true)]
        [CuiPropertyOrder(8)]
        public override string PropElementID
        {
            get
            {
                // The element ID comes from MenuItem.MacroRef.MenuMacroID and is null when either
                // link is missing. It is the key that GetMenuMacro looks up.
                MenuItem mi = MenuItem;
                if (mi == null)
                {
                    return null;
                }
                MacroRef mr = mi.MacroRef;
                if (mr == null)
                {
                    return null;
                }
                string id = mr.MenuMacroID;
                return id;
            }
        }


        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLargeImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropLargeImage_Description")]
        [Editor(typeof(CuiProertyImageEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [CuiPropertyOrder(10)]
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
        /// <summary>
        /// Order 9 places the small image ahead of the large image (order 10) in the image
        /// category.
        /// </summary>
        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropSmallImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropSmallImage_Description")]
        [Editor(typeof(CuiProertyImageEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [CuiPropertyOrder(9)]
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
        /// Resolves the macro once and keeps it in the cache. A miss, whether from a null element
        /// ID, a null Database or a null lookup result, is not cached, so the next accessor call
        /// tries again.
        /// </summary>
        private void GetMenuMacro()
        {
            // Once the cache is set, nothing in this class clears it, so assigning a different
            // MenuItem later still leaves the accessors reading the earlier macro.
            if (mMenuMarco != null)
            {
                return;
            }
            string eleId = PropElementID;
            if (eleId == null)
            {
                return;
            }
            Database db = Database;
            if (db == null)
            {
                return;
            }
            mMenuMarco = db.GetMenuMarco(eleId);
        }

        /// <summary>
        /// Shared cache for every macro-backed property and the ICuiCommand members built on them.
        /// </summary>
        protected MenuMacro mMenuMarco = null;

        #endregion


        #region ICuiTreeNode

        /// <summary>
        /// A toolbar button is always a leaf. SubNodeList returns null rather than an empty list,
        /// so callers must check for null.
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

        #endregion


        #region ICuiCommand

        /// <summary>
        /// The ICuiCommand image names forward to the macro's image properties, so they are null
        /// whenever no macro resolves.
        /// </summary>
        [Browsable(false)]
        public String CmdBigImage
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
        public String CmdSmallImage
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

        /// <summary>
        /// The normal image shares the small image slot, so setting CmdNormalImage also changes
        /// CmdSmallImage and PropSmallImage.
        /// </summary>
        [Browsable(false)]
        public String CmdNormalImage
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
        public String CommandLocalName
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

        [Browsable(false)]
        public String CommandSource
        {
            get
            {
                // The command source is the owning database's menu group name, and it is null when
                // the database or its MenuGroup is missing.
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
        public String CommandMenuMacroID
        {
            get
            {
                return PropElementID;
            }
        }

        [Browsable(false)]
        public bool CmdIsSeparator
        {
            get
            {
                // The string comparison is ordinal and case-sensitive, so only the exact text
                // "true" counts; "True", "false" and null all give false.
                return "true".Equals(this.IsSeparator);
            }
        }

        #endregion

        #region ICuiToolBarPreview

        /// <summary>
        /// This value is kept in memory only; read, write and the copy methods here do not touch
        /// it.
        /// </summary>
        [Browsable(false)]
        public Toolbar PreviewToolbar
        {
            get;
            set;
        }

        #endregion


        /// <summary>
        /// The constructor only names the node. A brand new button needs init, while a loaded one
        /// is filled by read.
        /// </summary>
        public ToolbarButton(Database db)
            : base(db)
        {
            mName = "ToolbarButton";
        }

        [Browsable(false)]
        public string IsSeparator
        {
            get
            {
                return mIsSeparator;
            }
            set
            {
                mIsSeparator = value;
            }
        }

        protected string mIsSeparator = null;

        [Browsable(false)]
        public Name ToolbarButtonName
        {
            get
            {
                return mToolbarButtonName;
            }
            set
            {
                mToolbarButtonName = value;
            }
        }

        protected Name mToolbarButtonName = null;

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

        protected MenuItem mMenuItem = null;

        public void init()
        {
            // New buttons start as non-separators, written as the string "false" to match what
            // read uses as its default.
            mIsSeparator = "false";

            // The UID takes the ID_TBBTN_ prefix plus CuiRandom.GetRandom(5, true), the same
            // scheme wcopyFrom uses for copies.
            mUID = "ID_TBBTN_" + CuiRandom.GetRandom(5, true);
            mModifiedRev = new ModifiedRev(Database);
            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }
            // init gives the button a ModifiedRev and an initialised Name with the ID_TBBTN_NM_
            // prefix, but no MenuItem. PropElementID and every macro-backed property therefore
            // stay null until a MenuItem is assigned.
            mToolbarButtonName = new Name(Database);
            if (mToolbarButtonName != null)
            {
                mToolbarButtonName.setUIDPrefix("ID_TBBTN_NM_");
                mToolbarButtonName.init();
            }
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            // The base class reads its part first, and any non-OK status stops reading before this
            // node's own data is applied.
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }
            Node n = filer.CurrentNode;
            if (n == null)
            {
                return filer.Status;
            }

            // A missing IsSeparator attribute becomes "false", while a missing UID is passed to
            // getAttribute with no default.
            this.IsSeparator = n.getAttribute("IsSeparator", "false");
            this.UID = n.getAttribute("UID");

            // The filer moves to the first child. With no children, the method returns the filer
            // status with only the attributes set.
            n = filer.seekChild(1);
            if (n == null)
            {
                return filer.Status;
            }
            // Child elements may come in any order and unknown names are skipped. A repeated
            // ModifiedRev, Name or MenuItem element replaces the one read before it, so the last
            // one wins.
            while (n != null)
            {

                if (n.Name == "ModifiedRev")
                {
                    ModifiedRev mr = new ModifiedRev(Database);
                    // A child that fails to read ends the whole read at once with its status, and
                    // any children after it are not visited.
                    if ((status = mr.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return status;
                    }
                    ModifiedRev = mr;
                }
                else if (n.Name == "Name")
                {
                    Name nm = new Name(Database);
                    if ((status = nm.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return status;
                    }
                    ToolbarButtonName = nm;
                }
                else if (n.Name == "MenuItem")
                {
                    MenuItem mi = new MenuItem(Database);
                    if ((status = mi.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return status;
                    }
                    MenuItem = mi;
                }
                n = filer.nextNode();
            }
            // seekOwner moves the filer back from the children to this node's level so the
            // caller's sibling walk can continue.
            filer.seekOwner();
            return filer.Status;
        }


        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The new node becomes current so the children written below are nested under the
            // ToolbarButton element.
            Node n = filer.createAndAddNode("ToolbarButton");
            filer.CurrentNode = n;
            if (n != null)
            {
                String def = null;
                // Attributes are written only when non-null; a null def is passed as the default
                // value to setAttribute.
                if (IsSeparator != null)
                {
                    n.setAttribute("IsSeparator", def, IsSeparator);
                }
                if (UID != null)
                {
                    n.setAttribute("UID", def, UID);
                }
                // When ModifiedRev is null, a new one is created without init so that it can still
                // be written.
                if (ModifiedRev == null)
                {
                    mModifiedRev = new ModifiedRev(Database);
                }
                if(ModifiedRev != null)
                {
                    ModifiedRev.write(filer);
                }

                // Children are written in the order ModifiedRev, Name, MenuItem, which is the same
                // set that read recognises.
                if (ToolbarButtonName != null)
                {
                    ToolbarButtonName.write(filer);
                }

                if (MenuItem != null)
                {
                    MenuItem.write(filer);
                }

                
            }
            // Returns the filer to the parent level, mirroring the seekOwner call at the end of
            // read.
            filer.seekOwner();
            return filer.Status;
        }


        public override CuiObject clone(Database db)
        {
            // A null target database gives null. The bool result of copyFrom is not checked, so a
            // failed base copy still returns the new object.
            if (db == null)
            {
                return null;
            }
            ToolbarButton targetObj = new ToolbarButton(db);
            targetObj.copyFrom(this);
            return targetObj;
        }

        /// <summary>
        /// Copies the separator flag and UID as they are and clones each child into this object's
        /// own Database. A child that is null in the source leaves this object's existing child in
        /// place. The macro cache is not copied, so it is resolved again from the cloned MenuItem.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            ToolbarButton src = cuiObjSrc as ToolbarButton;
            this.IsSeparator = src.IsSeparator;
            this.UID = src.UID;
            if (src.ModifiedRev != null)
            {
                this.ModifiedRev = src.ModifiedRev.clone(Database) as ModifiedRev;
            }
            if (src.ToolbarButtonName != null)
            {
                this.ToolbarButtonName = src.ToolbarButtonName.clone(Database) as Name;
            }
            if (src.MenuItem != null)
            {
                this.MenuItem = src.MenuItem.clone(Database) as MenuItem;
            }
            return true;
        }

        public override CuiObject wclone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            ToolbarButton tobj = new ToolbarButton(db);
            tobj.wcopyFrom(this);
            return tobj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }
            ToolbarButton src = cuiObjSrc as ToolbarButton;
            this.IsSeparator = src.IsSeparator;
            // wcopyFrom shares the same shape as copyFrom but gives the copy a new random UID,
            // uses wclone on the children, and then gives the cloned Name its own new ID_TBBTN_NM_
            // UID.
            this.UID = "ID_TBBTN_" + CuiRandom.GetRandom(5, true);

            if (src.ModifiedRev != null)
            {
                this.ModifiedRev = src.ModifiedRev.wclone(Database) as ModifiedRev;
            }
            if (src.ToolbarButtonName != null)
            {
                this.ToolbarButtonName = src.ToolbarButtonName.wclone(Database) as Name;
                if (ToolbarButtonName != null)
                {
                    ToolbarButtonName.UID = "ID_TBBTN_NM_" + CuiRandom.GetRandom(5, true);
                }
            }
            if (src.MenuItem != null)
            {
                // The MenuItem is copied through its own wclone, so whether the copy still points
                // at the same macro ID depends on MenuItem.
                this.MenuItem = src.MenuItem.wclone(Database) as MenuItem;
            }
            return true;
        }

        /// <summary>
        /// Toolbar buttons report that they do not support the rename command.
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adds three context menu commands in a fixed order: insert separator, new pop item, then
        /// delete. A null list is ignored.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            if (cmds != null)
            {
                InsertToolbarSeparatorMenuCmd cmd0 = new InsertToolbarSeparatorMenuCmd(this);
                if (cmd0 != null)
                {
                    cmds.Add(cmd0);
                }
                NewPopItemMenuCmd cmd1 = new NewPopItemMenuCmd(this);
                if (cmd1 != null)
                {
                    cmds.Add(cmd1);
                }

                DeleteMenuCmd cmd2 = new DeleteMenuCmd(this);
                if (cmd2 != null)
                {
                    cmds.Add(cmd2);
                }
            }
        }

        /// <summary>
        /// Holds the localized names of the four property categories, resolved once per instance
        /// when it is constructed and listed in the same order the properties use them.
        /// </summary>
        private List<string> categorys = new List<string> { DbResourceUtil.GetString("IDPC_DISPLAY_NAME"),
                                                           DbResourceUtil.GetString("IDPC_COMMAND_NAME"),
                                                           DbResourceUtil.GetString("IDPC_ADVANCE_NAME"),
                                                           DbResourceUtil.GetString("IDPC_IMAGE_NAME")
                                                          };
        public override bool isBrother(CuiObject dragObj)
        {
            // A dragged object counts as a sibling only when it is a MenuMacro, ToolbarButton,
            // ToolbarFlyout or ToolbarControl; any other object, including null, gives false.
            if(dragObj is MenuMacro || dragObj is ToolbarButton || dragObj is ToolbarFlyout || dragObj is ToolbarControl)
            {
                return true;
            }
            return false;
        }
    }
}
