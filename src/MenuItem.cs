/*
 * A menu item is a leaf of the double-click tree that refers to a menu macro by ID through its
 * MacroRef. Its command properties in the property grid are forwarded to that macro, which is
 * looked up in the Database on first use and then cached. It implements the command interface with
 * no images, and its command name and macro ID come from the referenced macro. Only the MacroRef
 * is serialized. clone copies the reference with clone, and wclone copies it with wclone.
 */
using System.Collections.Generic;

namespace RaltaRen
{
    public class MenuItem : CuiObject, ICuiTreeNode, ICuiData, ICuiCommand
    {
        //缓存一下菜单命令
        protected MenuMacro mMenuMarco = null;

        protected bool mbIsSeparator;

        /// <summary>
        /// Holds the MenuMacroID this item refers to. It is null until init, read or a copy sets
        /// it, and every macro lookup returns null while it is null.
        /// </summary>
        protected MacroRef mMacroRef;



        #region 右侧Property属性
        /// <summary>
        /// Like the other command properties, it resolves the macro first. Edits change the shared
        /// MenuMacro itself, so every item pointing at the same macro sees them. When no macro is
        /// found, the getter returns null and the setter does nothing.
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropCommandName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropCommandName_Description")]
        public string PropCommandName
        {
            get
            {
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
        /// Hidden from the grid, but it still forwards to the macro when used from code.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropExtendedHelpFile_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropExtendedHelpFile_Description")]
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
        [System.ComponentModel.Editor(typeof(CuiLongStringEditAttribute),
            typeof(System.Drawing.Design.UITypeEditor))]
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
        /// Read-only only in the property grid; the setter still forwards to the macro when called
        /// from code.
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLabel_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropLabel_Description")]
        [System.ComponentModel.Editor(typeof(CuiLabelEditAttribute),
            typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.ReadOnly(true)]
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
        /// Returns the referenced macro's ID, not this item's own UID. It is null when there is no
        /// MacroRef.
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description")]
        [System.ComponentModel.Browsable(true)]
        public override string PropElementID
        {
            get
            {
                MacroRef macroRef = this.MacroRef;
                if (macroRef == null)
                {
                    return null;
                }
                string strMenuMarcoID = macroRef.MenuMacroID;
                return strMenuMarcoID;
            }
        }

        /// <summary>
        /// Only a successful lookup is cached. After that the macro is never looked up again, so
        /// changing MacroRef.MenuMacroID later keeps the old macro. A failed lookup is retried on
        /// the next property access.
        /// </summary>
        void GetMenuMacro()
        {
            if (mMenuMarco != null)
            {
                return;
            }

            string strMenuMarcoID = PropElementID;
            if (strMenuMarcoID == null)
            {
                return;
            }

            Database db = this.Database;
            if (db == null)
            {
                return;
            }

            this.mMenuMarco = db.GetMenuMarco(strMenuMarcoID);
        }

        #endregion

        #region ICuiCommand
        //大ICON
        [System.ComponentModel.Browsable(false)]
        public string CmdBigImage
        {
            // A menu item has no icons; all three image getters return null and their setters
            // discard the value.
            get
            {
                return null;
            }
            set
            {

            }
        }

        //小ICON
        [System.ComponentModel.Browsable(false)]
        public string CmdSmallImage
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        //普通ICON
        [System.ComponentModel.Browsable(false)]
        public string CmdNormalImage
        {
            get
            {
                return null;
            }
            set
            {

            }
        }
        //命令名称，菜单上显示
        [System.ComponentModel.Browsable(false)]
        public string CommandLocalName
        {
            // The command name shown on the menu is the macro's command name, so setting it
            // renames the shared macro.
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
        /// Name of the menu group in the owning Database, or null when the Database or its
        /// MenuGroup is missing.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string CommandSource
        {
            get
            {
                if (this.Database == null)
                {
                    return null;
                }
                if (this.Database.MenuGroup == null)
                {
                    return null;
                }
                return this.Database.MenuGroup.MenuGroupName;
            }
        }

        //菜单宏ID，唯一标识
        [System.ComponentModel.Browsable(false)]
        public string CommandMenuMacroID
        {
            get
            {
                return PropElementID;
            }
        }

        //是否是分割线,
        [System.ComponentModel.Browsable(false)]
        public bool CmdIsSeparator
        {
            get
            {
                return mbIsSeparator;
            }
        }

        #endregion

        #region ICuiTreeNode
        //是否有子节点
        [System.ComponentModel.Browsable(false)]
        public bool HasSubNode
        {
            // A leaf: it never reports sub nodes.
            get
            {
                return false;
            }
        }
        //子节点数量
        [System.ComponentModel.Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                return 0;
            }
        }
        //子节点
        [System.ComponentModel.Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                return null;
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

        #region 内部属性
        [System.ComponentModel.Browsable(false)]
        public MacroRef MacroRef
        {
            get
            {
                return mMacroRef;
            }
            set
            {
                mMacroRef = value;
            }
        }
        #endregion

        #region ICuiPropertyGrid
        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Macros and items are siblings for drag and drop, matching what
        /// DoubleClickAction.canInsertCuiObject accepts.
        /// </summary>
        public override bool isBrother(CuiObject dragObj)
        {
            if (dragObj is MenuMacro || dragObj is MenuItem)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// mName is the type tag that both containers' canInsertCuiObject compare against
        /// "MenuItem".
        /// </summary>
        public MenuItem(Database db) : base(db)
        {
            mName = "MenuItem";
        }

        /// <summary>
        /// Creates a MacroRef with a fresh "ID_MM_" + random ID. Callers that need a real macro
        /// overwrite that ID, as DoubleClickAction.insertCuiObject does.
        /// </summary>
        public void init()
        {
            mMacroRef = new MacroRef(this.Database);
            mMacroRef.MenuMacroID = "ID_MM_" + CuiRandom.GetRandom(5, true);
        }

        #region IO
        /// <summary>
        /// Only MacroRef children are recognised; a later one replaces an earlier one. The method
        /// returns kOk whenever the base read succeeds, whatever the MacroRef read gives.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;

            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }

            ZwXML.Node node = filer.seekChild(1);
            if (node == null)
            {
                return filer.Status;
            }

            while (node != null)
            {
                if (node.Name == "MacroRef")
                {
                    mMacroRef = new MacroRef(this.Database);
                    mMacroRef.read(filer, cc);
                }

                node = filer.nextNode();
            }

            //返回上一层
            filer.seekOwner();

            return FilerStatus.kOk;
        }

        /// <summary>
        /// The item element is created and made current so the MacroRef nests inside it, and then
        /// the filer moves back to the parent. The result is always kOk.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node node = filer.createAndAddNode("MenuItem", false);
            filer.CurrentNode = node;

            MacroRef macroRef = this.MacroRef;
            if (macroRef != null)
            {
                macroRef.write(filer);
            }

            //返回上一层
            filer.seekOwner();

            return FilerStatus.kOk;
        }
        #endregion

        #region copy interface
        /// <summary>
        /// The cached macro is not copied, so the new item looks it up in its own Database on first
        /// access.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            MenuItem newObj = new MenuItem(db);

            newObj.copyFrom(this);

            return newObj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }

            MenuItem cuiObjSrcT = cuiObjSrc as MenuItem;

            if (cuiObjSrcT.MacroRef != null)
            {
                mMacroRef = cuiObjSrcT.MacroRef.clone(this.Database) as MacroRef;
            }

            return true;
        }

        public override CuiObject wclone(Database db)
        {
            MenuItem newObj = new MenuItem(db);

            newObj.wcopyFrom(this);

            return newObj;
        }

        /// <summary>
        /// Same as copyFrom, except the MacroRef is copied with wclone.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }

            MenuItem cuiObjSrcT = cuiObjSrc as MenuItem;

            if (cuiObjSrcT.MacroRef != null)
            {
                mMacroRef = cuiObjSrcT.MacroRef.wclone(this.Database) as MacroRef;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// A null list is ignored. Otherwise it adds a new double-click command and a delete
        /// command, both built on this item.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            if (cmds != null)
            {
                NewDoubleClickMenuCmd cmd = new NewDoubleClickMenuCmd(this);
                if (cmd != null)
                {
                    cmds.Add(cmd);
                }

                DeleteMenuCmd deleteMenuCmd = new DeleteMenuCmd(this);
                if (deleteMenuCmd != null)
                {
                    cmds.Add(deleteMenuCmd);
                }
            }
        }
    }
}
