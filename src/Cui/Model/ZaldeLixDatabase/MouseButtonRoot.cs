/*
 * Holds a tree of ButtonGroup objects in one CuiObjectContainer and offers them to the tree view
 * through ICuiTreeNode, where each group's label is derived from its aliases. read rebuilds the
 * container from the ButtonGroup children of a "MouseButtonRoot" node and takes two namespace
 * attributes from it, and write emits that node and then each group in order. AddSubElement,
 * insertCuiObject and removeCuiObject edit the container, and the last two also mark the object as
 * modified. mButtonGroups stays null until init, read, copyFrom or the first insertion creates it,
 * so the tree members, write and RemoveSubElement check for null.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// Acts as a container whose groups can be inserted and removed but which doesn't support copy
    /// or rename and stays hidden from the property grid.
    /// </summary>
    public class MouseButtonRoot : CuiObject,  ICuiTreeNode, ICuiData, ICuiInformation
    {
        #region interface ICuiTreeNode
        [Browsable(false)]
        public bool HasSubNode
        {
            // True only when the container exists and holds at least one child.
            get
            {
                CuiObjectContainer container = mButtonGroups;
                if (null == container)
                {
                    return false;
                }
                if (container.ChildCount > 0)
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
                CuiObjectContainer container = mButtonGroups;
                if (null == container)
                {
                    return 0;
                }

                return container.ChildCount;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                // Returns null, not an empty list, when the container doesn't exist yet.
                CuiObjectContainer container = mButtonGroups;
                if (null == container)
                {
                    return null;
                }
                List<ICuiTreeNode> lst = new List<ICuiTreeNode>();
                // Each child is cast to ButtonGroup, which relies on the container holding only
                // ButtonGroup objects.
                foreach (ButtonGroup buttonGroup in container)
                {
                    if (null != buttonGroup)
                    {
                        string text = null;
                        // The first alias named AUX1 to AUX4 (any case) sets the label and ends
                        // the scan; until then, the first other non-empty alias name is kept as a
                        // fallback, so ["Foo","AUX2"] gives "Shift + " plus the click text and
                        // ["Foo","Bar"] gives "Foo".
                        foreach (Alias alias in buttonGroup.Aliass)
                        {
                            if (null != alias && !string.IsNullOrEmpty(alias.NameText))
                            {
                                if (0 == string.Compare(alias.NameText, "AUX1", true, System.Globalization.CultureInfo.InvariantCulture))
                                {
                                    text = DbResourceUtil.GetString("IDS_CLICK");
                                    break;
                                }
                                else if (0 == string.Compare(alias.NameText, "AUX2", true, System.Globalization.CultureInfo.InvariantCulture))
                                {
                                    text = "Shift + " + DbResourceUtil.GetString("IDS_CLICK");
                                    break;
                                }
                                else if (0 == string.Compare(alias.NameText, "AUX3", true, System.Globalization.CultureInfo.InvariantCulture))
                                {
                                    text = "Ctrl + " + DbResourceUtil.GetString("IDS_CLICK");
                                    break;
                                }
                                else if (0 == string.Compare(alias.NameText, "AUX4", true, System.Globalization.CultureInfo.InvariantCulture))
                                {
                                    text = "Ctrl + Shift + " + DbResourceUtil.GetString("IDS_CLICK");
                                    break;
                                }
                                else if (string.IsNullOrEmpty(text))
                                {
                                    text = alias.NameText;
                                }
                            }
                        }
                        // The computed label, which can be null when no alias has text, is stored
                        // on the group each time this list is built.
                        buttonGroup.setData(text);
                        lst.Add(buttonGroup);
                    }
                }

                return lst;
            }
        }
        #endregion

        #region interface ICui
        /// <summary>
        /// Keeps this root out of the property grid.
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region interface ICuiInformation
        /// <summary>
        /// Both texts are fixed resource strings; InfoTitle uses the same key the constructor
        /// passes to setData.
        /// </summary>
        public string Information
        {
            get
            {
                return DbResourceUtil.GetString("ID_INFO3668");
            }
        }
        public string InfoTitle
        {
            get
            {
                return DbResourceUtil.GetString("ID_INFO3659");
            }
        }
        #endregion

        #region base

        /// <summary>
        /// The groups under this root, kept in order; null until created.
        /// </summary>
        protected CuiObjectContainer mButtonGroups;
        [Browsable(false)]
        public IEnumerable ButtonGroups
        {
            // Returns the container itself, and the result is null when no container exists yet.
            get { return (IEnumerable)mButtonGroups; }
        }

        [Browsable(false)]
        public string XmlnsXsi
        {
            get { return mXmlnsXsi; }
            set { mXmlnsXsi = value; }
        }
        [Browsable(false)]
        public string XmlnsXsd
        {
            get { return mXmlnsXsd; }
            set { mXmlnsXsd = value; }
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
        public override bool IsSupportCopyCmd
        {
            get
            {
                return false;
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


        /// <summary>
        /// Default schema-instance and schema namespace values; they apply when the object is
        /// neither read nor copied.
        /// </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";
        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";
        #endregion

        /// <summary>
        /// The container is not created here, so init or read must run before groups are listed or
        /// written.
        /// </summary>
        public MouseButtonRoot(Database db)
            : base(db)
        {
            mName = "MouseButtonRoot";
            setData(DbResourceUtil.GetString("ID_INFO3659"));
        }

        public void init()
        {
            mButtonGroups = new CuiObjectContainer();
        }

        //////////////////////////////////////////////////////////////////////////
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // The filer is rewound before the base read so the root node is read from the start of
            // the document.
            filer.rewind();
            FilerStatus fs = FilerStatus.kOk;
            if (FilerStatus.kOk != (fs = base.read(filer, cc)))
                return fs;
            // Each namespace attribute falls back to its default when it is not present on the
            // node.
            mXmlnsXsi = filer.CurrentNode.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            mXmlnsXsd = filer.CurrentNode.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

            // A new container replaces any earlier one, so groups held before the read are
            // dropped.
            mButtonGroups = new CuiObjectContainer();
            Node child = filer.seekChild(1);
            if (null == child)
            {
                return filer.Status;
            }
            // Children not named "ButtonGroup" are skipped; the first group that fails to read
            // stops the loop and returns its status, leaving the groups read so far in place.
            while (null != child)
            {
                if (child.Name == "ButtonGroup")
                {
                    ButtonGroup buttonGroup = new ButtonGroup(Database);
                    if (FilerStatus.kOk != (fs = buttonGroup.read(filer, cc)))
                    {
                        return fs;
                    }

                    mButtonGroups.add(buttonGroup);
                }

                child = filer.nextNode();
            }
            return fs;
        }
        //////////////////////////////////////////////////////////////////////////
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Namespace declarations are written in the xmlns namespace and left out when their
            // fields are null.
            Node mouseButtonRootNode = filer.createAndAddNode("MouseButtonRoot", true);
            if (mXmlnsXsi != null)
            {
                mouseButtonRootNode.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
            }
            if (mXmlnsXsd != null)
            {
                mouseButtonRootNode.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            }
            filer.CurrentNode = mouseButtonRootNode;

            if (null != mButtonGroups)
            {
                foreach (CuiObject obj in mButtonGroups)
                {
                    if (null != obj)
                    {
                        obj.write(filer);
                    }
                }
            }
            // Reports success without checking the status of the child writes.
            return FilerStatus.kOk;
        }

        //////////////////////////////////////////////////////////////////////////
        public override CuiObject clone(Database db)
        {
            MouseButtonRoot cuiObj = new MouseButtonRoot(db);
            cuiObj.copyFrom(this);
            return (cuiObj);
        }
        /// <summary>
        /// The namespaces are copied whenever the base copy succeeds, but groups are deep-cloned
        /// into this Database only when bCopySubNode is true and the source has a container.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                MouseButtonRoot srcMouseButtonRoot = cuiObjSrc as MouseButtonRoot;
                XmlnsXsd = srcMouseButtonRoot.XmlnsXsd;
                XmlnsXsi = srcMouseButtonRoot.XmlnsXsi;

                if (null != srcMouseButtonRoot.mButtonGroups && bCopySubNode)
                {
                    mButtonGroups = new CuiObjectContainer();
                    foreach (CuiObject obj in srcMouseButtonRoot.mButtonGroups)
                    {
                        if (null != obj)
                        {
                            mButtonGroups.add(obj.clone(Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null element, an index below -1 or a type other than ButtonGroup is ignored without
        /// notice.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (null == subElement || nIndex < -1)
            {
                return;
            }

            if (!(subElement is ButtonGroup))
            {
                return;
            }
            if (null == mButtonGroups)
            {
                mButtonGroups = new CuiObjectContainer();
            }

            // An index of -1 or one at or past the end appends; otherwise the element goes before
            // the current item at that index, so with 3 groups, index 1 puts it second and index 5
            // appends it.
            if (nIndex >= mButtonGroups.ChildCount || nIndex == -1)
            {
                mButtonGroups.add(subElement);
            }
            else
            {
                mButtonGroups.insertBefore(mButtonGroups[nIndex], subElement);
            }
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (null != removeObj)
            {
                if (null != mButtonGroups && mButtonGroups.contains(removeObj))
                {
                    mButtonGroups.remove(removeObj);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Decides by the object's Name string, not its type, so only objects named "ButtonGroup"
        /// are accepted.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (null != obj)
            {
                if (obj.Name == "ButtonGroup")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With bClone a copy is inserted and the original stays where it was; otherwise obj is
        /// first removed from this container, so moving a group within the root doesn't duplicate
        /// it.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (null == mButtonGroups)
            {
                mButtonGroups = new CuiObjectContainer();
            }
            CuiObject cuiObj = null;
            if (bClone)
            {
                cuiObj = obj.clone(this.Database);
            }
            else
            {
                mButtonGroups.remove(obj);
                cuiObj = obj;
            }
            // If objRef is not in the container, the object is appended; otherwise bForward
            // chooses before or after objRef.
            if (mButtonGroups.contains(objRef))
            {
                if (bForward)
                {
                    mButtonGroups.insertBefore(objRef, cuiObj);
                }
                else
                {
                    mButtonGroups.insertAfter(objRef, cuiObj);
                }
            }
            else
            {
                mButtonGroups.add(cuiObj);
            }

            // Every successful insert marks this root as modified.
            ChangeModifiedRev(true);
            return true;
        }
        /// <summary>
        /// The root is marked modified only when the object was actually found and removed.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds no menu commands to the list.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
        }
    };
}
