/*
 * Presents a tree node that lists part of the pop menus owned by a separate PopMenuRoot and holds
 * no menus of its own. Listing keeps only that root's menus that have an alias POP0 or POP500
 * through POP999. Inserts and removals are forwarded to the same root, with the generic paste and
 * drop operations first swapped for their quick-pop-menu variants. All state is shared with the
 * PopMenuRoot passed to the constructor, so when that reference is null, listing, inserting and
 * removing do nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Globalization;

namespace RaltaRen
{
    public class AcceleratorMenuRoot : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        #region private member
        /// <summary>
        /// Shared root that actually owns the menus; may be null, in which case every lookup and
        /// edit below reports nothing, zero or false.
        /// </summary>
        protected PopMenuRoot mPopMenuRoot;
        #endregion

        #region function

        public AcceleratorMenuRoot(Database dataBase, PopMenuRoot popMenuRoot)
        : base(dataBase)
        {
            mName = "AcceleratorMenuRoot";
            mPopMenuRoot = popMenuRoot;
            // ID_INFO3655 is also this node's InfoTitle and the base name PopMenuRoot uses when
            // naming menus created with kNewQuickPopMenuOp.
            setData(DbResourceUtil.GetString("ID_INFO3655"));
        }

        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // The node offers a single command, for creating a quick pop menu.
            NewQuickPopMenuMenuCmd newMenuCmd = new NewQuickPopMenuMenuCmd(this);
            cmds.Add(newMenuCmd);
        }


        #region customize

        /// <summary>
        /// Reports itself as a container even though it stores nothing; its children live in the
        /// shared root.
        /// </summary>
        [Browsable(false)]
        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts any PopMenu by type, whereas PopMenuRoot.canInsertCuiObject checks the object's
        /// Name string instead.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj != null && obj is PopMenu)
            {
                return true;
            }

            return false;
        }

        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            // Rewrites the three paste/drop variants to their quick counterparts so PopMenuRoot
            // numbers regenerated aliases from POP500. kDropOp passes through unchanged, and every
            // other value, including the default kNewOp, is refused with false.
            if (menuCmdOp == CuiMenuCmdOp.kCrossDBPasteOp)
            {
                menuCmdOp = CuiMenuCmdOp.kCrossDBPasteQuickPopMenuOp;
            }
            else if (menuCmdOp == CuiMenuCmdOp.kCrossDBDropOp)
            {
                menuCmdOp = CuiMenuCmdOp.kCrossDBDropQuickPopMenuOp;
            }
            else if (menuCmdOp == CuiMenuCmdOp.kPasteOp)
            {
                menuCmdOp = CuiMenuCmdOp.kPasteQuickPopMenuOp;
            }
            else if (menuCmdOp != CuiMenuCmdOp.kDropOp)
            {
                return false;
            }

            if (mPopMenuRoot != null)
            {
                return mPopMenuRoot.insertCuiObject(objRef, obj, bClone, bForward, menuCmdOp);
            }

            return false;
        }

        /// <summary>
        /// Removal goes through the shared root's removeCuiObject, so menus referenced by the
        /// removed menu's PopMenuRef children are removed as well, together with matching workspace
        /// WSPop entries.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (mPopMenuRoot != null)
            {
                return mPopMenuRoot.removeCuiObject(removeObj);
            }

            return false;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            return RemoveSubElement(obj);
        }

        #region ICuiTreeNode Members

        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                if (mPopMenuRoot == null)
                {
                    return false;
                }

                // Counts every menu in the shared container without the alias filter SubNodeList
                // applies, so it can report children while SubNodeList comes back empty.
                CuiObjectContainer subElements = mPopMenuRoot.PopMenus as CuiObjectContainer;
                if (subElements == null)
                {
                    return false;
                }

                if (subElements.ChildCount > 0)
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
                if (mPopMenuRoot == null)
                {
                    return 0;
                }

                // Same unfiltered count as HasSubNode.
                CuiObjectContainer subElements = mPopMenuRoot.PopMenus as CuiObjectContainer;
                if (subElements == null)
                {
                    return 0;
                }

                return subElements.ChildCount;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                if (mPopMenuRoot == null)
                {
                    return null;
                }

                CuiObjectContainer subElements = mPopMenuRoot.PopMenus as CuiObjectContainer;
                if (subElements == null)
                {
                    return null;
                }

                // Collects menus with a non-null UID and an alias of the quick-menu pattern;
                // unlike PopMenuRoot.SubNodeList, menus flagged external are not excluded here.
                List<ICuiTreeNode> popMenuList = new List<ICuiTreeNode>();
                foreach (PopMenu popMenu in subElements)
                {
                    if (popMenu != null)
                    {
                        string menuUID = popMenu.UID;
                        if (menuUID != null)
                        {
                            CuiObjectContainer aliases = popMenu.Aliass as CuiObjectContainer;
                            if (aliases != null && aliases.ChildCount > 0)
                            {
                                foreach (Alias tagAlias in aliases)
                                {
                                    if (tagAlias != null)
                                    {
                                        string strAlias = tagAlias.NameText;
                                        if (strAlias != null)
                                        {
                                            // The prefix test ignores case, so pop501 qualifies,
                                            // and the text after the first three characters must
                                            // parse as an integer. Example: POP0 and POP750 select
                                            // the menu, POP1 and POP1000 do not.
                                            if (strAlias.StartsWith("POP", true, CultureInfo.CurrentCulture))
                                            {
                                                string strTmp = strAlias.Substring(3, strAlias.Length - 3);
                                                if (!String.IsNullOrEmpty(strTmp))
                                                {
                                                    try
                                                    {
                                                        // Convert.ToInt32 throws on non-numeric or
                                                        // out-of-range suffixes such as POPA; the empty
                                                        // catch skips that alias and the scan moves on to
                                                        // the next one.
                                                        int valTmp = Convert.ToInt32(strTmp);
                                                        if (valTmp == 0
                                                            || (valTmp >= 500 && valTmp < 1000))
                                                        {
                                                            // Reading the list also sets each selected menu's
                                                            // data from its PropName, and break stops at the
                                                            // first qualifying alias so a menu is added only
                                                            // once.
                                                            popMenu.setData(popMenu.PropName);
                                                            popMenuList.Add(popMenu);
                                                            break;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        //用户自定义的名称 ?n(n>0)
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return popMenuList;
            }
        }

        #endregion

        #region ICuiData Members

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region ICuiInformation Members

        public string Information
        {
            get
            {
                // Both texts come from resources on each read; nothing is cached.
                string _information = DbResourceUtil.GetString("ID_INFO3661");
                return _information;
            }
        }

        public string InfoTitle
        {
            get
            {
                string _title = DbResourceUtil.GetString("ID_INFO3655");
                return _title;
            }
        }

        #endregion
        #endregion
        #endregion
    }
}
