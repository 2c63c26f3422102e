/*
 * Represents a break marker in a ribbon panel's item list, persisting only a UID, an Id and a
 * ModifiedRev. It is a leaf tree node whose display text is a resource string set in the
 * constructor. read and write mirror each other: UID and Id attributes plus one nested ModifiedRev
 * element. clone keeps the UID, while wclone generates a new one with the "ID_RPBRK_" prefix.
 */
using System.Collections.Generic;
using System.Text;
using ZwXML;
using System.ComponentModel;

namespace RaltaRen
{
    public class RibbonPanelBreak : ItemCuiObject, ICuiRibbonPanelSourceChildren, ICuiTreeNode,
        ICuiData, ICuiPanelPreview
    {
        protected string mId;

        #region ICuiPanelPreview
        /// <summary>
        /// A break never has children: HasSubNode is false, SubNodeCount is zero and SubNodeList is
        /// null.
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


        /// <summary>
        /// 功区面板关联属性
        /// </summary>
        [Browsable(false)]
        public RibbonPanelSource RibbonPanelSource { get; set; }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }
        #endregion

        [Browsable(false)]
        public string Id
        {
            get { return mId; }
            set { mId = value; }
        }
        /// <summary>
        /// Sets the tree text from the ID_MENU0037 resource. UID, Id and ModifiedRev are left for
        /// init, read or copyFrom.
        /// </summary>
        public RibbonPanelBreak(Database db) : base(db) { mName = "RibbonPanelBreak"; setData(DbResourceUtil.GetString("ID_MENU0037")); }

        /// <summary>
        /// Gives a new break a random "ID_RPBRK_" UID, a fixed Id string that every break created
        /// this way shares, and an initialized ModifiedRev.
        /// </summary>
        public void init()
        {
            mUID = "ID_RPBRK_" + CuiRandom.GetRandom(5, true);
            mId = "ZwRibbonPanelBreak";

            mModifiedRev = new ModifiedRev(this.Database);

            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }
        }
        /// <summary>
        /// Once base.read succeeds, reads UID and Id from the current node. The first child is then
        /// taken as the ModifiedRev only if its element name matches; with no child, the method
        /// returns before calling seekOwner.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk) return status;
            Node node = filer.CurrentNode;
            //必需属性
            UID = node.getAttribute("UID");
            Id = node.getAttribute("Id");
            //if has children elements, read children
            node = filer.seekChild(1);
            if (node == null)
            {
                return filer.Status;
            }
            if (node.Name == "ModifiedRev")
            {
                ModifiedRev modifiedRev = new ModifiedRev(this.Database);
                modifiedRev.read(filer, cc);
                this.ModifiedRev = modifiedRev;
            }

            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// UID and Id are written only when non-null. A ModifiedRev is created if missing and is
        /// nested under the new element.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("RibbonPanelBreak",false);
            //属性
            if (UID != null)
            {
                node.setAttribute("UID", UID);
            }
            if (Id!=null)
            {
                node.setAttribute("Id", Id);
            }

            filer.CurrentNode = node;
            if(ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(this.Database);
            }
            if (ModifiedRev != null)
            {
                ModifiedRev.write(filer);
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            var bnctrl = new RibbonPanelBreak(db);
            bnctrl.copyFrom(this, true);
            return bnctrl;
        }

        /// <summary>
        /// Copies UID and Id, so the copy keeps the source's identity. When the source has a
        /// ModifiedRev, it is cloned into this Database.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc, true))
            {
                var bnctrl = cuiObjSrc as RibbonPanelBreak;
                this.UID = bnctrl.UID;
                this.Id = bnctrl.Id;
                if (bnctrl.ModifiedRev != null)
                {
                    this.ModifiedRev = bnctrl.ModifiedRev.clone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            var bnctrl = new RibbonPanelBreak(db);
            bnctrl.wcopyFrom(this);
            return bnctrl;
        }

        /// <summary>
        /// Same as copyFrom, except that the UID is regenerated and the ModifiedRev is copied
        /// through wclone.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                var bnctrl = cuiObjSrc as RibbonPanelBreak;
                this.UID = "ID_RPBRK_" + CuiRandom.GetRandom(5, true);
                this.Id = bnctrl.Id;
                if (bnctrl.ModifiedRev != null)
                {
                    this.ModifiedRev = bnctrl.ModifiedRev.wclone(this.Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// No context menu commands are offered, and both rename and copy support report false.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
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
                return false;
            }
        }
    }
}
