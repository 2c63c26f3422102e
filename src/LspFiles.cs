/*
 * Models a collection node that holds references to LISP files, and the single file reference it
 * contains, as nodes in a tree of customization objects. LSPFiles keeps its LSPFile children in
 * one CuiObjectContainer that is created on demand by read, AddSubElement, insertCuiObject or
 * copyFrom. It hands the children to the tree with each child's display text set to its bare file
 * name. read turns an LSPFiles XML element into one LSPFile per child node. write emits the
 * element with its namespace attributes, and each child appends itself and then returns the filer
 * to the parent. Edits go through AddSubElement, insertCuiObject and removeCuiObject; the last two
 * also change the modified revision.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;


namespace RaltaRen
{
    /// <summary>
    /// LSPFiles类
    /// </summary>
    public class LSPFiles : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        #region -----------------param------------------
        /// <summary>
        /// 所引用的Lisp文件数据集合
        /// </summary>
        protected CuiObjectContainer mLISPFiles;

        /// <summary>
        /// Xml架构实例
        /// </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// Xml架构
        /// </summary>
        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";
        #endregion

        #region ------overrideicontree-------

        /// <summary>
        /// 是否有子节点
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // True only when the container exists and holds at least one element, so a
                // container that was created and then emptied reports no children.
                if ((mLISPFiles != null) && (mLISPFiles.ChildCount > 0))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 获取子节点数目
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                // A null container means no file was ever added or read, so zero is returned
                // instead of throwing.
                if (mLISPFiles == null)
                {
                    return 0;
                }
                return mLISPFiles.ChildCount;
            }
        }

        /// <summary>
        /// 子节点列表
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                // Returns null when the container was never created, but an empty list when it
                // exists with no elements, so callers must handle both results.
                if (mLISPFiles != null)
                {
                    List<ICuiTreeNode> subNodes = new List<ICuiTreeNode>();
                    // The foreach casts every element to LSPFile; AddSubElement and
                    // insertCuiObject admit only LSPFile objects, which keeps the cast valid for
                    // what they add.
                    foreach (LSPFile obj in mLISPFiles)
                    {
                        if (obj != null)
                        {
                            // Resets each child's display data on every call to the file-name part
                            // of its path, so a path ending in lisp/tools.lsp is shown as
                            // tools.lsp. A child whose path has changed is relabelled the next
                            // time this list is built.
                            obj.setData(Path.GetFileName(obj.LSPFilePath));
                            subNodes.Add(obj);
                        }
                    }
                    return subNodes;
                }
                return null;
            }
        }

        /// <summary>
        /// 获取或设置是否可以在属性列表中显示
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            // Always false, so the collection node itself is kept out of the property grid.
            get { return false; }
        }
        #endregion

        #region ------overrideicuidata-------

        /// <summary>
        /// 信息
        /// </summary>
        public string Information
        {
            get
            {
                // The information text is two resource strings joined by a blank line, looked up
                // again on every read.
                string resourceString = DbResourceUtil.GetString("ID_INFO3734");
                string DefaultDescription = DbResourceUtil.GetString("ID_INFO3735");
                string result = resourceString + "\n\n" + DefaultDescription;
                return result;
            }
        }

        /// <summary>
        /// 信息标题
        /// </summary>
        public string InfoTitle
        {
            get
            {
                // Uses the same resource key as the constructor's display data, so the title and
                // the tree label share one text.
                string result = DbResourceUtil.GetString("ID_INFO3733");
                return result;
            }
        }
        #endregion

        #region ------overridecuiobject-------
        /// <summary>
        /// 获取或设置XmlnsXsi的值
        /// </summary>
        public string XmlnsXsi
        {
            get { return mXmlnsXsi; }
            set { mXmlnsXsi = value; }
        }

        /// <summary>
        /// 获取或设置XmlnsXsd的值
        /// </summary>
        public string XmlnsXsd
        {
            get { return mXmlnsXsd; }
            set { mXmlnsXsd = value; }
        }

        /// <summary>
        /// Lisp文件集合
        /// </summary>
        public IEnumerable LISPFiles
        {
            // Exposes the raw container, which is null until the first child is added, inserted,
            // read or copied.
            get { return mLISPFiles; }
        }

        /// <summary>
        /// 获取是否为容器类型
        /// </summary>
        public override bool IsContainer
        {
            get { return true; }
        }

        /// <summary>
        /// 是否支持重命名操作
        /// </summary>
        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }

        /// <summary>
        /// 支持复制
        /// </summary>
        public override bool IsSupportCopyCmd
        {
            get { return false; }
        }
        #endregion

        public LSPFiles(Database db)
            : base(db)
        {
            // The fixed name identifies this object kind; the tree label comes separately from the
            // resource string set just below.
            mName = "LSPFiles";
            setData(DbResourceUtil.GetString("ID_INFO3733"));
        }

        #region ---------virtualfunction---------

        /// <summary>
        /// 从文件中读取该对象数据
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus ret = FilerStatus.kOk;

            // The filer is rewound before the base class reads the element's common data. The node
            // returned here is not used, because childNode is reassigned by seekChild below.
            ZwXML.Node childNode = filer.rewind();

            if ((ret = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return ret;
            }

            // When the namespace declarations are absent they fall back to the standard XML Schema
            // URIs, so a file without them is written back with those defaults.
            mXmlnsXsi = filer.CurrentNode.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            mXmlnsXsd = filer.CurrentNode.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

            // Moves to the first child element; if there is none, the collection stays as it was
            // and the filer's own status is returned.
            childNode = filer.seekChild();
            if (childNode == null)
            {
                return filer.Status;
            }

            // The first child is read on its own so that the container is only created after one
            // child has been read successfully. A failure here leaves mLISPFiles untouched.
            LSPFile tmp = new LSPFile(Database);
            ret = tmp.read(filer, cc);
            if (ret != FilerStatus.kOk)
            {
                return ret;
            }

            // Replaces any existing container, so reading into an object that already holds files
            // discards the old list.
            mLISPFiles = new CuiObjectContainer();
            mLISPFiles.add(tmp);

            // Each further sibling becomes one LSPFile. Reading stops at the first child that
            // fails, keeps the children read before it, and returns that child's failure status.
            while ((childNode = filer.nextNode()) != null)
            {
                tmp = new LSPFile(Database);
                ret = tmp.read(filer, cc);
                if (ret != FilerStatus.kOk)
                {
                    break;
                }
                mLISPFiles.add(tmp);
            }
            return ret;
        }


        /// <summary>
        /// 产出xml数据
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Creates the LSPFiles element. The namespace attributes are set under the standard
            // xmlns namespace URI so they come out as namespace declarations, and each one is
            // skipped when its value is null.
            ZwXML.Node dependenciesNode = filer.createAndAddNode("LSPFiles",true);
            if (mXmlnsXsi != null)
            {
                dependenciesNode.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
            }
            if (mXmlnsXsd != null)
            {
                dependenciesNode.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            }

            // Making the new element current lets each child's write add its node beneath it;
            // LSPFile.write then seeks back to this element, so the next sibling lands in the same
            // place.
            filer.CurrentNode = dependenciesNode;

            FilerStatus ret = FilerStatus.kOk;

            if (mLISPFiles != null)
            {
                // Null elements are skipped; the returned status is that of the last child
                // written, or kOk when there are no children.
                foreach (CuiObject obj in mLISPFiles)
                {
                    if (obj != null)
                    {
                        ret = obj.write(filer);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override CuiObject clone(Database db)
        {
            LSPFiles obj = new LSPFiles(db);
            if (obj == null)
            {
                return null;
            }
            // The copy is created in the target database, and copyFrom rebuilds its children as
            // clones owned by that database.
            obj.copyFrom(this,true);
            return obj;
        }

        /// <summary>
        /// 复制函数
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base copy always runs with sub-node copying switched on, whatever bCopySubNode
            // says; the flag only governs the file list below.
            if (base.copyFrom(cuiObjSrc, true) == false)
            {
                return false;
            }

            LSPFiles dpd = cuiObjSrc as LSPFiles;

            // When the source has no list, or bCopySubNode is false, this object's existing list
            // is left as it was; otherwise it is replaced by a new container.
            if (dpd.mLISPFiles != null & bCopySubNode)
            {
                mLISPFiles = new CuiObjectContainer();
                foreach (CuiObject obj in dpd.mLISPFiles)
                {
                    if (obj != null)
                    {
                        // Each child is cloned into this object's database rather than shared, so
                        // edits to the copy never reach the source's LSPFile objects. A clone that
                        // comes back null is dropped.
                        CuiObject cloneObj = obj.clone(Database);
                        if (cloneObj != null)
                        {
                            mLISPFiles.add(cloneObj);
                        }
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// 添加一个子对象
        /// </summary>
        /// <param name="subElement">要添加的子对象</param>
        /// <param name="nIndex">子对象添加第几位（默认末尾添加）</param>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // 参数检查
            if (subElement == null || nIndex < -1)
            {
                // Null elements and indices below -1 are ignored without any error being reported.
                return;
            }
            // 检查能否添加这个子控件
            if (!(subElement is LSPFile))
            {
                // Only LSPFile objects are accepted; an object of any other type is dropped
                // without notice.
                return;
            }
            // 默认能够添加
            if (mLISPFiles == null)
            {
                mLISPFiles = new CuiObjectContainer();
            }
            // 判断当前位置是否越界
            if (nIndex >= mLISPFiles.ChildCount || nIndex == -1)
            {
                // An index of -1, or any index at or past the end, appends. For example, with
                // three files an index of 5 adds the new file as the fourth.
                mLISPFiles.add(subElement);
            }
            else
            {
                // A smaller index inserts before the file currently at that position, so with
                // three files index 1 makes the new file the second one.
                mLISPFiles.insertBefore(mLISPFiles[nIndex], subElement);
            }
        }

        /// <summary>
        /// 删除一个子对象
        /// </summary>
        /// <param name="removeObj">要删除的子对象</param>
        /// <returns></returns>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null)
            {
                if (mLISPFiles != null && mLISPFiles.contains(removeObj))
                {
                    // Removal succeeds only for an object found in this container. Unlike
                    // removeCuiObject, this method does not change the modified revision.
                    mLISPFiles.remove(removeObj);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否可以插入命令对象到自身
        /// </summary>
        /// <param name="obj">被判断的对象</param>
        /// <param name="bClone">是否克隆</param>
        /// <returns></returns>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // Acceptance depends only on the object's type; bClone is not consulted, and the
            // position is left to insertCuiObject.
            if (obj != null && obj is LSPFile)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 插入命令对象到自身的指定位置
        /// </summary>
        /// <param name="objRef">指定插入的对象</param>
        /// <param name="objUid"></param>
        /// <param name="bClone">是否克隆</param>
        /// <param name="bForward">插入位置</param>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            // Null and non-LSPFile objects are rejected before the container is created, so a
            // refused insert never allocates it.
            if (obj == null || !(obj is LSPFile))
            {
                return false;
            }

            if (mLISPFiles == null)
            {
                mLISPFiles = new CuiObjectContainer();
            }

            CuiObject objClone = null;
            if (bClone)
            {
                // wclone gives the copy a newly generated UID so it cannot clash with the
                // original. The copy and its sub-nodes are then marked as changed.
                objClone = obj.wclone(Database);

                // there is no a parent node when remove
                objClone.ChangeModifiedRev(true);

                objClone.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                // Without cloning, the object is moved. It is taken out of this container first,
                // so inserting it again next to objRef cannot leave a duplicate.
                bool bRmveFlag = mLISPFiles.remove(obj);
                objClone = obj;
                // If the object was not in this container and the operation is a drop, a uniquely
                // identified copy is inserted instead of the dropped object itself. That copy's
                // revisions are marked as changed, as on the clone path.
                if (!bRmveFlag && menuCmdOp == CuiMenuCmdOp.kDropOp)
                {
                    objClone = obj.wclone(Database);

                    // there is no a parent node when remove
                    objClone.ChangeModifiedRev(true);

                    objClone.ChangeSubNodesModifiedRev(true);
                }
            }

            // bForward places the object before objRef and false places it after. When objRef is
            // not in this container, including when it is the moved object itself, the object is
            // appended.
            if (mLISPFiles.contains(objRef))
            {
                if (bForward)
                {
                    mLISPFiles.insertBefore(objRef, objClone);
                }
                else
                {
                    mLISPFiles.insertAfter(objRef, objClone);
                }
            }
            else
            {
                mLISPFiles.add(objClone);
            }
            // The collection's own revision is changed after every successful insert.
            ChangeModifiedRev();
            return true;
        }

        /// <summary>
        /// 移除某个指定的子对象
        /// </summary>
        /// <param name="objCui"></param>
        /// <returns></returns>
        public override bool removeCuiObject(CuiObject obj)
        {
            // Delegates the lookup and removal to RemoveSubElement, and adds the revision change
            // only when something was actually removed.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Lisp文件是否存在当前集合中
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <param name="bCmpFullPath"></param>
        /// <returns></returns>
        public bool isLSPFileExist(string strFilePath, bool bCmpFullPath = true)
        {
            // A null or empty path, or a list that was never created, yields false without
            // scanning.
            if (string.IsNullOrEmpty(strFilePath) || mLISPFiles == null)
            {
                return false;
            }
            foreach (LSPFile lspfile in mLISPFiles)
            {
                // Entries with a null or empty path are skipped and never match.
                if (null != lspfile && !string.IsNullOrEmpty(lspfile.LSPFilePath))
                {
                    if (bCmpFullPath)
                    {
                        // The comparison ignores case under the current culture, so x.LSP and
                        // x.lsp count as the same file.
                        if (lspfile.LSPFilePath.Equals(strFilePath, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // With bCmpFullPath false, only file names are compared, so dir1/x.lsp
                        // matches a stored dir2/X.LSP. A path ending in a separator has an empty
                        // name and never matches.
                        string strFileName = System.IO.Path.GetFileName(strFilePath);
                        string strLSPFileName = System.IO.Path.GetFileName(lspfile.LSPFilePath);
                        if (!string.IsNullOrEmpty(strFileName) && !string.IsNullOrEmpty(strLSPFileName) &&
                            strFileName.Equals(strLSPFileName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 通过文件名返回对应的Lisp文件的对象
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public LSPFile getLSPFileByName(string strFileName)
        {
            // Unlike isLSPFileExist, the argument is compared exactly as given, so callers must
            // pass a bare file name; a value that includes a directory finds nothing.
            if (string.IsNullOrEmpty(strFileName) || mLISPFiles == null)
            {
                return null;
            }
            // Returns the first entry whose file name matches, ignoring case, so later entries
            // with the same name cannot be reached through this method.
            foreach (LSPFile lspfile in mLISPFiles)
            {
                if (null != lspfile && !string.IsNullOrEmpty(lspfile.LSPFilePath))
                {
                    string strLSPFileName = Path.GetFileName(lspfile.LSPFilePath);
                    if (!string.IsNullOrEmpty(strLSPFileName) &&
                        strLSPFileName.Equals(strFileName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return lspfile;
                    }
                }
            }
            return null;
        }
        #endregion

        #region ---------override---------

        /// <summary>
        /// 获得右键菜单命令集合
        /// </summary>
        /// <param name="cmds">右键菜单命令集合</param>
        /// <returns></returns>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            if (cmds == null)
            {
                return;
            }

            // The collection node offers only the load command, built around this collection.
            LoadLispFileMenuCmd loadLispFileCmd = new LoadLispFileMenuCmd(this);
            cmds.Add(loadLispFileCmd);
        }
        #endregion
    }

    /// <summary>
    /// LSPFile类
    /// </summary>
    public class LSPFile : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        #region ------overrideicontree-------

        /// <summary>
        /// 是否有子节点
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode { get { return false; } }

        /// <summary>
        /// 获取子节点数目
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount { get { return 0; } }

        /// <summary>
        /// 子节点列表
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            // A single file reference is a leaf: it reports no children and a null sub-node list.
            get { return null; }
        }

        /// <summary>
        /// 获取或设置是否可以在属性列表中显示
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get { return false; }
        }
        #endregion

        #region ------overrideicuidata-------

        /// <summary>
        /// 信息
        /// </summary>
        public string Information
        {
            get
            {
                // No information text or title is provided for a single file.
                return null;
            }
        }

        /// <summary>
        /// 信息标题
        /// </summary>
        public string InfoTitle
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region ------overridecuiobject-------
        /// <summary>
        /// 获取或设置Lisp文件的路径名称
        /// </summary>
        public string LSPFilePath
        {
            // The path is kept in the inherited mValue field rather than in a field of this class.
            get { return mValue; }
            set { mValue = value; }
        }

        /// <summary>
        /// 是否支持重命名操作
        /// </summary>
        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }

        /// <summary>
        /// 支持复制
        /// </summary>
        public override bool IsSupportCopyCmd
        {
            get { return false; }
        }

        #endregion
        public LSPFile(Database db)
            : base(db)
        {
            // No display data is set here; LSPFiles.SubNodeList sets it to the file name when the
            // tree list is built.
            mName = "LSPFile";
        }


        #region ---------virtualfunction---------

        /// <summary>
        /// 从文件中读取该对象数据
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus ret = FilerStatus.kOk;

            // The base class reads the common data first, and a failure there is returned before
            // the path is touched.
            if ((ret = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return ret;
            }

            ZwXML.Node xmlnode = filer.CurrentNode;

            if (xmlnode == null)
            {
                return filer.Status;
            }

            // The element's text content becomes the path. The filer position is not moved, which
            // leaves LSPFiles.read to advance with nextNode.
            LSPFilePath = xmlnode.Content;

            return filer.Status;
        }


        /// <summary>
        /// 产出xml数据
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The path is written as the element's text content; a null path leaves the element
            // empty.
            ZwXML.Node xmlNode = filer.createAndAddNode("LSPFile", false);
            if (LSPFilePath != null)
            {
                xmlNode.Content = LSPFilePath;
            }

            filer.CurrentNode = xmlNode;

            // Seeking back to the owner returns the filer to the parent LSPFiles element, so the
            // next sibling's write adds to the parent rather than nesting inside this element.
            filer.seekOwner();

            return filer.Status;
        }


        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override CuiObject clone(Database db)
        {
            // clone keeps the identity copied by the base class, while wclone below asks for a
            // uniquely identified copy, which is what LSPFiles.insertCuiObject uses.
            LSPFile obj = new LSPFile(db);
            obj.copyFrom(this, true);
            return obj;
        }

        /// <summary>
        /// 复制函数
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // Everything is left to the base copy with sub-node copying on; bCopySubNode is
            // ignored because a file reference has no children.
            if (base.copyFrom(cuiObjSrc, true) == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 克隆（绝对唯一对象，其中的 UID 的值是通过系统随机生成的）
        /// </summary>
        /// <returns></returns>
        public override CuiObject wclone(Database db)
        {
            LSPFile obj = new LSPFile(db);
            // The copy is built through wcopyFrom, which defers entirely to the base class.
            obj.wcopyFrom(this);
            return obj;
        }

        /// <summary>
        /// 绝对唯一复制函数
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc) == true)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region ---------override---------

        /// <summary>
        /// 获得右键菜单命令集合
        /// </summary>
        /// <param name="cmds">右键菜单命令集合</param>
        /// <returns></returns>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            if (cmds == null)
            {
                return;
            }

            // A single file offers load, unload and delete, in that order.
            LoadLispFileMenuCmd loadLispMenuCmd = new LoadLispFileMenuCmd(this);
            cmds.Add(loadLispMenuCmd);

            UnLoadLispFileMenuCmd unloadLispMenuCmd = new UnLoadLispFileMenuCmd(this);
            cmds.Add(unloadLispMenuCmd);

            DeleteMenuCmd deleteCmd = new DeleteMenuCmd(this);
            cmds.Add(deleteCmd);
        }
        #endregion
    }
}
