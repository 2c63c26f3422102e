/*
 * Models one row of a ribbon panel as a container of ribbon controls that is loaded from and saved
 * to the CUI XML tree, copied, and edited from a tree view. read fills a lazily created child
 * container from the XML child nodes in file order, and write emits the children again in that
 * same order. SubNodeList turns those children into labeled tree nodes each time it is read.
 * Editing goes through canInsertCuiObject, insertCuiObject and removeCuiObject, which change the
 * container and then mark the row's ModifiedRev. clone/copyFrom keep UIDs, while wclone/wcopyFrom
 * give the row a fresh UID and copy the children with wclone.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace RaltaRen
{
    /// <summary>
    /// A container node in the panel tree: IsContainer is true, and only another RibbonRow is
    /// treated as a drag sibling by isBrother.
    /// </summary>
    public class RibbonRow : ItemCuiObject, ICuiRibbonPanelSourceChildren
    {

        /// <summary>
        /// True only when the child container exists and holds at least one child, so a row never
        /// passed through init, read or an insert reports false.
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                var currentList = this.mRibbonRowSubElements;
                if (currentList == null)
                {
                    return false;
                }
                if (currentList.ChildCount > 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Reports 0 rather than failing when the child container has not been created yet.
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                var currentList = this.mRibbonRowSubElements;
                if (currentList == null)
                {
                    return 0;
                }
                return currentList.ChildCount;
            }
        }

        /// <summary>
        /// Rebuilds the shared m_SubNodes list on every read, so a list returned earlier is cleared
        /// and refilled by the next call. It returns null, not an empty list, when the container
        /// does not exist. Each recognized child gets its tree label through setData and is pointed
        /// at this row's RibbonPanelSource. The first matching type test wins, and children of any
        /// other type are left out.
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                var currentList = this.mRibbonRowSubElements;
                if (currentList == null)
                {
                    return null;
                }
                m_SubNodes.Clear();

                // Separate running counters number row panels and fold panels by position among
                // children of the same kind, not overall; for children RowPanel, FoldPanel,
                // RowPanel the labels end in 1, 1 and 2.
                int metRowIdx = 0;
                int itTagIndex = 0;
                foreach (CuiObject cuiObj in currentList)
                {
                    if (cuiObj == null)
                    {
                        continue;
                    }

                    if (cuiObj is RibbonButton)
                    {
                        RibbonButton ribbonButton = cuiObj as RibbonButton;
                        ribbonButton.setData(ribbonButton.Text);
                        ribbonButton.RibbonPanelSource = this.RibbonPanelSource;
                        this.m_SubNodes.Add(ribbonButton);
                    }
                    else if (cuiObj is RibbonSplitButton)
                    {
                        RibbonSplitButton ribbonSplitButton = cuiObj as RibbonSplitButton;
                        string text = ribbonSplitButton.Text;
                        // Carriage returns become spaces so a multi-line split button caption
                        // shows on one tree line.
                        text = text.Replace("\r", " ");
                        ribbonSplitButton.setData(text);
                        ribbonSplitButton.RibbonPanelSource = this.RibbonPanelSource;
                        this.m_SubNodes.Add(ribbonSplitButton);
                    }
                    else if (cuiObj is RibbonCommandButton)
                    {
                        RibbonCommandButton ribbonCommandButton = cuiObj as RibbonCommandButton;
                        string text = ribbonCommandButton.PropName;
                        // A command button with no PropName is skipped and never appears in the
                        // tree, although it stays in the container and is still written out.
                        if (text == null)
                        {
                            continue;
                        }
                        text = text.Replace("\r", " ");
                        ribbonCommandButton.setData(text);
                        ribbonCommandButton.RibbonPanelSource = this.RibbonPanelSource;
                        this.m_SubNodes.Add(ribbonCommandButton);
                    }
                    else if (cuiObj is RibbonControl)
                    {
                        RibbonControl ribbonControl = cuiObj as RibbonControl;
                        ribbonControl.setData(ribbonControl.Text);
                        ribbonControl.RibbonPanelSource = this.RibbonPanelSource;
                        this.m_SubNodes.Add(ribbonControl);
                    }
                    else if (cuiObj is RibbonDataBoundDropDown)
                    {
                        RibbonDataBoundDropDown ribbonDataBoundDropDown = cuiObj as RibbonDataBoundDropDown;
                        ribbonDataBoundDropDown.setData(ribbonDataBoundDropDown.Text);
                        ribbonDataBoundDropDown.RibbonPanelSource = this.RibbonPanelSource;
                        this.m_SubNodes.Add(ribbonDataBoundDropDown);
                    }
                    else if (cuiObj is RibbonFoldPanel)
                    {
                        itTagIndex += 1;
                        RibbonFoldPanel ribbonFoldPanel = cuiObj as RibbonFoldPanel;
                        // Fold panels get no caption of their own here; the label is a localized
                        // prefix plus the fold panel counter.
                        ribbonFoldPanel.setData(DbResourceUtil.GetString("IDS_ITERATION_PANEL") + itTagIndex.ToString());
                        ribbonFoldPanel.RibbonPanelSource = this.RibbonPanelSource;
                        this.m_SubNodes.Add(ribbonFoldPanel);
                    }
                    else if (cuiObj is RibbonGalleryControl)
                    {
                        RibbonGalleryControl ribbonGalleryControl = cuiObj as RibbonGalleryControl;
                        ribbonGalleryControl.setData(ribbonGalleryControl.Text);
                        ribbonGalleryControl.RibbonPanelSource = this.RibbonPanelSource;
                        this.m_SubNodes.Add(ribbonGalleryControl);
                    }
                    else if (cuiObj is RibbonRowPanel)
                    {
                        metRowIdx += 1;
                        RibbonRowPanel ribbonRowPanel = cuiObj as RibbonRowPanel;
                        ribbonRowPanel.setData(DbResourceUtil.GetString("ID_MENU0035") + metRowIdx);
                        ribbonRowPanel.RibbonPanelSource = this.RibbonPanelSource;
                        this.m_SubNodes.Add(ribbonRowPanel);
                    }
                    else if (cuiObj is RibbonSeparator)
                    {
                        RibbonSeparator ribbonSeparator = cuiObj as RibbonSeparator;
                        // Separators always show the fixed label "--".
                        ribbonSeparator.setData("--");
                        ribbonSeparator.RibbonPanelSource = this.RibbonPanelSource;
                        this.m_SubNodes.Add(ribbonSeparator);
                    }
                    else if (cuiObj is RibbonToggleButton)
                    {
                        RibbonToggleButton ribbonToggleButton = cuiObj as RibbonToggleButton;
                        ribbonToggleButton.setData(ribbonToggleButton.Text);
                        ribbonToggleButton.RibbonPanelSource = this.RibbonPanelSource;
                        this.m_SubNodes.Add(ribbonToggleButton);
                    }
                }
                return this.m_SubNodes;
            }
        }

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


        /// <summary>
        /// Ordered children of the row; it stays null until init, read, AddSubElement or
        /// insertCuiObject creates it, which is why every reader checks for null first.
        /// </summary>
        protected CuiObjectContainer mRibbonRowSubElements = null;


        /// <summary>
        /// Reused buffer behind SubNodeList; every caller of that property receives this same
        /// instance.
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes = new List<ICuiTreeNode>();

        /// <summary>
        /// Exposes the raw container, which may be null.
        /// </summary>
        [Browsable(false)]
        public IEnumerable RibbonRowSubElements
        {
            get { return mRibbonRowSubElements; }
        }

        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Only sets the object name; init or read supplies the UID, the revision and the children.
        /// </summary>
        public RibbonRow(Database db)
            : base(db)
        {
            mName = "RibbonRow";
        }

        /// <summary>
        /// Prepares a brand-new row: a UID of "ID_RBRW_" plus a value from CuiRandom.GetRandom, a
        /// fresh initialized ModifiedRev, and an empty child container if none exists; an existing
        /// container is kept.
        /// </summary>
        public void init()
        {

            this.mUID = "ID_RBRW_" + CuiRandom.GetRandom(5, true);

            mModifiedRev = new ModifiedRev(this.Database);
            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }

            if (mRibbonRowSubElements == null)
            {
                mRibbonRowSubElements = new CuiObjectContainer();
            }
        }
        /// <summary>
        /// The base class reads the shared parts first, and any status other than kOk is returned
        /// at once. The row then takes its UID attribute, steps into its child nodes and turns each
        /// known element name into the matching object, appended in file order.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fs = FilerStatus.kOk;

            if ((fs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fs;
            }
            ZwXML.Node node = filer.CurrentNode;
            this.UID = node.getAttribute("UID", null);
            // If there are no child nodes the status is returned here, and the row is left without
            // a child container.
            node = filer.seekChild(1);
            if (node == null)
            {
                return filer.Status;
            }
            while (node != null)
            {
                switch (node.Name)
                {
                    // A ModifiedRev child replaces any revision already on the row.
                    case "ModifiedRev":
                        mModifiedRev = new ModifiedRev(this.Database);
                        mModifiedRev.read(filer, cc);
                        break;
                    case "RibbonButton":
                        RibbonButton ribbonButton = new RibbonButton(this.Database);
                        ribbonButton.read(filer, cc);
                        if (mRibbonRowSubElements == null)
                        {
                            mRibbonRowSubElements = new CuiObjectContainer();
                        }
                        mRibbonRowSubElements.add(ribbonButton);
                        break;
                    case "RibbonSplitButton":
                        RibbonSplitButton ribbonSplitButton = new RibbonSplitButton(this.Database);
                        ribbonSplitButton.read(filer, cc);
                        if (mRibbonRowSubElements == null)
                        {
                            mRibbonRowSubElements = new CuiObjectContainer();
                        }
                        mRibbonRowSubElements.add(ribbonSplitButton);
                        break;
                    case "RibbonCommandButton":
                        RibbonCommandButton ribbonCommandButton = new RibbonCommandButton(this.Database);
                        ribbonCommandButton.read(filer, cc);
                        if (mRibbonRowSubElements == null)
                        {
                            mRibbonRowSubElements = new CuiObjectContainer();
                        }
                        mRibbonRowSubElements.add(ribbonCommandButton);
                        break;
                    case "RibbonControl":
                        RibbonControl ribbonControl = new RibbonControl(this.Database);
                        ribbonControl.read(filer, cc);
                        if (mRibbonRowSubElements == null)
                        {
                            mRibbonRowSubElements = new CuiObjectContainer();
                        }
                        mRibbonRowSubElements.add(ribbonControl);
                        break;
                    case "RibbonDataBoundDropDown":
                        RibbonDataBoundDropDown ribbonDataBoundDropDown = new RibbonDataBoundDropDown(this.Database);
                        ribbonDataBoundDropDown.read(filer, cc);
                        if (mRibbonRowSubElements == null)
                        {
                            mRibbonRowSubElements = new CuiObjectContainer();
                        }
                        mRibbonRowSubElements.add(ribbonDataBoundDropDown);
                        break;
                    case "RibbonFoldPanel":
                        RibbonFoldPanel ribbonFoldPanel = new RibbonFoldPanel(this.Database);
                        ribbonFoldPanel.read(filer, cc);
                        if (mRibbonRowSubElements == null)
                        {
                            mRibbonRowSubElements = new CuiObjectContainer();
                        }
                        mRibbonRowSubElements.add(ribbonFoldPanel);
                        break;
                    case "RibbonGalleryControl":
                        RibbonGalleryControl ribbonGalleryControl = new RibbonGalleryControl(this.Database);
                        ribbonGalleryControl.read(filer, cc);
                        if (mRibbonRowSubElements == null)
                        {
                            mRibbonRowSubElements = new CuiObjectContainer();
                        }
                        mRibbonRowSubElements.add(ribbonGalleryControl);
                        break;
                    case "RibbonRowPanel":
                        RibbonRowPanel ribbonRowPanel = new RibbonRowPanel(this.Database);
                        ribbonRowPanel.read(filer, cc);
                        if (mRibbonRowSubElements == null)
                        {
                            mRibbonRowSubElements = new CuiObjectContainer();
                        }
                        mRibbonRowSubElements.add(ribbonRowPanel);
                        break;
                    case "RibbonSeparator":
                        RibbonSeparator ribbonSeparator = new RibbonSeparator(this.Database);
                        ribbonSeparator.read(filer, cc);
                        if (mRibbonRowSubElements == null)
                        {
                            mRibbonRowSubElements = new CuiObjectContainer();
                        }
                        mRibbonRowSubElements.add(ribbonSeparator);
                        break;
                    case "RibbonToggleButton":
                        RibbonToggleButton ribbonToggleButton = new RibbonToggleButton(this.Database);
                        ribbonToggleButton.read(filer, cc);
                        if (mRibbonRowSubElements == null)
                        {
                            mRibbonRowSubElements = new CuiObjectContainer();
                        }
                        mRibbonRowSubElements.add(ribbonToggleButton);
                        break;
                    // Unknown element names are skipped silently, so they are not written out
                    // again.
                    default:
                        break;

                }
                node = filer.nextNode();
            }
            // Steps the filer back out of the children, pairing with seekChild above.
            filer.seekOwner();
            return filer.Status;
        }
        /// <summary>
        /// Emits a RibbonRow element and makes it current so the revision and children nest inside
        /// it, then returns the filer to the owner; the result is always kOk.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node node = filer.createAndAddNode("RibbonRow", false);
            if (UID != null)
            {
                node.setAttribute("UID", null, UID);
            }
            filer.CurrentNode = node;

            // A row without a revision gets a new, uninitialized ModifiedRev so one is always
            // written.
            if (mModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(this.Database);
            }

            if (mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }

            if (mRibbonRowSubElements != null)
            {
                // Children are written in container order, the order read restores; null entries
                // are skipped.
                foreach (CuiObject cuiObj in mRibbonRowSubElements)
                {
                    if (cuiObj != null)
                        cuiObj.write(filer);
                }
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }
        /// <summary>
        /// Full copy into another Database that keeps this row's UID, unlike wclone.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            RibbonRow ribbonRow = new RibbonRow(db);
            ribbonRow.copyFrom(this);
            return ribbonRow;
        }

        /// <summary>
        /// Passes a revision change to each child and, through each child's own
        /// ChangeSubNodesModifiedRev, to every level below it.
        /// </summary>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            if (mRibbonRowSubElements != null)
            {
                //若子节点的ModifiedRev为空，根据当前节点的Database为其赋值
                foreach (CuiObject cuiObj in mRibbonRowSubElements)
                {
                    if (cuiObj != null)
                    {
                        if (cuiObj.ModifiedRev == null)
                        {
                            cuiObj.Database = this.Database;
                        }
                        cuiObj.ChangeModifiedRev(userRev);
                        cuiObj.ChangeSubNodesModifiedRev(userRev);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the UID as is and clones the source's ModifiedRev into this Database. Children
        /// are rebuilt only when the source has a container and bCopySubNode is true; otherwise
        /// this row's current children are left untouched.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc , bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                RibbonRow ribbonRowSrc = cuiObjSrc as RibbonRow;
                this.UID = ribbonRowSrc.UID;

                if (ribbonRowSrc.ModifiedRev != null)
                {
                    this.ModifiedRev = ribbonRowSrc.ModifiedRev.clone(this.Database) as ModifiedRev;
                }

                if (ribbonRowSrc.mRibbonRowSubElements != null & bCopySubNode)
                {
                    // A new container replaces the old one, so earlier children are discarded, and
                    // each child is copied with clone so its UID is kept too.
                    mRibbonRowSubElements = new CuiObjectContainer();
                    foreach (CuiObject cuiObj in ribbonRowSrc.mRibbonRowSubElements)
                    {
                        if (cuiObj != null)
                            mRibbonRowSubElements.add(cuiObj.clone(this.Database));
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Duplicate for pasting: wcopyFrom gives the new row a fresh UID.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            RibbonRow ribbonRow = new RibbonRow(db);
            ribbonRow.wcopyFrom(this);
            return ribbonRow;
        }
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                RibbonRow ribbonRowSrc = cuiObjSrc as RibbonRow;
                // A new random UID keeps the pasted row distinct from its source, and children are
                // copied with wclone so they are handled the same way.
                this.UID = "ID_RBRW_" + CuiRandom.GetRandom(5, true);

                if (ribbonRowSrc.ModifiedRev != null)
                {
                    this.ModifiedRev = ribbonRowSrc.ModifiedRev.wclone(this.Database) as ModifiedRev;
                }

                if (ribbonRowSrc.mRibbonRowSubElements != null)
                {
                    mRibbonRowSubElements = new CuiObjectContainer();
                    foreach (CuiObject cuiObj in ribbonRowSrc.mRibbonRowSubElements)
                    {
                        if (cuiObj != null)
                            mRibbonRowSubElements.add(cuiObj.wclone(this.Database));
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Inserts at a position counted over non-null children only. -1 or any index at or past
        /// ChildCount appends, and an index below -1 or a null element is ignored. With three
        /// children, nIndex 1 inserts before the second child and nIndex 3 appends. Unlike
        /// insertCuiObject, no revision is marked.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null || nIndex < -1)
            {
                return;
            }

            if (mRibbonRowSubElements == null)
            {
                mRibbonRowSubElements = new CuiObjectContainer();
            }

            if (nIndex >= mRibbonRowSubElements.ChildCount || nIndex == -1)
            {
                mRibbonRowSubElements.add(subElement);
                return;
            }

            int i = 0;
            foreach (CuiObject item in mRibbonRowSubElements)
            {
                if (item == null)
                {
                    continue;
                }
                if (nIndex == i)
                {
                    mRibbonRowSubElements.insertBefore(item, subElement);
                    return;
                }
                i += 1;
            }

        }

        /// <summary>
        /// Returns true only when the element was in the container and has been removed;
        /// ModifiedRev is left alone here and is marked by removeCuiObject.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj == null)
            {
                return false;
            }

            if (mRibbonRowSubElements != null)
            {
                if (mRibbonRowSubElements.contains(removeObj))
                {
                    mRibbonRowSubElements.remove(removeObj);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts by the object's Name string rather than its type, and bClone plays no part.
        /// MenuMacro is accepted because insertCuiObject wraps it in a RibbonCommandButton.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj.Name == "RibbonButton" ||
                obj.Name == "RibbonSplitButton" ||
                obj.Name == "RibbonCommandButton" ||
                obj.Name == "RibbonControl" ||
                obj.Name == "RibbonDataBoundDropDown" ||
                obj.Name == "RibbonFoldPanel" ||
                obj.Name == "RibbonGalleryControl" ||
                obj.Name == "RibbonRowPanel" ||
                obj.Name == "RibbonSeparator" ||
                obj.Name == "RibbonToggleButton" ||
                obj.Name == "MenuMacro")
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// Places obj, or an object made from it, next to objRef: before it when bForward is true,
        /// after it when false, and at the end when objRef is not a child of this row. The row's
        /// revision is marked afterwards. The result is true except when a macro cannot be resolved
        /// because the Database or its MenuGroup is missing.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {

            if (mRibbonRowSubElements == null)
            {
                mRibbonRowSubElements = new CuiObjectContainer();
            }

            CuiObject clonedCuiObj = null;
            // A dropped macro becomes a new command button that refers to the macro by UID.
            if (obj.Name == "MenuMacro")
            {
                RibbonCommandButton rCmdBtn = new RibbonCommandButton(this.Database);
                rCmdBtn.init();
                RaltaRen.MenuMacro mbMacroSrc = obj as RaltaRen.MenuMacro;
                string macroId = mbMacroSrc.UID;

                if (this.Database == null || this.Database.MenuGroup == null)
                {
                    return false;
                }

                // The macro already in this Database is reused only when its command name, UID and
                // command NameText all match the source; otherwise the button is bound to a wclone
                // of the source macro.
                RaltaRen.MenuMacro menuMarco = this.Database.MenuGroup.GetmMenuMarcoByMacroId(macroId);
                if (menuMarco == null)
                {
                    menuMarco = mbMacroSrc.wclone(this.Database) as RaltaRen.MenuMacro;
                }
                else
                {
                    if (string.Compare(menuMarco.PropCommandName, mbMacroSrc.PropCommandName) != 0 ||
                        string.Compare(menuMarco.UID, mbMacroSrc.UID) != 0 ||
                        string.Compare(menuMarco.Macro.Command?.NameText, mbMacroSrc.Macro.Command?.NameText) != 0)
                    {
                        menuMarco = mbMacroSrc.wclone(this.Database) as RaltaRen.MenuMacro;
                    }
                }
                // The button's tooltip title and caption both come from the chosen macro's name.
                rCmdBtn.MenuMacroID = menuMarco.UID;
                rCmdBtn.TooltipTitle.AbcText = menuMarco.Macro.MacroName.AbcText;
                rCmdBtn.Text = menuMarco.Macro.MacroName.AbcText;

                clonedCuiObj = rCmdBtn;
            }
            else
            {
                // Copy mode inserts a fresh wclone and marks its revision, and those of all its
                // descendants, as user changes.
                if (bClone)
                {
                    clonedCuiObj = obj.wclone(this.Database);
                    clonedCuiObj.ChangeModifiedRev(true);
                    clonedCuiObj.ChangeSubNodesModifiedRev(true);
                }
                else
                {
                    // Move mode first takes obj out of this row, so reordering within the row
                    // leaves a single instance. If obj was not here and the operation is a drop, a
                    // wclone is inserted instead; otherwise obj itself is inserted.
                    bool bReorder = mRibbonRowSubElements.remove(obj);
                    clonedCuiObj = obj;
                    if (!bReorder && menuCmdOp == CuiMenuCmdOp.kDropOp)
                    {
                        clonedCuiObj = obj.wclone(this.Database);
                        clonedCuiObj.ChangeModifiedRev(true);
                        clonedCuiObj.ChangeSubNodesModifiedRev(true);
                    }
                }
            }

            // Only a brand-new split button receives the localized default caption; moved or
            // pasted ones keep theirs.
            if (menuCmdOp == CuiMenuCmdOp.kNewOp && clonedCuiObj is RibbonSplitButton)
            {
                RibbonSplitButton ribbonSplitButton = clonedCuiObj as RibbonSplitButton;
                ribbonSplitButton.Text = DbResourceUtil.GetString("ID_MENU0008");
            }

            if (mRibbonRowSubElements.contains(objRef))
            {
                if (bForward)
                {
                    mRibbonRowSubElements.insertBefore(objRef, clonedCuiObj);
                }
                else
                {
                    mRibbonRowSubElements.insertAfter(objRef, clonedCuiObj);
                }
            }
            else
            {
                mRibbonRowSubElements.add(clonedCuiObj);
            }
            this.ChangeModifiedRev(true);
            return true;
        }

        /// <summary>
        /// Marks the row's revision only when something was actually removed.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            if (this.RemoveSubElement(obj))
            {
                this.ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Context menu entries for a row, appended in this order: new sub panel, new fold panel,
        /// new drop-down list, separator, delete.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            NewSubPanelMenuCmd cmd = new NewSubPanelMenuCmd(this);
            cmds.Add(cmd);

            NewFoldPanelMenuCmd foldcmd = new NewFoldPanelMenuCmd(this);
            cmds.Add(foldcmd);

            NewDropDownListMenuCmd ddlmcmd = new NewDropDownListMenuCmd(this);
            cmds.Add(ddlmcmd);

            AddSeparatorMenuCmd sepcmd = new AddSeparatorMenuCmd(this);
            cmds.Add(sepcmd);

            DeleteMenuCmd delCmd = new DeleteMenuCmd(this);
            cmds.Add(delCmd);
        }

        /// <summary>
        /// Rows cannot be renamed from the tree but can be copied.
        /// </summary>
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
        /// Only another RibbonRow counts as a sibling when dragging, so rows are reordered among
        /// rows.
        /// </summary>
        public override bool isBrother(CuiObject dragObj)
        {
            if (dragObj is RibbonRow)
            {
                return true;
            }
            return false;
        }

    }

}
