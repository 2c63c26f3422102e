/*
 * Holds the list of Override children for a CUI tree, loads and saves it as an OverrideRoot XML
 * element with xmlns:xsi and xmlns:xsd attributes, and hands the children to the editor as tree
 * nodes and accelerator entries. Every member works on the shared mOverrides container, which
 * stays null until read, AddSubElement, insertCuiObject or copyFrom creates it; each accessor
 * treats null as having no children. Editing goes through insertCuiObject and removeCuiObject,
 * which rename new or pasted items and flag the database as modified, while AddSubElement and
 * RemoveSubElement change the list without that flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZwXML;
using System.ComponentModel;

namespace RaltaRen
{
    /// <summary>
    /// Root node of the overrides branch: it is hidden from the property grid, cannot be renamed or
    /// copied, and reports its children as TemporarySubstitute accelerators.
    /// </summary>
    public class OverrideRoot
        : CuiObject,
          ICuiTreeNode,
          ICuiData,
          ICuiAcceleratorCollection,
        ICuiInformation
    {
        /// <summary>
        /// Ordered child list; the loops below cast each entry to Override, so it is expected to
        /// hold only Override objects, which AddSubElement and canInsertCuiObject check.
        /// </summary>
        protected CuiObjectContainer mOverrides;
        /// <summary>
        /// Defaults for a root that was never read; read overwrites both fields from the element's
        /// attributes.
        /// </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";
        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";

        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // True only when the container exists and holds at least one child.
                CuiObjectContainer subObjs = mOverrides;
                if(subObjs == null)
                    return false;
                if (subObjs.ChildCount > 0)
                    return true;

                return false;
            }
        }

        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                CuiObjectContainer subObjs = mOverrides;
                if (subObjs == null)
                    return 0;

                return subObjs.ChildCount;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                CuiObjectContainer subObjs = mOverrides;
                // Returns null rather than an empty list when there is no container, unlike
                // AccelerateKeys, so callers must check for null.
                if (subObjs == null)
                    return null;

                List<ICuiTreeNode> subNodeList = new List<ICuiTreeNode>();
                foreach (Override temp in subObjs)
                {
                    if (temp != null)
                    {
                        var tempName = (temp).OverrideName;
                        if (tempName != null)
                        {
                            // Each child's display data is refreshed from its name text and its
                            // parent is reset to this root before it is handed out, so the tree
                            // shows current names even after a rename or paste.
                            temp.setData(tempName.AbcText);
                        }
                        temp.ParentObject = this;
                        subNodeList.Add((ICuiTreeNode)temp);
                    }
                }
                return subNodeList;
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
                string info1 = DbResourceUtil.GetString("ID_INFO4000");
                string info2 = DbResourceUtil.GetString("ID_INFO3718");
                // Two resource strings joined with a blank line between them.
                string info = info1 + "\n\n" + info2;
                return info;
            }
        }

        public string InfoTitle
        {
            get
            {
                return DbResourceUtil.GetString("ID_INFO3630");
            }
        }

        public List<ICuiAccelerator> AccelerateKeys
        {
            get
            {
                // Returns an empty list, never null, when there are no children.
                List<ICuiAccelerator> accKeys = new List<ICuiAccelerator>();
                CuiObjectContainer subObjs = mOverrides;
                if (subObjs == null)
                    return accKeys;

                foreach (Override temp in subObjs)
                {
                    if (temp != null)
                    {
                        temp.ParentObject =this;
                        accKeys.Add((ICuiAccelerator)temp);
                    }
                }
                return accKeys;
            }
        }

        public eAcceleratorType TypeProp
        {
            get { return eAcceleratorType.TemporarySubstitute; }
        }

        [Browsable(false)]
        public System.Collections.IEnumerable Overrides
        {
            get { return mOverrides; }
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

        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        public OverrideRoot(Database db) : base(db)
        {
            // The name "OverrideRoot" is what merge compares against, and the display data comes
            // from the same resource key as InfoTitle.
            mName = "OverrideRoot";
            setData(DbResourceUtil.GetString("ID_INFO3630"));
        }
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            Node myhead = filer.rewind();
            // No current element: nothing is loaded and the filer's status is passed back.
            if (myhead == null)
                return filer.Status;

            FilerStatus stts = FilerStatus.kOk;
            // The base read runs first; if it fails, the namespace attributes and children are
            // left untouched.
            if ((stts = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return stts;
            }

            // The namespace attributes come from this element's header, with the standard schema
            // URIs passed as the second argument.
            mXmlnsXsi = myhead.getAttribute(@"xmlns:xsi", @"http://www.w3.org/2001/XMLSchema-instance");
            mXmlnsXsd = myhead.getAttribute(@"xmlns:xsd", @"http://www.w3.org/2001/XMLSchema");

            // Go down a level to load the children.
            // 
            Node childNode = filer.seekChild(1);
            // No child elements: the container keeps whatever it held before.
            if (childNode == null)
                return filer.Status;

            while (childNode != null)
            {
                // Only elements named Override are loaded, and other siblings are skipped; each
                // new Override reads from the filer's current node before nextNode moves on.
                if (childNode.Name == "Override")
                {
                    Override menuOverride = new Override(this.Database);
                    menuOverride.read(filer, cc);

                    if (mOverrides==null)
                        mOverrides = new CuiObjectContainer();
                    mOverrides.add(menuOverride);
                }

                childNode = filer.nextNode();
            }

            // Returns the filer to this element's level after walking the children, so the caller
            // resumes in the right place.
            filer.seekOwner();
            return filer.Status;
        }
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Create our element.
            //
            Node nodeMyself = filer.createAndAddNode(@"OverrideRoot", true);

            // Make the xmlns
            //
            if (mXmlnsXsi != null)
                nodeMyself.setAttribute(@"xmlns:xsi", @"http://www.w3.org/2000/xmlns/", mXmlnsXsi);

            // A null field writes no attribute; the attributes are placed in the reserved xmlns
            // namespace URI, as XML Namespaces requires for namespace declarations.
            if (mXmlnsXsd != null)
                nodeMyself.setAttribute(@"xmlns:xsd", @"http://www.w3.org/2000/xmlns/", mXmlnsXsd);

            // Making this element current places each child's write output under it.
            filer.CurrentNode = nodeMyself;

            if (mOverrides != null)
            {
                foreach (CuiObject item in mOverrides)
                {
                    if (item != null)
                        item.write(filer);
                }
            }
            return FilerStatus.kOk;
        }
        public override CuiObject clone(Database db)
        {
            var target = new OverrideRoot(db);
            // The new root belongs to db, and copyFrom clones every child into that same database.
            target.copyFrom(this);
            return target;
        }
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc, true))
            {
                OverrideRoot orSrc = cuiObjSrc as OverrideRoot;
                this.XmlnsXsd = orSrc.XmlnsXsd;
                this.XmlnsXsi = orSrc.XmlnsXsi;
                if (orSrc.Overrides != null & bCopySubNode)
                {
                    // A fresh container replaces any existing children; when the source has no
                    // container or bCopySubNode is false, the current children are kept as they
                    // are.
                    mOverrides = new CuiObjectContainer();
                    foreach (CuiObject item in orSrc.Overrides)
                    {
                        if(item != null)
                        {
                            mOverrides.add(item.clone(this.Database));
                        }
                    }
                }

                return true;
            }

            return false;
        }
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // -1 means append; any lower index is ignored.
            if (subElement == null || nIndex < -1)
                return;

            Override pOverride = subElement as Override;
            // Anything that is not an Override is dropped silently.
            if (pOverride == null)
                return;

            if (mOverrides == null)
                mOverrides = new CuiObjectContainer();

            // With 3 children, nIndex 3, 7 or -1 appends, while nIndex 1 inserts before the second
            // child.
            if (nIndex >= mOverrides.ChildCount || nIndex == -1)
            {
                mOverrides.add(subElement);
                return;
            }

            mOverrides.insertBefore(mOverrides[nIndex], subElement);
        }
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Returns false when the object is not a child; no modified flag is set here.
            if (removeObj != null && mOverrides != null
                && mOverrides.contains(removeObj))
            {
                mOverrides.remove(removeObj);
                return true;
            }
            return false;
        }
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // The test is by name only, so bClone has no effect on the answer.
            if (obj != null && obj.Name == "Override")
            {
                return true;
            }

            return false;
        }
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mOverrides == null)
                mOverrides = new CuiObjectContainer();

            CuiObject objC = null;
            // Cloning leaves the original where it is; a move first removes obj from this list so
            // that reinsertion does not duplicate it.
            if (bClone)
            {
                objC = (CuiObject)obj.clone(this.Database);
            }
            else
            {
                mOverrides.remove(obj);
                objC = obj;
            }

            Override pOver = objC as Override;
            // A new item gets a name generated from a resource base name that does not clash with
            // existing children, and a paste gets a name derived from its current name; an empty
            // result keeps the old name.
            if (menuCmdOp == CuiMenuCmdOp.kNewOp)
            {
                //获取新建对象名
                string strNewName = CuiObject.genNewName(mOverrides, DbResourceUtil.GetString("IDS_TEMP_OVERRIDE"));
                if (!String.IsNullOrEmpty(strNewName))
                {
                    if (pOver.OverrideName != null)
                        pOver.OverrideName.AbcText = strNewName;
                }
            }
            else if (menuCmdOp == CuiMenuCmdOp.kPasteOp)
            {
                string strNewName = CuiObject.genPasteName(mOverrides, pOver.OverrideName.AbcText, 0);
                if (!String.IsNullOrEmpty(strNewName))
                {
                    if (pOver.OverrideName != null)
                        pOver.OverrideName.AbcText = strNewName;
                }
            }

            // When objRef is not a child, the object is appended; otherwise bForward chooses
            // before or after objRef.
            if (mOverrides.contains(objRef))
            {
                if (bForward)
                {
                    mOverrides.insertBefore(objRef, objC);
                }
                else
                {
                    mOverrides.insertAfter(objRef, objC);
                }
            }
            else
            {
                mOverrides.add(objC);
            }

            // Every insert marks the database as modified.
            ChangeModifiedRev(true);
            return true;
        }
        public override bool removeCuiObject(CuiObject obj)
        {
            // Only a removal that succeeds marks the database as modified.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }
        public override eMergeResult merge(CuiObject cuiObj, MergeContext mctx)
        {
            eMergeResult eRes = eMergeResult.kNotSupportMerge;
            if (cuiObj == null)
                return eRes;

            OverrideRoot orSrc = cuiObj as OverrideRoot;
            if (orSrc == null)
                return eRes;

            // Each override in the incoming root is offered in turn to this root's overrides until
            // one reports kOverrided; if either side has no container, nothing is merged.
            if (cuiObj.Name == "OverrideRoot")
            {
                OverrideRoot destOverride = cuiObj as OverrideRoot;
                if (destOverride.Overrides == null || this.Overrides == null)
                    return eRes;

                foreach (CuiObject destInter in destOverride.Overrides)
                {
                    if(destInter != null)
                    {//针对每一个dest元素，遍历它在src中的所有可能对应元素
                        foreach (CuiObject orginInter in this.Overrides)
                        {
                            if(orginInter != null)
                            {//直到找到对象
                                if(orginInter.merge(destInter,mctx) == eMergeResult.kOverrided)
                                    break;
                            }
                        }
                    }
                }
            }
            return eRes;
        }
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // The context menu on this root offers one command, which creates a new override.
            NewOverrideMenuCmd newCmd = new NewOverrideMenuCmd(this);

            cmds.Add(newCmd);
        }
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                // The root itself cannot be renamed.
                return false;
            }
        }

        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get
            {
                // The root itself cannot be copied.
                return false;
            }
        }
    }
}
