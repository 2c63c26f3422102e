/*
 * Models a "ScreenMenuItem" element that holds an optional ModifiedRev, a list of DisplayName
 * children and an ordered list of MenuItem children, along with BlankLine and UID attributes. read
 * rebuilds both lists from the child nodes in document order and skips unknown names. write emits
 * ModifiedRev first, then the display names, then the menu items. The editing methods accept and
 * remove only MenuItem objects, and insertCuiObject and removeCuiObject record each change through
 * ChangeModifiedRev. copyFrom deep-clones both lists when bCopySubNode is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// 屏幕菜单项
    /// </summary>
    public class ScreenMenuItem : CuiObject
    {
        /// <summary>
        /// Filled only by read or copyFrom. AddSubElement never adds to it, so display names come
        /// only from a file or a copy.
        /// </summary>
        protected CuiObjectContainer mDisplayNames;


        /// <summary>
        /// 菜单命令集合
        /// </summary>
        protected CuiObjectContainer mMenuItems;

        /// <summary>
        /// 菜单命令
        /// </summary>
        public IEnumerable MenuItems { get { return mMenuItems; } }

        /// <summary>
        /// Both enumerables return the containers themselves, so they are null until read or
        /// copyFrom has created them.
        /// </summary>
        public IEnumerable DisplayNames { get { return mDisplayNames; } }

        /// <summary>
        /// Defaults to true, the same value read falls back to when BlankLine is missing.
        /// </summary>
        protected bool mbBlankLine = true;

        public bool BlankLine { get { return mbBlankLine; } set { mbBlankLine = value; } }

        /// <summary>
        /// Reports true so callers treat this element as one that holds children.
        /// </summary>
        public override bool IsContainer { get { return true; } }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="db"></param>
        public ScreenMenuItem(Database db) : base(db)
        {
            mName = "ScreenMenuItem";
        }
        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer,ConvertContext cc)
        {
            FilerStatus _status = FilerStatus.kOk;
            //读取标签元素
            _status = base.read(filer, cc);
            if (_status != FilerStatus.kOk)
            {
                return _status;
            }
            //读取属性
            this.mbBlankLine = Convert.ToBoolean(filer.CurrentNode.getAttribute("BlankLine", "true"));
            UID = filer.CurrentNode.getAttribute("UID");

            //初始化菜单命令集合
            this.mMenuItems = new CuiObjectContainer();

            // Together with the menu-item list just above, this container is replaced on every
            // read, so reading again never appends to old children.
            this.mDisplayNames = new CuiObjectContainer();

            // seekChild(1) positions the filer on the first child. The loop then hands the filer
            // to each child's read while it sits on that node and steps to siblings with nextNode.
            ZwXML.Node node = filer.seekChild(1);
            // With no children, filer.Status is returned without seekOwner, and both containers
            // are left empty.
            if (node == null)
            {
                return filer.Status;
            }

            while (node != null)
            {
                // Only one revision is kept: a second ModifiedRev node replaces the first.
                if (node.Name == "ModifiedRev")
                {
                    //读取修订信息
                    this.mModifiedRev = new ModifiedRev(Database);
                    if ((_status = mModifiedRev.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return _status;
                    }
                }
                else if (node.Name == "DisplayName")
                {
                    DisplayName tmp = new DisplayName(Database);
                    if ((_status = tmp.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return _status;
                    }
                    this.mDisplayNames.add(tmp);
                }
                else if (node.Name == "MenuItem")
                {
                    MenuItem tmp = new MenuItem(Database);
                    if ((_status = tmp.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return _status;
                    }
                    this.mMenuItems.add(tmp);
                }
                // Nodes with any other name are skipped without error and will not be written
                // back.
                node = filer.nextNode();
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            //1.创建并添加当前节点
            Node node = filer.createAndAddNode("ScreenMenuItem", false);
            //2.设置属性
            node.setAttribute("BlankLine", null, mbBlankLine.ToString().ToLower());
            node.setAttribute("UID", null, UID.ToString());

            //3.设置当前节点进行读取子节点
            filer.CurrentNode = node;
            //添加必须的元素 <ModifiedRev>元素
            if (this.ModifiedRev == null)
            {
                // A ModifiedRev is created on demand and stored on this instance, so every written
                // ScreenMenuItem carries one even if none was read, and write changes the object's
                // state.
                this.mModifiedRev = new ModifiedRev(Database);
            }
            if (this.mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }

            // Children are written in a fixed order, display names before menu items, whatever
            // their order in the file that was read.
            if (mDisplayNames != null)
            {
                foreach (CuiObject cuibj in mDisplayNames)
                {
                    if (cuibj == null)
                    {
                        continue;
                    }
                    cuibj.write(filer);
                }
            }

            if (mMenuItems != null)
            {
                foreach (CuiObject cuibj in mMenuItems)
                {
                    if (cuibj == null)
                    {
                        continue;
                    }
                    cuibj.write(filer);
                }
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            ScreenMenuItem obj = new ScreenMenuItem(db);
            obj.copyFrom(this);
            return obj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            ScreenMenuItem src = cuiObjSrc as ScreenMenuItem;
            this.BlankLine = src.BlankLine;
            this.UID = src.UID;
            // The revision is cloned into this object's Database. If the source has none, the
            // target keeps whatever revision it already had.
            if (src.ModifiedRev != null)
            {
                this.ModifiedRev = src.ModifiedRev.clone(Database) as ModifiedRev;
            }
            // & evaluates both bool operands with no side effects, so it acts like &&. With
            // bCopySubNode false, this object's lists are left untouched, not cleared.
            if (src.mDisplayNames != null & bCopySubNode)
            {
                this.mDisplayNames = new CuiObjectContainer();
                foreach (CuiObject cuiobj in src.mDisplayNames)
                {
                    CuiObject target = null;
                    if (cuiobj != null)
                    {
                        // Each child is cloned into this object's Database. Null children and
                        // failed clones are dropped, so the copy can have fewer items than the
                        // source.
                        target = cuiobj.clone(Database);
                        if (target != null)
                        {
                            this.mDisplayNames.add(target);
                        }
                    }
                }
            }
            if (src.mMenuItems != null & bCopySubNode)
            {
                this.mMenuItems = new CuiObjectContainer();
                foreach (CuiObject cuiobj in src.mMenuItems)
                {
                    CuiObject target = null;
                    if (cuiobj != null)
                    {
                        target = cuiobj.clone(Database);
                        if (target != null)
                        {
                            this.mMenuItems.add(target);
                        }
                    }
                }
            
            }

            return true;
        }

        /// <summary>
        /// Null input, an index below -1, or anything that is not a MenuItem is ignored without
        /// error. Example with 3 items: nIndex 1 goes before the current second item and takes
        /// index 1, while nIndex 3, 7 or -1 appends.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null)
                return;
            if (nIndex < -1)
                return;
            if (!(subElement is MenuItem))
                return;
            if (mMenuItems == null)
                mMenuItems = new CuiObjectContainer();
            if (nIndex >= mMenuItems.ChildCount || nIndex == -1)
            {
                mMenuItems.add(subElement);
                return;
            }
            // The item now at nIndex is the reference, so the new one takes its position and
            // shifts it right.
            mMenuItems.insertBefore(mMenuItems[nIndex], subElement);
            return;
        }

        /// <summary>
        /// Only the menu-item list is searched, so a DisplayName passed in returns false.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null && mMenuItems != null && mMenuItems.contains(removeObj))
            {
                mMenuItems.remove(removeObj);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The check is on Name, not on type, and bClone plays no part in it.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj.Name == "MenuItem")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// With bClone true, a clone made by clone (not wclone) is inserted and the original stays
        /// where it was. With false, obj itself is moved. bForward chooses before or after objRef,
        /// and an objRef not in the list means append. The method returns true once the item is
        /// placed.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true,
            CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mMenuItems == null)
                mMenuItems = new CuiObjectContainer();


            CuiObject objRet = null;
            if (bClone)
            {
                objRet = obj.clone(Database);
            }
            else
            {
                // Removal happens before objRef is looked up, so if objRef is obj itself, it is no
                // longer found and the item moves to the end.
                mMenuItems.remove(obj);
                objRet = obj;
            }

            if (mMenuItems.contains(objRef))
            {
                if (bForward)
                {
                    mMenuItems.insertBefore(objRef, objRet);
                }
                else
                {
                    mMenuItems.insertAfter(objRef, objRet);
                }
            }
            else
            {
                mMenuItems.add(objRet);
            }

            // The revision is marked here and in removeCuiObject only; AddSubElement and
            // RemoveSubElement do not mark it.
            ChangeModifiedRev(true);
            return true;
        }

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
        /// Leaves cmds unchanged, and the MenuItem children are not visited here.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
        }
    }
}
