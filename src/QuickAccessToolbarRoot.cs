/*
 * Keeps the quick access toolbars of a customization database under one tree node and moves them
 * to and from an XML element named QuickAccessToolbarRoot. read takes the namespace attributes and
 * then builds one QuickAccessToolbar for each child element with that name, while write emits the
 * element, its namespace declarations and each toolbar in container order. mQuickAccessToolbars is
 * created lazily by read, AddSubElement and insertCuiObject, so every member that uses it must
 * allow for null. Tree views get children through SubNodeList. Editing commands go through
 * insertCuiObject and removeCuiObject, which mark the root as modified.
 */
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace RaltaRen
{
    public class QuickAccessToolbarRoot : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        /// <summary>
        /// Stays null until a read, add or insert creates it; while null the tree properties report
        /// no children and the lookups return null.
        /// </summary>
        protected CuiObjectContainer mQuickAccessToolbars = null;

        /// <summary>
        /// SubNodeList clears and refills this same list on each get, so a list returned earlier
        /// changes when the property is read again.
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes = new List<ICuiTreeNode>();

        /// <summary>
        /// Defaults that read also uses when an element lacks the attribute; write emits each
        /// declaration only while its value is not null.
        /// </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";
        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";

        public QuickAccessToolbarRoot(Database db) :
            base(db)
        {
            mName = "QuickAccessToolbarRoot";

            // The same resource string as InfoTitle, so the node's data and its information title
            // match.
            setData(DbResourceUtil.GetString("ID_INFO3006"));
        }

        #region ICuiTreeNode 成员

        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // The field is already a CuiObjectContainer, so the cast only passes it through;
                // null means no container exists yet.
                CuiObjectContainer container = mQuickAccessToolbars as CuiObjectContainer;
                if (container == null)
                    return false;

                if (container.ChildCount > 0)
                    return true;
                return false;
            }
        }

        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                CuiObjectContainer container = mQuickAccessToolbars as CuiObjectContainer;
                if (container == null)
                    return 0;

                return container.ChildCount;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                CuiObjectContainer toolbaes = mQuickAccessToolbars as CuiObjectContainer;
                if (toolbaes == null)
                    return null;

                m_SubNodes.Clear();

                // The explicit element type makes foreach cast each item, so the container must
                // hold only QuickAccessToolbar objects, which read, AddSubElement and
                // insertCuiObject enforce.
                foreach (QuickAccessToolbar currQAToolBar in toolbaes)
                {
                    if (currQAToolBar != null)
                    {
                        // Each toolbar's data is refreshed from its name text before it is listed,
                        // so the tree label follows a rename; a toolbar without a ToolbarName
                        // keeps its previous data.
                        if (currQAToolBar.ToolbarName != null)
                            currQAToolBar.setData(currQAToolBar.ToolbarName.AbcText);
                        m_SubNodes.Add(currQAToolBar);
                    }
                }

                return m_SubNodes;
            }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get { return false; }
        }

        #endregion

        #region ICuiInformation 成员

        public string Information
        {
            get { return DbResourceUtil.GetString("ID_INFO3641"); }
        }

        public string InfoTitle
        {
            get { return DbResourceUtil.GetString("ID_INFO3006"); }
        }

        #endregion

        /// <summary>
        /// Exposes the container as a plain IEnumerable; insertCuiObject passes it to name
        /// generation so new and pasted names are checked against the existing toolbars.
        /// </summary>
        [Browsable(false)]
        public System.Collections.IEnumerable QuickAccessToolbars
        {
            get { return mQuickAccessToolbars; }
        }

        [Browsable(false)]
        public string XmlnsXsi
        {
            get
            {
                return mXmlnsXsi;
            }
            set
            {
                mXmlnsXsi = value;
            }
        }

        [Browsable(false)]
        public string XmlnsXsd
        {
            get
            {
                return mXmlnsXsd;
            }
            set
            {
                mXmlnsXsd = value;
            }
        }

        [Browsable(false)]
        public override bool IsContainer
        {
            get { return true; }
        }

        /// <summary>
        /// The root itself cannot be copied or renamed; only the toolbars under it are edited.
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get { return false; }
        }

        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }

        [Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get { return true; }
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // rewind yields the element this object reads from; without one, nothing is read and
            // the filer's own status is returned.
            ZwXML.Node node = filer.rewind();
            if (node == null)
                return filer.Status;

            FilerStatus status = FilerStatus.kOk;

            // The base class reads the shared data first; if that fails, the namespaces and the
            // container are left untouched.
            status = base.read(filer, cc);
            if (status != FilerStatus.kOk)
                return status;

            // Missing attributes fall back to the standard XML Schema instance and schema
            // namespace URIs.
            XmlnsXsi = node.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            XmlnsXsd = node.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

            if (mQuickAccessToolbars == null)
                mQuickAccessToolbars = new CuiObjectContainer();

            // seekChild(1) moves to the first child element; with none the method returns here,
            // leaving an empty but non-null container.
            ZwXML.Node first = filer.seekChild(1);
            if (first == null)
                return filer.Status;

            for (ZwXML.Node curr = first; curr != null; curr = filer.nextNode())
            {
                // Children with any other element name are skipped, and the walk continues with
                // the next sibling.
                if (curr.Name == "QuickAccessToolbar")
                {
                    QuickAccessToolbar toolbar = new QuickAccessToolbar(this.Database);
                    toolbar.read(filer, cc);
                    mQuickAccessToolbars.add(toolbar);
                }
            }

            // Moves the filer back up to this element so the caller's walk continues at the right
            // level.
            filer.seekOwner();

            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The xmlns declarations are written in the XML namespace-declaration namespace, as
            // XML namespaces require for xmlns attributes.
            ZwXML.Node node = filer.createAndAddNode("QuickAccessToolbarRoot", true);
            if (mXmlnsXsi != null)
            {
                node.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
            }
            if (mXmlnsXsd != null)
            {
                node.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            }

            // Making the new element current nests each toolbar's own element inside it.
            filer.CurrentNode = node;

            if (mQuickAccessToolbars != null)
            {
                foreach (CuiObject currCuiObj in mQuickAccessToolbars)
                {
                    if (currCuiObj != null)
                    {
                        currCuiObj.write(filer);
                    }
                }
            }

            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            // Builds an empty root in the target database and then deep-copies this one into it,
            // including its toolbars.
            QuickAccessToolbarRoot clone = new QuickAccessToolbarRoot(db);

            clone.copyFrom(this, true);

            return clone;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base copy always runs with sub-node copying on, and nothing else is copied if it
            // fails.
            if (base.copyFrom(cuiObjSrc, true))
            {
                // cuiObjSrc is expected to be a QuickAccessToolbarRoot.
                QuickAccessToolbarRoot refObj = (cuiObjSrc as QuickAccessToolbarRoot);

                this.XmlnsXsd = refObj.XmlnsXsd;
                this.XmlnsXsi = refObj.XmlnsXsi;

                // When bCopySubNode is set, the toolbars are cloned into this object's Database,
                // replacing any existing container; otherwise the existing container is kept.
                if (refObj.mQuickAccessToolbars != null & bCopySubNode)
                {
                    mQuickAccessToolbars = new CuiObjectContainer();
                    foreach (CuiObject curr in refObj.mQuickAccessToolbars)
                    {
                        if (curr != null)
                            mQuickAccessToolbars.add(curr.clone(Database));
                    }
                }
                return true;
            }
            return false;
        }

        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // Null items, non-toolbars and indexes below -1 are ignored. An index of -1 or one at
            // or past the end appends the item; any other index inserts it before the item at that
            // index. With 3 toolbars, nIndex 1 makes the new one second, and nIndex 5 makes it
            // fourth.
            if ((subElement == null) || (nIndex < -1))
                return;
            if (!(subElement is QuickAccessToolbar))
                return;

            if (mQuickAccessToolbars == null)
                mQuickAccessToolbars = new CuiObjectContainer();

            if ((nIndex >= mQuickAccessToolbars.ChildCount) || (nIndex == -1))
                mQuickAccessToolbars.add(subElement);
            else
                mQuickAccessToolbars.insertBefore(mQuickAccessToolbars[nIndex], subElement);
        }

        /// <summary>
        /// Returns true only when the object was in the container. The modified revision is not
        /// changed here; removeCuiObject does that.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj == null)
                return false;

            CuiObjectContainer container = mQuickAccessToolbars as CuiObjectContainer;
            if (container == null)
                return false;

            if (container.contains(removeObj) == true)
            {
                container.remove(removeObj);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts by the object's Name alone; bClone does not affect the answer.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if ((obj != null) && (obj.Name == "QuickAccessToolbar"))
            {
                return true;
            }
            return false;
        }

        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (!(obj is QuickAccessToolbar))
            {
                return false;
            }

            if (mQuickAccessToolbars == null)
                mQuickAccessToolbars = new CuiObjectContainer();

            CuiObject curr1 = null;
            // A cloned insert gets a copy marked modified together with all its sub-nodes, so the
            // copy is saved as new content.
            if (bClone)
            {
                curr1 = obj.wclone(Database);

                curr1.ChangeModifiedRev(true);
                curr1.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                // A move first takes the object out of its current position so that reinserting it
                // does not leave a duplicate.
                bool bRemove = mQuickAccessToolbars.remove(obj);

                curr1 = obj;

                // If a drop brings in an object that was not in this root, a marked clone is
                // inserted instead of the object itself.
                if (!bRemove && (menuCmdOp == CuiMenuCmdOp.kDropOp))
                {
                    curr1 = obj.wclone(Database);

                    curr1.ChangeModifiedRev(true);
                    curr1.ChangeSubNodesModifiedRev(true);
                }
            }

            QuickAccessToolbar toolbar = curr1 as QuickAccessToolbar;

            // A new toolbar is named from a resource-string prefix by genNewName, checked against
            // the existing toolbars; a paste derives a distinct name from the pasted toolbar's own
            // name.
            if (menuCmdOp == CuiMenuCmdOp.kNewOp)
            {
                string toolbarName = CuiObject.genNewName(QuickAccessToolbars, DbResourceUtil.GetString("ID_INFO4001"));

                if (!string.IsNullOrEmpty(toolbarName))
                {
                    if (toolbar.ToolbarName != null)
                        toolbar.ToolbarName.AbcText = toolbarName;
                }
            }
            else if (menuCmdOp == CuiMenuCmdOp.kPasteOp)
            {
                // A pasted toolbar without a name cannot be renamed, so the insert is refused.
                if (toolbar.ToolbarName == null)
                    return false;

                string abctext1 = toolbar.ToolbarName.AbcText;
                toolbar.ToolbarName.AbcText = CuiObject.genPasteName(QuickAccessToolbars, abctext1, 0);
            }

            // If objRef is in the container, bForward decides whether the item goes before or
            // after it; otherwise, including when objRef is null, the item is appended.
            if (mQuickAccessToolbars.contains(objRef))
            {
                if (bForward)
                {
                    mQuickAccessToolbars.insertBefore(objRef, curr1);
                }
                else
                {
                    mQuickAccessToolbars.insertAfter(objRef, curr1);
                }
            }
            else
                mQuickAccessToolbars.add(curr1);

            ChangeModifiedRev(true);

            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // The root is marked modified only when something was actually removed.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        public override void getMenuCommands(System.Collections.Generic.List<CuiObjectMenuCommand> cmds)
        {
            if (cmds != null)
            {
                // Offers a single command for creating a new quick access toolbar, bound to this
                // root.
                NewQAToolBarMenuCmd createCmd = new NewQAToolBarMenuCmd(this);
                if (createCmd != null)
                {
                    cmds.Add(createCmd);
                }
            }
        }

        public QuickAccessToolbar GetQuickAccessToolbarById(string sToolBarId)
        {
            if (mQuickAccessToolbars == null)
                return null;

            // Linear search comparing UIDs with ordinal, case-sensitive string equality; the first
            // match wins.
            foreach(QuickAccessToolbar tb in mQuickAccessToolbars)
            {
                if (tb != null)
                {
                    if (tb.UID == sToolBarId)
                        return tb;
                }
            }
            return null;
        }

    }
}
