/*
 * Models the root ScreenMenuRoot element: a list of ScreenMenu children plus the xsi and xsd
 * namespace declarations. read takes the namespace attributes, falling back to the standard XML
 * Schema URIs, and rebuilds the menu list from ScreenMenu child elements. write emits the root
 * with both declarations and then each menu. copyFrom copies the declarations and deep-clones the
 * menus when bCopySubNode is set. The tree-editing overrides accept only ScreenMenu objects and
 * mark the root modified after an insert or a successful remove.
 */
using System.Collections;
using ZwXML;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace RaltaRen
{
    /// <summary>
    /// 菜单根节点(工作空间显示的菜单根节点)
    /// </summary>
    public class ScreenMenuRoot : CuiObject
    {
        /// <summary>
        /// Stays null until read, a copy or an insert creates it; until then ScreenMenus returns
        /// null.
        /// </summary>
        protected CuiObjectContainer mScreenMenus;

        /// <summary>
        /// 屏幕菜单集
        /// </summary>
        public IEnumerable ScreenMenus
        {
            get { return mScreenMenus; }
        }

        /// <summary>
        /// These defaults match the fallbacks in read, so a root built in code still declares the
        /// schema namespaces.
        /// </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// XMLSchema-instance
        /// </summary>
        public string XmlnsXsi
        {
            get { return mXmlnsXsi; }
            set { mXmlnsXsi  = value; }
        }

        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";

        /// <summary>
        /// XMLSchema
        /// </summary>
        public string XmlnsXsd
        {
            get { return mXmlnsXsd;  }
            set { mXmlnsXsd = value; }
        }

        /// <summary>
        /// 是否是容器（菜单和菜单项不是容器【已包含在菜单栏菜单项】，目前只有菜单栏与菜单栏子菜单项是）
        /// </summary>
        public override bool IsContainer
        {
            get { return true; }
        }

        public ScreenMenuRoot(Database db)  : base(db)
        {
            mName = "ScreenMenuRoot";
        }

        /// <summary>
        /// 读取cui形成内存对象
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fStatus = FilerStatus.kOk;
            if ((fStatus = base.read(filer, cc)) != FilerStatus.kOk)
                return fStatus;
            // Missing declarations fall back to the same standard URIs as the field defaults.
            mXmlnsXsi = filer.CurrentNode.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            mXmlnsXsd = filer.CurrentNode.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            // The list is replaced before children are read, so reading yields only the menus in
            // this element, and an empty list when there are none.
            mScreenMenus = new CuiObjectContainer();
            Node child = filer.seekChild(1);
            if (child == null)
                return filer.Status;
            for (; child != null; child = filer.nextNode())
            {
                // Only ScreenMenu children are kept; any other element is skipped.
                if (child.Name == "ScreenMenu")
                {
                    ScreenMenu screenMenu = new ScreenMenu(Database);
                    if ((fStatus = screenMenu.read(filer, cc)) != FilerStatus.kOk)
                        return fStatus;
                    mScreenMenus.add(screenMenu);
                }
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 写入cui
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("ScreenMenuRoot", true);
            // Both declarations are set in the reserved xmlns namespace, which the XML namespace
            // rules require for attributes with the xmlns prefix.
            node.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
            node.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            // Making the root current places each ScreenMenu element inside it.
            filer.CurrentNode = node;
            if (mScreenMenus != null)
            {
                foreach (CuiObject child in mScreenMenus)
                {
                    if (child != null)
                    {
                        child.write(filer);
                    }
                }
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <param name="db">新克隆对象所属的数据库</param>
        /// <returns></returns>
        public override CuiObject clone(Database db)
        {
            if (null == db)
            {
                return null;
            }
            ScreenMenuRoot newObj = new ScreenMenuRoot(db);
            newObj.copyFrom(this, true);
            return newObj;
        }

        /// <summary>
        /// 拷贝属性
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <param name="bCopySubNode"></param>
        /// <returns></returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc, true))
                return false;
            // cuiObjSrc must be a ScreenMenuRoot, because the as-cast yields null for other types.
            ScreenMenuRoot src = cuiObjSrc as ScreenMenuRoot;
            //属性拷贝
            XmlnsXsi = src.XmlnsXsi;
            XmlnsXsd = src.XmlnsXsd;

            // 子节点集合不为空，深度clone
            if (null != src.mScreenMenus && bCopySubNode)
            {
                // This runs only with bCopySubNode set; otherwise this root keeps its own menu
                // list. Menus whose clone returns null are dropped.
                mScreenMenus = new CuiObjectContainer();
                foreach (CuiObject child in src.mScreenMenus)
                {
                    if (child != null)
                    {
                        CuiObject col_menu = null;
                        if ((col_menu = child.clone(Database)) != null)
                        {
                            mScreenMenus.add(col_menu);
                        }
                    }
                }
            }
            return true;
        }




        /// <summary>
        /// 增加子元素
        /// </summary>
        /// <param name="subElement"></param>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // Uses the same index rule as ImageMenu.AddSubElement: -1, or any index at or past the
            // count, appends. For example, index 5 with two menus appends, while 0 puts the new
            // menu first. Only ScreenMenu objects are accepted.
            if (null == subElement || nIndex < -1)
                return;
            // 子节点类型不符
            if (!(subElement is ScreenMenu))
                return;
            //子节点集合为空，初始化集合
            if (null == mScreenMenus)
                mScreenMenus = new CuiObjectContainer();
            //插入子节点
            if (nIndex >= mScreenMenus.ChildCount || -1 == nIndex)
                mScreenMenus.add(subElement);
            else
                mScreenMenus.insertBefore(mScreenMenus[nIndex], subElement);
        }

        /// <summary>
        /// 删除子元素
        /// </summary>
        /// <param name="removeObj"></param>
        /// <returns></returns>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // 子节点集合中，移除，返回成功
            if (null != removeObj && null != mScreenMenus && mScreenMenus.contains(removeObj))
            {
                // Returns true only when the menu was in the list; removeCuiObject uses this to
                // decide whether to mark the root modified.
                mScreenMenus.remove(removeObj);
                return true;
            }
            //没有则返回失败
            return false;
        }

        /// <summary>
        /// 判断是否可以插入目标对象
        /// </summary>
        /// <param name="obj">目标插入对象</param>
        /// <param name="bClone">插入后是否需要克隆</param>
        /// <returns></returns>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
                return false;
            // The answer depends only on Name; bClone is ignored.
            if (obj.Name == "ScreenMenu")
                return true;

            return false;
        }

        /// <summary>
        /// 插入目标对象
        /// </summary>
        /// <param name="objRef">插入位置</param>
        /// <param name="obj">插入目标对象</param>
        /// <param name="bClone">插入后是否需要克隆</param>
        /// <param name="bForward">插入位置前还是后</param>
        /// <param name="menuCmdOp">菜单命令操作类型</param>
        /// <returns></returns>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            // obj must be non-null when bClone is set, since clone is called on it.
            if (mScreenMenus == null)
                mScreenMenus = new CuiObjectContainer();
            CuiObject target = null;
            if (bClone)
            {
                // Copies with clone rather than wclone, unlike ImageMenu.insertCuiObject.
                target = obj.clone(Database);
            }
            else
            {
                // Removing obj first makes a move within the root a reposition. If objRef is obj
                // itself, it is then no longer found, and the menu is appended at the end.
                mScreenMenus.remove(obj);
                target = obj;
            }
            if (mScreenMenus.contains(objRef))
            {
                if (bForward)
                    mScreenMenus.insertBefore(objRef, target);
                else
                    mScreenMenus.insertAfter(objRef, target);
            }
            else
            {
                mScreenMenus.add(target);
            }
            // Every insert marks the root modified and reports success.
            ChangeModifiedRev(true);
            return true;

        }

        /// <summary>
        /// 删除目标对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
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
        /// 获取菜单命令
        /// </summary>
        /// <param name="cmds"></param>
        public override void getMenuCommands(System.Collections.Generic.List<CuiObjectMenuCommand> cmds)
        {

        }
    }
}
