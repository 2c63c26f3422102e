/*
 * Models an image menu: a container of ImageMenuItem entries plus aliases, a DialogTitle, a
 * Description and a ModifiedRev, read from and written to an ImageMenu XML element. read rebuilds
 * both collections from child elements, choosing a type by element name and skipping unknown
 * names, and write emits them back in a fixed order. clone and copyFrom duplicate with the same
 * UIDs and copy items only when bCopySubNode is set. wclone and wcopyFrom always copy items and
 * request fresh copies down the tree. The insert and remove overrides edit the item list for the
 * tree panel and mark the menu modified through ChangeModifiedRev.
 */
using ZwXML;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections;
using System.Collections.Generic;

namespace RaltaRen
{
    /// <summary>
    /// 图像菜单
    /// </summary>
    public class ImageMenu : CuiObject
    {
        /// <summary>
        /// Stays null until read, AddSubElement, insertCuiObject or a copy creates it; until then
        /// ImageMenuItems returns null, so callers enumerating it must check.
        /// </summary>
        protected CuiObjectContainer mImageMenuItems;

        /// <summary>
        /// 菜单项集
        /// </summary>
        public IEnumerable ImageMenuItems
        {
            get { return mImageMenuItems; }
        }

        protected CuiObjectContainer mAliass;

        /// <summary>
        /// 菜单别名集
        /// </summary>
        [System.ComponentModel.Browsable(false)] //属性窗口是否显示
        public override IEnumerable Aliass
        {
            get 
            {
                // Created on first get, so Aliass never returns null, even for a menu that was
                // never read.
                if (mAliass == null)
                {
                    mAliass = new CuiObjectContainer();
                }
                return mAliass;
            }
        }

        protected DialogTitle mDialogTitle;

        /// <summary>
        /// 菜单标题
        /// </summary>
        public DialogTitle DialogTitle
        {
            get { return mDialogTitle; }
            set { mDialogTitle = value; }
        }

        protected Description mDescription;

        /// <summary>
        /// 菜单描述
        /// </summary>
        public Description Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        /// <summary>
        /// 是否是容器（菜单和菜单项不是容器【已包含在菜单栏菜单项】，目前只有菜单栏与菜单栏子菜单项是）
        /// </summary>
        public override bool IsContainer
        {
            get { return true; } 
        }

        public ImageMenu(Database db) : base(db)
        {
            mName = "ImageMenu";
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // Uses the same UID pattern as DialogTitle.init, with the "IMU" prefix. Only
            // ModifiedRev and DialogTitle are created here; Description, aliases and items stay
            // null until they are set or read.
            UID = "IMU" + "_" + 18.ToString() + 1.ToString() + "_" + CuiRandom.GetRandom(5, true);
            ModifiedRev = new ModifiedRev(Database);
            ModifiedRev.init();
            DialogTitle = new DialogTitle(Database);
            DialogTitle.init();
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
            UID = filer.CurrentNode.getAttribute("UID");
            // Both collections are replaced before any child is read. A re-read therefore drops
            // earlier entries, and a menu with no child elements ends with empty collections, not
            // null ones.
            mAliass = new CuiObjectContainer();
            mImageMenuItems = new CuiObjectContainer();
            Node child = filer.seekChild(1);
            // With no child elements this returns the filer's status directly and does not reach
            // the seekOwner call below.
            if (child == null)
                return filer.Status;
            for (; child != null; child = filer.nextNode())
            {
                
                // Each child is handled by its element name, and names not listed here are passed
                // over. A failing child read aborts the whole read with that status, and entries
                // already added stay in the collections.
                if (child.Name == "ModifiedRev")
                {
                    mModifiedRev = new ModifiedRev(Database);
                    if ((fStatus = mModifiedRev.read(filer, cc)) != FilerStatus.kOk)
                        return fStatus;
                }
                else if (child.Name == "Alias")
                {
                    Alias alias = new RaltaRen.Alias(Database);
                    if ((fStatus = alias.read(filer, cc)) != FilerStatus.kOk)
                        return fStatus;
                    mAliass.add(alias);
                }
                else if (child.Name == "DialogTitle")
                {
                    mDialogTitle = new DialogTitle(Database);
                    if ((fStatus = mDialogTitle.read(filer, cc)) != FilerStatus.kOk)
                        return fStatus;
                }
                else if (child.Name == "Description")
                {
                    mDescription = new Description(Database);
                    if ((fStatus = mDescription.read(filer, cc)) != FilerStatus.kOk)
                        return fStatus;
                }
                else if (child.Name == "ImageMenuItem")
                {
                    ImageMenuItem menuItem = new ImageMenuItem(Database);
                    if ((fStatus = menuItem.read(filer, cc)) != FilerStatus.kOk)
                        return fStatus;
                    mImageMenuItems.add(menuItem);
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
            Node node = filer.createAndAddNode("ImageMenu");
            node.setAttribute("UID", null, UID.ToString());
            // The new element is made current before its children are written, so each child
            // element lands under ImageMenu; seekOwner at the end steps back out.
            filer.CurrentNode = node;
            // A ModifiedRev element is always written: a bare ModifiedRev, without init, is
            // created when none exists.
            if (ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(Database);
            }
            if (mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }
            if (mAliass != null)
            {
                foreach (CuiObject child in mAliass)
                {
                    if (child != null)
                    {
                        child.write(filer);
                    }
                }
            }
            // The write order is ModifiedRev, aliases, DialogTitle, Description, then items. read
            // accepts these children in any order because it chooses by name.
            if (mDialogTitle != null)
            {
                mDialogTitle.write(filer);
            }
            if (mDescription != null)
            {
                mDescription.write(filer);
            }
            if (mImageMenuItems != null)
            {
                foreach (CuiObject child in mImageMenuItems)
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
            ImageMenu newObj = new ImageMenu(db);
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
            // cuiObjSrc must be an ImageMenu, since the as-cast gives null for other types.
            // Sub-objects are cloned into this object's Database, which can differ from the
            // source's.
            if (!base.copyFrom(cuiObjSrc, true))
                return false;
            ImageMenu src = cuiObjSrc as ImageMenu;
            //属性拷贝
            UID = src.UID;
            // When the source has no ModifiedRev, DialogTitle or Description, this object keeps
            // its existing value for that field instead of clearing it.
            if (src.ModifiedRev != null)
            {
                ModifiedRev = src.ModifiedRev.clone(Database) as ModifiedRev;
            }
            if (src.DialogTitle != null)
            {
                DialogTitle = src.DialogTitle.clone(Database) as DialogTitle;
            }
            if (src.Description != null)
            {
                Description = src.Description.clone(Database) as Description;
            }

            //别名集合不为空，深度clone
            if (src.mAliass != null)
            {
                // Aliases are copied whatever bCopySubNode is; only the item list depends on that
                // flag.
                mAliass = new CuiObjectContainer();
                foreach (CuiObject child in src.mAliass)
                {
                    if (child != null)
                    {
                        CuiObject col_menu = null;
                        if ((col_menu = child.clone(Database)) != null)
                        {
                            mAliass.add(col_menu);
                        }
                    }
                }
            }
            // 子节点集合不为空，深度clone
            if (null != src.mImageMenuItems && bCopySubNode)
            {
                // With bCopySubNode false, this object's item list is left as it was. Children
                // whose clone returns null are dropped.
                mImageMenuItems = new CuiObjectContainer();
                foreach (CuiObject child in src.mImageMenuItems)
                {
                    if (child != null)
                    {
                        CuiObject col_menu = null;
                        if ((col_menu = child.clone(Database)) != null)
                        {
                            mImageMenuItems.add(col_menu);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 克隆自己
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public override CuiObject wclone(Database db)
        {
            if (null == db)
            {
                return null;
            }
            ImageMenu newObj = new ImageMenu(db);
            newObj.wcopyFrom(this);
            return newObj;
        }

        /// <summary>
        /// 自己拷贝自己属性
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
                return false;
            // The cast works as in copyFrom. The UID is then regenerated with the "IMU" prefix,
            // and every sub-object below is copied with wclone, so the DialogTitle and each
            // ImageMenuItem also get fresh UIDs.
            ImageMenu src = cuiObjSrc as ImageMenu;
            //属性拷贝
            UID = "IMU" + "_" + 18.ToString() + 1.ToString() + "_" + CuiRandom.GetRandom(5, true);
            if (src.ModifiedRev != null)
            {
                ModifiedRev = src.ModifiedRev.wclone(Database) as ModifiedRev;
            }
            if (src.DialogTitle != null)
            {
                DialogTitle = src.DialogTitle.wclone(Database) as DialogTitle;
            }
            if (src.Description != null)
            {
                Description = src.Description.wclone(Database) as Description;
            }


            //别名集合不为空，深度clone
            if (src.mAliass != null)
            {
                mAliass = new CuiObjectContainer();
                foreach (CuiObject child in src.mAliass)
                {
                    if (child != null)
                    {
                        CuiObject col_menu = null;
                        if ((col_menu = child.wclone(Database)) != null)
                        {
                            mAliass.add(col_menu);
                        }
                    }
                }
            }
            // 子节点集合不为空，深度clone
            if (null != src.mImageMenuItems)
            {
                // Unlike copyFrom, items are always copied here, because wcopyFrom has no
                // bCopySubNode switch.
                mImageMenuItems = new CuiObjectContainer();
                foreach (CuiObject child in src.mImageMenuItems)
                {
                    if (child != null)
                    {
                        CuiObject col_menu = null;
                        if ((col_menu = child.wclone(Database)) != null)
                        {
                            mImageMenuItems.add(col_menu);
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
            // nIndex -1 means append, any value below -1 is ignored, and objects that are not
            // ImageMenuItem are rejected. An index at or past the count also appends. For example,
            // with three items, nIndex 1 inserts before the current second item, so the new item
            // lands at index 1, while nIndex 3 or 7 appends it.
            if (null == subElement || nIndex < -1)
                return;
            // 子节点类型不符
            if (!(subElement is ImageMenuItem))
                return;
            //子节点集合为空，初始化集合
            if (null == mImageMenuItems)
                mImageMenuItems = new CuiObjectContainer();
            //插入子节点
            if (nIndex >= mImageMenuItems.ChildCount || -1 == nIndex)
                mImageMenuItems.add(subElement);
            else
                mImageMenuItems.insertBefore(mImageMenuItems[nIndex], subElement);
        }

        /// <summary>
        /// 删除子元素
        /// </summary>
        /// <param name="removeObj"></param>
        /// <returns></returns>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // 子节点集合中，移除，返回成功
            if (null != removeObj && null != mImageMenuItems && mImageMenuItems.contains(removeObj))
            {
                // contains is checked first, so the result tells whether anything was removed;
                // removeCuiObject relies on that to decide whether to mark the menu modified.
                mImageMenuItems.remove(removeObj);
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
            // The answer depends only on Name, and bClone plays no part. A MenuMacro is accepted
            // because insertCuiObject turns it into a new item.
            if (obj != null)
            {
                if (obj.Name == "MenuMacro" || obj.Name == "ImageMenuItem")
                    return true;
            }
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
            // obj must not be null, because its Name is read below without a check.
            if (mImageMenuItems == null)
                mImageMenuItems = new CuiObjectContainer();
            CuiObject target = null;
            //如果从宏管理器中拖拽的菜单宏需要在这里进行构造成菜单项
            //构造成菜单项后 “菜单项名称” 设置为 “菜单宏名称”
            if (obj.Name == "MenuMacro")
            {
                // The macro becomes a fresh, initialized ImageMenuItem. Its display name is the
                // macro's name and its macro reference holds the macro's UID; bClone is not
                // consulted for macros.
                ImageMenuItem menuItem = new ImageMenuItem(Database);
                menuItem.init();
                menuItem.DisplayName.AbcText = ((MenuMacro)obj).Macro.MacroName.AbcText;
                menuItem.MenuItem.MacroRef.MenuMacroID = ((MenuMacro)obj).UID;
                target = menuItem;
            }
            //克隆
            else if (bClone)
            {
                // wclone gives the copy new UIDs, and ChangeModifiedRev is applied both to the
                // copy and to each of its sub-nodes.
                target = obj.wclone(Database);
                target.ChangeModifiedRev(true);
                target.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                // Removing obj first turns a move within this menu into a reposition instead of a
                // duplicate. If obj was not in this menu and the operation is a drop, a wclone is
                // inserted instead, and obj itself stays where it was.
                bool removed = mImageMenuItems.remove(obj);
                target = obj;
                if (!removed && menuCmdOp == CuiMenuCmdOp.kDropOp)
                {
                    target = obj.wclone(Database);
                    target.ChangeModifiedRev(true);
                    target.ChangeSubNodesModifiedRev(true);
                }
            }
            // If objRef is not in the list, the target goes to the end. Moving an item relative to
            // itself also ends at the end, because obj was removed above: with three items and
            // objRef == obj, that item becomes the third.
            if (mImageMenuItems.contains(objRef))
            {
                if (bForward)
                    mImageMenuItems.insertBefore(objRef, target);
                else
                    mImageMenuItems.insertAfter(objRef, target);
            }
            else
            {
                mImageMenuItems.add(target);
            }
            // Every path through this method marks the menu modified and returns true.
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
            // The menu is marked modified only when an item was actually removed.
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
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            if (cmds != null)
            {
                // Offers only a delete command for this menu; a null list is ignored.
                DeleteMenuCmd pDeleteCmd = new DeleteMenuCmd(this);
                if (pDeleteCmd != null)
                {
                    cmds.Add(pDeleteCmd);
                }
            }
        }
    }
}
