/*
 * Models two container nodes of a customization tree: one owns ribbon tab sources and the other
 * owns tab selectors, each holding its children in a CuiObjectContainer that is created lazily.
 * Reading walks the filer's child nodes, builds a child for each node with the expected element
 * name and adds it. Writing emits one element named after the class, lets every non-null child
 * write itself beneath it, then moves the filer back to the owner. Tree views reach the children
 * through SubNodeList, which refreshes each child's display data before returning it. Editing goes
 * through insertCuiObject and removeCuiObject, which also change the modified revision, and
 * cloning deep-copies the children through copyFrom.
 */
namespace RaltaRen
{
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;

    using ZwXML;

    /// <summary>
    /// Container node whose children are RibbonTabSource objects; of the two classes here, it is
    /// the one that accepts inserts from the tree and offers a menu command.
    /// </summary>
    public class RibbonTabSourceCollection : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        /// <summary>
        /// Result list for SubNodeList that is reused rather than replaced; each read of that
        /// property clears and refills the same list object, so an earlier result held by a caller
        /// changes too.
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes;

        /// <summary>
        /// Stays null until a child is read, added, inserted or copied in, so members either check
        /// it for null or create it before use.
        /// </summary>
        protected CuiObjectContainer mRibbonTabSources;  // Ribbon选项卡集合

        [Browsable(false)]
        public bool HasSubNode
        {
            // True only when the container exists and its ChildCount is above zero.
            get
            {
                CuiObjectContainer _ribbonTabSources = this.RibbonTabSources as CuiObjectContainer;
                if (_ribbonTabSources != null && _ribbonTabSources.ChildCount > 0)
                {
                    return true;
                }
                return false;
            }
        }

        [Browsable(false)]
        public int SubNodeCount
        {
            // Zero when the container has not been created yet.
            get
            {
                CuiObjectContainer _ribbonTabSources = this.RibbonTabSources as CuiObjectContainer;
                if (_ribbonTabSources != null)
                {
                    return _ribbonTabSources.ChildCount;
                }
                return 0;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            // Rebuilds the shared list on each read, setting each listed source's data to its
            // PropName, or to its Text when PropName is null or empty, so the tree shows a current
            // label. Returns null rather than an empty list when no container exists, though the
            // shared list has been cleared by then.
            get
            {
                if (m_SubNodes == null)
                {
                    m_SubNodes = new List<ICuiTreeNode>();
                }
                m_SubNodes.Clear();

                CuiObjectContainer _ribbonTabSources = this.RibbonTabSources as CuiObjectContainer;
                if (_ribbonTabSources == null)
                    return null;


                // Children that are not RibbonTabSource objects are skipped and never appear in
                // the returned list.
                foreach (CuiObject each in _ribbonTabSources)
                {
                    if (each != null && each is RibbonTabSource)
                    {
                        RibbonTabSource source = each as RibbonTabSource;
                        if (source == null)
                            continue;
                        // For example, a source with an empty PropName and Text "Home" gets "Home"
                        // as its data.
                        string sname = source.PropName;
                        if (string.IsNullOrEmpty(sname))
                            sname = source.Text;
                        source.setData(sname);
                        m_SubNodes.Add(source);
                    }
                }

                return m_SubNodes;
            }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            // Keeps this node out of the property grid.
            get
            {
                return false;
            }
        }

        public string Information
        {
            // The help text is looked up from the resource table on every read and is not cached.
            get
            {
                string str1 = DbResourceUtil.GetString("ID_INFO3647");
                return str1;
            }
        }

        public string InfoTitle
        {
            get
            {
                string str2 = DbResourceUtil.GetString("ID_INFO3722");
                return str2;
            }
        }

        /// <summary>
        /// Ribbon选项卡集合
        /// 只读属性
        /// </summary>
        [Browsable(false)]
        public IEnumerable RibbonTabSources
        {
            // The IEnumerable view is the same container, so callers that need a count cast it
            // back to CuiObjectContainer, as HasSubNode and SubNodeCount do.
            get
            {
                return mRibbonTabSources;
            }
        }

        [Browsable(false)]
        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public override bool IsSupportWSCustom
        {
            // Of the two classes here, only this one overrides IsSupportWSCustom to return true.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The internal name set here matches the element name that write emits, and the display
        /// data comes from a resource string.
        /// </summary>
        public RibbonTabSourceCollection(Database db)
            : base(db)
        {
            mName = "RibbonTabSourceCollection";
            setData(DbResourceUtil.GetString("ID_MENU0053"));
        }

        /// <summary>
        /// Reads the base fields first and returns their status if that fails, then visits each
        /// child node of the current element.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus retStatus = FilerStatus.kOk;

            if ((retStatus = base.read(filer, cc)) != FilerStatus.kOk)
                return retStatus;

            Node childNode = filer.seekChild();
            while (childNode != null)
            {
                string nodeName = childNode.Name;
                // Child nodes with any other name are skipped without error.
                if (nodeName == "RibbonTabSource")
                {
                    RibbonTabSource src = new RibbonTabSource(this.Database);
                    // The source's own read status is not checked; the source is added either way,
                    // and the method's result comes from filer.Status at the end.
                    src.read(filer, cc);
                    if (mRibbonTabSources == null)
                        mRibbonTabSources = new CuiObjectContainer();
                    mRibbonTabSources.add(src);
                }
                childNode = filer.nextNode();
            }

            // Moves the filer back to the owning element so the caller continues reading at the
            // parent level.
            filer.seekOwner();

            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The element is always written, even with no children, so an empty collection is
            // saved as an empty node.
            Node curNode = filer.createAndAddNode("RibbonTabSourceCollection", false);
            filer.CurrentNode = curNode; // current node is 'RibbonTabSourceCollection'

            // sub node
            if (mRibbonTabSources != null)
                foreach (CuiObject each in mRibbonTabSources)
                {
                    if (each != null)
                    {
                        each.write(filer);
                    }
                }

            // Moves back to the parent so that sibling elements are written at the right level.
            filer.seekOwner();

            // Always reports kOk; the children's write results are not checked.
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            // The copy belongs to the target database and receives clones of all non-null
            // children.
            RibbonTabSourceCollection ret = new RibbonTabSourceCollection(db);
            ret.copyFrom(this, true);
            return ret;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // Base fields are copied first; when that fails, nothing else changes and false is
            // returned.
            if (base.copyFrom(cuiObjSrc)) // including Name,Data
            {
                RibbonTabSourceCollection rtsCol = cuiObjSrc as RibbonTabSourceCollection;
                // Children are copied only when bCopySubNode is set and the source has a
                // container; otherwise this object's current children stay as they are.
                if ((rtsCol.RibbonTabSources != null) && bCopySubNode)
                {
                    // A new container replaces the old one, so any children this object held are
                    // dropped, and each child is cloned into this object's database rather than
                    // shared.
                    mRibbonTabSources = new CuiObjectContainer();
                    foreach (CuiObject each in rtsCol.RibbonTabSources)
                    {
                        if (each != null)
                        {
                            mRibbonTabSources.add(each.clone(this.Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// An nIndex of -1, or any index at or past the end, appends; values below -1 and elements
        /// that are not RibbonTabSource are ignored silently. For example, with three children,
        /// nIndex 1 inserts before the current second child so the new one takes index 1, while
        /// nIndex 5 appends.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null || nIndex < -1)
                return;

            if (!(subElement is RibbonTabSource))
                return;

            if (mRibbonTabSources == null)
                mRibbonTabSources = new CuiObjectContainer();

            if (nIndex >= mRibbonTabSources.ChildCount || nIndex == -1)
            {
                mRibbonTabSources.add(subElement);
            }
            else
            {
                mRibbonTabSources.insertBefore(mRibbonTabSources[nIndex], subElement);
            }
        }

        // 移除子节点
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Only an element already in the container is removed, so the result tells callers
            // whether anything changed.
            if (removeObj != null && mRibbonTabSources != null
                && mRibbonTabSources.contains(removeObj))
            {
                mRibbonTabSources.remove(removeObj);
                return true;
            }
            return false;
        }

        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // Only objects whose Name is RibbonTabSource can be placed here; bClone has no effect
            // on the answer.
            if (obj == null)
                return false;

            if (obj.Name == "RibbonTabSource")
                return true;

            return false;
        }

        /// <summary>
        /// Places obj, or a clone of it, next to objRef and always returns true.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj,
            bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mRibbonTabSources == null)
                mRibbonTabSources = new CuiObjectContainer();

            CuiObject newObj = null;
            // A clone has the modified revision changed on itself and its sub-nodes before it is
            // inserted.
            if (bClone)
            {
                newObj = obj.wclone(this.Database);
                newObj.ChangeModifiedRev();
                newObj.ChangeSubNodesModifiedRev();
            }
            else
            {
                // Without cloning, the object is first taken out of this container, so moving a
                // tab within the collection leaves no duplicate.
                bool bRemoved = mRibbonTabSources.remove(obj);
                newObj = obj;
                // When the object was not in this container and the operation is a drop, a clone
                // is inserted instead of the original object.
                if (!bRemoved && menuCmdOp == CuiMenuCmdOp.kDropOp)
                {
                    newObj = obj.wclone(this.Database);
                    newObj.ChangeModifiedRev();
                    newObj.ChangeSubNodesModifiedRev();
                }
            }
            RibbonTabSource tab = newObj as RibbonTabSource;
            // New tabs get a name from genNewName, built from the current sources and a resource
            // string; a non-empty result goes into both the tab's name text and its Text.
            if (menuCmdOp == CuiMenuCmdOp.kNewOp)
            {
                string newName = CuiObject.genNewName(mRibbonTabSources, DbResourceUtil.GetString("ID_MENU0009"));
                if (!string.IsNullOrEmpty(newName))
                {
                    if (tab.TabName != null)
                    {
                        tab.TabName.AbcText = newName;
                        tab.Text = newName;
                    }
                }
            }
            else if (menuCmdOp == CuiMenuCmdOp.kPasteOp)
            {
                // Pasted tabs keep their name unless genPasteName returns a non-empty replacement,
                // which then updates both the name text and Text.
                if (tab.TabName != null)
                {
                    string newName = CuiObject.genPasteName(mRibbonTabSources, tab.TabName.AbcText);
                    if (!string.IsNullOrEmpty(newName))
                    {
                        tab.TabName.AbcText = newName;
                        tab.Text = newName;
                    }
                }
            }

            // If objRef is not a child, including when it is obj itself and was just removed
            // above, the new object is appended at the end.
            if (mRibbonTabSources.contains(objRef))
            {
                if (bForward)
                {
                    mRibbonTabSources.insertBefore(objRef, newObj);
                }
                else
                {
                    mRibbonTabSources.insertAfter(objRef, newObj);
                }
            }
            else
            {
                mRibbonTabSources.add(newObj);
            }

            // The collection's own revision changes after every insert, whichever path was taken.
            this.ChangeModifiedRev();

            return true;
        }

        /// <summary>
        /// The revision changes only when something was actually removed.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            if (RemoveSubElement(obj))
            {
                this.ChangeModifiedRev();
                return true;
            }

            return false;
        }

        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // The only menu command offered here creates a new tab and is bound to this
            // collection.
            NewOpionTabMenuCmd newOptionTab = new NewOpionTabMenuCmd(this);
            cmds.Add(newOptionTab);
        }

        /// <summary>
        /// Renaming and copying of the collection node itself are turned off.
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
                return false;
            }
        }
    }

    /// <summary>
    /// Container node whose children are RibbonTabSelector objects; it refuses inserts from the
    /// tree and adds no menu commands, but AddSubElement and insertCuiObject still work when called
    /// directly.
    /// </summary>
    public class RibbonTabSelectors : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        /// <summary>
        /// Shared result list that is cleared and refilled on every read of SubNodeList.
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes;

        /// <summary>
        /// Created lazily, like the source container, so it may be null.
        /// </summary>
        protected CuiObjectContainer mRibbonTabSelectors;  // Ribbon选项卡子项集合

        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // Based only on the container's ChildCount; it does not apply the lookup that
                // SubNodeList uses to choose which selectors to list.
                CuiObjectContainer ribbonTabSelectorss = this.RibbonTabSelectorss as CuiObjectContainer;
                if (ribbonTabSelectorss != null && ribbonTabSelectorss.ChildCount > 0)
                {
                    return true;
                }
                return false;
            }
        }

        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                CuiObjectContainer ribbonTabSelectorss = this.RibbonTabSelectorss as CuiObjectContainer;
                if (ribbonTabSelectorss != null)
                {
                    return ribbonTabSelectorss.ChildCount;
                }
                return 0;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            // A selector is listed only when its Tabs string is not null and the first name in it
            // resolves to a RibbonTabSource in the database. Its display data becomes that
            // source's PropName, or the source's Text when PropName is empty.
            get
            {
                if (m_SubNodes == null)
                {
                    m_SubNodes = new List<ICuiTreeNode>();
                }
                m_SubNodes.Clear();

                CuiObjectContainer ribbonTabSelectorss = this.RibbonTabSelectorss as CuiObjectContainer;
                // Returns null when there is no container, as the source collection does.
                if (ribbonTabSelectorss == null)
                    return null;


                foreach (CuiObject each in ribbonTabSelectorss)
                {
                    if (each != null && each is RibbonTabSelector)
                    {
                        RibbonTabSelector selector = each as RibbonTabSelector;
                        if (selector == null)
                            continue;
                        // Without a database no name can be resolved, so every selector is
                        // skipped.
                        Database db = this.Database;
                        if (db == null)
                            continue;
                        string tabName = selector.Tabs;
                        if (tabName == null)
                            continue;
                        // For example, Tabs "TabA;TabB" splits into two names and only "TabA" is
                        // looked up; an empty Tabs string gives a single empty name.
                        string[] tabsArray = tabName.Split(';');
                        if (tabsArray == null || tabsArray.Length == 0)
                            continue;
                        RibbonTabSource s = db.GetRibbonTabSource(tabsArray[0]);
                        // Selectors whose first tab is not found in the database are left out of
                        // the list.
                        if (s == null)
                            continue;
                        string sname = s.PropName;
                        if (string.IsNullOrEmpty(sname))
                            sname = s.Text;
                        selector.setData(sname);
                        m_SubNodes.Add(selector);
                    }
                }

                return m_SubNodes;
            }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return false;
            }
        }

        public string Information
        {
            get
            {
                // Joins three resource strings with a blank line between each, so the help text
                // shows as three paragraphs.
                string tab1 = DbResourceUtil.GetString("ID_INFO3711");
                string tab2 = DbResourceUtil.GetString("ID_INFO3712");
                string tab3 = DbResourceUtil.GetString("ID_INFO3713");
                string strInfo = tab1 + "\n\n" + tab2 + "\n\n" + tab3;
                return strInfo;
            }
        }

        public string InfoTitle
        {
            get
            {
                string str2 = DbResourceUtil.GetString("ID_INFO3724");
                return str2;
            }
        }

        /// <summary>
        /// Ribbon选项卡子项集合
        /// 只读属性
        /// </summary>
        [Browsable(false)]
        public IEnumerable RibbonTabSelectorss
        {
            get
            {
                return mRibbonTabSelectors;
            }
        }

        public override bool IsContainer
        {
            get
            {
                return true;
            }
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

        /// <summary>
        /// The internal name matches the element name used by write, and the display data comes
        /// from a resource string.
        /// </summary>
        public RibbonTabSelectors(Database db)
            : base(db)
        {
            mName = "RibbonTabSelectors";
            setData(DbResourceUtil.GetString("ID_MENU0054"));
        }

        /// <summary>
        /// Follows the same steps as the source collection's read, but only RibbonTabSelector child
        /// nodes are kept.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus retStatus = FilerStatus.kOk;

            if ((retStatus = base.read(filer, cc)) != FilerStatus.kOk)
                return retStatus;

            Node childNode = filer.seekChild();
            while (childNode != null)
            {
                string nodeName = childNode.Name;
                if (nodeName == "RibbonTabSelector")
                {
                    RibbonTabSelector sel = new RibbonTabSelector(this.Database);
                    // The selector's read status is not checked; it is added either way.
                    sel.read(filer, cc);
                    if (mRibbonTabSelectors == null)
                        mRibbonTabSelectors = new CuiObjectContainer();
                    mRibbonTabSelectors.add(sel);
                }
                childNode = filer.nextNode();
            }

            filer.seekOwner();

            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The RibbonTabSelectors element is written even when there are no children.
            Node curNode = filer.createAndAddNode("RibbonTabSelectors", false);
            filer.CurrentNode = curNode; // current node is 'RibbonTabSelectors'

            // sub node
            if (mRibbonTabSelectors != null)
                foreach (CuiObject each in mRibbonTabSelectors)
                {
                    if (each != null)
                    {
                        each.write(filer);
                    }
                }

            filer.seekOwner();

            // Always reports kOk.
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            RibbonTabSelectors ret = new RibbonTabSelectors(db);
            // Produces a copy bound to db that includes clones of the children.
            ret.copyFrom(this, true);
            return ret;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc)) // including Name,Data
            {
                RibbonTabSelectors rtsCol = cuiObjSrc as RibbonTabSelectors;
                // Reads the source's field directly instead of the enumerable property. Children
                // are replaced only when bCopySubNode is set and the source has a container.
                if ((rtsCol.mRibbonTabSelectors != null) && bCopySubNode)
                {
                    mRibbonTabSelectors = new CuiObjectContainer();
                    foreach (CuiObject each in rtsCol.mRibbonTabSelectors)
                    {
                        if (each != null)
                        {
                            mRibbonTabSelectors.add(each.clone(this.Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same index rules as the source collection: -1 or an index at or beyond ChildCount
        /// appends, an index below -1 is ignored, and only RibbonTabSelector elements are accepted.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null || nIndex < -1)
                return;

            if (!(subElement is RibbonTabSelector))
                return;

            if (mRibbonTabSelectors == null)
                mRibbonTabSelectors = new CuiObjectContainer();

            if (nIndex >= mRibbonTabSelectors.ChildCount || nIndex == -1)
            {
                mRibbonTabSelectors.add(subElement);
            }
            else
            {
                mRibbonTabSelectors.insertBefore(mRibbonTabSelectors[nIndex], subElement);
            }
        }

        // 移除子节点
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null && mRibbonTabSelectors != null
                && mRibbonTabSelectors.contains(removeObj))
            {
                mRibbonTabSelectors.remove(removeObj);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always false, whatever obj is, so every insert check against this node fails.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {

            // 此节点所属的Ribbon菜单组下无其他子节点
            return false;
        }

        /// <summary>
        /// Uses the same move, clone and placement rules as the source collection's
        /// insertCuiObject, but generates no new or pasted name, so inserted selectors keep their
        /// existing names.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj,
            bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mRibbonTabSelectors == null)
                mRibbonTabSelectors = new CuiObjectContainer();

            CuiObject newObj = null;
            if (bClone)
            {
                newObj = obj.wclone(this.Database);
                newObj.ChangeModifiedRev();
                newObj.ChangeSubNodesModifiedRev();
            }
            else
            {
                // Removing first means a move within this container does not duplicate the
                // selector.
                bool bRemoved = mRibbonTabSelectors.remove(obj);
                newObj = obj;
                if (!bRemoved && menuCmdOp == CuiMenuCmdOp.kDropOp)
                {
                    newObj = obj.wclone(this.Database);
                    newObj.ChangeModifiedRev();
                    newObj.ChangeSubNodesModifiedRev();
                }
            }

            // When objRef is not a child, the selector is appended at the end.
            if (mRibbonTabSelectors.contains(objRef))
            {
                if (bForward)
                {
                    mRibbonTabSelectors.insertBefore(objRef, newObj);
                }
                else
                {
                    mRibbonTabSelectors.insertAfter(objRef, newObj);
                }
            }
            else
            {
                mRibbonTabSelectors.add(newObj);
            }

            this.ChangeModifiedRev();

            return true;
        }

        /// <summary>
        /// The revision changes only on an actual removal.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            if (RemoveSubElement(obj))
            {
                this.ChangeModifiedRev();
                return true;
            }

            return false;
        }

        /// <summary>
        /// No menu commands are added for this node; cmds is left unchanged.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
        }
    }
}
