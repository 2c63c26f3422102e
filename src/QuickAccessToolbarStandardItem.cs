/*
 * Represents a leaf entry of a quick access toolbar in the CUI tree and stores it as XML through
 * the read and write filers. Its data is a UID, an optional Id and an optional ModifiedRev child.
 * read loads the base data, then the UID and Id attributes, then a ModifiedRev from the child
 * node, and steps the filer back to the owner. write emits the same attributes and child, building
 * a default ModifiedRev first if none is set. copyFrom keeps the source UID, while wcopyFrom
 * issues a fresh one.
 */
namespace RaltaRen
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using ZwXML;

    public class QuickAccessToolbarStandardItem : CommandItemCuiObject, ICuiTreeNode, ICuiData
    {
        /// <summary>
        /// Backing field for Id; init sets it to null, and read sets it to null when the Id
        /// attribute is absent.
        /// </summary>
        protected string mId;

        /// <summary>
        /// Read-only view of UID, shown under the display category of the property grid.
        /// </summary>
        [Browsable(true)]
        [CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonGalleryControl_PropName_Description")]
        public string PropNameItem
        {
            get
            {
                return UID;
            }
        }

        /// <summary>
        /// Read-only view of Id for the advanced category; it has no setter, so edits go through
        /// Id.
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_QuickAccessToolbarStandardItem_PropId_Description")]
        public string PropId
        {
            get
            {
                return Id;
            }
        }

        #region ICuiTreeNode接口实现

        /// <summary>
        /// The item is a leaf: no subnodes, a count of 0, and a null SubNodeList that tree code
        /// must not iterate.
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
        public string Id
        {
            get
            {
                return mId;
            }
            set
            {
                mId = value;
            }
        }

        /// <summary>
        /// Renaming is turned off for this item.
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Sets only the type name; UID and ModifiedRev stay unset until init, read or a copy fills
        /// them.
        /// </summary>
        public QuickAccessToolbarStandardItem(Database db)
            : base(db)
        {
            mName = "QuickAccessToolbarStandardItem";
        }

        /// <summary>
        /// Gives a new item a "ID_QATI_" UID with a CuiRandom suffix, no Id, and a freshly
        /// initialised ModifiedRev.
        /// </summary>
        public void init()
        {
            mUID = "ID_QATI_" + CuiRandom.GetRandom(5, true);
            mId = null;
            mModifiedRev = new ModifiedRev(Database);
            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fStatus = FilerStatus.kOk;
            // Base data is read first; if that fails, its status is returned before any attribute
            // is read.
            if ((fStatus = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fStatus;
            }
            Node xmlNode = filer.CurrentNode;
            this.UID = xmlNode.getAttribute("UID", null);
            this.Id = xmlNode.getAttribute("Id", null);
            // If there is no child, the method returns here without seekOwner, because the filer
            // has not moved.
            xmlNode = filer.seekChild(1);
            if (xmlNode == null)
            {
                return filer.Status;
            }
            { if (xmlNode.Name == "ModifiedRev") { ModifiedRev modifiedRev = new ModifiedRev(Database); modifiedRev.read(filer, cc); this.ModifiedRev = modifiedRev; } }
            // Returns the filer from the child to this item's node.
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // A null UID or Id leaves out its attribute, which read later turns back into null.
            Node xmlNode = filer.createAndAddNode("QuickAccessToolbarStandardItem", false);
            if (null != UID)
            { xmlNode.setAttribute("UID", null, UID); }
            if (null != this.Id)
            { xmlNode.setAttribute("Id", null, this.Id); }
            // Making the new node current places ModifiedRev as its child; seekOwner then restores
            // the parent.
            filer.CurrentNode = xmlNode;

            // Fills the field directly so that a ModifiedRev element can be written for an item
            // that has none.
            if (this.ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(this.Database);
            }
            if (this.ModifiedRev != null)
            {
                this.ModifiedRev.write(filer);
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            QuickAccessToolbarStandardItem item = new QuickAccessToolbarStandardItem(db);
            item.copyFrom(this, true);
            return item;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base is always asked to copy subnodes, whatever bCopySubNode holds. The UID is
            // kept, so the copy has the same identity as the source, and ModifiedRev is cloned
            // into this database.
            if (base.copyFrom(cuiObjSrc, true))
            {
                QuickAccessToolbarStandardItem item = cuiObjSrc as QuickAccessToolbarStandardItem;
                this.UID = item.UID;
                this.Id = item.Id;
                if (item.ModifiedRev != null)
                {
                    this.ModifiedRev = item.ModifiedRev.clone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            QuickAccessToolbarStandardItem item = new QuickAccessToolbarStandardItem(db);
            item.wcopyFrom(this);
            return item;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                QuickAccessToolbarStandardItem item = cuiObjSrc as QuickAccessToolbarStandardItem;
                // Unlike copyFrom, the copy gets a new random UID but shares the source Id.
                this.UID = "ID_QATI_" + CuiRandom.GetRandom(5, true);
                this.Id = item.Id;
                if (item.ModifiedRev != null)
                {
                    this.ModifiedRev = item.ModifiedRev.wclone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获得快捷菜单
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // A null list is ignored; otherwise the commands are added in menu order: separator,
            // drop-down list, delete.
            if (cmds != null)
            {
                InsertRibbonSeparatorMenuCmd insertRibbonSeparatorMenuCmd = new InsertRibbonSeparatorMenuCmd(this);
                if (insertRibbonSeparatorMenuCmd != null)
                {
                    cmds.Add(insertRibbonSeparatorMenuCmd);
                }
                NewDropDownListMenuCmd newDropDownListMenuCmd = new NewDropDownListMenuCmd(this);
                if (newDropDownListMenuCmd != null)
                {
                    cmds.Add(newDropDownListMenuCmd);
                }
                DeleteMenuCmd deleteMenuCmd = new DeleteMenuCmd(this);
                if (deleteMenuCmd != null)
                {
                    cmds.Add(deleteMenuCmd);
                }
            }
        }

        /// <summary>
        /// 是否是兄弟
        /// </summary>
        public override bool isBrother(CuiObject dragObj)
        {
            // Dropping is allowed beside another standard item or a MenuMacro.
            if (dragObj is QuickAccessToolbarStandardItem || dragObj is MenuMacro)
            {
                return true;
            }
            return false;
        }
    }
}
