/*
 * Represents a ribbon row panel: a container whose children are RibbonRow objects held in
 * mRibbonRows, plus resize and justification settings stored as strings. read walks every child
 * element, restoring the ModifiedRev and appending rows. write emits the settings, then the
 * ModifiedRev, then each row under this panel's element. SubNodeList numbers the rows for the tree
 * and hands each one this panel's RibbonPanelSource. Rows are edited through AddSubElement,
 * insertCuiObject and removeCuiObject, and clone and wclone deep-copy them, respectively keeping
 * or renewing the panel's UID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZwXML;
using System.ComponentModel;


namespace RaltaRen
{
    public class RibbonRowPanel: ItemCuiObject, ICuiRibbonPanelSourceChildren, ICuiTreeNode, ICuiData, ICuiPanelPreview
    {

        protected string mId;

        #region 属性
        /// <summary>
        /// Stays null until init, read, copyFrom, wcopyFrom, AddSubElement or insertCuiObject
        /// creates it. The readers below check for null, and RibbonRows can return null.
        /// </summary>
        protected CuiObjectContainer mRibbonRows;

        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropResizePriority_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonRowPanel_PropBigPicture_Description")]
        public string PropResizePriority
        {
            // Shares mResizePriority with ResizePriority and IResizePriority. Only this setter
            // applies IntRangeCheck with bounds 0 and 1000, and a failing value is dropped
            // silently.
            get { return mResizePriority; }
            set
            {
                if(CuiAttributeHelper.IntRangeCheck(0,1000,value))
                    mResizePriority = value;
            }
        }

        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropTopJustify_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonRowPanel_PropTopJustify_Description")]
        public eRibbonTabDisplay AttTopJustify
        {
            // Parses TopJustify ignoring case, and any text that is not an eRibbonTabDisplay name
            // gives True. The setter stores the enum's name, so the value is kept as text.
            get
            {
                eRibbonTabDisplay topJustify = eRibbonTabDisplay.True;
                if(Enum.TryParse(TopJustify, true, out topJustify))
                {
                    return topJustify;
                }
                return eRibbonTabDisplay.True;
            }
            set
            {
                TopJustify = Enum.GetName(typeof(eRibbonTabDisplay), value);
            }
        }

        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropResizeStyle_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonRowPanel_PropResizeStyle_Description")]
        public eRibbonTabSurface AttResizeStyle
        {
            // Follows the same pattern for ResizeStyle with eRibbonTabSurface, falling back to
            // None.
            get
            {
                eRibbonTabSurface resizeStyle = eRibbonTabSurface.None;
                if (Enum.TryParse(ResizeStyle, true, out resizeStyle))
                {
                    return resizeStyle;
                }
                return eRibbonTabSurface.None;
            }
            set
            {
                ResizeStyle = Enum.GetName(typeof(eRibbonTabSurface), value);
            }
        }


        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonToggleButton_PropertyElementID_Description")]
        public string AttElementID
        {
            // Read-only, and it shows the UID rather than Id.
            get { return UID; }
        }


        #endregion

        #region ICuiPanelPreview
        [Browsable(false)]
        public bool HasSubNode
        {
            // True only when the container exists and holds at least one child of any type.
            get
            {
                var rows = mRibbonRows;
                if (rows == null)
                {
                    return false;
                }
                if (rows.ChildCount>0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Counts every child in the container, including any entry that SubNodeList skips because
        /// it is null or not a RibbonRow.
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                var rows = mRibbonRows;
                if(rows == null)
                {
                    return 0;
                }
                return rows.ChildCount;
            }
        }

        /// <summary>
        /// SubNodeList reuses this one list instance. Each call clears and refills it, so a list
        /// returned earlier changes on the next call.
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes = new List<ICuiTreeNode>();
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                var rows = mRibbonRows;
                if (rows == null)
                {
                    return null;
                }
                // Skips null and non-RibbonRow entries and numbers the rest from 1 in container
                // order, using the ID_MENU0047 format string; the third row gets that format
                // applied to 3. Each row also receives this panel's RibbonPanelSource, so reading
                // this property changes the rows' data.
                m_SubNodes.Clear();
                int index = 0;
                foreach(var ckid in rows)
                {
                    if(ckid!=null&&ckid as RibbonRow != null)
                    {
                        index++;
                        var row = ckid as RibbonRow;
                        var str = string.Format(DbResourceUtil.GetString("ID_MENU0047"), index);
                        row.setData(str);
                        row.RibbonPanelSource = this.RibbonPanelSource;
                        m_SubNodes.Add(row);
                    }
                }
                return m_SubNodes;
            }
        }


        /// <summary>
        /// 功区面板关联属性
        /// </summary>
        [Browsable(false)]
        public RibbonPanelSource RibbonPanelSource{ get; set; }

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
        public RibbonSubPanelSource Source
        {
            get
            {
                return mSource;
            }
            set
            {
                mSource = value;
            }
        }

        protected RibbonSubPanelSource mSource;

        [Browsable(false)]
        public System.Collections.IEnumerable RibbonRows
        {
            // Exposes the container as a plain IEnumerable, which is null before the container
            // exists.
            get { return mRibbonRows;}
        }

        /// <summary>
        /// Null or empty is turned into "None" on both get and set, so the getter never returns
        /// null or empty.
        /// </summary>
        protected string mResizeStyle = "None";
        [Browsable(false)]
        public string ResizeStyle
        {
            get
            {
                if (string.IsNullOrEmpty(mResizeStyle))
                {
                    return "None";
                }
                return mResizeStyle;
            }
            set
            {
                if(string.IsNullOrEmpty(value))
                {
                    mResizeStyle = "None";
                }
                else
                {
                    mResizeStyle = value;
                }
            }
        }

        /// <summary>
        /// Defaults to "100". This setter stores any string unchecked, and it is the one read uses.
        /// </summary>
        protected string mResizePriority = "100";
        [Browsable(false)]
        public string ResizePriority
        {
            get
            {
                return mResizePriority;
            }
            set
            {
                mResizePriority = value;
            }
        }

        /// <summary>
        /// Null or empty is turned into "True" on both get and set.
        /// </summary>
        protected string mTopJustify = "True";
        [Browsable(false)]
        public string TopJustify
        {
            get
            {
                if (string.IsNullOrEmpty(mTopJustify))
                {
                    return "True";
                }
                return mTopJustify;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mTopJustify = "True";
                }
                else
                {
                    mTopJustify = value;
                }
            }
        }
        [Browsable(false)]
        public string Id
        {
            get { return mId; }
            set { mId = value; }
        }

        [Browsable(false)]
        public int IResizePriority
        {
            // Converts the stored string with Convert.ToInt32: "100" gives 100, a null string
            // gives 0, and non-numeric text throws FormatException. The setter stores the decimal
            // text with no range check, so 250 becomes "250".
            get
            {
                return Convert.ToInt32(ResizePriority);
            }
            set
            {
                mResizePriority = value.ToString();
            }
        }

        [Browsable(false)]
        public bool BTopJustify
        {
            // Reads the raw field with Convert.ToBoolean, which accepts "True" or "False" in any
            // case and throws FormatException for other text. The setter writes "True" or "False".
            get
            {
                return Convert.ToBoolean(mTopJustify);
            }
            set
            {
                mTopJustify = value.ToString();
            }
        }

        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Only the name is set here. The setting defaults come from field initializers, and the
        /// row container from init, read or the edit methods.
        /// </summary>
        public RibbonRowPanel(Database db) : base(db) { mName = "RibbonRowPanel"; }

        /// <summary>
        /// Gives a new panel a random "ID_RBRWP_" UID, restores the three setting defaults, and
        /// creates an initialized ModifiedRev. The row container is created only if none exists, so
        /// existing rows survive a second call.
        /// </summary>
        public void init()
        {
            mUID = "ID_RBRWP_" + CuiRandom.GetRandom(5, true);
            mResizeStyle = "None";
            mResizePriority = "100";
            mTopJustify = "True";

            ModifiedRev = new ModifiedRev(this.Database);

            if (mRibbonRows == null)
            {
                mRibbonRows = new CuiObjectContainer();
            }

            if (ModifiedRev != null)
            {
                ModifiedRev.init();
            }
        }
        /// <summary>
        /// Runs only after base.read succeeds. A missing ResizeStyle or TopJustify falls back to
        /// "None" or "True", while ResizePriority is read with no default argument.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk) return status;
            Node node = filer.CurrentNode;
            //必需属性
            UID = node.getAttribute("UID");
            ResizeStyle = node.getAttribute("ResizeStyle", "None");
            ResizePriority = node.getAttribute("ResizePriority");
            TopJustify = node.getAttribute("TopJustify", "True");
            //if has children elements, read children
            for (node = filer.seekChild(1); node != null; node = filer.nextNode())
            {
                // Child elements are dispatched by name in document order. A ModifiedRev replaces
                // the current one, each RibbonRow is read and appended after whatever the
                // container already holds, and other names are skipped.
                string type = node.Name;
                switch (type)
                {
                    case "ModifiedRev":
                        ModifiedRev modifiedRev = new ModifiedRev(this.Database);
                        modifiedRev.read(filer, cc);
                        this.ModifiedRev = modifiedRev;
                        break;
                    case "RibbonRow":
                        RibbonRow ribbonRow = new RibbonRow(this.Database);
                        ribbonRow.read(filer, cc);
                        if (mRibbonRows == null)
                        {
                            mRibbonRows = new CuiObjectContainer();
                        }
                        mRibbonRows.add(ribbonRow);
                        break;
                    default:
                        break;
                }
            }

            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// Walks the rows depth first, updating each row's ModifiedRev and then its descendants. A
        /// row that has no ModifiedRev is first given this panel's Database before
        /// ChangeModifiedRev runs on it.
        /// </summary>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            if (mRibbonRows != null)
            {
                foreach (CuiObject child in mRibbonRows)
                {
                    if (child!=null)
                    {
                        if (child.ModifiedRev == null)
                        {
                            child.Database = this.Database;
                        }
                        child.ChangeModifiedRev(userRev);
                        child.ChangeSubNodesModifiedRev(userRev);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the panel element with its non-null settings, then, with that element as the
        /// current node, the ModifiedRev followed by each non-null row through its own write. read
        /// accepts these children in any order.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("RibbonRowPanel",false);
            //属性
            if (UID != null)
            {
                node.setAttribute("UID", UID);
            }
            if (ResizeStyle != null)
            {
                node.setAttribute("ResizeStyle", ResizeStyle);
            }
            if (ResizePriority != null)
            {
                node.setAttribute("ResizePriority", ResizePriority);
            }
            if (TopJustify != null)
            {
                node.setAttribute("TopJustify", TopJustify);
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
            if (mRibbonRows != null)
            {
                foreach (CuiObject child in mRibbonRows)
                {
                    if (child!=null)
                    {
                        child.write(filer);
                    }
                }
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            var rpnl = new RibbonRowPanel(db);
            rpnl.copyFrom(this, true);
            return rpnl;
        }

        /// <summary>
        /// base.copyFrom runs with subnode copying on regardless of bCopySubNode. The row container
        /// is rebuilt with clones (which keep their UIDs) only when bCopySubNode is true and the
        /// source's container is non-null; otherwise this panel's existing rows stay.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc, true))
            {
                var rpnl = cuiObjSrc as RibbonRowPanel;
                this.UID = rpnl.UID;
                this.ResizeStyle = rpnl.ResizeStyle;
                this.ResizePriority = rpnl.ResizePriority;
                this.TopJustify = rpnl.TopJustify;
                if (rpnl.ModifiedRev != null)
                {
                    this.ModifiedRev = rpnl.ModifiedRev.clone(this.Database) as ModifiedRev;
                }
                if (rpnl.mRibbonRows != null && bCopySubNode)
                {
                    this.mRibbonRows = new CuiObjectContainer();
                    foreach (CuiObject child in rpnl.mRibbonRows)
                    {
                        if (child!=null)
                        {
                            this.mRibbonRows.add(child.clone(this.Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            var rpnl = new RibbonRowPanel(db);
            rpnl.wcopyFrom(this);
            return rpnl;
        }

        /// <summary>
        /// Regenerates the UID and copies the settings. Rows are rebuilt through wclone whenever
        /// the source's container exists, with no bCopySubNode-style switch.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                var rpnl = cuiObjSrc as RibbonRowPanel;
                this.UID = "ID_RBRWP_" + CuiRandom.GetRandom(4, true); ;
                this.ResizeStyle = rpnl.ResizeStyle;
                this.ResizePriority = rpnl.ResizePriority;
                this.TopJustify = rpnl.TopJustify;
                if (rpnl.ModifiedRev != null)
                {
                    this.ModifiedRev = rpnl.ModifiedRev.wclone(this.Database) as ModifiedRev;
                }
                if (rpnl.mRibbonRows != null)
                {
                    this.mRibbonRows = new CuiObjectContainer();
                    foreach (CuiObject child in rpnl.mRibbonRows)
                    {
                        if (child != null)
                        {
                            this.mRibbonRows.add(child.wclone(this.Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ignores null, indexes below -1, and anything that is not a RibbonRow. An index of -1, or
        /// one at or beyond the row count, appends; any other index inserts before the row
        /// currently there, so the new row takes that position. With three rows, index 1 makes it
        /// second and index 5 appends. The ModifiedRev is not touched.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null || nIndex < -1)
            {
                return;
            }
            if (subElement as RibbonRow == null)
            {
                return;
            }
             if(mRibbonRows == null) {mRibbonRows = new CuiObjectContainer();}
            if (nIndex >= mRibbonRows.ChildCount || nIndex == -1)
            {
                mRibbonRows.add(subElement);
                return;
            }

            this.mRibbonRows.insertBefore(mRibbonRows[nIndex], subElement);
        }

        /// <summary>
        /// Returns true only when the object was in the container and has been removed. It does not
        /// mark the panel modified; removeCuiObject adds that.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if(removeObj !=null && mRibbonRows != null)
            {
                if (mRibbonRows.contains(removeObj))
                {
                    mRibbonRows.remove(removeObj);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts only objects whose Name is "RibbonRow", and bClone does not affect the answer.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
            {
                return false;
            }
            //只接受 RibbonRow
            if (obj.Name == "RibbonRow")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Performs no type check of its own. With bClone, the inserted object is a wclone whose
        /// own and descendant ModifiedRevs are changed with userRev true.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
             if(mRibbonRows == null) {mRibbonRows = new CuiObjectContainer();}

             CuiObject clone = null;
            if (bClone)
            {
                clone = (CuiObject)(obj.wclone(this.Database));
                clone.ChangeModifiedRev(true);
                clone.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                // Without bClone the object is moved: removing it from these rows first stops a
                // reorder within the panel from duplicating it. If it was not found here and the
                // operation is a drop, a marked wclone is inserted instead of the object itself.
                bool bRemove = mRibbonRows.remove(obj);//从排中移出obj
                clone = obj;
                if (bRemove == false && menuCmdOp == CuiMenuCmdOp.kDropOp)
                {
                    clone = (CuiObject)(obj.wclone(this.Database));
                    clone.ChangeModifiedRev(true);
                    clone.ChangeSubNodesModifiedRev(true);
                }
            }

           //执行插入
            if (mRibbonRows.contains(objRef))
            {
                // bForward chooses between placing the object before objRef and placing it after.
                if (bForward)
                {
                    mRibbonRows.insertBefore(objRef, clone);
                }
                else
                {
                    mRibbonRows.insertAfter(objRef, clone);
                }
            }
            else
            {
                // An objRef that is not in the container leads to an append at the end.
                mRibbonRows.add(clone);
            }
            // The panel is marked modified, and true is returned on every path.
            this.ChangeModifiedRev(true);
            return true;
        }

        /// <summary>
        /// Marks the panel modified only when RemoveSubElement actually removed something.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            if (RemoveSubElement(obj) == true)
            {
                this.ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds NewRowMenuCmd, ConvertFoldPanelMenuCmd and DeleteMenuCmd in that order. Rename is
        /// reported as unsupported and copy as supported.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            var cmd1 = new NewRowMenuCmd(this);
            cmds.Add(cmd1);
            var cmd2 = new ConvertFoldPanelMenuCmd(this);
            cmds.Add(cmd2);
            var cmd3 = new DeleteMenuCmd(this);
            cmds.Add(cmd3);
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
                return true;
            }
        }

        /// <summary>
        /// Applies the same sibling test as RibbonGalleryControl, returning true for the listed
        /// ribbon item kinds.
        /// </summary>
        public override bool isBrother(CuiObject dragObj)
        {
            if (dragObj is MenuMacro || dragObj is RibbonCommandButton || dragObj is RibbonSplitButton ||
                dragObj is RibbonSeparator || dragObj is RibbonRowPanel || dragObj is RibbonButton
                || dragObj is RibbonControl || dragObj is RibbonGalleryControl || dragObj is RibbonToggleButton || dragObj is RibbonDataBoundDropDown)
            {
                return true;
            }
            return false;
        }
    }
}
