/*
 * Holds a named group of MenuMacro children under a MacroGroup element, with Name and Citizen
 * attributes. read builds each MenuMacro with this group as its owner and appends it. write emits
 * the attributes and then each child in container order. Edits go through AddSubElement,
 * insertCuiObject and removeCuiObject, and the last two also call ChangeModifiedRev. Lookups scan
 * the children by UID, by command text or by a search string.
 */
using System.Collections.Generic;
using ZwXML;

namespace RaltaRen {
    /// <summary>
    /// MacroGroup宏组类
    /// </summary>
    public class MacroGroup : CuiObject {
        public MacroGroup(Database db) : base(db) {
            mName = "MacroGroup";
        }

        /// <summary>
        /// Stays null until the first MenuMacro is read, added or copied, so MenuMacros can return
        /// null and each lookup checks for that.
        /// </summary>
        protected CuiObjectContainer mMenuMacros;

        /// <summary>
        /// 子菜单宏列表，菜单显示的名字及菜单结构都在这里
        /// </summary>
        public System.Collections.IEnumerable MenuMacros => mMenuMacros;

        /// <summary>
        /// 索引器，根据ID检索菜单宏
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public MenuMacro this[string ID] {
            // Linear scan that returns the first child whose UID equals ID; a match that is not a
            // MenuMacro yields null from the as cast.
            get {
                if (MenuMacros == null) return null;
                foreach (CuiObject obj in MenuMacros)
                    if (ID == obj.UID)
                        return obj as MenuMacro;
                return null;
            }
        }

        /// <summary>
        /// 菜单宏组的名字
        /// </summary>
        public string MacroGroupName { get { return mMacroGroupName; } set { mMacroGroupName = value; } }

        public string Citizen { get { return mCitizen; } set { mCitizen = value; } }

        /// <summary>
        /// 菜单宏组的名字
        /// </summary>
        protected string mMacroGroupName = "ZALDELIXMacros";

        /// <summary>
        /// Default attribute values for a new group; read overwrites both with whatever the element
        /// carries.
        /// </summary>
        protected string mCitizen = "Z";

        /// <summary>
        /// 是否是容器。
        /// </summary>
        public override bool IsContainer => true;

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc = null) {
            var status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk) return status;

            var node = filer.CurrentNode;
            if (null == node) return filer.Status;
            // Unlike the field defaults, these take the attribute values exactly as read, with no
            // fallback given.
            MacroGroupName = node.getAttribute("Name");
            Citizen = node.getAttribute("Citizen");
            node = filer.seekChild();
            if (null == node) return filer.Status;
            while (null != node) {
                if (node.Name == "MenuMacro") {
                    // The container is created only when a MenuMacro element appears, so a group
                    // without such children keeps a null list.
                    if (mMenuMacros == null)
                        mMenuMacros = new CuiObjectContainer();
                    //一旦发现这个小菜单宏，就说明有内容
                    //创建菜单宏链表
                    //创建一个菜单宏
                    var subCuiObj = new MenuMacro(Database, this);

                    //读MenuMacro
                    if ((status = subCuiObj.read(filer, cc)) != FilerStatus.kOk) return status;

                    //将解析的菜单宏放到链表 mMenuMacros中
                    mMenuMacros.add(subCuiObj);
                } else if (node.Name == "#comment") {
                    //累赘可以忽略
                }
                // Elements other than MenuMacro, comments included, are skipped.
                node = filer.nextNode();
            }

            //恢复到父节点
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer) {
            var node = filer.createAndAddNode("MacroGroup");
            filer.CurrentNode = node;
            if (null != node) {
                string nullnode = null;

                if (MacroGroupName != null) node.setAttribute("Name", nullnode, MacroGroupName);
                if (Citizen != null) node.setAttribute("Citizen", nullnode, Citizen);

                if (mMenuMacros != null)
                    foreach (CuiObject obj in mMenuMacros)
                        if (obj != null) obj.write(filer);
            }

            //恢复到父节点
            filer.seekOwner();
            return filer.Status;
        }

        public override CuiObject clone(Database db) {
            if (null == db) return null;
            var cuiObj = new MacroGroup(db);
            cuiObj.copyFrom(this);
            return cuiObj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true) {
            CuiObject cuiObject;
            if (!base.copyFrom(cuiObjSrc)) return false;
            var ctObj = cuiObjSrc as MacroGroup;
            MacroGroupName = ctObj.MacroGroupName;
            Citizen = ctObj.Citizen;
            // With bCopySubNode false, only the name and Citizen are copied and the children here
            // are left as they were. With true, the list is replaced by clones made in this
            // object's Database; null entries and failed clones are dropped.
            if (ctObj.mMenuMacros != null && bCopySubNode) {
                mMenuMacros = new CuiObjectContainer();

                foreach (CuiObject obj in ctObj.mMenuMacros) {
                    cuiObject = null;
                    if (obj != null)
                        if ((cuiObject = obj.clone(Database)) != null) mMenuMacros.add(cuiObject);
                }
            }

            return true;
        }

        public override void AddSubElement(CuiObject subElement, int nIndex = -1) {
            // An nIndex of -1, or any index at or past the end, appends. A smaller index inserts
            // before the element there: with 3 children, nIndex 1 puts the new one at position 1
            // and shifts the rest. A null element or an index below -1 is ignored.
            if (subElement == null || nIndex < -1) return;
            if (mMenuMacros == null) mMenuMacros = new CuiObjectContainer();
            if (nIndex >= mMenuMacros.ChildCount || nIndex == -1)
                mMenuMacros.add(subElement);
            else
                mMenuMacros.insertBefore(mMenuMacros[nIndex], subElement);
        }

        /// <summary>
        /// Returns true only when the object was in the list and has been removed. The modified
        /// revision is not updated here; removeCuiObject does that.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj) {
            if (null != removeObj && null != mMenuMacros && mMenuMacros.contains(removeObj)) {
                mMenuMacros.remove(removeObj);
                return true;
            }
            return false;
        }

        public override bool canInsertCuiObject(CuiObject obj, bool bClone) {
            if (null != obj)
                if (obj.Name == "MenuMacro")
                    return true;
            return false;
        }

        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp) {
            if (mMenuMacros == null) mMenuMacros = new CuiObjectContainer();
            CuiObject cuiObj = null;
            // With bClone, the source stays where it is and a clone is inserted; a MenuMacro clone
            // gets a new UID from a fixed prefix and a suffix from CuiRandom.GetRandom(5, true).
            // Without bClone, the object itself is moved, and removing it first keeps it from
            // appearing twice if it already sits in this list.
            if (bClone) {
                cuiObj = obj.clone(Database);
                if (cuiObj != null)
                    if (cuiObj is MenuMacro)
                        (cuiObj as MenuMacro).UID = "ID_MM_" + 
                                                    "18" + 
                                                    "1" +
                                                    "_" + CuiRandom.GetRandom(5, true);
            } else {
                mMenuMacros.remove(obj);
                cuiObj = obj;
            }

            // bForward places the object before objRef, otherwise after it; an objRef that is not
            // in the list makes it an append.
            if (mMenuMacros.contains(objRef))
                if (bForward)
                    mMenuMacros.insertBefore(objRef, cuiObj);
                else
                    mMenuMacros.insertAfter(objRef, cuiObj);
            else
                mMenuMacros.add(cuiObj);

            // ChangeModifiedRev runs after every insert, whether the object was cloned or moved.
            ChangeModifiedRev();
            return true;
        }

        public override bool removeCuiObject(CuiObject obj) {
            if (RemoveSubElement(obj)) {
                ChangeModifiedRev();
                return true;
            }
            return false;
        }

        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds) { }

        /// <summary>
        /// 通过菜单的UID获取菜单宏
        /// </summary>
        /// <param name="menuId">菜单宏ID号</param>
        /// <returns></returns>
        public MenuMacro GetMenuMacroById(string menuId) {
            if (null == mMenuMacros) return null;
            foreach (MenuMacro menuMacro in MenuMacros) {
                if (menuMacro != null && menuMacro.UID == menuId)
                    return menuMacro;
            }
            return null;
        }

        /// <summary>
        /// 通过命令字符串获取菜单宏
        /// </summary>
        /// <param name="cmdStr">命令字符串</param>
        /// <returns></returns>
        public MenuMacro GetMenuMacroByCommandStr(string cmdStr) {
            // Comparison is case-insensitive with the invariant culture, so "^c^cline" matches
            // "^C^CLINE". Children without a Macro, a Command or non-empty command text are
            // skipped, and the first match wins.
            if (null == MenuMacros || string.IsNullOrEmpty(cmdStr)) return null;
            foreach (MenuMacro menuMacro in MenuMacros) {
                if (menuMacro != null && null != menuMacro.Macro && null != menuMacro.Macro.Command) {
                    var cmd = menuMacro.Macro.Command.NameText;
                    if (string.IsNullOrEmpty(cmd)) continue;
                    if (!string.IsNullOrEmpty(cmd) &&
                        string.Compare(cmd, cmdStr, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                        return menuMacro;
                }
            }
            return null;
        }

        public void RemoveMenuMacro(MenuMacro menuMacro) {
            if (null == menuMacro) return;
            if (null == mMenuMacros) return;
			// Unlike removeCuiObject, this does not call ChangeModifiedRev.
			mMenuMacros.remove(menuMacro);
        }

        /// <summary>
        /// Search菜单项
        /// </summary>
        /// <param name="s">查询字符</param>
        /// <returns>按首字母排序的列表</returns>
        public List<MenuMacro> Search(string s) {
            var res = new List<MenuMacro>();
            // Each child decides whether it matches through MenuMacro.Search; an empty or null
            // query gives an empty list.
            if (!string.IsNullOrEmpty(s) && null != MenuMacros) {
                foreach (MenuMacro menuMacro in MenuMacros) {
                    if (menuMacro != null && menuMacro.Search(s)) {
                        res.Add(menuMacro);
                    }
                }
            }
            // Sorts by macro name text using string.CompareTo, which is culture-sensitive. Any
            // pair where either side lacks a macro, name or name text is treated as equal, so such
            // entries have no fixed position in the result.
            res.Sort((a, b) => {
                if (a == null || a.Macro == null || a.Macro.MacroName == null ||
                    a.Macro.MacroName.AbcText == null ||
                    b == null || b.Macro == null || b.Macro.MacroName == null ||
                    b.Macro.MacroName.AbcText == null) return 0;
                return a.Macro.MacroName.AbcText.CompareTo(b.Macro.MacroName.AbcText);
            });
            return res;
        }
    }
}
