/*
 * Models the DigitizerButtonRoot element of a CUI document: a container of ButtonGroup children
 * plus the two XML schema namespace declarations. read rebuilds the group list from the filer.
 * write emits the element with its namespace attributes and then has each group write itself
 * beneath it. clone and copyFrom make deep copies into a given Database. AddSubElement,
 * insertCuiObject, RemoveSubElement and removeCuiObject all edit the same mButtonGroups container;
 * insertCuiObject and removeCuiObject also bump this object's modified revision, while
 * AddSubElement and RemoveSubElement do not.
 */
using System.Collections.Generic;
using ZwXML;

namespace RaltaRen
{
    public class DigitizerButtonRoot:CuiObject
    {
        /// <summary>
        /// Holds ButtonGroup children only. It stays null until read, copyFrom with sub-nodes,
        /// AddSubElement or insertCuiObject creates it, so ButtonGroups can return null and each
        /// user in this class checks for that first.
        /// </summary>
        protected CuiObjectContainer mButtonGroups;
        public System.Collections.IEnumerable ButtonGroups
        {
            get { return mButtonGroups; }
        }

        /// <summary>
        /// This default is kept for objects built in code. read replaces it with the file's
        /// attribute, or the same default when the attribute is missing, and write leaves the
        /// attribute out when the value is null.
        /// </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";
        public string XmlnsXsi
        {
            get { return mXmlnsXsi; }
            set { mXmlnsXsi = value; }
        }

        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";
        public string XmlnsXsd
        {
            get { return mXmlnsXsd; }
            set { mXmlnsXsd = value; }
        }

        public override bool IsContainer
        {
            get { return true; }
        }

        /// <summary>
        /// Copy and rename commands are turned off for this root node.
        /// </summary>
        public override bool IsSupportCopyCmd
        {
            get { return false; }
        }

        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="db">所属数据库对象</param>
        public DigitizerButtonRoot(Database db) : base(db)
        {
            mName = "DigitizerButtonRoot";
        }
       
        /// <summary>
        /// 从cui中读元素
        /// </summary>
        /// <param name="filer">对象</param>
        /// <param name="cc">转换过程中的上下文对象</param>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // Rewinds first so base.read and the attribute lookups below work on the document root
            // element, wherever earlier reads left the filer.
            filer.rewind();//将文件指针定位在根

            FilerStatus kRt = FilerStatus.kOk;
            if ((kRt = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return kRt;
            }

            mXmlnsXsi = filer.CurrentNode.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");//到达本对象的根
            mXmlnsXsd = filer.CurrentNode.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

            // A fresh container replaces any groups from a previous read, so reading twice does
            // not duplicate them. With no child nodes the root ends with an empty list and the
            // filer's status is returned.
            mButtonGroups = new CuiObjectContainer();
            ZwXML.Node subNode = filer.seekChild();//转到第一个子节点
            if (subNode == null)
            {
                return filer.Status;
            }
            while (subNode != null)//有子节点
            {
                // Only ButtonGroup children are parsed and any other child element is skipped. The
                // first group whose read fails stops the loop and its status is returned, leaving
                // the groups read so far in the list.
                if (subNode.Name == "ButtonGroup")//遇到子类节点
                {
                    ButtonGroup buttonGroup = new ButtonGroup(Database);//ButtonGroup
                    if ((kRt = buttonGroup.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return kRt;
                    }
                    mButtonGroups.add(buttonGroup);
                }
                subNode = filer.nextNode();
            }
            return kRt;
        }

        /// <summary>
        /// 向cui中写元素
        /// </summary>
        /// <param name="filer">对象</param>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            var node = filer.createAndAddNode("DigitizerButtonRoot", true);
            // Namespace declarations are written in the xmlns namespace; a null value leaves the
            // attribute out.
            if (mXmlnsXsi != null)
            {
                node.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
            }
            if (mXmlnsXsd != null)
            {
                node.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            }
            // Making the new element current makes each group's write add its node beneath this
            // root. Null entries in the list are skipped.
            filer.CurrentNode = node;
            if (mButtonGroups != null)
            {
                foreach (CuiObject item in mButtonGroups)
                {
                    if (item != null)
                    {
                        item.write(filer);
                    }
                }
            }
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            var obj = new DigitizerButtonRoot(db);
            obj.copyFrom(this, true);
            return obj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base call always gets true; bCopySubNode only decides below whether groups are
            // copied. Each group is cloned into this object's Database, so the copy shares no
            // group instance with the source.
            if (base.copyFrom(cuiObjSrc, true))
            {
                var root = cuiObjSrc as DigitizerButtonRoot;
                XmlnsXsd = root.XmlnsXsd;
                XmlnsXsi = root.XmlnsXsi;
                if (root.mButtonGroups != null&&bCopySubNode)
                {
                    mButtonGroups = new CuiObjectContainer();
                    foreach (CuiObject item in root.mButtonGroups)
                    {
                        if(item != null)
                        {
                            mButtonGroups.add(item.clone(Database));
                        }
                    }
                    
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 增加子节点
        /// </summary>
        /// <param name="subElement">增加的子节点</param>
        /// <param name="nIndex">下标</param>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // An nIndex of -1 means append. Values below -1, and anything that is not a
            // ButtonGroup, are ignored without error.
            if (subElement == null || nIndex < -1)
            {
                return;
            }

            if (!(subElement is ButtonGroup))
            {
                return;
            }

            if (mButtonGroups == null)
            {
                mButtonGroups = new CuiObjectContainer();
            }

            // Indexes past the end also append. Example: with three groups, nIndex 1 inserts
            // before the group at index 1, so the new one becomes index 1, while nIndex 5 appends
            // it as index 3.
            if (nIndex >= mButtonGroups.ChildCount || nIndex == -1)
            {
                mButtonGroups.add(subElement);
            }
            else
            {
                mButtonGroups.insertBefore(mButtonGroups[nIndex], subElement);
            }
        }

        /// <summary>
        /// 移除节点
        /// </summary>
        /// <param name="removeObj">移除的节点</param>
        /// <returns>是否移除</returns>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Returns false when the object is null, when no list exists yet or when the object is
            // not in it. The modified revision is left alone here; removeCuiObject adds that step.
            if (removeObj != null && mButtonGroups != null && mButtonGroups.contains(removeObj))
            {
                mButtonGroups.remove(removeObj);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 可否插入节点
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // Accepts by element name alone; bClone does not affect the answer.
            if (obj != null && obj.Name == "ButtonGroup")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 插入节点
        /// </summary>
        /// <param name="objRef">定位节点</param>
        /// <param name="obj">插入节点</param>
        /// <param name="bClone">是否为拷贝</param>
        /// <param name="bForward">是否为向前插入</param>
        /// <param name="menuCmdOp">深拷贝类型（1为新增2为修改）</param>
        /// <returns>是否插入</returns>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)//节点操作会修改版本号
        {
            if (mButtonGroups == null)
            {
                mButtonGroups = new CuiObjectContainer();
            }

            // With bClone the item inserted is a new copy whose own and child revisions are marked
            // changed. Otherwise obj itself is moved, so it is taken out of the list first to keep
            // it from appearing twice.
            CuiObject cloneObj = null;
            if (bClone)
            {
                cloneObj = obj.clone(this.Database);
                cloneObj.ChangeModifiedRev(true);
                cloneObj.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                mButtonGroups.remove(obj);
                cloneObj = obj;
            }

            // If objRef is not in the list, including when objRef is obj itself and was just
            // removed, the item is appended at the end.
            if (mButtonGroups.contains(objRef))
            {
                if (bForward)
                {
                    mButtonGroups.insertBefore(objRef, cloneObj);
                }
                else
                {
                    mButtonGroups.insertAfter(objRef, cloneObj);
                }
            }
            else
            {
                mButtonGroups.add(cloneObj);
            }

            // Marks this root as modified after every insert; the method returns true on every
            // path.
            ChangeModifiedRev(true);

            return true;
        }

        /// <summary>
        /// 移除节点
        /// </summary>
        /// <param name="obj">移除的节点</param>
        /// <returns>是否移除</returns>
        public override bool removeCuiObject(CuiObject obj)
        {
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // Adds no entries, so this node offers no context menu commands.
            return;
        }
    }
}
