/*
 * Keeps the ordered list of MenuAccelerator children for the CUI tree and reads and writes it as
 * an AcceleratorRoot XML element that carries xsi and xsd namespace attributes. read rebuilds the
 * list from the element's children in document order, and write emits the root element and then
 * each child beneath it. Children can be edited with AddSubElement/RemoveSubElement or with
 * insertCuiObject/removeCuiObject; only the second pair marks the root modified, and
 * insertCuiObject turns a dropped MenuMacro into a new accelerator that refers to it by UID. The
 * list stays null until init, read, copyFrom or an insert creates it, so each member that reads it
 * checks for null first.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using RaltaRen;
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// Accelerator根节点配置对象类，用于存放Accelerator
    /// </summary>
    public class AcceleratorRoot : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation, ICuiAcceleratorCollection
    {
        #region 成员变量
        /// <summary> MenuAccelerator元素 </summary>
        protected CuiObjectContainer mMenuAccelerators = null;

        #endregion

        /// <summary> MenuAccelerator元素 </summary>
        [Browsable(false)]
        public IEnumerable MenuAccelerators
        {
            // Returns the live container itself, not a copy, and returns null before the container
            // has been created.
            get { return mMenuAccelerators; }
        }


        /// <summary> xsi </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";
        [Browsable(false)]
        public string XmlnsXsi
        {
            get { return mXmlnsXsi; }
            set { mXmlnsXsi = value; }
        }

        /// <summary> xsd </summary>
        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";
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



        #region 构造函数
        /// <summary>
        /// The constructor does not create the child container. mName must stay "AcceleratorRoot",
        /// because merge only merges a source whose Name equals that string. The display data is
        /// taken from a resource string.
        /// </summary>
        public AcceleratorRoot(Database db)
            : base(db)
        {
            mName = "AcceleratorRoot";

            setData(DbResourceUtil.GetString("ID_INFO3730"));
        }

        #endregion

        #region 初始化
        /// <summary>
        /// Creates an empty list only when none exists, so calling init after read or copyFrom
        /// keeps the children already loaded.
        /// </summary>
        public void init()
        {
            if (mMenuAccelerators == null)
            {
                mMenuAccelerators = new CuiObjectContainer();
            }
        }
        #endregion

        #region  存储文档接口

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="filer">file类</param>
        /// <param name="cc">转换器</param>
        /// <returns>状态</returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // 定位到节点开始
            filer.rewind();
            FilerStatus status = FilerStatus.kOk;
            // The base read must succeed first. On failure its status is returned before any field
            // changes, so the previous children are kept.
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }

            // A missing attribute falls back to the same URI as the field default.
            mXmlnsXsi = filer.CurrentNode.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            mXmlnsXsd = filer.CurrentNode.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            // The list is replaced here, so children from an earlier read or copy are dropped even
            // if a later child then fails to read.
            mMenuAccelerators = new CuiObjectContainer();
            // seekChild(1) moves to the first child element. When there is none, the root ends
            // with an empty list and the filer's own status is returned.
            Node element = filer.seekChild(1);
            if (element == null)
            {
                return filer.Status;
            }

            // Each child is read as a MenuAccelerator without checking its element name. If the
            // first child fails, its status is returned and the list stays empty.
            MenuAccelerator macro = new MenuAccelerator(this.Database);
            status = macro.read(filer, cc);
            if (status != FilerStatus.kOk)
            {
                return status;
            }

            mMenuAccelerators.add(macro);
            // The remaining siblings are read in order. A failing child ends the loop without
            // being added; the children already read stay in the list, and the failing status is
            // returned.
            while ((element = filer.nextNode()) != null)
            {
                macro = new MenuAccelerator(this.Database);
                status = macro.read(filer, cc);
                if (status != FilerStatus.kOk)
                {
                    break;
                }

                mMenuAccelerators.add(macro);
            }

            return status;
        }

        /// <summary>
        /// 写入
        /// </summary>
        /// <param name="filer">file类</param>
        /// <returns>状态</returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("AcceleratorRoot", true);
            // Both namespace declarations go in the xmlns namespace and are skipped when null.
            if (mXmlnsXsi != null)
            {
                node.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
            }

            if (mXmlnsXsd != null)
            {
                node.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            }

            // The children write through the filer, so the new root node is made current before
            // the loop in order to place their elements under it.
            filer.CurrentNode = node;

            if (mMenuAccelerators != null)
            {
                foreach (CuiObject cuiObj in mMenuAccelerators)
                {
                    if (cuiObj == null)
                    {
                        continue;
                    }

                    cuiObj.write(filer);
                }
            }

            // Returns kOk whatever the children's write calls returned.
            return FilerStatus.kOk;
        }

        #endregion


        /// <summary>
        /// 拷贝成员
        /// </summary>
        /// <param name="db">存储文件Database指针</param>
        /// <returns>生成的指针</returns>
        public override CuiObject clone(Database db)
        {
            // copyFrom clones each child into this.Database, which is db here, so the new root
            // shares no child objects with the source.
            AcceleratorRoot macro = new AcceleratorRoot(db);
            macro.copyFrom(this);
            return macro;
        }


        /// <summary>
        /// 拷贝成员变量
        /// </summary>
        /// <param name="cuiObjSrc">原来的指针</param>
        /// <returns>成功否</returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // Continues only when the base copy succeeds, and then treats the source as an
            // AcceleratorRoot. The namespaces are always copied. The children are replaced by
            // clones, with null entries skipped, only when bCopySubNode is set and the source has
            // a list; otherwise the current children are kept.
            if (base.copyFrom(cuiObjSrc))
            {
                AcceleratorRoot catalog = cuiObjSrc as AcceleratorRoot;
                XmlnsXsd = catalog.XmlnsXsd;
                XmlnsXsi = catalog.XmlnsXsi;

                if (bCopySubNode && catalog.mMenuAccelerators != null)
                {
                    mMenuAccelerators = new CuiObjectContainer();
                    foreach (CuiObject cuiObj in catalog.mMenuAccelerators)
                    {
                        if (cuiObj == null)
                        {
                            continue;
                        }

                        mMenuAccelerators.add(cuiObj.clone(this.Database));
                    }
                }

                return true;
            }

            return false;
        }


        /// <summary>
        /// 添加子元素
        /// </summary>
        /// <param name="subElement">Cui对象指针</param>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // Null elements and indexes below -1 are rejected, and anything that is not a
            // MenuAccelerator is ignored without a signal. An index of -1, or any index at or past
            // the end, appends; otherwise the element goes before the one at nIndex. For example,
            // with 3 children, index 1 makes it the second child and index 5 appends it as the
            // fourth.
            if (subElement == null || nIndex < -1)
            {
                return;
            }

            if (!(subElement is MenuAccelerator))
            {
                return;
            }

            if (mMenuAccelerators == null)
            {
                mMenuAccelerators = new CuiObjectContainer();
            }

            if (nIndex >= mMenuAccelerators.ChildCount || nIndex == -1)
            {
                mMenuAccelerators.add(subElement);

                return;
            }

            mMenuAccelerators.insertBefore(mMenuAccelerators[nIndex], subElement);

        }


        /// <summary>
        /// 删除子元素
        /// </summary>
        /// <param name="removeObj">待删除的子元素</param>
        /// <returns>是否成功</returns>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Returns false and changes nothing for a null object, a missing list or an object
            // that is not in the list. It does not mark the root modified; removeCuiObject does
            // that.
            if (removeObj == null || mMenuAccelerators == null ||
                    !mMenuAccelerators.contains(removeObj))
            {
                return false;
            }

            mMenuAccelerators.remove(removeObj);

            return true;
        }

        /// <summary>
        /// Accepts objects by Name, MenuMacro as well as MenuAccelerator, and bClone plays no part.
        /// AddSubElement accepts only MenuAccelerator, but insertCuiObject wraps a MenuMacro.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj != null)
            {
                if(obj.Name == "MenuMacro" || obj.Name == "MenuAccelerator")
                    return true;
            }
            return false;
        }

        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mMenuAccelerators == null)
            {
                mMenuAccelerators = new CuiObjectContainer();
            }

            CuiObject pNewObj = null;

            // A MenuMacro is never inserted itself. A fresh MenuAccelerator is built whose macro
            // reference holds the UID of a macro that belongs to this database.
            if (obj.Name == "MenuMacro")
            {
                MenuAccelerator menuAccelerator = new MenuAccelerator(this.Database);
                menuAccelerator.init();

                MenuMacro mmcro = obj as MenuMacro;

                string UID = mmcro.UID;
                // Without a database or a MenuGroup the new accelerator is discarded and false is
                // returned, before any insertion takes place.
                if (this.Database == null || this.Database.MenuGroup == null)
                    return false;

                // The group's macro with the same UID is reused only when its command name, its
                // UID and its command NameText all match. If it is missing or any of these differ,
                // the dropped macro is cloned into this database with wclone, and that clone's UID
                // is referenced.
                MenuMacro tmpMMacro = this.Database.MenuGroup.GetmMenuMarcoByMacroId(UID);
                if (tmpMMacro == null)
                {
                    tmpMMacro = mmcro.wclone(this.Database) as MenuMacro;
                }
                else if (string.Compare(tmpMMacro.PropCommandName, mmcro.PropCommandName) != 0
                || string.Compare(tmpMMacro.UID, mmcro.UID) != 0
                || string.Compare(tmpMMacro.Macro.Command?.NameText, mmcro.Macro.Command?.NameText) != 0
                )
                {
                    tmpMMacro = mmcro.wclone(this.Database) as MenuMacro;
                }

                menuAccelerator.Accelerator.MenuItem.MacroRef.MenuMacroID = tmpMMacro.UID;
                pNewObj = menuAccelerator;
            }
            else if (bClone)
            {
                // When bClone is set, any other object is inserted as a wclone copy, and the copy
                // and its subnodes are marked modified.
                pNewObj = obj.wclone(this.Database);
                pNewObj.ChangeModifiedRev(true);
                pNewObj.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                // Without cloning the object is moved. Removing it from this list first keeps a
                // reorder within the root from leaving two entries.
                bool bSucc = mMenuAccelerators.remove(obj);
                pNewObj = obj;
                // 去掉两个容器间的关联关系
                if (bSucc == false)
                {
                    // If the object was not in this list and the operation is a drop, a marked
                    // clone is inserted instead; for other operations the object itself is
                    // inserted.
                    if (menuCmdOp == CuiMenuCmdOp.kDropOp)
                    {
                        pNewObj = obj.wclone(this.Database);
                        pNewObj.ChangeModifiedRev(true);
                        pNewObj.ChangeSubNodesModifiedRev(true);
                    }
                }
            }

            // The position follows objRef: before it when bForward is set, after it otherwise, and
            // appended at the end when objRef is not in the list.
            if (mMenuAccelerators.contains(objRef))
            {
                if (bForward)
                {
                    mMenuAccelerators.insertBefore(objRef, pNewObj);
                }
                else
                {
                    mMenuAccelerators.insertAfter(objRef, pNewObj);
                }
            }
            else
            {
                mMenuAccelerators.add(pNewObj);
            }

            // Every insert that passes the MenuGroup check marks the root modified and returns
            // true.
            ChangeModifiedRev(true);

            return true;
        }

        /// <summary>
        /// Marks the root modified only when RemoveSubElement actually removed the object.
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
        /// Returns kNotImplemented, with nothing changed, for a null source, a source that is not
        /// an AcceleratorRoot, a missing list on either side, or a source Name other than
        /// "AcceleratorRoot".
        /// </summary>
        public override eMergeResult merge(CuiObject cuiObj, MergeContext mctx)
        { 
            eMergeResult mergeResult = eMergeResult.kNotImplemented;
            if (cuiObj == null)
                return mergeResult;

            if (!(cuiObj is AcceleratorRoot))
                return mergeResult;

            AcceleratorRoot tmpCuiObj = cuiObj as AcceleratorRoot;

            if (tmpCuiObj.mMenuAccelerators == null)
                return mergeResult;

            if (mMenuAccelerators == null)
                return mergeResult;

            if (cuiObj.Name == "AcceleratorRoot")
            {
                // Each source child is offered to the destination children in order until one
                // reports kOverrided. Children that none overrode are collected first and cloned
                // into this root with wclone only after the scan, so the list being enumerated
                // does not change during the loop.
                CuiObjectContainer tmpAddItemContainer = new CuiObjectContainer();
                foreach (CuiObject ChildItem in tmpCuiObj.mMenuAccelerators)
                {
                    if (ChildItem == null)
                        continue;

                    foreach (CuiObject ChildItemDest in mMenuAccelerators)
                    {
                        if (ChildItemDest == null)
                            continue;

                        mergeResult = ChildItemDest.merge(ChildItem, mctx);

                        if (mergeResult == eMergeResult.kOverrided)
                            break;
                    }

                    if(mergeResult != eMergeResult.kOverrided)
                        tmpAddItemContainer.add(ChildItem);
                }

                foreach (CuiObject ChildItem in tmpAddItemContainer)
                {
                    if (ChildItem == null)
                        continue;
                    mMenuAccelerators.add(ChildItem.wclone(Database));
                }
            }

            // Returns the result of the last merge call made, or kNotImplemented if no call ran.
            return mergeResult;
        }

        #region virtual interface of CuiObject
        /// <summary>
        /// Leaves cmds unchanged.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {

        }

        #endregion


        #region ICuiTreeNode
        /// <summary>
        /// The root cannot be renamed or copied.
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd { get { return false; } }
        [Browsable(false)]
        public override bool IsSupportCopyCmd { get { return false; } }
        [Browsable(false)]        
        public bool HasSubNode
        {
            get
            {
                // Reads the field into a local once and reports true only when the container holds
                // at least one entry.
                var accelerators = mMenuAccelerators;
                if (accelerators == null)
                {
                    return false;
                }

                if (accelerators.ChildCount > 0)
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
                var accelerators = mMenuAccelerators;
                if (accelerators == null)
                {
                    return 0;
                }

                return accelerators.ChildCount;
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when no container exists. Otherwise it builds a
        /// new list and, as a side effect, sets each child's data to its PropName and its
        /// ParentObject to this root; each entry is cast to MenuAccelerator by the foreach.
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                var accelerators = mMenuAccelerators;
                if (accelerators == null)
                {
                    return null;
                }

                List<ICuiTreeNode> accelList = new List<ICuiTreeNode>();
                foreach (MenuAccelerator element in accelerators)
                {
                    if (element == null)
                    {
                        continue;
                    }
                    element.setData(element.PropName);
                    element.ParentObject = this;

                    accelList.Add(element);
                }

                return accelList;
            }
        }
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get { return false; }
        }

        #endregion

        #region ICuiInformation
        /// <summary>
        /// Joins two resource strings with a blank line between them.
        /// </summary>
        public string Information
        {
            get
            {
                string strHeader = DbResourceUtil.GetString("ID_INFO3731");
                string strObject = DbResourceUtil.GetString("ID_INFO3732");
                string retStr = strHeader + "\n\n" + strObject;
                return retStr;
            }
        }

        public string InfoTitle
        {
            get
            {
                // Uses the same resource string that the constructor sets as display data.
                return DbResourceUtil.GetString("ID_INFO3730");
            }
        }
        #endregion


        #region ICuiAcceleratorCollection 
        /// <summary>
        /// Unlike SubNodeList, this returns an empty list when there is no container. It has the
        /// same side effects on each child's data and ParentObject.
        /// </summary>
        public List<ICuiAccelerator> AccelerateKeys
        {
            get
            {
                var accelerators = mMenuAccelerators;
                List<ICuiAccelerator> accelList = new List<ICuiAccelerator>();
                if (accelerators == null)
                {
                    return accelList;
                }

                foreach (MenuAccelerator element in accelerators)
                {
                    if (element == null)
                    {
                        continue;
                    }
                    element.setData(element.PropName);
                    element.ParentObject = this;
                    accelList.Add(element);
                }

                return accelList;
            }
        }

        /// <summary>
        /// Always AcceleratorKey.
        /// </summary>
        public eAcceleratorType TypeProp { get { return eAcceleratorType.AcceleratorKey; } }
        #endregion

    }		// AcceleratorRoot
}
