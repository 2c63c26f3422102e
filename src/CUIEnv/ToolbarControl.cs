/*
 * Represents one toolbar control entry in a CUI document, keeping a control name string, a
 * "ID_TBCTRL_" UID and a ModifiedRev child. read and write move these between the object and an
 * XML node named "ToolbarControl" through the filer, which is moved into child nodes and back to
 * the owner. copyFrom keeps the source UID, while wcopyFrom gives the copy a new one. PropControl
 * and ControlName turn the stored string into an eToolbarControl value for the property grid and
 * for resource text. CuiToolBarControl is a smaller type with the same Control string and a
 * read-only enum view.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using ZwXML;

namespace RaltaRen
{
    //菜单条目控制命令

    public class ToolbarControl : CuiObject, ICuiTreeNode, ICuiData, ICuiControl, ICuiToolBarPreview
    {

        /// <summary>
        /// mName gets the same string that write uses as the element name and ControlType returns.
        /// </summary>
        public ToolbarControl(Database db)
            : base(db)
        {
            mName = "ToolbarControl";
        }

        //CUI file structure Begin

        protected string mControl;//: uid较则控制 --- 菜单条目的状态 UID
        //Format: "ID_TBCTRL_" + maxlen5 +UID
        //		(ID_TBCTRL_can not be Empty,  maxlen is 5 chars,  case insensitive)
        //class ModifiedRev
        //CUI file structure End

        public void init()
        {
            mControl = null;
            // The UID is "ID_TBCTRL_" followed by five characters from CuiRandom.GetRandom(5,
            // true), which fits the five-character limit in the format note above.
            mUID = "ID_TBCTRL_" + CuiRandom.GetRandom(5, true);
            mModifiedRev = new ModifiedRev(Database);
            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }
        }


        /// <summary>
        /// The base class is read first and any failure is returned at once. The Control and UID
        /// attributes then come from the current node, and only ModifiedRev children are read.
        /// Other child elements are skipped.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
                return status;
            Node node = filer.CurrentNode;
            if (node == null)
                return filer.Status;
            Control = node.getAttribute("Control");
            UID = node.getAttribute("UID");
            node = filer.seekChild();
            // When there are no children, this returns before the seekOwner call at the end.
            if (node == null)
                return filer.Status;

            while (node != null)
            {
                if (node.Name == "ModifiedRev")
                {
                    ModifiedRev modifiedRev = new ModifiedRev(this.Database);
                    if ((status = modifiedRev.read(filer, cc)) != FilerStatus.kOk)
                        return status;
                    else
                        this.ModifiedRev = modifiedRev;
                }
                node = filer.nextNode();
            }
            // This puts the filer back on the parent node so the caller's walk over siblings can
            // go on.
            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// Control and UID are written only when they are not null, so a missing attribute reads
        /// back as whatever getAttribute gives for an absent name.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node writeNode = filer.createAndAddNode("ToolbarControl");
            filer.CurrentNode = writeNode;
            if (writeNode != null)
            {
                string attrNamespaceURI = null;
                if (Control != null)
                    writeNode.setAttribute("Control", attrNamespaceURI, Control);
                if (UID != null)
                    writeNode.setAttribute("UID", attrNamespaceURI, UID);
                // A ModifiedRev is created when none is set, so one is written even for objects
                // that were never read or initialised.
                if (ModifiedRev == null)
                    mModifiedRev = new ModifiedRev(Database);
                if (ModifiedRev != null) ModifiedRev.write(filer);
            }
            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// Returns null for a null database. Because copyFrom keeps the UID, the clone has the same
        /// identifier as the source.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            if (db == null) return null;
            ToolbarControl toolbarcontrol = new ToolbarControl(db);
            toolbarcontrol.copyFrom(this);
            return toolbarcontrol;
        }

        /// <summary>
        /// The ModifiedRev is cloned into this object's Database, not shared. When the source has
        /// none, this object's current ModifiedRev stays as it was.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
                return false;
            ToolbarControl toolbarcontrol = cuiObjSrc as ToolbarControl;
            Control = toolbarcontrol.Control;
            UID = toolbarcontrol.UID;
            if (toolbarcontrol.ModifiedRev != null)
                ModifiedRev = toolbarcontrol.ModifiedRev.clone(Database) as ModifiedRev;
            return true;
        }



        public override CuiObject wclone(Database db)
        {
            if (db == null) return null;
            ToolbarControl toolbarcontrol = new ToolbarControl(db);
            toolbarcontrol.wcopyFrom(this);
            return toolbarcontrol;
        }

        /// <summary>
        /// This copies like copyFrom but makes a new UID, so a pasted copy does not share an
        /// identifier with its source.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
                return false;
            ToolbarControl toolbarcontrol = cuiObjSrc as ToolbarControl;
            Control = toolbarcontrol.Control;
            UID = "ID_TBCTRL_" + CuiRandom.GetRandom(5, true);

            if (toolbarcontrol.ModifiedRev != null)
                ModifiedRev = toolbarcontrol.ModifiedRev.clone(Database) as ModifiedRev;
            return true;
        }


        #region 协议属性
        [Browsable(false)]
        public override string PropName
        {
            get
            {
                // The lookup key uses the raw Control string. For example, "Foo" gives "IDS_Foo".
                // The setter below ignores its value.
                if (Control == null) return null;
                return DbResourceUtil.GetString("IDS_" + Control);
            }
            set
            {
            }
        }
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropControl_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ToolbarControl_PropControl_Description")]
        public eToolbarControl PropControl
        {
            // A null, empty or unparsable Control gives OPTColorControl. Parsing ignores case, so
            // a stored "optcolorcontrol" gives OPTColorControl.
            get
            {
                if (string.IsNullOrEmpty(Control))
                {
                    return eToolbarControl.OPTColorControl;
                }
                eToolbarControl eControl = eToolbarControl.OPTColorControl;
                if (Enum.TryParse<eToolbarControl>(Control, true, out eControl))
                {
                    return eControl;
                }
                else
                {
                    return eToolbarControl.OPTColorControl;
                }

            }
            set
            {
                // The canonical enum name is stored, so the getter reads back the same value.
                // Enum.GetName returns null for a value that is not defined, which clears Control.
                Control = Enum.GetName(typeof(eToolbarControl), value);
            }
        }
        #endregion

        #region ToolBar相关协议
        [Browsable(false)]
        public bool HasSubNode
        {
            // A toolbar control is a leaf in the tree, with no sub nodes.
            get { return false; }
        }
        [Browsable(false)]
        public int SubNodeCount
        {
            get { return 0; }
        }
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get { return null; }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get { return true; }
        }

        [Browsable(false)]
        public Toolbar PreviewToolbar
        { get; set; }

        #endregion

        #region 属性

        [Browsable(false)]
        public string ControlName
        {
            // Unlike PropName, the key is built from the parsed enum's canonical name. For
            // example, a stored "optcolorcontrol" looks up "IDS_OPTColorControl". Empty,
            // unparsable or throwing cases give an empty string.
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(Control))
                    {
                        return string.Empty;
                    }
                    eToolbarControl eControl = eToolbarControl.OPTColorControl;
                    if (Enum.TryParse<eToolbarControl>(Control, true, out eControl))
                    {
                        string strRes = DbResourceUtil.GetString("IDS_" + eControl);
                        return strRes;
                    }
                    return string.Empty;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        [Browsable(false)]
        public string ControlType
        {
            get { return "ToolbarControl"; }
        }
        [Browsable(false)]
        public string Control
        {
            get { return mControl; }
            set { mControl = value; }

        }

        #endregion

        #region 菜单操作功能

        /// <summary>
        /// 获取右键菜单命令
        /// </summary>
        /// <param name="cmds"></param>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // The only context-menu command offered for this entry is delete.
            if (cmds == null) return;

            //删除菜单命令
            DeleteMenuCmd deleteMenuCmd = new DeleteMenuCmd(this);
            if (deleteMenuCmd != null)
                cmds.Add(deleteMenuCmd);
        }

        /// <summary>
        /// Macros, toolbar buttons, flyouts and other toolbar controls count as siblings when
        /// dragged onto this entry. Any other object does not.
        /// </summary>
        public override bool isBrother(CuiObject dragObj)
        {
            if (dragObj is MenuMacro
                || dragObj is ToolbarButton
                || dragObj is ToolbarFlyout
                || dragObj is ToolbarControl)
            {
                return true;
            }
            return false;
        }

        #endregion

    }

    /// <summary>
    /// Holds only a Control string and the enum view of it, with no UID, ModifiedRev or file
    /// reading and writing of its own.
    /// </summary>
    public class CuiToolBarControl:CuiObject
    {
        public CuiToolBarControl(Database db)
            : base(db)
        {
        }
        protected string mControl;
        [Browsable(false)]
        public string Control
        {
            get { return mControl; }
            set { mControl = value; }

        }

        #region 协议属性

        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropControl_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ToolbarControl_PropControl_Description")]
        public eToolbarControl PropControl
        {
            // This uses the same parsing and OPTColorControl fallback as
            // ToolbarControl.PropControl. There is no setter, so the value can only be changed
            // through Control.
            get
            {
                if (string.IsNullOrEmpty(Control))
                {
                    return eToolbarControl.OPTColorControl;
                }
                eToolbarControl eControl = eToolbarControl.OPTColorControl;
                if (Enum.TryParse<eToolbarControl>(Control, true, out eControl))
                {
                    return eControl;
                }
                else
                {
                    return eToolbarControl.OPTColorControl;
                }

            }

        }
        #endregion
    }
}
