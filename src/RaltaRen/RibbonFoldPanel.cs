/*
 * Models a ribbon fold panel as a container object whose children are limited to a few ribbon
 * button and drop-down types. read() fills the panel and its children from an XML node, and
 * write() produces the same node shape again. clone/copyFrom make deep copies that keep the UID,
 * while wclone/wcopyFrom give the copy a fresh UID. The child container mRibboFoldPanelSubElements
 * is created lazily in several places, so every member that uses it checks for null first. A new
 * panel gets its default attributes only after init(); the constructor sets just the name.
 */
using System;
using System.Collections.Generic;
using ZwXML;

namespace RaltaRen
{
    public class RibbonFoldPanel : ItemCuiObject, ICuiRibbonPanelSourceChildren, ICuiTreeNode, ICuiData, ICuiPanelPreview
    {
        /// <summary>
        /// These initial values match the fallbacks in read(), in init() and in the ResizeStyle and
        /// TopJustify getters.
        /// </summary>
        protected string mResizeStyle = "None";
        protected string mResizePriority = "100";
        protected string mTopJustify = "True";
        /// <summary>
        /// mId is reached only through Id; read, write and the copy methods never touch it, so it
        /// is not serialized or copied.
        /// </summary>
        protected string mId;
        /// <summary>
        /// The three size fields start as null until init() sets Large/Large/Small or read() loads
        /// them; write() skips any size that is still null.
        /// </summary>
        protected string mDefaultSize;
        protected string mMaxSize;
        protected string mMinSize;
        /// <summary>
        /// Stays null until init(), read() meeting a known child, AddSubElement or insertCuiObject
        /// creates it.
        /// </summary>
        protected CuiObjectContainer mRibboFoldPanelSubElements;
        protected RibbonSubPanelSource mSource;

        ///////////////////////////////////////////////////////////////////////////
        // Property
        [System.ComponentModel.Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // Together with SubNodeCount 0 and SubNodeList null, the panel exposes no children
                // through ICuiTreeNode even though IsContainer is true; its children are reached
                // through RibboFoldPanelSubElements.
                return false;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                return 0;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                // Callers must guard against null here rather than expect an empty list.
                return null;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public RibbonPanelSource RibbonPanelSource { get; set; }

        [System.ComponentModel.Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public RibbonSubPanelSource Source {
            get
            {
                return mSource;
            }
            set
            {
                mSource = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public System.Collections.IEnumerable RibboFoldPanelSubElements 
        {
            get
            {
                // Returns the container itself, so the result is null until the container has been
                // created.
                return mRibboFoldPanelSubElements;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string ResizeStyle 
        { 
            get
            {
                // Read and write both go through this property, so an empty stored value still
                // reads back as "None".
                if (String.IsNullOrEmpty(mResizeStyle))
                {
                    return "None";
                }
                return mResizeStyle;
            }
            set 
            {
                // Null or empty input is stored as "None", so ResizeStyle never returns null or
                // empty and write() always emits it.
                if (String.IsNullOrEmpty(value))
                {
                    mResizeStyle = "None";
                    return;
                }
                this.mResizeStyle = value; 
            }        
        }

        [System.ComponentModel.Browsable(false)]
        public string ResizePriority 
        { 
            get 
            {
                // No normalization here: an assigned null is kept, and write() then omits the
                // attribute.
                return mResizePriority; 
            }
            set
            {
                this.mResizePriority = value; 
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string TopJustify 
        {
            get
            {
                // Same fallback rule as ResizeStyle, with "True" as the default.
                if (String.IsNullOrEmpty(mTopJustify))
                {
                    return "True";
                }
                return mTopJustify;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    mTopJustify = "True";
                    return;
                }
                this.mTopJustify = value; 
            }
        }

        [System.ComponentModel.Browsable(false)]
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

        [System.ComponentModel.Browsable(false)]
        public int IResizePriority
        {
            get
            {
                // Convert.ToInt32 turns "100" into 100, turns a null string into 0, and throws
                // FormatException on non-numeric text.
                return Convert.ToInt32(ResizePriority);
            }
            set
            {
                // Setting 250 stores the string "250", which is the form write() emits.
                mResizePriority = value.ToString();
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool BTopJustify
        {
            get
            {
                // Convert.ToBoolean accepts "True" or "False" in any case and throws
                // FormatException on other text; the TopJustify getter never returns null or
                // empty.
                return Convert.ToBoolean(TopJustify);
            }
            set
            {
                // bool.ToString() stores "True" or "False".
                mTopJustify = value.ToString();
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string DefaultSize 
        {
            get
            {
                return mDefaultSize;
            }
            set
            {
                mDefaultSize = value;
            }         
        }
        
        [System.ComponentModel.Browsable(false)]
        public string MaxSize 
        {
            get
            {
                return mMaxSize;
            }
            set
            {
                mMaxSize = value;
            }       
        }

        [System.ComponentModel.Browsable(false)]
        public string MinSize 
        {
            get
            {
                return mMinSize;
            }
            set
            {
                mMinSize = value;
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
        /// Accepts exactly the five types that read() knows how to load; a subclass of any of them
        /// also passes the is test.
        /// </summary>
        public static bool IsValidChildType(CuiObject item)
        {
            if (item is RibbonButton || item is RibbonCommandButton
                || item is RibbonSplitButton || item is RibbonToggleButton
                || item is RibbonDataBoundDropDown)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the name is set here; the UID, attribute defaults, ModifiedRev and container come
        /// from init() or read().
        /// </summary>
        public RibbonFoldPanel(Database db)
            : base(db)
        {
            mName = "RibbonFoldPanel";
        }

        public void init()
        {
            // Uses the same "ID_RBFP_" prefix format that wcopyFrom uses for new UIDs.
            mUID = "ID_RBFP_" + CuiRandom.GetRandom(5, true);
            mResizeStyle = "None";
            mResizePriority = "100";
            mTopJustify = "True";
            mDefaultSize = "Large";
            mMaxSize = "Large";
            mMinSize = "Small";
            // Any existing ModifiedRev is replaced with a new one built on this panel's Database.
            this.ModifiedRev = new ModifiedRev(this.Database);
            // An existing container is kept, so calling init() on a filled panel keeps its
            // children.
            if (mRibboFoldPanelSubElements == null)
            {
                mRibboFoldPanelSubElements = new CuiObjectContainer();
            }
            if (this.ModifiedRev != null)
            {
                this.ModifiedRev.init();
            }
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus referenceStatus = FilerStatus.kOk;
            // If the base read fails, its status is returned before any of this panel's attributes
            // are changed.
            if ((referenceStatus = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return referenceStatus;
            }
            Node current = filer.CurrentNode;
            // A missing UID attribute leaves UID null, and write() will then omit it; the size
            // attributes behave the same way.
            UID = current.getAttribute("UID", null);
            // Goes through the property setter, so an empty attribute value becomes "None", and
            // likewise "True" for TopJustify.
            ResizeStyle = current.getAttribute("ResizeStyle", "None");
            ResizePriority = current.getAttribute("ResizePriority", "100");
            TopJustify = current.getAttribute("TopJustify", "True");
            DefaultSize = current.getAttribute("DefaultSize", null);
            MaxSize = current.getAttribute("MaxSize", null);
            MinSize = current.getAttribute("MinSize", null);
            // The loop walks sibling nodes through nextNode() until null; a node name with no
            // matching case is skipped without error.
            current = filer.seekChild(1);
            while (current != null)
            {
                string nodeName;
                switch ((nodeName = current.Name))
                {
                    case "ModifiedRev":
                        ModifiedRev newMR = new ModifiedRev(this.Database);
                        newMR.read(filer, cc);
                        // If several ModifiedRev nodes are present, the last one read wins.
                        this.ModifiedRev = newMR;
                        break;
                    case "RibbonButton":
                        RibbonButton newRBtn = new RibbonButton(this.Database);
                        newRBtn.read(filer, cc);
                        // read() may run on a panel that never had init() called, so the container
                        // is created on demand.
                        if (mRibboFoldPanelSubElements == null)
                        {
                            mRibboFoldPanelSubElements = new CuiObjectContainer();
                        }
                        mRibboFoldPanelSubElements.add(newRBtn);
                        break;
                    case "RibbonCommandButton":
                        RibbonCommandButton newRCB = new RibbonCommandButton(this.Database);
                        newRCB.read(filer, cc);
                        if (mRibboFoldPanelSubElements == null)
                        {
                            mRibboFoldPanelSubElements = new CuiObjectContainer();
                        }
                        mRibboFoldPanelSubElements.add(newRCB);
                        break;
                    case "RibbonDataBoundDropDown":
                        RibbonDataBoundDropDown newRDB = new RibbonDataBoundDropDown(this.Database);
                        newRDB.read(filer, cc);
                        if (mRibboFoldPanelSubElements == null)
                        {
                            mRibboFoldPanelSubElements = new CuiObjectContainer();
                        }
                        mRibboFoldPanelSubElements.add(newRDB);
                        break;
                    case "RibbonSplitButton":
                        RibbonSplitButton newRSB = new RibbonSplitButton(this.Database);
                        newRSB.read(filer, cc);
                        if (mRibboFoldPanelSubElements == null)
                        {
                            mRibboFoldPanelSubElements = new CuiObjectContainer();
                        }
                        mRibboFoldPanelSubElements.add(newRSB);
                        break;
                    case "RibbonToggleButton":
                        RibbonToggleButton newRTB = new RibbonToggleButton(this.Database);
                        newRTB.read(filer, cc);
                        if (mRibboFoldPanelSubElements == null)
                        {
                            mRibboFoldPanelSubElements = new CuiObjectContainer();
                        }
                        mRibboFoldPanelSubElements.add(newRTB);
                        break;
                }
                current = filer.nextNode();
            }
            // seekOwner() returns the filer to the parent level, and the filer's own status is
            // returned rather than a fixed kOk.
            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// Recursive: each child updates its own revision and then its descendants' revisions.
        /// </summary>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            if (mRibboFoldPanelSubElements != null)
            {
                foreach (object current in mRibboFoldPanelSubElements)
                {
                    if (current != null && current is CuiObject)
                    {
                        CuiObject cuiObject = (CuiObject)current;
                        if (cuiObject != null)
                        {
                            // A child with no ModifiedRev is given this panel's Database before
                            // ChangeModifiedRev is called on it.
                            if (cuiObject.ModifiedRev == null)
                            {
                                cuiObject.Database = this.Database;
                            }
                            cuiObject.ChangeModifiedRev(userRev);
                            cuiObject.ChangeSubNodesModifiedRev(userRev);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attributes with null values are left out; ResizeStyle and TopJustify are always written
        /// because their getters never return null.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("RibbonFoldPanel", false);
            if (this.UID != null)
            {
                node.setAttribute("UID", null, this.UID);
            }
            if (this.ResizeStyle != null)
            {
                node.setAttribute("ResizeStyle", null, this.ResizeStyle);
            }
            if (this.ResizePriority != null)
            {
                node.setAttribute("ResizePriority", null, this.ResizePriority);
            }
            if (this.TopJustify != null)
            {
                node.setAttribute("TopJustify", null, this.TopJustify);
            }
            if (this.DefaultSize != null)
            {
                node.setAttribute("DefaultSize", null, this.DefaultSize);
            }
            if (this.MaxSize != null)
            {
                node.setAttribute("MaxSize", null, this.MaxSize);
            }
            if (this.MinSize != null)
            {
                node.setAttribute("MinSize", null, this.MinSize);
            }
            // Making the new node current places the ModifiedRev and child nodes written below
            // under it.
            filer.CurrentNode = node;
            // Assigning the field directly makes sure every written panel contains a ModifiedRev
            // element, even one never initialized.
            if (this.ModifiedRev == null)
            {
                this.mModifiedRev = new ModifiedRev(this.Database);
            }
            if (this.ModifiedRev != null)
            {
                this.ModifiedRev.write(filer);
            }
            if (this.mRibboFoldPanelSubElements != null)
            {
                // foreach casts each stored element to CuiObject.
                foreach (CuiObject current in this.mRibboFoldPanelSubElements)
                {
                    if (current != null)
                    {
                        current.write(filer);
                    }
                }
            }
            // Moves the filer back out of this panel's node so the caller's next write goes to the
            // parent level.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Deep copy into db that keeps the source UID and always copies the children.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            RibbonFoldPanel result = new RibbonFoldPanel(db);
            result.copyFrom(this, true);
            return result;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode=true)
        {
            // Precondition: the source must be a RibbonFoldPanel, because srcRBtn is used without
            // a null check.
            if (base.copyFrom(cuiObjSrc))
            {
                RibbonFoldPanel srcRBtn = cuiObjSrc as RibbonFoldPanel;
                this.UID = (srcRBtn.UID);
                this.ResizeStyle = srcRBtn.ResizeStyle;
                this.ResizePriority = srcRBtn.ResizePriority;
                this.TopJustify = srcRBtn.TopJustify;
                this.DefaultSize = srcRBtn.DefaultSize;
                this.MaxSize = srcRBtn.MaxSize;
                this.MinSize = srcRBtn.MinSize;
                // If the source has no ModifiedRev, this panel keeps the one it already has.
                if (srcRBtn.ModifiedRev != null)
                {
                    this.ModifiedRev = srcRBtn.ModifiedRev.clone(this.Database) as ModifiedRev;
                }

                // The non-short-circuit & evaluates both operands but gives the same result as &&
                // here. When bCopySubNode is false or the source has no container, the existing
                // children stay as they are; otherwise they are replaced by clones created in this
                // panel's Database.
                if (srcRBtn.mRibboFoldPanelSubElements != null & bCopySubNode)
                {
                    this.mRibboFoldPanelSubElements = new CuiObjectContainer();
                    foreach (CuiObject item in srcRBtn.mRibboFoldPanelSubElements)
                    {
                        if (item != null)
                        {
                            this.mRibboFoldPanelSubElements.add(item.clone(this.Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            RibbonFoldPanel result = new RibbonFoldPanel(db);
            result.wcopyFrom(this);
            return result;
        }

        /// <summary>
        /// Mirrors copyFrom, but gives a fresh UID, uses wclone for ModifiedRev and the children,
        /// and always copies the children.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                RibbonFoldPanel srcRBtn = cuiObjSrc as RibbonFoldPanel;
                this.UID = "ID_RBFP_" + CuiRandom.GetRandom(5, true);
                this.ResizeStyle = srcRBtn.ResizeStyle;
                this.ResizePriority = srcRBtn.ResizePriority;
                this.TopJustify = srcRBtn.TopJustify;
                this.DefaultSize = srcRBtn.DefaultSize;
                this.MaxSize = srcRBtn.MaxSize;
                this.MinSize = srcRBtn.MinSize;
                if (srcRBtn.ModifiedRev != null)
                {
                    this.ModifiedRev = srcRBtn.ModifiedRev.wclone(this.Database) as ModifiedRev;
                }
                if (srcRBtn.mRibboFoldPanelSubElements != null)
                {
                    this.mRibboFoldPanelSubElements = new CuiObjectContainer();
                    foreach (CuiObject item in srcRBtn.mRibboFoldPanelSubElements)
                    {
                        if (item != null)
                        {
                            this.mRibboFoldPanelSubElements.add(item.wclone(this.Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // An index below -1 or a null element is ignored; no IsValidChildType check is applied
            // here.
            if (subElement == null || nIndex < -1)
            {
                return;
            }
            if (mRibboFoldPanelSubElements == null)
            {
                mRibboFoldPanelSubElements = new CuiObjectContainer();
            }
            // With 3 children, index 1 inserts before the current element 1 so the new element
            // takes index 1, while index 3, 5 or -1 appends.
            if (nIndex >= mRibboFoldPanelSubElements.ChildCount || nIndex == -1)
            {
                mRibboFoldPanelSubElements.add(subElement);
            }
            else
            {
                mRibboFoldPanelSubElements.insertBefore(mRibboFoldPanelSubElements[nIndex], subElement);
            }
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // The contains check lets the method report false for an element it does not hold,
            // instead of calling remove.
            if (removeObj != null && mRibboFoldPanelSubElements != null && mRibboFoldPanelSubElements.contains(removeObj))
            {
                mRibboFoldPanelSubElements.remove(removeObj);
                return true;
            }
            return false;
        }

        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // Always refuses, even though insertCuiObject below still works when called directly.
            return false;
        }

        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mRibboFoldPanelSubElements == null)
            {
                mRibboFoldPanelSubElements = new CuiObjectContainer();
            }
            CuiObject newObj = null;
            // Cloning gives the new copy its own UID and marks it and its descendants as modified.
            if (bClone)
            {
                newObj = obj.wclone(this.Database);
                newObj.ChangeModifiedRev(true);
                newObj.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                // Moving a child already in this panel removes it first so it can be placed again.
                // A drop of an object from elsewhere inserts a marked clone instead of the
                // original; any other operation inserts the given object itself.
                bool bRemoved = mRibboFoldPanelSubElements.remove(obj);
                newObj = obj;
                if (bRemoved == false && menuCmdOp == CuiMenuCmdOp.kDropOp)
                {
                    newObj = obj.wclone(this.Database);
                    newObj.ChangeModifiedRev(true);
                    newObj.ChangeSubNodesModifiedRev(true);
                }
            }
            // If objRef is not among the children, the new element is appended at the end instead.
            if (mRibboFoldPanelSubElements.contains(objRef))
            {
                //找位置插入
                if (bForward == true)
                {
                    mRibboFoldPanelSubElements.insertBefore(objRef, newObj);
                }
                else
                {
                    mRibboFoldPanelSubElements.insertAfter(objRef, newObj);
                }
            }
            else
            {
                mRibboFoldPanelSubElements.add(newObj);
            }
            // Always reports success and marks this panel as modified after any insertion.
            this.ChangeModifiedRev(true);
            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // The panel is marked as modified only when an element was actually removed.
            if (this.RemoveSubElement(obj))
            {
                this.ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // Adds the convert-to-sub-panel command first and the delete command second.
            ConvertSubPanelMenuCmd subPanelCmd = new ConvertSubPanelMenuCmd(this);
            cmds.Add(subPanelCmd);
            DeleteMenuCmd deleteMenuCmd = new DeleteMenuCmd(this);
            cmds.Add(deleteMenuCmd);
        }

        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                // Rename is not offered for this panel, but copy is.
                return false;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get
            {
                return true;
            }
        }
    }
}
