/*
 * Provides a pop menu root for document-less menus that can be loaded, saved, copied, merged and
 * removed, but refuses inserts. It inherits read from PopMenuRoot, where its IsDocLessPopMenuRoot
 * answer of true flags each loaded PopMenu as document-less and makes IsContainer report false. It
 * writes under its own element name, and its removals leave workspace WSPop entries untouched,
 * which fits IsSupportWSCustom being false.
 */
using System.Text;
using System.ComponentModel;

namespace RaltaRen
{
    public class PopMenuRoot_Documentless : PopMenuRoot, ICuiInformation
    {
        /// <summary>
        /// Redeclares the ICuiInformation members; because the class lists the interface again,
        /// calls through ICuiInformation get these texts, while code holding a PopMenuRoot
        /// reference reaches the base properties.
        /// </summary>
        public string Information
        {
            get
            {
                string _information1 = DbResourceUtil.GetString("ID_INFO4101");
                string _information2 = DbResourceUtil.GetString("ID_INFO4102");
                string _information = _information1 + "\n\n" + _information2;

                return _information;
            }
        }

        public string InfoTitle
        {
            get
            {
                string _title = DbResourceUtil.GetString("ID_INFO4100");
                return _title;
            }
        }

        [Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get
            {
                // No workspace customisation for document-less menus, which fits removeCuiObject
                // leaving WSPop entries alone.
                return false;
            }
        }

        [Browsable(false)]
        public override bool IsDocLessPopMenuRoot
        {
            get
            {
                // Drives the inherited read to flag each loaded menu as document-less and makes
                // the inherited IsContainer return false.
                return true;
            }
        }

        #region function

        //constructor & init
        public PopMenuRoot_Documentless(Database db)
            : base(db)
        {
            // Keeps the container null; it stays so until loading, copying, merging or a direct
            // add creates it.
            this.mPopMenus = null;
            mName = "PopMenuRoot_Documentless";
            setData(DbResourceUtil.GetString("ID_INFO4100"));
        }

        //write
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Same output as the base write apart from the element name, which marks the saved
            // data as document-less; external menus are still skipped.
            ZwXML.Node node = filer.createAndAddNode("PopMenuRoot_Documentless", true);
            if (mXmlnsXsi != null)
            {
                node.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
            }
            if (mXmlnsXsd != null)
            {
                node.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            }

            filer.CurrentNode = node;
            if (mPopMenus != null)
            {
                foreach (CuiObject obj in mPopMenus)
                {
                    if (obj != null)
                    {
                        if (obj is PopMenu)
                        {
                            PopMenu menu = obj as PopMenu;
                            if (menu != null && menu.fromExternal)
                            {
                                continue;
                            }
                        }

                        obj.write(filer);
                    }
                }
            }

            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            // Clones through this type so the copy keeps the document-less behaviour.
            PopMenuRoot_Documentless result = new PopMenuRoot_Documentless(db);
            result.copyFrom(this);

            return result;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // Unlike the base call, bCopySubNode is passed through. When it is true, the container
            // is then rebuilt with fresh clones of the source's menus, replacing the set the base
            // copy produced.
            if (base.copyFrom(cuiObjSrc, bCopySubNode))
            {
                PopMenuRoot_Documentless menuRoot = cuiObjSrc as PopMenuRoot_Documentless;
                XmlnsXsd = menuRoot.XmlnsXsd;
                XmlnsXsi = menuRoot.XmlnsXsi;

                if (menuRoot.mPopMenus != null && bCopySubNode)
                {
                    mPopMenus = new CuiObjectContainer();
                    foreach (CuiObject obj in menuRoot.mPopMenus)
                    {
                        if (obj != null)
                        {
                            mPopMenus.add(obj.clone(this.Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        #region merge function

        /// <summary>
        /// Mirrors the base merge but expects a document-less source; clones of its menus are
        /// appended without renaming, and the result stays kNotSupportMerge.
        /// </summary>
        public override eMergeResult merge(CuiObject cuiObj, MergeContext mctx)
        {
            eMergeResult retVal = eMergeResult.kNotSupportMerge;
            if (cuiObj == null)
            {
                return retVal;
            }

            PopMenuRoot_Documentless popMenuRootSrc = cuiObj as PopMenuRoot_Documentless;
            eMergeControl ctr = eMergeControl.kContinueMerge;
            if (mctx != null)
            {
                ctr = mctx.continueMerge(retVal, this.Database, this, cuiObj.Database, cuiObj);
            }

            if (ctr == eMergeControl.kContinueMerge && popMenuRootSrc.mPopMenus != null)
            {
                foreach (CuiObject obj in popMenuRootSrc.mPopMenus)
                {
                    PopMenu menu = null;
                    if (obj != null && ((menu = obj.clone(obj.Database) as PopMenu) != null))
                    {
                        if (mPopMenus == null)
                        {
                            mPopMenus = new CuiObjectContainer();
                        }

                        mPopMenus.add(menu);
                    }
                }
            }

            return retVal;
        }

        #endregion

        #region cui operations

        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // Every insert is refused at the check stage, so menus do not arrive here through the
            // insert path.
            return false;
        }

        /// <summary>
        /// Same cascade as the base removal, reaching referenced menus through the recursive call
        /// to this override. It does not mark the root modified and does not look up workspace
        /// WSPop entries.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            bool retVal = RemoveSubElement(obj);
            if (retVal)
            {
                PopMenu popMenu = obj as PopMenu;
                if (popMenu == null)
                {
                    return retVal;
                }

                if (popMenu.SubNodeCount > 0)
                {
                    foreach (CuiObject tagCuiObject in popMenu.PopMenuSubElements)
                    {
                        if (tagCuiObject is PopMenuRef)
                        {
                            PopMenuRef popRef = tagCuiObject as PopMenuRef;
                            PopMenu childMenu = popRef.getRefPopMenu();
                            if (childMenu != null)
                            {
                                removeCuiObject(childMenu);
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        #endregion
        #endregion
    }
}
