/*
 * Keeps a menu group's toolbars under one tree node, reads and writes them as Toolbar children of
 * a ToolbarRoot XML element, and keeps workspace entries in step with them. Toolbars flagged
 * fromExternal stay in the container but are left out of both the tree list and the written XML.
 * insertCuiObject names new and pasted toolbars, gives each toolbar an alias equal to its name,
 * and adds a WSToolBar reference to each workspace of the first database in the set.
 * removeCuiObject also removes the toolbars that the removed toolbar's flyouts point to by alias,
 * and then removes the matching workspace entries from this database's workspaces. The container
 * is created lazily, so every member that uses it must allow for null.
 */
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace RaltaRen
{
    public class ToolbarRoot : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        /// <summary>
        /// Stays null until read, init, an add or an insert creates it; external toolbars are held
        /// here alongside the others.
        /// </summary>
        protected CuiObjectContainer mToolbars = null;

        /// <summary>
        /// SubNodeList clears and refills this same list on each get, so a list returned earlier
        /// changes when the property is read again.
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes = new List<ICuiTreeNode>();

        /// <summary>
        /// Defaults that read also uses when an element lacks the attribute; write emits each
        /// declaration only while its value is not null.
        /// </summary>
        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";

        public ToolbarRoot(Database db) :
            base(db)
        {
            mName = "ToolbarRoot";

            // The same resource string as InfoTitle, so the node's data and its information title
            // match.
            setData(DbResourceUtil.GetString("ID_INFO3729"));
        }

        #region ICuiTreeNode 成员

        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                CuiObjectContainer container = mToolbars as CuiObjectContainer;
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
                // Counts every child, external toolbars included, so the count can be larger than
                // the list SubNodeList returns.
                CuiObjectContainer container = mToolbars as CuiObjectContainer;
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
                // Toolbars returns the same mToolbars field, so a null container yields null
                // rather than an empty list.
                CuiObjectContainer toolbaes = Toolbars as CuiObjectContainer;
                if (toolbaes == null)
                    return null;

                m_SubNodes.Clear();

                foreach (CuiObject currObj in toolbaes)
                {
                    // Only toolbars not flagged fromExternal are listed; each one's data is set
                    // from its PropName so the tree label follows the toolbar's name.
                    if (currObj != null && currObj is Toolbar)
                    {
                        Toolbar toolbar = currObj as Toolbar;
                        if (toolbar != null && toolbar.fromExternal == false)
                        {
                            toolbar.setData(toolbar.PropName);
                            m_SubNodes.Add(toolbar);
                        }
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
            get
            {
                // The two resource texts are joined with a blank line between them.
                string msginfo = DbResourceUtil.GetString("ID_INFO3651");
                string msginfo2 = DbResourceUtil.GetString("ID_INFO3715");
                string fullInfo = msginfo + "\n\n" + msginfo2;
                return fullInfo;
            }
        }

        public string InfoTitle
        {
            get { return DbResourceUtil.GetString("ID_INFO3729"); }
        }

        #endregion

        [Browsable(false)]
        public System.Collections.IEnumerable Toolbars
        {
            get { return mToolbars; }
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

        /// <summary>
        /// Replaces the container with an empty one, dropping any toolbars it held.
        /// </summary>
        public void init()
        {
            mToolbars = new CuiObjectContainer();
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

            XmlnsXsd = node.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            XmlnsXsi = node.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

            // With no child elements the method returns here without creating a container.
            ZwXML.Node curr = filer.seekChild(1);
            if (curr == null)
                return filer.Status;

            // Only the first child's name is checked; each later sibling is read as a Toolbar
            // whatever its name.
            if (curr.Name != "Toolbar")
                return FilerStatus.kWrongObjectType;

            if (mToolbars == null)
                mToolbars = new CuiObjectContainer();

            Toolbar toolbar = new Toolbar(this.Database);

            // A toolbar that fails to read stops the whole read with its status, and toolbars read
            // before it stay in the container.
            status = toolbar.read(filer, cc);

            if (status != FilerStatus.kOk)
                return status;

            mToolbars.add(toolbar);

            // nextNode advances to the next sibling, and the new Toolbar reads from that position.
            while ((curr = filer.nextNode()) != null)
            {
                toolbar = new Toolbar(this.Database);
                status = toolbar.read(filer, cc);
                if (status != FilerStatus.kOk)
                    return status;
                mToolbars.add(toolbar);
            }

            // Moves the filer back up to this element so the caller's walk continues at the right
            // level.
            filer.seekOwner();

            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node node = filer.createAndAddNode("ToolbarRoot", true);

            // Making the new element current nests each toolbar's element inside it.
            filer.CurrentNode = node;

            if (node != null)
            {
                // The XML namespace-declaration namespace, which XML namespaces require for xmlns
                // attributes.
                string ns = "http://www.w3.org/2000/xmlns/";
                if (mXmlnsXsd != null)
                {
                    node.setAttribute("xmlns:xsd", ns, mXmlnsXsd);
                }
                if (mXmlnsXsi != null)
                {
                    node.setAttribute("xmlns:xsi", ns, mXmlnsXsi);
                }
                if (mToolbars != null)
                {
                    foreach (CuiObject currCuiObj in mToolbars)
                    {
                        if (currCuiObj != null)
                        {
                            if(currCuiObj is Toolbar)
                            {
                                Toolbar toolbar = currCuiObj as Toolbar;
                                // External toolbars are skipped, so they are never saved into this
                                // root's XML even though they stay in the container.
                                if (toolbar != null && toolbar.fromExternal == true)
                                    continue;
                            }
                            currCuiObj.write(filer);
                        }
                    }
                }
            }

            return filer.Status;
        }

        public override CuiObject clone(Database db)
        {
            // Without a target database no clone is made, and null is returned.
            if (db == null)
                return null;

            ToolbarRoot clone = new ToolbarRoot(db);

            clone.copyFrom(this, true);

            return clone;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base copy always runs with sub-node copying on; if it fails, nothing else is
            // copied.
            if (base.copyFrom(cuiObjSrc, true) == false)
                return false;

            ToolbarRoot refObj = (cuiObjSrc as ToolbarRoot);

            XmlnsXsi = refObj.XmlnsXsi;
            XmlnsXsd = refObj.XmlnsXsd;

            // When bCopySubNode is set, the toolbars are cloned into this object's Database,
            // replacing the existing container; clones that come back null are skipped.
            if (refObj.mToolbars != null & bCopySubNode)
            {
                mToolbars = new CuiObjectContainer();
                foreach (CuiObject curr in refObj.mToolbars)
                {
                    CuiObject clone = null;
                    if (curr != null)
                    {
                        if ((clone = curr.clone(this.Database)) != null)
                            mToolbars.add(clone);
                    }
                }
            }

            return true;
        }

        public Toolbar GetToolBarByAlias(string sAlias)
        {
            if (Toolbars != null)
            {
                // Returns the first toolbar that has an alias whose NameText equals sAlias under
                // ordinal, case-sensitive comparison; foreach casts each item to Toolbar.
                foreach (Toolbar tb in Toolbars)
                {
                    if (tb != null && tb.Aliass != null)
                    {
                        foreach (Alias a in tb.Aliass)
                        {
                            if (a != null && a.NameText == sAlias)
                                return tb;
                        }
                    }
                }
            }
            return null;
        }

        public Toolbar GetToolBarById(string sPUID)
        {
            if (Toolbars != null)
            {
                foreach (Toolbar tb in Toolbars)
                {
                    if (tb != null)
                    {
                        // Linear search comparing UIDs with ordinal, case-sensitive string
                        // equality; the first match wins.
                        if (tb.UID == sPUID)
                            return tb;
                    }
                }
            }
            return null;
        }
        
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // Null items, non-toolbars and indexes below -1 are ignored. An index of -1 or one at
            // or past the end appends the item; any other index inserts it before the item at that
            // index. With 2 toolbars, nIndex 0 puts the new one first, and nIndex 2 appends it.
            if ((subElement == null) || (nIndex < -1))
                return;
            if (!(subElement is Toolbar))
                return;

            if (mToolbars == null)
                mToolbars = new CuiObjectContainer();

            if ((nIndex >= mToolbars.ChildCount) || (nIndex == -1))
                mToolbars.add(subElement);
            else
                mToolbars.insertBefore(mToolbars[nIndex], subElement);
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Returns true only when the object was in the container; revisions and workspace
            // entries are handled by removeCuiObject.
            if (removeObj == null)
                return false;

            CuiObjectContainer container = mToolbars as CuiObjectContainer;
            if (container == null)
                return false;

            if (container.contains(removeObj) == true)
            {
                container.remove(removeObj);
                return true;
            }

            return false;
        }

        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
                return false;

            // Accepts by the object's Name alone; bClone does not affect the answer.
            if (obj.Name == "Toolbar")
            {
                return true;
            }
            return false;
        }

        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (!(obj is Toolbar))
            {
                return false;
            }

            if (mToolbars == null)
                mToolbars = new CuiObjectContainer();

            // The group name is read up front because each new workspace entry records it next to
            // the toolbar UID.
            string strMenuGrpName = Database.MenuGroup.MenuGroupName;

            CuiObject curr1 = null;
            if (bClone)
            {
                // A cloned insert gets a copy marked modified together with all its sub-nodes; a
                // move takes the object out of its current position first so it is not listed
                // twice.
                curr1 = obj.wclone(Database);

                curr1.ChangeModifiedRev(true);
                curr1.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                mToolbars.remove(obj);
                curr1 = obj;
            }

            if (menuCmdOp == CuiMenuCmdOp.kNewOp)
            {
                Toolbar toolbar1 = curr1 as Toolbar;

                if (toolbar1 != null && toolbar1.ToolbarName != null)
                {
                    // The new name is checked against both the names and the aliases of the
                    // existing toolbars. The alias added below carries the same text, so
                    // GetToolBarByAlias can find the toolbar by its name.
                    string toolbarName = genNewNameAndAlias(Toolbars, DbResourceUtil.GetString("ID_INFO3729"));
                    if (!string.IsNullOrEmpty(toolbarName))
                    {
                        if(toolbar1.ToolbarName != null)
                            toolbar1.ToolbarName.AbcText = toolbarName;
                    }

                    Alias newAlias = new Alias(this.Database);
                    newAlias.NameText = toolbarName;
                    (toolbar1.Aliass as CuiObjectContainer).add(newAlias);
                }
            }
            else if (menuCmdOp == CuiMenuCmdOp.kPasteOp)
            {
                Toolbar toolbar = curr1 as Toolbar;
                
                if (toolbar.ToolbarName == null)
                    return false;

                string abctext = toolbar.ToolbarName.AbcText;
                // A pasted toolbar gets a distinct name derived from its own name, plus an alias
                // with that new name alongside the aliases it already had.
                toolbar.ToolbarName.AbcText = CuiObject.genPasteName(Toolbars, abctext, 0);

                Alias newAlias = new Alias(this.Database);
                newAlias.NameText = toolbar.ToolbarName.AbcText;
                (toolbar.Aliass as CuiObjectContainer).add(newAlias);
            }

            // If objRef is in the container, bForward decides whether the item goes before or
            // after it; otherwise the item is appended.
            if (mToolbars.contains(objRef))
            {
                if (bForward)
                {
                    mToolbars.insertBefore(objRef, curr1);
                }
                else
                {
                    mToolbars.insertAfter(objRef, curr1);
                }
            }
            else
                mToolbars.add(curr1);

            // These early returns happen after the toolbar is already in the container, so false
            // here does not mean nothing changed, and the root is then not marked modified.
            if (Database.DatabaseSetContext == null)
                return false;

            Database db = Database.DatabaseSetContext.FirstDatabase;
            if (db == null)
                return false;

            // Workspaces are taken from the first database of the set, not necessarily from this
            // object's Database.
            CuiObjectContainer container = db.Workspaces as CuiObjectContainer;

            if (obj == null || container == null)
                return false;

            Toolbar tempTB = curr1 as Toolbar;
            if (tempTB == null)
                return false;

            string uid = tempTB.UID;

            foreach (Workspace currWs in container)
            {
                if ((currWs != null) && (currWs.WSToolBarRoot != null))
                {
                    WSToolBar newWSToolBar = new WSToolBar(this.Database);
                    newWSToolBar.init();
                    newWSToolBar.pUID = uid;
                    newWSToolBar.MenuGroup = strMenuGrpName;
                    // Each workspace with a toolbar root gets a WSToolBar that points to the
                    // toolbar by menu group and UID, unless one with the same pair already exists
                    // or the UID is empty.
                    if(!string.IsNullOrEmpty(uid) && currWs.WSToolBarRoot.getWSToolBarByPUID(strMenuGrpName, uid) == null)
                    {
                        currWs.WSToolBarRoot.AddSubElement(newWSToolBar);
                    }
                }
            }
            ChangeModifiedRev(true);
            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // The follow-up cleanup runs only when the toolbar was actually in this root; the root
            // is marked modified before any of it.
            bool ret = RemoveSubElement(obj);
            if (ret == true)
            {
                this.ChangeModifiedRev(true);
                Toolbar toolbar = obj as Toolbar;

                if (toolbar == null)
                    return ret;

                if (toolbar.SubNodeCount > 0)
                {
                    // For each flyout in the removed toolbar, the toolbar named by its target
                    // alias is removed through this same method, so chains of flyout targets are
                    // removed as well.
                    foreach (CuiObject currItem in toolbar.ToolbarItems)
                    {
                        if (currItem != null && currItem is ToolbarFlyout)
                        {
                            ToolbarFlyout currFlyout = currItem as ToolbarFlyout;

                            Toolbar toolbar1 = GetToolBarByAlias(currFlyout.pTargetAlias);
                            if (toolbar1 != null)
                            {
                                this.removeCuiObject(toolbar1);
                            }
                        }
                    }
                }

                //remove workspace toolbar object of the tool bar
                string strPUID = toolbar.UID;

                CuiObjectContainer container = this.Database.Workspaces as CuiObjectContainer;

                if (container == null)
                    return ret;

                foreach(Workspace currWs in container)
                {
                    if ((currWs != null) && (currWs.WSToolBarRoot != null))
                    {
                        if (!string.IsNullOrEmpty(strPUID))
                        {
                            string strGrpName = obj.MGroupName;
                            WSToolBar wst = currWs.WSToolBarRoot.getWSToolBarByPUID(strGrpName, strPUID);
                            if (wst != null)
                            {
                                currWs.WSToolBarRoot.removeCuiObject(wst);
                            }
                        }
                    }
                }
            }
            return ret;
        }

        public override void getMenuCommands(System.Collections.Generic.List<CuiObjectMenuCommand> cmds)
        {
            if (cmds != null)
            {
                NewToolBarMenuCmd createCmd = new NewToolBarMenuCmd(this);
                if (createCmd != null)
                {
                    cmds.Add(createCmd);
                }
            }
        }

        /// <summary>
        /// Starts at strPrefix + "1" and compares, case-insensitively under the invariant culture,
        /// against every PropName and every alias NameText in the container. Any hit bumps the
        /// number and restarts the scan. Example with prefix T, items named T1 and an alias t2: T1
        /// hits, giving T2; t2 hits, giving T3; the next pass is clear, so T3 is returned.
        /// </summary>
        public static string genNewNameAndAlias(System.Collections.IEnumerable container, string strPrefix)
        {
            int index = 1;
            bool bDone = true;
            bool bDup = false;

            // An empty or null prefix yields null; a null container yields the prefix with 1
            // appended, without any check.
            if (string.IsNullOrEmpty(strPrefix))
                return null;

            string strName = strPrefix + index.ToString();

            if (container != null)
            {
                while (bDone)
                {
                    bDup = false;

                    foreach (CuiObject currObj in container)
                    {
                        if (currObj != null)
                        {
                            string name = currObj.PropName;

                            // Aliases are checked only for items with a non-empty PropName,
                            // because the alias loop sits inside this test.
                            if (!string.IsNullOrEmpty(name))
                            {
                                if (string.Compare(name, strName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                {
                                    bDup = true;
                                    index++;
                                    strName = strPrefix + index.ToString();
                                    break;
                                }
                                if ( currObj.Aliass != null)
                                {
                                    bool bFound = false;
                                    foreach (Alias currAlias in currObj.Aliass)
                                    {
                                        if (currAlias != null)
                                        {
                                            if (!string.IsNullOrEmpty(currAlias.NameText))
                                            {
                                                if (string.Compare(currAlias.NameText, strName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                                {
                                                    bFound = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (bFound == true)
                                    {
                                        bDup = true;
                                        index++;
                                        strName = strPrefix + index.ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // The loop ends only after a full pass finds no clash; each pass raises the
                    // number, so it stops after at most one pass per name and alias.
                    if (bDup == false)
                        bDone = false;
                }
            }

            return strName;
        }
    }
}
