/*
 * Acts as an ordered container of quick-property children, each a QuickObjectPropertyCategory or
 * QuickObjectProperty. It is serialised as a QuickProperties element whose child elements are
 * those items in order. The list starts null and is created when first needed by read,
 * AddSubElement or insertCuiObject. AddSubElement and RemoveSubElement change the list directly,
 * while insertCuiObject and removeCuiObject also mark the revision as changed. canInsertCuiObject
 * reports which items this container takes.
 */
using System.Collections.Generic;
namespace RaltaRen
{
    /// <summary>
    /// 快捷对象属性节点
    /// </summary>
    public class QuickProperties : CuiObject
    {
        /// <summary>
        /// 子元素的集合,此节点只能包含一系类QuickObjectPropertyCategory或QuickObjectProperty
        /// </summary>
        protected CuiObjectContainer mQuickPropertysSubElements = null;
        /// <summary>
        /// Returns the container itself, which is null when no child has been added or read;
        /// callers must check before enumerating.
        /// </summary>
        public System.Collections.IEnumerable QuickPropertysSubElements
        {
            get { return mQuickPropertysSubElements; }
        }

        /// <summary>
        /// Always true, marking this node as one that holds child items.
        /// </summary>
        public override bool IsContainer {
            get { return true; }
        }

        public QuickProperties(Database db) : base(db) { }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            // A failed base read is returned before any child is created.
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }
            ZwXML.Node currentNode = filer.CurrentNode;
            if (currentNode == null)
            {
                return filer.Status;
            }

            // An element with no children leaves the list as it was, possibly null.
            ZwXML.Node mechildNode = filer.seekChild(1);
            if (mechildNode == null)
            {
                return filer.Status;
            }
            while (mechildNode != null)
            {
                // Items are added in document order, so write reproduces that order; elements with
                // other names are skipped.
                if (mechildNode.Name == "QuickObjectPropertyCategory")
                {
                    QuickObjectPropertyCategory mquickObjectPropertyCategory = new QuickObjectPropertyCategory(Database);
                    mquickObjectPropertyCategory.read(filer, cc);
                    if (this.mQuickPropertysSubElements == null)
                    {
                        this.mQuickPropertysSubElements = new CuiObjectContainer();
                    }
                    this.mQuickPropertysSubElements.add(mquickObjectPropertyCategory);
                }
                else if (mechildNode.Name == "QuickObjectProperty")
                {
                    QuickObjectProperty mquickObjectProperty = new QuickObjectProperty(Database);
                    mquickObjectProperty.read(filer, cc);
                    if (this.mQuickPropertysSubElements == null)
                    {
                        this.mQuickPropertysSubElements = new CuiObjectContainer();
                    }
                    this.mQuickPropertysSubElements.add(mquickObjectProperty);
                }
                mechildNode = filer.nextNode();
            }
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The QuickProperties element is written even when empty. Each non-null child is
            // written inside it, in container order.
            ZwXML.Node mechildNode = filer.createAndAddNode("QuickProperties", false);

            filer.CurrentNode = mechildNode;
            if (this.mQuickPropertysSubElements != null)
            {
                foreach (CuiObject item in this.mQuickPropertysSubElements)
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
            QuickProperties mobj = new QuickProperties(db);
            mobj.copyFrom(this);
            return mobj;
        }

        /// <summary>
        /// Clones each non-null child into this Database. When bCopySubNode is false or the source
        /// list is null, this object's list is left untouched.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                QuickProperties srcQuickProperties = cuiObjSrc as QuickProperties;
                if (srcQuickProperties.mQuickPropertysSubElements != null && (bCopySubNode == true))
                {
                    this.mQuickPropertysSubElements = new CuiObjectContainer();
                    foreach (CuiObject item in srcQuickProperties.mQuickPropertysSubElements)
                    {
                        if (item != null)
                        {
                            this.mQuickPropertysSubElements.add(item.clone(Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            QuickProperties mobj = new QuickProperties(db);
            mobj.wcopyFrom(this);
            return mobj;
        }

        /// <summary>
        /// Always copies the children, using wclone. Nested properties therefore receive new Guids,
        /// and any types new SubtypeGUIDs.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                QuickProperties srcQuickProperties = cuiObjSrc as QuickProperties;
                if (srcQuickProperties.mQuickPropertysSubElements != null)
                {
                    this.mQuickPropertysSubElements = new CuiObjectContainer();
                    foreach (CuiObject item in srcQuickProperties.mQuickPropertysSubElements)
                    {
                        if (item != null)
                        {
                            this.mQuickPropertysSubElements.add(item.wclone(Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// nIndex -1, or any index at or past the count, appends; a smaller index inserts before
        /// the item at that index. With three items, nIndex 1 puts the new item at index 1 and
        /// shifts the rest, while nIndex 7 appends. Null items and indexes below -1 are ignored,
        /// and the item's type is not checked.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if ((subElement == null) || (nIndex < -1))
            {
                return;
            }
            
            if (this.mQuickPropertysSubElements == null)
            {
                this.mQuickPropertysSubElements = new CuiObjectContainer();
            }

            if ((nIndex >= this.mQuickPropertysSubElements.ChildCount) || (nIndex == -1))
            {
                this.mQuickPropertysSubElements.add(subElement);
            }
            else
            {
                this.mQuickPropertysSubElements.insertBefore(this.mQuickPropertysSubElements[nIndex], subElement);
            }
        }

        /// <summary>
        /// Returns true only when the item was present and was removed; the revision is not touched
        /// here.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null && this.mQuickPropertysSubElements != null 
                && this.mQuickPropertysSubElements.contains(removeObj))
            {
                this.mQuickPropertysSubElements.remove(removeObj);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches on the Name string only; bClone does not affect the answer.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj != null)
            {
                if (obj.Name == "QuickObjectPropertyCategory" || obj.Name == "QuickObjectProperty")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Places obj next to objRef, either as a wclone marked modified or as the instance itself
        /// when moving. It then marks this container modified and always returns true. The item
        /// type is checked by canInsertCuiObject, not here.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (this.mQuickPropertysSubElements == null)
            {
                this.mQuickPropertysSubElements = new CuiObjectContainer();
            }

            CuiObject mobj = null;
            if (bClone == true)
            {
                // wclone gives the copy fresh identifiers, so it does not clash with the original.
                mobj = obj.wclone(Database);
                mobj.ChangeModifiedRev(true);

            }
            else
            {
                // Removing first lets a move within this list reorder items without leaving a
                // duplicate; bremove tells whether obj came from this list.
                bool bremove = this.mQuickPropertysSubElements.remove(obj);
                mobj = obj;
                // A drop of an object that was not in this list inserts a wclone, so this list
                // gets its own copy instead of the dropped instance.
                if (bremove == false && (menuCmdOp == CuiMenuCmdOp.kDropOp))
                {
                    mobj = obj.wclone(Database);
                    mobj.ChangeModifiedRev(true);
                }
            }

            // If objRef is not in the list, the item goes to the end; otherwise bForward picks
            // before or after objRef.
            if (this.mQuickPropertysSubElements.contains(objRef))
            {
                if (bForward == true)
                {
                    this.mQuickPropertysSubElements.insertBefore(objRef, mobj);
                }
                else
                {
                    this.mQuickPropertysSubElements.insertAfter(objRef, mobj);
                }
            }
            else
            {
                this.mQuickPropertysSubElements.add(mobj);
            }
            this.ChangeModifiedRev(true);

            return true;
        }

        /// <summary>
        /// Marks the revision as changed only when something was actually removed.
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
