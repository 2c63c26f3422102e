/*
 * Holds the nested level of object types under a QuickObjectType, as an ordered list of
 * QuickObjectType entries inside a Subtypes element. It mirrors QuickProperties: the list starts
 * null and is created on first use, read and write walk the children in order, and clone and
 * wclone copy every entry into a target Database. The editing methods follow the same index and
 * move rules. read, AddSubElement and canInsertCuiObject only take QuickObjectType entries.
 */
using System.Collections.Generic;
using ZwXML;
namespace RaltaRen
{
    /// <summary>
    /// 二级快捷菜单
    /// </summary>
    public class Subtypes : CuiObject
    {
        /// <summary>
        /// 二级快捷菜单类型成员
        /// </summary>
        protected CuiObjectContainer mQuickObjectTypes = null;
        /// <summary>
        /// Null until the first type is read or added; callers must check before enumerating.
        /// </summary>
        public System.Collections.IEnumerable QuickObjectTypes
        {
            get { return mQuickObjectTypes; }
        }

        public override bool IsContainer {
            get { return true; }
        }

        public Subtypes(Database db) : base(db) { }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            // A failed base read is returned before any child type is created.
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }
            ZwXML.Node currentNode = filer.CurrentNode;
            if (currentNode == null)
            {
                return filer.Status;
            }
            // An empty Subtypes element leaves the list as it was.
            ZwXML.Node mechildNode = filer.seekChild(1);
            if (mechildNode == null)
            {
                return filer.Status;
            }
            while (mechildNode != null)
            {
                // Any element other than QuickObjectType is skipped. Each type read here may
                // contain its own Subtypes, so the tree is read depth first.
                if (mechildNode.Name == "QuickObjectType")
                {
                    QuickObjectType mquickObjectType = new QuickObjectType(Database);
                    mquickObjectType.read(filer,cc);
                    if (mQuickObjectTypes == null)
                    {
                        mQuickObjectTypes = new CuiObjectContainer();
                    }
                    mQuickObjectTypes.add(mquickObjectType);
                }
                mechildNode = filer.nextNode();
            }
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The Subtypes element is always written, empty when the list is null; non-null types
            // are written inside it in list order.
            ZwXML.Node mechildNode = filer.createAndAddNode("Subtypes", false);
            filer.CurrentNode = mechildNode;
            if (mQuickObjectTypes != null)
            {
                foreach (CuiObject item in mQuickObjectTypes)
                {
                    if (item != null)
                    {
                        item.write(filer);
                    }
                }
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            Subtypes mobj = new Subtypes(db);
            mobj.copyFrom(this);
            return mobj;
        }

        /// <summary>
        /// Deep-clones each type into this Database. When bCopySubNode is false or the source list
        /// is null, this list is left as it was.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                Subtypes objsrcSubtypes = cuiObjSrc as Subtypes;
                if ((objsrcSubtypes.mQuickObjectTypes != null) && (bCopySubNode == true))
                {
                    this.mQuickObjectTypes = new CuiObjectContainer();
                    foreach (CuiObject item in objsrcSubtypes.mQuickObjectTypes)
                    {
                        if (item != null)
                        {
                            this.mQuickObjectTypes.add(item.clone(Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            Subtypes mobj = new Subtypes(db);
            mobj.wcopyFrom(this);

            return mobj;
        }

        /// <summary>
        /// Always copies the list with wclone, so every copied type, at any depth, gets a new
        /// SubtypeGUID.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                Subtypes objsrcSubtypes = cuiObjSrc as Subtypes;
                if (objsrcSubtypes.mQuickObjectTypes != null)
                {
                    this.mQuickObjectTypes = new CuiObjectContainer();
                    foreach (CuiObject item in objsrcSubtypes.mQuickObjectTypes)
                    {
                        if (item != null)
                        {
                            this.mQuickObjectTypes.add(item.wclone(Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same index rules as QuickProperties.AddSubElement: -1 or an index at or past
        /// the count appends, and a smaller index inserts before that position.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if ((subElement == null) || (nIndex < -1))
            {
                return;
            }

            // Unlike the QuickProperties version, any item that is not a QuickObjectType is
            // silently ignored.
            if (!(subElement is QuickObjectType))
            {
                return;
            }

            if (this.mQuickObjectTypes == null)
            {
                this.mQuickObjectTypes = new CuiObjectContainer();
            }

            if ((nIndex >= this.mQuickObjectTypes.ChildCount) || (nIndex == -1))
            {
                this.mQuickObjectTypes.add(subElement);
            }
            else
            {
                this.mQuickObjectTypes.insertBefore(this.mQuickObjectTypes[nIndex], subElement);
            }
        }

        /// <summary>
        /// Returns true only when the item was in the list and was removed; the revision is left
        /// alone.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null && this.mQuickObjectTypes != null 
                && this.mQuickObjectTypes.contains(removeObj))
            {
                this.mQuickObjectTypes.remove(removeObj);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the Name string rather than the runtime type that AddSubElement checks.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj != null && obj.Name == "QuickObjectType")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Follows QuickProperties.insertCuiObject step for step and always returns true. It
        /// inserts a wclone marked modified, or moves the instance after first removing it from
        /// this list. A drop from elsewhere inserts a copy instead.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (this.mQuickObjectTypes == null)
            {
                this.mQuickObjectTypes = new CuiObjectContainer();
            }

            CuiObject mobj = null;
            if (bClone == true)
            {
                mobj = obj.wclone(Database);
                mobj.ChangeModifiedRev(true);

            }
            else
            {
                // bremove is false when obj was not already in this list, which together with a
                // drop decides on copying.
                bool bremove = this.mQuickObjectTypes.remove(obj);
                mobj = obj;
                if (bremove == false && (menuCmdOp == CuiMenuCmdOp.kDropOp))
                {
                    mobj = obj.wclone(Database);
                    mobj.ChangeModifiedRev(true);
                }
            }
            // An objRef not in the list sends the item to the end.
            if (this.mQuickObjectTypes.contains(objRef))
            {
                if (bForward == true)
                {
                    this.mQuickObjectTypes.insertBefore(objRef, mobj);
                }
                else
                {
                    this.mQuickObjectTypes.insertAfter(objRef, mobj);
                }
            }
            else
            {
                this.mQuickObjectTypes.add(mobj);
            }
            // The container's own revision is marked after every insert.
            this.ChangeModifiedRev(true);

            return true;
        }

        /// <summary>
        /// Marks the revision as changed only when RemoveSubElement found and removed the item.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            if (this.RemoveSubElement(obj))
            {
                this.ChangeModifiedRev(true);
                return true;
            }
            return false;

        }

        /// <summary>
        /// Adds nothing to cmds.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
        }
    }
}
