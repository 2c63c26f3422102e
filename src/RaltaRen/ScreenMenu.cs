/*
 * Models a screen menu element of a CUI document. It reads its attributes and child elements from
 * a filer into fields, writes them back as a ScreenMenu node, deep-copies itself into another
 * Database, and edits its list of screen menu items. read fills the aliases, name, description,
 * revision and item list from child nodes, and write emits the same parts in a fixed order.
 * copyFrom and clone carry over the same set of parts. The item list is the only child list that
 * the add, remove and insert methods touch, and of those only insertCuiObject and removeCuiObject
 * call ChangeModifiedRev.
 */
using System.Collections;
using System.Collections.Generic;
using ZwXML;

namespace RaltaRen
{
    // 屏幕菜单
    public class ScreenMenu : CuiObject
    {

        /// <summary>
        /// 起始行
        /// </summary>
        protected string mStartLine;

        /// <summary>
        /// 别名
        /// </summary>
        protected CuiObjectContainer mAliass;

        /// <summary>
        /// 屏幕菜单名（当前语言）
        /// </summary>
        protected Name mScreenMenuName;

        protected Description mDescription;

        /// <summary>
        /// 屏幕菜单项
        /// </summary>
        protected CuiObjectContainer mScreenMenuItems;
        /// <summary>
        /// The container stays null until read, copyFrom, AddSubElement or insertCuiObject creates
        /// it, so callers enumerating this must allow for null.
        /// </summary>
        public IEnumerable ScreenMenuItems { get { return mScreenMenuItems; } }
        /// <summary>
        /// 别名
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override IEnumerable Aliass
        {
            get
            {
                // An empty container is created on first access, so enumeration never sees null.
                // write relies on this when it loops over Aliass.
                if (mAliass == null)
                {
                    mAliass = new CuiObjectContainer();
                }
                return mAliass;
            }
        }
        /// <summary>
        /// 起始行
        /// </summary>
        public string StartLine { get { return mStartLine; } set { mStartLine = value; } }

        /// <summary>
        /// 屏幕菜单名（当前语言）
        /// </summary>
        public Name ScreenMenuName { get { return mScreenMenuName; } set { mScreenMenuName = value; } }

        public Description Description { get { return mDescription; } set { mDescription = value; } }

        public override bool IsContainer { get { return true; } }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="db"></param>
        public ScreenMenu(Database db) : base(db)
        {
            mName = "ScreenMenu";
        }
        /// <summary>
        /// 读文件
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer,ConvertContext cc)
        {
            FilerStatus _status = FilerStatus.kOk;
            //1、先读取父元素
            _status = base.read(filer, cc);
            // base.read must succeed before this element's own attributes are touched. Any other
            // status is passed straight back.
            if (_status != FilerStatus.kOk)
            {
                return _status;
            }
            //2、读取属性
            this.StartLine = filer.CurrentNode.getAttribute("StartLine");
            // Both containers are replaced right after this, so aliases and items from an earlier
            // state are discarded rather than merged.
            UID = filer.CurrentNode.getAttribute("UID");
            //屏幕菜单项集合
            this.mScreenMenuItems = new CuiObjectContainer();
            //别名集合
            this.mAliass = new CuiObjectContainer();

            //3、获取子元素
            Node node = filer.seekChild(1);
            // An element with no children returns here with the filer's own status, leaving both
            // lists empty.
            if (node == null)
            {
                return filer.Status;
            }
            // Children are dispatched by element name, and any unrecognised name is skipped. Name,
            // Description and ModifiedRev keep only their last occurrence, while Alias and
            // ScreenMenuItem entries are appended in document order. A child that fails to read
            // aborts the whole read with its status.
            while (node != null)
            {
                if (node.Name == "ModifiedRev")
                {
                    this.mModifiedRev = new ModifiedRev(Database);
                    if ((_status = mModifiedRev.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return _status;
                    }
                }
                else if (node.Name == "Alias")
                {
                    Alias tmp = new Alias(Database);
                    if ((_status = tmp.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return _status;
                    }
                    this.mAliass.add(tmp);
                }
                else if (node.Name == "Name")
                {
                    this.ScreenMenuName = new Name(Database);
                    if ((_status = ScreenMenuName.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return _status;
                    }
                }else if (node.Name == "Description")
                {
                    this.mDescription = new Description(Database);
                    if ((_status = mDescription.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return _status;
                    }
                } 
                else if (node.Name == "ScreenMenuItem")
                {
                    ScreenMenuItem tmp = new ScreenMenuItem(Database);
                    if ((_status = tmp.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return _status;
                    }
                    this.mScreenMenuItems.add(tmp);
                }
                node = filer.nextNode();
            }
            // This is called once the child loop ends and pairs with the seekChild call above.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Children are written in a fixed order (ModifiedRev, aliases, name, description, items),
        /// whatever order read met them in.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            //1.创建并添加当前节点
            Node node = filer.createAndAddNode("ScreenMenu", false);
            //2.设置属性
            if (StartLine != null)
                node.setAttribute("StartLine", null, StartLine.ToString());
            // StartLine is optional, but UID is always written.
            node.setAttribute("UID", null, UID.ToString());
            //3.设置当前节点进行读取子节点
            filer.CurrentNode = node;
            //添加必须元素<ModifiedRev> 和 ModifiedRev 属性
            if (this.ModifiedRev == null)
            {
                // A missing revision is created here. Every written ScreenMenu therefore carries a
                // ModifiedRev element, and the object itself keeps the new revision.
                this.mModifiedRev = new ModifiedRev(Database);
            }
            if (this.mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }
            //写入别名对象
            foreach(CuiObject cuiObj in Aliass)
            {
                if (cuiObj == null)
                {
                    continue;
                }
                cuiObj.write(filer);
            }
            //屏幕菜单名
            if (ScreenMenuName != null)
            {
                ScreenMenuName.write(filer);
            }

            if (this.mDescription != null)
            {
                mDescription.write(filer);
            }
            //屏幕菜单项
            foreach (CuiObject cuiObj in mScreenMenuItems ?? new CuiObjectContainer())
            {
                // A null item list is written as an empty one, and null entries in either list are
                // skipped.
                if (cuiObj == null)
                {
                    continue;
                }
                cuiObj.write(filer);
            }
            // This balances the switch of CurrentNode to this node above.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            // A null target database gives null. Otherwise copyFrom runs with its default and
            // makes a full copy including items, cloning every child into db.
            if (db == null)
            {
                return null;
            }
            ScreenMenu obj = new ScreenMenu(db);
            obj.copyFrom(this);
            return obj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base copy is given no bCopySubNode argument, so it runs with its own default.
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            ScreenMenu src = cuiObjSrc as ScreenMenu;
            this.StartLine = src.StartLine;
            this.UID = src.UID;
            // Each part is overwritten only when the source has it, so a null part in the source
            // leaves this object's existing value in place. Children are cloned into this object's
            // Database rather than shared.
            if (src.ModifiedRev != null)
            {
                this.ModifiedRev = src.ModifiedRev.clone(Database) as ModifiedRev;
            }
            if (src.mAliass != null)
            {
                this.mAliass = new RaltaRen.CuiObjectContainer();
                foreach (CuiObject cuiobj in src.mAliass)
                {
                    CuiObject target = null;
                    if (cuiobj != null)
                    {
                        target = cuiobj.clone(Database);
                        if (target != null)
                        {
                            this.mAliass.add(target);
                        }
                    }
                }
            }
            if (src.ScreenMenuName != null)
            {
                this.ScreenMenuName = src.ScreenMenuName.clone(Database) as Name;
            }
            if (src.mDescription != null)
            {
                this.Description = src.Description.clone(Database) as Description;
            }
            // Items are copied only when bCopySubNode is true; otherwise this object's existing
            // items stay. Null entries and null clones are dropped, so the copy may hold fewer
            // items than the source.
            if (src.mScreenMenuItems != null & bCopySubNode)
            {
                this.mScreenMenuItems = new CuiObjectContainer();
                foreach (CuiObject cuiobj in src.mScreenMenuItems)
                {
                    CuiObject target = null;
                    if (cuiobj != null)
                    {
                        target = cuiobj.clone(Database);
                        if (target != null)
                        {
                            this.mScreenMenuItems.add(target);
                        }
                    }
                }
            }

            return true;
        }

        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null)
                return;
            if (nIndex < -1)
                return;
            if (mScreenMenuItems == null)
                mScreenMenuItems = new CuiObjectContainer();
            // Index -1 or an index past the end appends. Any other index puts the new item before
            // the one at nIndex, so it takes that position. With three items, nIndex 1 makes it
            // second and nIndex 5 appends it last. Indexes below -1 are ignored, and no revision
            // change is recorded.
            if (nIndex >= mScreenMenuItems.ChildCount || nIndex == -1)
            {
                mScreenMenuItems.add(subElement);
                return;
            }
            mScreenMenuItems.insertBefore(mScreenMenuItems[nIndex], subElement);
            return;
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Only the item list is searched, so aliases cannot be removed here.
            if (removeObj != null && mScreenMenuItems != null && mScreenMenuItems.contains(removeObj))
            {
                mScreenMenuItems.remove(removeObj);
                return true;
            }
            return false;
        }

        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
            {
                return false;
            }
            // Only objects whose element name is ScreenMenuItem are accepted, and bClone does not
            // affect the answer.
            if (obj.Name == "ScreenMenuItem")
            {
                return true;
            }
            return false;
        }

        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true,
            CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mScreenMenuItems == null)
                mScreenMenuItems = new CuiObjectContainer();


            CuiObject objRet = null;
            // Cloning leaves obj where it was. Otherwise obj is first taken out of this list, so
            // moving an existing item does not leave a duplicate.
            if (bClone)
            {
                objRet = obj.clone(Database);
            }
            else
            {
                mScreenMenuItems.remove(obj);
                objRet = obj;
            }

            // When objRef is not in the list, the object is appended at the end whatever bForward
            // says.
            if (mScreenMenuItems.contains(objRef))
            {
                if (bForward)
                {
                    mScreenMenuItems.insertBefore(objRef, objRet);
                }
                else
                {
                    mScreenMenuItems.insertAfter(objRef, objRet);
                }
            }
            else
            {
                mScreenMenuItems.add(objRet);
            }

            // The revision is marked changed and true is returned on every path that reaches here.
            // canInsertCuiObject is not consulted.
            ChangeModifiedRev(true);
            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // The revision is marked changed only when an item was actually removed.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// No commands are added, so cmds is left as it was.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
        }
    }
}
