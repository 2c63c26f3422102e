/*
 * Stores one mouse button entry: either a blank slot or a link to a command macro through a
 * MenuItem whose MacroRef holds the macro's ID. Most command properties are passed through to that
 * MenuMacro, which GetMenuMacro finds lazily in the Database by element ID and caches in
 * mMenuMarco; when no macro resolves, getters return null and setters do nothing. read and write
 * store BlankLine and UID as attributes with ModifiedRev and MenuItem as child nodes, and read
 * skips the children of a blank item. copyFrom keeps the source UID, while wcopyFrom, used when a
 * button is pasted or dropped as a copy, gives the copy a new UID and write-clones its children.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using ZwXML;

namespace RaltaRen
{
    public class ButtonItem : CuiObject, ICuiTreeNode, ICuiData, ICuiCommand
    {
        
        /// <summary>
        /// Returned by CmdIsSeparator; starts as false.
        /// </summary>
        protected bool mbIsSeparator = false;   //分割线
        /// <summary>
        /// Cached macro resolved by GetMenuMacro; it is cleared only when the button is blank, so
        /// changing MenuItem or its macro ID later keeps the old cached macro.
        /// </summary>
        protected MenuMacro mMenuMarco = null;
        /// <summary>
        /// Backing field for BlankLine; init sets it to true, so a new button stays blank until the
        /// flag is cleared.
        /// </summary>
        protected bool mBlankLink = false; // 是否为一个空白链接，缺省为false

        /// <summary>
        /// Holds the MacroRef whose MenuMacroID links this button to a macro; null for a blank
        /// button read from XML.
        /// </summary>
        protected MenuItem mMenuItem = null;
        #region 属性
        /// <summary>
        /// （ReadOnly）命令内部名
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropCommandName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropCommandName_Description")]
        public string PropCommandName
        {
            // Each command property setter first resolves the macro; with no macro, such as on a
            // blank button, the value is discarded without error.
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropCommandName = value;
                }
            }
            // Returns null when the button is blank, has no MenuItem or MacroRef, has no Database,
            // or the ID is not found.
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropCommandName;
            }
        }
        /// <summary>
        /// （ReadOnly）命令描述，为与旧版本的兼容性
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropDescription_Description")]
        public string PropDescription
        {
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropDescription = value;
                }
            }
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropDescription;
            }
        }

        /// <summary>
        /// （ReadOnly）扩展的帮助文件名
        /// </summary>
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropExtendedHelpFile_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropExtendedHelpFile_Description")]
        public string PropExtendedHelpFile
        {
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropExtendedHelpFile = value;
                }
            }
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropExtendedHelpFile;
            }
        }

        /// <summary>
        /// （ReadOnly）命令显示名
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropCommandDisplayName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ToolbarButton_PropCommandDisplayName_Description")]
        public string PropCommandDisplayName
        {
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropCommandDisplayName = value;
                }
            }
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropCommandDisplayName;
            }
        }
        /// <summary>
        /// （ReadOnly）执行的宏
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropMacro_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropMacro_Description")]
        [Editor(typeof(CuiLongStringEditAttribute),typeof(System.Drawing.Design.UITypeEditor))]
        public string PropMacro
        {
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropMacro = value;
                }
            }
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropMacro;
            }
        }
        /// <summary>
        /// （ReadOnly）在菜单/工具栏上显示的标签名
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLabel_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropLabel_Description")]
        [Editor(typeof(CuiLabelEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [ReadOnly(true)]
        public string PropLabel
        {
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropLabel = value;
                }
            }
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropLabel;
            }
        }

        /// <summary>
        /// 读取Element属性值
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description")]
        [Browsable(true)]
        public override string PropElementID
        {
            // The element ID is the macro ID taken from MenuItem.MacroRef, and it is the key
            // GetMenuMacro uses for the database lookup.
            get
            {
                MenuItem mi = MenuItem;
                if (mi == null)
                    return null;
                MacroRef mr = mi.MacroRef;
                if (mr == null)
                    return null;
                return mr.MenuMacroID;
            }
        }
        /// <summary>
        /// Resolves and caches the linked macro; every macro-backed property calls this before
        /// reading or writing.
        /// </summary>
        private void GetMenuMacro()
        {
            // A blank button never has a macro, and any previously cached one is dropped.
            if (BlankLine)
            {
                mMenuMarco = null;
                return;
            }
            // Once found, the macro is reused without another lookup.
            if (mMenuMarco != null)
                return;
            string strElementID = PropElementID;
            if (strElementID == null)
                return;
            Database db = Database;
            if (db == null)
                return;
            // A failed lookup leaves the cache null, so the next property access tries again.
            mMenuMarco = db.GetMenuMarco(strElementID);
        }
        /// <summary>
        /// （ReadOnly）是否有子结点
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get { return false; }
        }

        /// <summary>
        /// （ReadOnly）子结点的数量
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get { return 0; }
        }

        /// <summary>
        /// （ReadOnly）子结点的容器
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get { return null; }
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
        /// 读取CmdBigImage属性值
        /// </summary>
        [Browsable(false)]
        public string CmdBigImage
        {
            // The three image properties keep no state: setters discard the value and getters
            // return null.
            set
            {
                
            }
            get
            {
                return null;
            }
        }

        /// <summary>
        /// 读取CmdSmallImage属性值
        /// </summary>
        [Browsable(false)]
        public string CmdSmallImage
        {
            set
            {
            }
            get
            {
                return null;
            }
        }

        /// <summary>
        /// 读取CmdNormalImage属性值
        /// </summary>
        [Browsable(false)]
        public string CmdNormalImage
        {
            set
            {

            }
            get
            {
                return null;
            }
        }

        /// <summary>
        /// 读取CommandLocalName属性值
        /// </summary>
        [Browsable(false)]
        public string CommandLocalName
        {
            // Same value as PropCommandName, read and written through the linked macro.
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
        /// 读取CommandSource属性值
        /// </summary>
        [Browsable(false)]
        public string CommandSource
        {
            // Reports the menu group name of the owning database, or null when the database or its
            // menu group is missing.
            get
            {
                Database db = Database;
                if(db==null)
				    return null;
                MenuGroup mg = db.MenuGroup;
                if(mg==null)
                    return null;
                return mg.MenuGroupName;
            }
        }

        /// <summary>
        /// 读取CommandMenuMacroID属性值
        /// </summary>
        [Browsable(false)]
        public string CommandMenuMacroID
        {
            get
            {
                return PropElementID;
            }
        }

        /// <summary>
        /// 读取CmdIsSeparator属性值
        /// </summary>
        [Browsable(false)]
        public bool CmdIsSeparator
        {
            // No member in this class changes this flag.
            get
            {
                return mbIsSeparator;
            }
        }

        /// <summary>
        /// A blank button skips macro lookup and reading of child nodes, so switching this flag
        /// changes what the macro-backed properties return.
        /// </summary>
        [Browsable(false)]
        public bool BlankLine
        {
            get
            {
                return mBlankLink;
            }
            set
            {
                mBlankLink = value;
            }
        }

        /// <summary>
        /// Replacing the MenuItem does not clear the cached macro; the next lookup happens only
        /// when the cache is empty.
        /// </summary>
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
        /// （ReadOnly）此类型是否提供重命名菜单命令操作
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }
        #endregion

        /// <summary>
        /// 判断是否称为兄弟对象
        /// <param name="dragObj">拖动的对象</param>
        /// <returns>
        /// true:    是兄弟
        /// false:   不是兄弟
        /// </returns>
        /// </summary>
        public override bool isBrother(CuiObject dragObj)
        {
            // Any ButtonItem counts as a sibling for drag and drop, regardless of its content.
            if(dragObj is ButtonItem)
                return true;
            return false;
        }

        public ButtonItem(Database db)
            : base(db)
        {
            mName = "ButtonItem";
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // New buttons start blank; insertCuiObject clears this flag when it builds a button
            // from a macro.
            BlankLine = true;
            // The two integers are joined as text, not added, before the underscore and the random
            // part from CuiRandom.
            UID = "BIU_" + 18.ToString() + 1.ToString() +
            "_" + CuiRandom.GetRandom(5, true);
            ModifiedRev = new ModifiedRev(Database);
            ModifiedRev.init();
        }
        /// <summary>
        /// 从XML文件节点读数据
        /// </summary>
        /// <param name="filer">XML文档读取类</param>
        /// <param name="cc">版本转换类</param>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }
            Node current = filer.CurrentNode;
            // bool.Parse accepts only "true" or "false" in any letter case and throws for other
            // text; a missing attribute defaults to false.
            mBlankLink = bool.Parse(current.getAttribute("BlankLine", "false"));
            mUID = current.getAttribute("UID", null);
            // Children of a blank button are not read, and the reader is not moved into them.
            if (!mBlankLink)
            {
                // A non-blank button with no children returns the filer status here, leaving
                // MenuItem null.
                current = filer.seekChild(1);
                if (current == null)
                {
                    return filer.Status;
                }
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
                    else if (current.Name == "MenuItem")
                    {
                        mMenuItem = new MenuItem(Database);
                        if ((status = mMenuItem.read(filer, cc)) != FilerStatus.kOk)
                        {
                            return status;
                        }
                    }
                    // Child nodes other than ModifiedRev and MenuItem are skipped.
                    current = filer.nextNode();
                }
                // Returns the reader to this button's node so the group's loop can move to the
                // next button.
                filer.seekOwner();
            }
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 将数据写入到XML文件节点
        /// </summary>
        /// <param name="filer">XML文档写入类</param>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node childNode = filer.createAndAddNode("ButtonItem", false);
            // Written in lower case so read's bool.Parse round-trips it.
            childNode.setAttribute("BlankLine", null, mBlankLink.ToString().ToLower());
            childNode.setAttribute("UID", null, mUID);
            filer.CurrentNode = childNode;
            // Children are written even for a blank button, though read ignores them when
            // BlankLine is true.
            if (mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }
            if (mMenuItem != null)
            {
                mMenuItem.write(filer);
            }
            // Restores the writer to the group node so the next button becomes a sibling.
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
            ButtonItem bt = new ButtonItem(db);
            bt.copyFrom(this);
            return bt;
        }

        /// <summary>
        /// 从一个CuiObject对象中复制数据
        /// </summary>
        /// <param name="cuiObjSrc">源对象</param>
        /// <param name="bCopySubNode">是否拷贝子结点</param>
        /// <returns>
        /// 操作是否成功
        /// </returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The cast assumes the source is a ButtonItem once the base copy succeeds.
            if (base.copyFrom(cuiObjSrc))
            {
                ButtonItem buttonSrc = cuiObjSrc as ButtonItem;
                BlankLine = buttonSrc.BlankLine;
                // An exact copy keeps the source UID; wcopyFrom is the path that assigns a new
                // one.
                UID = buttonSrc.UID;
                if (buttonSrc.ModifiedRev != null)
                {
                    ModifiedRev = buttonSrc.ModifiedRev.clone(Database) as ModifiedRev;
                }
                // If the source has no MenuItem, this object's existing MenuItem is kept rather
                // than cleared.
                if (buttonSrc.mMenuItem != null)
                {
                    MenuItem = buttonSrc.MenuItem.clone(Database) as MenuItem;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 写时克隆
        /// <param name="db">克隆对象隶属的数据库对象</param>
        /// <returns>克隆出的对象</returns>
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            ButtonItem bt = new ButtonItem(db);
            bt.wcopyFrom(this);
            return bt;
        }

        /// <summary>
        /// 写时拷贝
        /// <param name="cuiObjSrc">源对象</param>
        /// <returns>
        /// 操作是否成功
        /// </returns>
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            // Unlike copyFrom, this write-copy gives the result its own identity so it can live
            // beside the source without sharing a UID.
            if (base.wcopyFrom(cuiObjSrc))
            {
                ButtonItem buttonSrc = cuiObjSrc as ButtonItem;
                BlankLine = buttonSrc.BlankLine;
                // Same UID pattern as init: the prefix, the joined digits and a new random part.
                UID = "BIU_" + 18.ToString() + 1.ToString() +
                    "_" + CuiRandom.GetRandom(5, true);
                if (buttonSrc.ModifiedRev != null)
                {
                    // Children are write-cloned too, so the revision record and MenuItem of the
                    // copy are separate objects from the source's.
                    ModifiedRev = buttonSrc.ModifiedRev.wclone(Database) as ModifiedRev;
                }
                if (buttonSrc.mMenuItem != null)
                {
                    MenuItem = buttonSrc.MenuItem.wclone(Database) as MenuItem;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获得结点的菜单命令列表
        /// </summary>
        /// <param name="cmds">菜单命令列表</param>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // A button node offers clear, new mouse button and delete commands, added in that
            // order.
            if (cmds != null)
            {
                ClearMouseButtonItemMenuCmd cleanBtn = new ClearMouseButtonItemMenuCmd(this);
                if (cleanBtn != null)
                {
                    cmds.Add(cleanBtn);
                }
                NewMouseButtonMenuCmd newBtn = new NewMouseButtonMenuCmd(this);
                if (newBtn != null)
                {
                    cmds.Add(newBtn);
                }
                DeleteMenuCmd del = new DeleteMenuCmd(this);
                if (del != null)
                {
                    cmds.Add(del);
                }
            }
        }
    }
}
