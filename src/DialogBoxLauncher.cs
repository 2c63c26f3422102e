/*
 * Represents the dialog-launcher slot of a ribbon panel. It is a leaf tree node that links to one
 * MenuMacro by storing that macro's UID in CommandID, rather than holding the macro itself.
 * Dropping a MenuMacro onto it sets CommandID, removing clears it, and the context menu's delete
 * command is greyed out while nothing is linked. read and write map UID, CommandID, CommandType
 * and KeyTip to XML attributes plus an optional ModifiedRev child. clone keeps the UID, while
 * wclone issues a fresh ID_RBPS_DBLR_ one.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace RaltaRen
{
    /// <summary>
    /// 对话框启动器
    /// </summary>
    public class DialogBoxLauncher : CuiObject, ICuiRibbonPanelSourceChildren, ICuiTreeNode, ICuiData, ICuiPanelPreview
    {
        // 命令ID
        protected string mCommandId;

        // 命令类型
        protected string mCommandType;

        // 键盘提示
        protected string mKeyTip;

        /// <summary>
        /// 按键提示的通用属性
        /// </summary>
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_ACCESS_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropKeyHints_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropKeyHints_Description")]
        public string AttKeyHints
        {
            get { return KeyTip; }
            set
            {
                // The getter goes through KeyTip, but the setter writes mKeyTip only when
                // CuiAttributeHelper.KeyHintsCheck accepts the text; rejected input leaves the
                // previous key tip unchanged.
                if (CuiAttributeHelper.KeyHintsCheck(value))
                    mKeyTip = value;
            }
        }

        /// <summary>
        /// 元素ID的通用属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description")]
        public string AttElementID
        {
            // Shows the linked command's ID, not this launcher's own UID, and has no setter, so
            // the value changes only by inserting or removing a MenuMacro or by setting CommandID.
            get { return CommandID; }
        }
  
        #region ICuiTreeNode 属性成员

        /// <summary>
        /// 是否有子节点
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode { get { return false; } }

        /// <summary>
        /// 子节点数量
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount { get { return 0; } }

        /// <summary>
        /// 子节点列表
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList { get { return null; } }
        #endregion

        /// <summary>
        /// 父节点：面板
        /// </summary>
        [Browsable(false)]
        public RibbonPanelSource RibbonPanelSource
        {
            // Back-reference to the owning panel; read and write do not touch it, and
            // RibbonPanelSource fills it in when it builds its sub-node list or creates a launcher
            // there.
            get;
            set;
        }

        #region ICuiPanelPreview 接口成员

        /// <summary>
        /// 在编辑器中，能编辑属性(Property)
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible 
        {
            get { return true; }
        }
        #endregion

        /// <summary>
        /// 命令ID(MenuMacro的UID)
        /// </summary>
        [Browsable(false)]
        public string CommandID
        {
            // Holds the UID of the linked MenuMacro; an empty string means no command is linked,
            // which init, removeCuiObject and getMenuCommands all rely on.
            get
            {
                return mCommandId;
            }

            set
            {
                mCommandId = value;
            }
        }

        /// <summary>
        /// 命令类型
        /// </summary>
        [Browsable(false)]
        public string CommandType
        {
            get
            {
                return mCommandType;
            }

            set
            {
                mCommandType = value;
            }
        }

        /// <summary>
        /// 键盘提示
        /// </summary>
        [Browsable(false)]
        public string KeyTip
        {
            // Unchecked accessor used by persistence and copying; editor input goes through
            // AttKeyHints, which validates first.
            get { return mKeyTip; }
            set { mKeyTip = value; }
        }

        #region 右键菜单命令项
        /// <summary>
        /// 是否支持重命名菜单项
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd { get { return false; } }

        /// <summary>
        /// 是否支持复制命令
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportCopyCmd { get { return false; } }
        #endregion

        #region 容器接口

        /// <summary>
        /// 容器
        /// </summary>
        [Browsable(false)]
        public override bool IsContainer { get { return true; } }
        #endregion

        #region 容器接口成员
        #region 向容器添加或删除数据
        /// <summary>
        /// 容器中是否能插入此对象
        /// </summary>
        /// <param name="obj">要插入的对象</param>
        /// <param name="bClone">要输入的对象是否被克隆</param>
        /// <returns>能插入返回true；否则返回false</returns>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // Only a MenuMacro can be dropped onto a launcher; bClone has no effect on the answer.
            if (obj != null && obj is MenuMacro)
                return true;
            return false;
        }

        /// <summary>
        /// 向容器插入数据
        /// </summary>
        /// <param name="objRef">插入的位置，objRef的前面或后面</param>
        /// <param name="obj">要插入的对象</param>
        /// <param name="bClone">如果为true，表示obj要被插入克隆对象，而不是对象自身</param>
        /// <param name="bForward">如果为true，obj向objRef的前面插入；否则向后面插入</param>
        /// <returns>插入返回true；否则返回false</returns>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            // objRef, bClone, bForward and menuCmdOp play no part, because the launcher keeps no
            // children and only records the macro's UID, so a second insert replaces the first
            // link.
            if (obj != null && obj is MenuMacro)
            {
                MenuMacro macro = obj as MenuMacro;
                if (macro != null)
                {
                    CommandID = macro.UID;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 从容器中删除数据
        /// </summary>
        /// <param name="obj">要删除的节点</param>
        /// <returns>删除成功返回true；否则返回false</returns>
        public override bool removeCuiObject(CuiObject obj)
        {
            // Unlinks the current command whatever object is passed, and always reports success.
            CommandID = string.Empty;
            return true;
        }
        #endregion
        #endregion

        #region 获取右键菜单的命令项数据

        /// <summary>
        /// 获取菜单的命令数据
        /// </summary>
        /// <param name="cmds">菜单项的数据列表</param>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // The delete entry is always offered, but it is disabled while CommandID is null or
            // empty because there is then no linked command to remove.
            if (cmds != null)
            {
                DeleteCommandMenuCmd command = new DeleteCommandMenuCmd(this);
                if (string.IsNullOrEmpty(CommandID))
                    command.IsDisable = true;
                cmds.Add(command);
            }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public DialogBoxLauncher(Database db) : base(db) 
        {
            // The display text comes from a resource string; UID and the command fields stay unset
            // until init or read runs.
            mName = "DialogBoxLauncher";

            setData(DbResourceUtil.GetString("ID_MENU0036"));
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // Gives a new launcher a random ID_RBPS_DBLR_ UID, no linked command, Macro as its
            // command type, and a fresh ModifiedRev with user version 0.
            UID = "ID_RBPS_DBLR_" + CuiRandom.GetRandom(5, true);
            CommandID = string.Empty;
            CommandType = "Macro";
            
            ModifiedRev = new ModifiedRev(Database);
            ModifiedRev.init();
            ModifiedRev.UserVersion = 0;
        }

        #region 持久化
        /// <summary>
        /// 从Filer中读取
        /// </summary>
        /// <param name="filer">读取器</param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            // The base reader must succeed first; if it fails, its status is returned and no
            // attributes are read.
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
                return status;

            ZwXML.Node node = filer.CurrentNode;
            UID = node.getAttribute("UID");
            CommandID = node.getAttribute("CommandID");
            CommandType = node.getAttribute("CommandType");
            KeyTip = node.getAttribute("KeyTip");
           
            // Only the first child element is inspected, and it is loaded only if it is a
            // ModifiedRev; seekOwner then steps the filer back up from the child level.
            node = filer.seekChild();
            // With no children the filer never moved down, so it can return without calling
            // seekOwner.
            if (node == null)
                return filer.Status;
            if (node.Name == "ModifiedRev")
            {
                ModifiedRev tag = new ModifiedRev(Database);
                tag.read(filer, cc);
                ModifiedRev = tag;
            }

            filer.seekOwner();

            return filer.Status;
        }

        /// <summary>
        /// 写入Filer
        /// </summary>
        /// <param name="filer">写入器</param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node node = filer.createAndAddNode("DialogBoxLauncher", false);
            // Null fields are left out as attributes, but an empty CommandID is not null and is
            // still written.
            if(UID != null) node.setAttribute("UID", null, UID);
            if (CommandID != null) node.setAttribute("CommandID", null, CommandID);
            if(CommandType != null) node.setAttribute("CommandType", null, CommandType);   
            if(KeyTip != null) node.setAttribute("KeyTip", null, KeyTip);
            // Making the new node current makes the ModifiedRev written below nest inside it;
            // seekOwner at the end steps back to the parent.
            filer.CurrentNode = node;

            // Puts a new revision in the backing field when the property reports none, so a
            // ModifiedRev child can still be written.
            if (ModifiedRev == null)
                mModifiedRev = new ModifiedRev(Database);
            if (ModifiedRev != null)
                ModifiedRev.write(filer);

            filer.seekOwner();
            return FilerStatus.kOk;
        }
        #endregion

        #region 克隆对象
        /// <summary>
        /// 克隆此对象
        /// </summary>
        /// <returns>新克隆出来的对象</returns>
        public override CuiObject clone(Database db)
        {
            DialogBoxLauncher tagNew = new DialogBoxLauncher(db);
            // copyFrom keeps the source's UID, so a clone carries the same ID as the original.
            tagNew.copyFrom(this, true);

            return tagNew;
        }

        /// <summary>
        /// 复制cuiObjSrc的内容
        /// </summary>
        /// <param name="cuiObjSrc">源cui对象</param>
        /// <returns>复制成功返回true；否则返回false</returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
			// The base copy always runs with subnode copying on, whatever bCopySubNode says.
			if (base.copyFrom(cuiObjSrc, true))
            {
                DialogBoxLauncher tagSrc = cuiObjSrc as DialogBoxLauncher;
                UID = tagSrc.UID;
                CommandID = tagSrc.CommandID;
                CommandType = tagSrc.CommandType;
                KeyTip = tagSrc.KeyTip;

                // The revision is cloned into this object's Database rather than shared with the
                // source.
                if (tagSrc.ModifiedRev != null)
                    this.ModifiedRev = tagSrc.ModifiedRev.clone(Database) as ModifiedRev;
                

                return true;
            }

            return false;
        }

        /// <summary>
        /// 克隆此对象
        /// </summary>
        /// <returns>新克隆出来的对象</returns>
        public override CuiObject wclone(Database db)
        {
            DialogBoxLauncher tagNew = new DialogBoxLauncher(db);
            tagNew.wcopyFrom(this);

            return tagNew;
        }

        /// <summary>
        /// 复制cuiObjSrc的内容(工作空间)
        /// </summary>
        /// <param name="cuiObjSrc">源cui对象</param>
        /// <returns>复制成功返回true；否则返回false</returns>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
			if (base.wcopyFrom(cuiObjSrc))
            {
                DialogBoxLauncher tagSrc = cuiObjSrc as DialogBoxLauncher;
                // Unlike copyFrom, a workspace copy gets a new random UID so the copy and its
                // source stay distinct, while the linked command ID is kept.
                UID = "ID_RBPS_DBLR_" + CuiRandom.GetRandom(5, true);
                CommandID = tagSrc.CommandID;
                CommandType = tagSrc.CommandType;
                KeyTip = tagSrc.KeyTip;

                if (tagSrc.ModifiedRev != null)
                    this.ModifiedRev = tagSrc.ModifiedRev.wclone(Database) as ModifiedRev;

                return true;
            }

            return false;
        }
        #endregion
    }
}
