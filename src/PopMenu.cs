/*
 * Models one right-click menu in a customization tree: its UID, name, description, aliases, and an
 * ordered container of items and references to other right-click menus. Load and save follow the
 * XML filer's cursor: read walks the child nodes and rebuilds the parts, and write emits them
 * again. The clone, copy, insert and remove methods keep these parts in the menu's own Database
 * and keep modification revisions current. A doc-less flag narrows the behaviour: it makes the
 * menu a non-container, blocks inserts and copying, and marks items as they are read.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;

using ZwXML;

namespace RaltaRen
{
    // 右键菜单。
    public class PopMenu : CuiObject, ICuiTreeNode, ICuiData
    {
        #region 属性变量

        // 菜单属性
        protected bool mbHasDiesel;
        // 菜单用到的字符串标识。
        protected CuiObjectContainer mAliass;

        protected Name mPopMenuName; // 右键菜单的名称
        protected Description mDescription; //右键菜单的描述
        protected bool mbFromExternal; // 是否来自外部cuix文件

        // 菜单项
        protected CuiObjectContainer mPopMenuSubElements;

        // 是否是DocLess菜单，默认值为false；
        protected bool mbIsDocLessPopMenu;

        #endregion

        #region 显示属性
        [System.ComponentModel.Browsable(true)]
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenu_PropName_Description")]
        public override string PropName
        {
            // Returns null when no Name object is attached, so an uninitialised menu shows an
            // empty name instead of throwing.
            get
            {
                Name popMenuName = this.PopMenuName;
                return popMenuName == null ? null : popMenuName.AbcText;
            }
            set
            {
                // An existing name is only overwritten when StringCheck accepts the value with the
                // given resource key; a rejected value leaves the old text in place.
                if (this.PopMenuName != null)
                {
                    if (CuiAttributeHelper.StringCheck(value, "ID_DLG0024"))
                    {
                        this.PopMenuName.AbcText = value;
                    }
                }
                else
                {
                    // With no Name yet, one is created in this menu's Database and given the value
                    // without passing through StringCheck.
                    this.PopMenuName = new Name(this.Database);
                    this.PopMenuName.init();
                    this.PopMenuName.AbcText = value;
                }
            }
        }

        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuRef_PropDescription_Description")]
        public string PropDescription
        {
            get
            {
                Description description = Description;
                return description == null ? null : description.AbcText;
            }
            // Unlike PropName there is no check here; any text, including null, is stored, and a
            // missing Description is created on first set.
            set
            {
                if (Description != null)
                {
                    this.Description.AbcText = value;
                }
                else
                {
                    this.Description = new Description(this.Database);
                    this.Description.init();
                    this.Description.AbcText = value;
                }
            }
        }

        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropAlias_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenu_PropAlias_Description")]
        [Editor(typeof(CuiAliasEditAttribute), typeof(UITypeEditor))]
        [System.ComponentModel.ReadOnly(true)]
        public string PropAliasName
        {
            // Reads the alias text from the lazily created alias container, so this getter never
            // sees a null container.
            get
            {
                return CuiAttributeHelper.GetAlias(Aliass as CuiObjectContainer);
            }
            // The property is marked read-only for the grid, but the custom editor can still set
            // aliases through here into the menu's own Database.
            set
            {
                CuiAttributeHelper.SetAlias(value, Aliass as CuiObjectContainer, Database);
            }
        }

        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenu_PropElementId_Description")]
        public string PropertyElementID
        {
            // Exposes the UID set by init, read or the copy methods; it is null until one of them
            // runs.
            get
            {
                return UID;
            }
        }
        #endregion

        #region ICuiTreeNode 成员

        [System.ComponentModel.Browsable(false)]
        public bool HasSubNode
        {
            // True only when the sub-element container exists and holds at least one child; a null
            // container counts as no children.
            get
            {
                if (mPopMenuSubElements == null)
                    return false;
                else
                {
                    if (mPopMenuSubElements.ChildCount > 0)
                        return true;
                    else
                        return false;
                }
            }
        }
        [System.ComponentModel.Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                if (mPopMenuSubElements == null)
                    return 0;
                else
                    return mPopMenuSubElements.ChildCount;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            // Rebuilds the list on every call and sets each node's display data as it goes. The
            // result is null when the container was never created, and an empty list when the
            // container is empty.
            get
            {
                if (mPopMenuSubElements != null)
                {
                    List<ICuiTreeNode> listNode = new List<ICuiTreeNode>();
                    foreach (CuiObject obj in mPopMenuSubElements)
                    {
                        // Null slots and elements that are neither items nor references are left
                        // out of the tree.
                        if (obj == null)
                            continue;
                        if (obj is PopMenuItem)
                        {
                            PopMenuItem pmi = obj as PopMenuItem;
                            // Separators get the fixed text "- -", other items take their NameRef
                            // text, and an item without a NameRef keeps whatever data it had.
                            if (pmi.IsSeparator)
                            {
                                pmi.setData("- -");
                            }
                            else
                            {
                                NameRef nr = pmi.NameRef;
                                if (nr != null)
                                {
                                    pmi.setData(nr.AbcText);
                                }
                            }

                            listNode.Add(pmi);
                        }
                        else if (obj is PopMenuRef)
                        {
                            PopMenuRef pmr = obj as PopMenuRef;
                            // A reference is listed only if its target menu can still be found by
                            // pUID in the Database's PopMenuRoot, so a dangling reference is
                            // hidden instead of shown blank.
                            Database db = obj.Database;
                            if (db != null)
                            {
                                PopMenuRoot popMenuRoot = db.PopMenuRoot;
                                if (popMenuRoot != null)
                                {
                                    PopMenu pm = popMenuRoot.GetPopMenuByUID(pmr.pUID);
                                    if (pm != null)
                                    {
                                        pmr.setData(pmr.PropName);
                                        listNode.Add(pmr);
                                    }
                                }
                            }
                        }
                    }
                    return listNode;
                }
                else
                    return null;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                // Always true, so the property grid is shown for every right-click menu.
                return true;
            }
        }
        #endregion

        #region 属性定义

        [System.ComponentModel.Browsable(false)]
        public IEnumerable PopMenuSubElements
        {
            get
            {
                // Gives direct enumeration of the live container; it is null until init, read or
                // an insert creates it.
                return mPopMenuSubElements as IEnumerable;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public override IEnumerable Aliass
        {
            get
            {
                // Created on demand so callers of Aliass never get null, unlike the mAliass field,
                // which IsAcceleratorMenu and compare check for null.
                if (mAliass == null)
                    mAliass = new CuiObjectContainer();
                return mAliass as IEnumerable;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool fromExternal
        {
            get { return mbFromExternal; }
            set { mbFromExternal = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsDocLessPopMenu
        {
            get { return mbIsDocLessPopMenu; }
            set { mbIsDocLessPopMenu = value; }
        }
        [System.ComponentModel.Browsable(false)]
        public bool hasDiesel
        {
            get { return mbHasDiesel; }
            set { mbHasDiesel = value; }
        }
        [System.ComponentModel.Browsable(false)]
        public Name PopMenuName
        {
            get { return mPopMenuName; }
            set { mPopMenuName = value; }
        }
        [System.ComponentModel.Browsable(false)]
        public Description Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool IsContainer
        {
            // A doc-less menu reports itself as a non-container; all other menus are containers.
            get
            {
                if (IsDocLessPopMenu)
                    return false;
                else
                    return true;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get
            {
                return true;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool IsMenuBarMenu
        {
            get
            {
                // Without any alias the menu is neither a menu-bar menu nor an accelerator menu;
                // with aliases it is a menu-bar menu exactly when IsAcceleratorMenu is false.
                bool bIs = false;
                if (this.mAliass == null)
                    return bIs;

                if (this.mAliass.ChildCount <= 0)
                    return bIs;

                return !IsAcceleratorMenu;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool IsAcceleratorMenu
        {
            // Scans the aliases for a name of the form POP followed by a number, matched
            // case-insensitively, and stops at the first number that is 0 or in the range 500 to
            // 999.
            get
            {
                bool bIs = false;
                if (this.mAliass == null)
                    return bIs;

                if (this.mAliass.ChildCount <= 0)
                    return bIs;

                foreach (Alias al in this.mAliass)
                {
                    if (al == null)
                        continue;

                    string name = al.NameText;
                    if (name == null)
                        continue;

                    // For example "pop512" gives strNum "512", which is in range, so the result is
                    // true; "POP0" is also true; "POP12" and "POP1000" are out of range and the
                    // scan moves on.
                    if (name.StartsWith("POP", true, CultureInfo.CurrentCulture))
                    {
                        string strNum = name.Substring(3, name.Length - 3);
                        if (!string.IsNullOrEmpty(strNum))
                        {
                            try
                            {
                                // A suffix that is not an integer, such as "POPX", throws; the
                                // catch keeps the result false and the loop goes on to the next
                                // alias.
                                int num = System.Convert.ToInt32(strNum);
                                if (num == 0 || (num >= 500 && num < 1000))
                                {
                                    bIs = true;

                                    break;
                                }
                            }
                            catch
                            {
                                bIs = false;
                            }
                        }
                    }
                }

                return bIs;
            }
        }

        #endregion

        #region 初始化

        /// <summary>
        /// Only sets the type name; init must follow for a new menu, or read for a loaded one,
        /// before the parts are non-null.
        /// </summary>
        public PopMenu(Database db)
            : base(db)
        {
            this.mName = "PopMenu";
        }

        /// <summary>
        /// Gives a new menu a random UID with the "ID_PM_" prefix, fresh name and description
        /// objects with their own UID prefixes, a revision, and empty alias and item containers.
        /// </summary>
        public void init()
        {
            this.mbHasDiesel = false;
            this.mUID = "ID_PM_" + CuiRandom.GetRandom(5, true);
            this.mModifiedRev = new ModifiedRev(this.Database);
            this.mAliass = new CuiObjectContainer();
            this.mPopMenuName = new Name(this.Database);
            this.mDescription = new Description(this.Database);

            if (mModifiedRev != null)
                mModifiedRev.init();
            if (mPopMenuName != null)
            {
                this.mPopMenuName.setUIDPrefix("ID_PM_NM_");
                mPopMenuName.init();
            }
            if (mDescription != null)
            {
                this.mDescription.setUIDPrefix("ID_PM_DSCRP_");
                mDescription.init();
            }
            // These null checks always pass after the assignment above; the item container,
            // though, is only created here if it is still null, so items already present are kept.
            if (this.mAliass == null)
                this.mAliass = new CuiObjectContainer();
            if (this.mPopMenuSubElements == null)
                this.mPopMenuSubElements = new CuiObjectContainer();
        }
        #endregion

        #region IO
        /// <summary>
        /// The base state is read first, and its failure status is returned at once without
        /// touching this menu's fields.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
                return status;

            Node n = filer.CurrentNode;
            // bool.Parse throws on any text other than true or false, ignoring case; a missing
            // attribute falls back to "false".
            this.hasDiesel = bool.Parse(n.getAttribute(@"hasDiesel", @"false"));
            this.UID = n.getAttribute(@"UID", null);
            // Moves the filer cursor to the first child node; the loop then steps with nextNode,
            // and seekOwner after the loop returns the cursor to this menu's node for the caller.
            n = filer.seekChild(1);
            while (n != null)
            {
                // Each known child kind replaces or appends its part; unknown element names are
                // skipped without error.
                switch (n.Name)
                {
                    case @"ModifiedRev":
                        {
                            ModifiedRev modifiedRev = new ModifiedRev(this.Database);
                            modifiedRev.read(filer, cc);
                            this.ModifiedRev = modifiedRev;
                        }
                        break;
                    case @"Alias":
                        {
                            Alias alias = new Alias(this.Database);
                            alias.read(filer, cc);
                            if (this.mAliass == null)
                                this.mAliass = new CuiObjectContainer();
                            // Aliases and sub-elements are appended in file order, so reading the
                            // same file twice into one object would duplicate them.
                            this.mAliass.add(alias);
                        }
                        break;
                    case @"Name":
                        {
                            Name name = new Name(this.Database);
                            name.read(filer, cc);
                            PopMenuName = name;
                        }
                        break;
                    case @"Description":
                        {
                            Description des = new Description(this.Database);
                            des.read(filer, cc);
                            this.Description = des;
                        }
                        break;
                    case @"PopMenuItem":
                        {
                            PopMenuItem pmi = new PopMenuItem(this.Database);
                            // IsDocLessPopMenu has to be set before read is called, because only
                            // then are the items flagged as they are created here.
                            if (this.IsDocLessPopMenu)
                            {
                                pmi.IsDocLessPopMenuItem = true;
                            }
                            pmi.read(filer, cc);
                            if (this.mPopMenuSubElements == null)
                                this.mPopMenuSubElements = new CuiObjectContainer();
                            this.mPopMenuSubElements.add(pmi);
                        }
                        break;
                    case @"PopMenuRef":
                        {
                            PopMenuRef pmr = new PopMenuRef(this.Database);
                            pmr.read(filer, cc);
                            if (this.mPopMenuSubElements == null)
                                this.mPopMenuSubElements = new CuiObjectContainer();
                            this.mPopMenuSubElements.add(pmr);
                        }
                        break;
                    default:
                        break;
                }
                n = filer.nextNode();
            }
            filer.seekOwner();

            // The result comes from the filer status after the walk, not from the child reads,
            // whose return values are ignored.
            return filer.Status;
        }

        /// <summary>
        /// Writes child elements in a fixed order: revision, aliases, name, description, then
        /// sub-elements in container order, which read accepts in any order.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node n = filer.createAndAddNode(@"PopMenu");
            // The lowercase "true" or "false" matches what bool.Parse accepts when the file is
            // read back.
            n.setAttribute("hasDiesel", null, hasDiesel.ToString().ToLower());
            // A null UID leaves the attribute out, and read then sets UID to null again.
            if (this.UID != null)
                n.setAttribute(@"UID", null, this.UID);
            filer.CurrentNode = n;
            // A missing revision is created before writing, so a revision element is emitted even
            // for a menu that was never initialised.
            if (this.ModifiedRev == null)
                mModifiedRev = new ModifiedRev(this.Database);
            if (this.ModifiedRev != null)
                this.ModifiedRev.write(filer);
            if (this.mAliass != null)
            {
                foreach (CuiObject o in this.mAliass)
                {
                    if (o != null)
                        o.write(filer);
                }
            }
            if (this.PopMenuName != null)
                PopMenuName.write(filer);
            if (this.Description != null)
                this.Description.write(filer);
            if (this.mPopMenuSubElements != null)
            {
                foreach (CuiObject o in this.mPopMenuSubElements)
                {
                    if (o != null)
                        o.write(filer);
                }
            }
            // Returns the cursor to the parent node so the next sibling is written at the right
            // level; the status is always kOk.
            filer.seekOwner();

            return FilerStatus.kOk;
        }
        #endregion

        #region 时间戳的获取和设置
        /// <summary>
        /// Marks every sub-element, and through its own override every deeper node, with a new
        /// modification revision.
        /// </summary>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            if (mPopMenuSubElements != null) //改变子节点的ModifiedRev
            {
                foreach (CuiObject obj in this.mPopMenuSubElements)
                {
                    if (obj != null)
                    {
                        // A child without a revision gets this menu's Database first, so its
                        // ChangeModifiedRev can build the revision in the right Database.
                        if (obj.ModifiedRev == null)
                            obj.Database = this.Database; //ModifiedRev未初始化时，补设Database对象
                        obj.ChangeModifiedRev(userRev);

                        obj.ChangeSubNodesModifiedRev(userRev);
                    }
                }
            }
        }
        #endregion


        #region 内部方法

        /// <summary>
        /// Equality covers the base state, hasDiesel, UID, fromExternal, name, description and
        /// aliases; any difference returns false at once.
        /// </summary>
        public override bool compare(CuiObject cuiObjSrc)
        {
            if (!base.compare(cuiObjSrc))
                return false;

            PopMenu pm = cuiObjSrc as PopMenu;
            if (pm == null)
                return false;

            if (this.hasDiesel != pm.hasDiesel)
                return false;

            if (this.UID != pm.UID)
                return false;
            if (this.fromExternal != pm.fromExternal)
                return false;
            // Two names match when both are null or when this one's compare returns true against
            // the other's; a null name on one side only is a mismatch.
            if (((this.PopMenuName != null) && this.PopMenuName.compare(pm.PopMenuName)) ||
               (this.PopMenuName == null && pm.PopMenuName == null))
            {
            }
            else
            {
                return false;
            }

            if ((this.Description != null && this.Description.compare(pm.Description)) ||
              (this.Description == null && pm.Description == null))
            {
            }
            else
            {
                return false;
            }

            // A null alias container counts as equal to an empty one; otherwise the counts must
            // agree and the aliases are compared pairwise by Value at the same index, so order
            // matters.
            if (this.mAliass != null)
            {
                if (pm.mAliass == null && this.mAliass.ChildCount > 0)
                    return false;
                if (pm.mAliass != null)
                {
                    if (this.mAliass.ChildCount != pm.mAliass.ChildCount)
                        return false;

                    for (int i = 0; i < this.mAliass.ChildCount; i++)
                    {
                        if (pm.mAliass[i].Value != this.mAliass[i].Value)
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                if (pm.mAliass != null && pm.mAliass.ChildCount > 0)
                    return false;
            }


            return true;
        }
        /// <summary>
        /// Copies this menu into a new PopMenu bound to db, keeping the UID and copying
        /// sub-elements.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            PopMenu newPM = new PopMenu(db);
            newPM.copyFrom(this);

            return newPM;
        }
        /// <summary>
        /// Keeps identity: the UID, fromExternal and the doc-less flag are copied, and every part
        /// is cloned into this menu's Database, not shared with the source.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                PopMenu pmSrc = cuiObjSrc as PopMenu;

                this.hasDiesel = pmSrc.hasDiesel;
                this.UID = pmSrc.UID;
                this.fromExternal = pmSrc.fromExternal;
                this.IsDocLessPopMenu = pmSrc.IsDocLessPopMenu;
                if (pmSrc.ModifiedRev != null)
                    this.ModifiedRev = pmSrc.ModifiedRev.clone(this.Database) as ModifiedRev;
                // Source containers that are null leave this menu's own aliases or items unchanged
                // instead of clearing them.
                if (pmSrc.mAliass != null)
                {
                    this.mAliass = new CuiObjectContainer();
                    foreach (CuiObject obj in pmSrc.mAliass)
                    {
                        if (obj != null)
                            this.mAliass.add(obj.clone(this.Database));
                    }
                }
                if (pmSrc.PopMenuName != null)
                {
                    this.PopMenuName = pmSrc.PopMenuName.clone(this.Database) as Name;
                }
                if (pmSrc.Description != null)
                {
                    this.Description = pmSrc.Description.clone(this.Database) as Description;
                }
                // With bCopySubNode false the existing items stay as they are, which lets a caller
                // copy only the header of a menu.
                if (pmSrc.mPopMenuSubElements != null & bCopySubNode)
                {
                    this.mPopMenuSubElements = new CuiObjectContainer();
                    foreach (CuiObject obj in pmSrc.mPopMenuSubElements)
                    {
                        if (obj != null)
                            this.mPopMenuSubElements.add(obj.clone(this.Database));
                    }
                }

                return true;
            }

            return false;
        }
        /// <summary>
        /// Copies through wcopyFrom, so the new menu gets its own random UIDs.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            PopMenu newPM = new PopMenu(db);
            newPM.wcopyFrom(this);

            return newPM;
        }
        /// <summary>
        /// Unlike copyFrom, this gives the menu, its name and its description new random UIDs with
        /// their usual prefixes, and it copies neither fromExternal nor the doc-less flag.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                PopMenu pmSrc = cuiObjSrc as PopMenu;

                this.hasDiesel = pmSrc.hasDiesel;
                this.UID = "ID_PM_" + CuiRandom.GetRandom(5, true);
                if (pmSrc.ModifiedRev != null)
                    this.ModifiedRev = pmSrc.ModifiedRev.wclone(this.Database) as ModifiedRev;
                if (pmSrc.mAliass != null)
                {
                    this.mAliass = new CuiObjectContainer();
                    foreach (CuiObject obj in pmSrc.mAliass)
                    {
                        if (obj != null)
                            this.mAliass.add(obj.wclone(this.Database));
                    }
                }
                if (pmSrc.PopMenuName != null)
                {
                    this.PopMenuName = pmSrc.PopMenuName.wclone(this.Database) as Name;
                    if (this.PopMenuName != null)
                        this.PopMenuName.UID = "ID_PM_NM_" + CuiRandom.GetRandom(5, true);
                }
                if (pmSrc.Description != null)
                {
                    this.Description = pmSrc.Description.wclone(this.Database) as Description;
                    if (this.Description != null)
                        this.Description.UID = "ID_PM_DSCRP_" + CuiRandom.GetRandom(5, true);
                }
                // Sub-elements are copied with wclone as well, so each child goes through its own
                // wclone.
                if (pmSrc.mPopMenuSubElements != null)
                {
                    this.mPopMenuSubElements = new CuiObjectContainer();
                    foreach (CuiObject obj in pmSrc.mPopMenuSubElements)
                    {
                        if (obj != null)
                            this.mPopMenuSubElements.add(obj.wclone(this.Database));
                    }
                }

                return true;
            }

            return false;
        }
        /// <summary>
        /// Index -1 or any index at or past the end appends; below -1, or a null element, does
        /// nothing. For example, with three children, index 1 puts the new one before the child at
        /// index 1, and index 3 appends it.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null || nIndex < -1)
                return;

            if (this.mPopMenuSubElements == null)
                this.mPopMenuSubElements = new CuiObjectContainer();

            if (nIndex >= this.mPopMenuSubElements.ChildCount || nIndex == -1)
                this.mPopMenuSubElements.add(subElement);
            else
                this.mPopMenuSubElements.insertBefore(this.mPopMenuSubElements[nIndex], subElement);
        }
        /// <summary>
        /// Removes only an element that this container holds; for a reference whose target menu
        /// resolves, that target is also removed from the Database's PopMenuRoot.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null && this.mPopMenuSubElements != null && this.mPopMenuSubElements.contains(removeObj))
            {
                this.mPopMenuSubElements.remove(removeObj);
                if (removeObj is PopMenuRef)
                {
                    PopMenuRef pmr = removeObj as PopMenuRef;
                    PopMenu pm = pmr.getRefPopMenu();
                    if (pm != null)
                    {
                        PopMenuRoot popmenuRoot = Database == null ? null : Database.PopMenuRoot;
                        // The element has already left the container at this point, so a false
                        // result here does not mean nothing was removed.
                        if (popmenuRoot == null)
                            return false;
                        popmenuRoot.removeCuiObject(pm);
                    }
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Only macros, menu references and menu items can be inserted, and nothing can be inserted
        /// into a doc-less menu; bClone does not affect the answer.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (IsDocLessPopMenu)
                return false;

            if (obj != null)
            {
                if (obj.Name == "MenuMacro" || obj.Name == "PopMenuRef" || obj.Name == "PopMenuItem")
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Places obj before or after objRef, chosen by bForward, or appends it when objRef is not
        /// a child, and then bumps this menu's revision.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true
            , CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (this.mPopMenuSubElements == null)
                mPopMenuSubElements = new CuiObjectContainer();

            CuiObject newObj = null;
            // 增加MenuMacro支持
            if (obj.Name == "MenuMacro")
            {
                // A dropped macro is wrapped in a new item whose NameRef shows the macro's name
                // and whose MenuItem points to the macro by UID.
                PopMenuItem pmItem = new PopMenuItem(this.Database);
                pmItem.init();
                NameRef nameRef = new NameRef(this.Database);
                nameRef.init();
                MenuItem menuItem = new MenuItem(this.Database);
                menuItem.init();
                pmItem.NameRef = nameRef;
                pmItem.MenuItem = menuItem;

                MenuMacro macro = obj as MenuMacro;
                string actionRef = macro.UID;
                // Without a Database or MenuGroup the insert fails before anything is added; the
                // item container may already have been created above.
                if (this.Database == null || this.Database.MenuGroup == null)
                    return false;
                MenuMacro mMacro = this.Database.MenuGroup.GetmMenuMarcoByMacroId(actionRef);
                if (mMacro == null)
                {
                    mMacro = macro.wclone(this.Database) as MenuMacro;
                }
                else
                {
                    // An existing macro with the same UID is reused only if its command name, UID
                    // and command NameText all match; any difference makes a fresh copy.
                    if (string.Compare(mMacro.PropCommandName, macro.PropCommandName) != 0 ||
                        string.Compare(mMacro.UID, macro.UID) != 0 || string.Compare(mMacro.Macro.Command?.NameText, macro.Macro.Command?.NameText) != 0)
                    {
                        mMacro = macro.wclone(this.Database) as MenuMacro;
                    }
                }
                pmItem.NameRef.AbcText = mMacro.Macro.MacroName.AbcText;
                pmItem.MenuItem.MacroRef.MenuMacroID = mMacro.UID;
                newObj = pmItem;
            }
            else
            {
                // With bClone the object is copied with wclone and its revisions, and those of its
                // descendants, are marked as changed by the user.
                if (bClone)
                {
                    newObj = obj.wclone(this.Database);
                    newObj.ChangeModifiedRev(true);
                    newObj.ChangeSubNodesModifiedRev(true);
                }
                else
                {
                    // A move first takes obj out of this menu. If obj was not a child here and
                    // this is a drop, it is copied with wclone, as the existing comment notes, and
                    // the copy is inserted instead.
                    bool bRemove = this.mPopMenuSubElements.remove(obj);
                    newObj = obj;

                    //不在同一个脚本文件中移动
                    if (!bRemove && menuCmdOp == CuiMenuCmdOp.kDropOp)
                    {
                        newObj = obj.wclone(this.Database);
                        newObj.ChangeModifiedRev(true);
                        newObj.ChangeSubNodesModifiedRev(true);
                    }
                }
            }

            if (this.mPopMenuSubElements.contains(objRef))
            {
                if (bForward)
                    this.mPopMenuSubElements.insertBefore(objRef, newObj);
                else
                    this.mPopMenuSubElements.insertAfter(objRef, newObj);
            }
            else
            {
                this.mPopMenuSubElements.add(newObj);
            }

            this.ChangeModifiedRev(true);

            return true;
        }
        /// <summary>
        /// Bumps this menu's revision only when RemoveSubElement reports success.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            if (this.RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Always offers the separator and delete commands, and the new-item command only for menus
        /// that are not doc-less; cmds receives them in that order.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            //添加分割线
            InsertPopMenuSeparatorMenuCmd insertSeparatorCmd = new InsertPopMenuSeparatorMenuCmd(this);
            cmds.Add(insertSeparatorCmd);

            //添加菜单项
            if (!IsDocLessPopMenu)
            {
                NewSubMenuItemMenuCmd subMenuItemCmd = new NewSubMenuItemMenuCmd(this);
                cmds.Add(subMenuItemCmd);
            }
            // 删除菜单
            DeleteMenuCmd delCmd = new DeleteMenuCmd(this);
            cmds.Add(delCmd);
        }

        public override bool IsSupportRenameCmd
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Copying is refused for doc-less menus, while renaming is allowed for every menu.
        /// </summary>
        public override bool IsSupportCopyCmd
        {
            get
            {
                if (IsDocLessPopMenu) return false;

                return true;
            }
        }

        /// <summary>
        /// Any PopMenu counts as a sibling for dragging; all other types do not.
        /// </summary>
        public override bool isBrother(CuiObject dragObj)
        {
            if (dragObj is PopMenu)
                return true;

            return false;
        }
        #endregion

    }
}
