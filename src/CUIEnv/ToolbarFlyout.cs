/*
 * Represents a toolbar flyout element of a CUI XML file: the attributes UseOwnIcon, pTargetAlias
 * and UID, plus the child elements ModifiedRev, FlyoutName, Description, SmallImage and
 * LargeImage, which read parses and write emits in a fixed order. The flyout holds no items of its
 * own; pTargetAlias names a Toolbar, which GetToolBar resolves lazily into mToolBar, possibly in
 * another menu group's database. HasSubNode, SubNodeCount, SubNodeList, insertCuiObject and
 * RemoveSubElement all go through that resolved toolbar. clone and copyFrom deep-copy the flyout
 * and keep its UID. wclone and wcopyFrom make a fresh copy for another database: they strip the
 * source group prefix, bring the target toolbar across if it is missing, and issue new UIDs. The
 * Prop* properties are property-grid views that create child objects on demand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Globalization;
using ZwXML;


namespace RaltaRen
{
    //菜单条目or下拉列表

    [TypeConverter(typeof(PropertySorter))]
    public class ToolbarFlyout : CuiObject, ICuiTreeNode, ICuiData, ICuiToolBarPreview
    {

        /// <summary>
        /// Only records the type name; the UID and the child objects stay null until init or read
        /// fills them.
        /// </summary>
        public ToolbarFlyout(Database db)
            : base(db)
        {
            // canInsertCuiObject compares obj.Name against this same text when deciding whether a
            // dragged flyout may be nested.
            mName = "ToolbarFlyout";
        }

        /// <summary>
        /// Cache for the toolbar named by pTargetAlias, filled by GetToolBar. Once it is set,
        /// GetToolBar returns at once, so later changes to pTargetAlias do not re-resolve it.
        /// </summary>
        protected Toolbar mToolBar;
        /// <summary>
        /// A single list reused by SubNodeList: it is cleared and refilled on each call, so every
        /// caller receives the same instance.
        /// </summary>
        private List<ICuiTreeNode> m_subNodes;

        //CUI file structure Begin
        protected string mUseOwnIcon = "false";//: ("true" | "false")使用自己的小图标
        //[uid_object] Format: "ID_TBFLYOUT_" +maxlen5+UID (ID_TBFLYOUT_ can not be empty, maxlen is 5 chars, case insensitive)
        protected string mpTargetAlias;//: ([MenuGroup_name.]uid较则菜单条目支持的命令)指向自己菜单下子菜单的指针;支持跨菜单组子菜单 MenuGroup_name. 格式，点号代表根菜单[uid_object]; format: Format: "ID_TBFLYOUT_" +maxlen5+UID (ID_TBFLYOUT_ can not be Empty,maxlen is 5.chars,case insensitive)

        //Child element Flyout name
        protected FlyoutName mFlyoutName;
        //class Description
        protected Description mDescription;
        //class SmallImage
        protected SmallImage mSmallImage;
        //class LargeImage
        protected LargeImage mLargeImage;
        //class Associations
        //CUI file structure End
        public void init()
        {
            // Resets a new flyout to defaults. SmallImage and LargeImage are not created here, so
            // they stay null and write skips them until the image properties are set.
            mUseOwnIcon = "false";
            mpTargetAlias = null;
            // The UID is the fixed "ID_TBFLYOUT_" prefix followed by five characters from
            // CuiRandom.GetRandom(5, true).
            mUID = "ID_TBFLYOUT_" + CuiRandom.GetRandom(5, true);
            //描述
            mDescription = new Description(Database);
            if (mDescription != null)
            {
                // The prefix is set before init runs, which matches the "ID_TBFLYOUT_DSCRP_" form
                // that wcopyFrom uses when it renews a cloned description's UID.
                mDescription.setUIDPrefix("ID_TBFLYOUT_DSCRP_");
                mDescription.init();
            }
            mFlyoutName = new FlyoutName(Database);
            if (mFlyoutName != null)
            {
                mFlyoutName.init();
            }
            mModifiedRev = new ModifiedRev(Database);
            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            // The base class reads its part first, and any non-kOk status is passed straight back.
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
                return status;
            Node node = filer.CurrentNode;
            if (node == null)
                return filer.Status;
            // A missing UseOwnIcon attribute becomes "false", and the UseOwnIcon setter also maps
            // an empty value to "false".
            UseOwnIcon = node.getAttribute("UseOwnIcon", "false");
            pTargetAlias = node.getAttribute("pTargetAlias");
            UID = node.getAttribute("UID");
            // seekChild moves the filer onto the first child element. A null result means the
            // flyout has no children, and the filer status is returned as it stands.
            node = filer.seekChild();
            if (node == null)
                return filer.Status;

            while (node != null)
            {
                // Each recognised child is parsed into a new object and assigned only when its
                // read returns kOk. If an element name repeats, the later one replaces the
                // earlier. Unrecognised child names are skipped without being read.
                if (node.Name == "ModifiedRev")
                {
                    ModifiedRev modifiedRev = new ModifiedRev(this.Database);
                    if ((status = modifiedRev.read(filer, cc)) != FilerStatus.kOk)
                        return status;
                    else
                        this.ModifiedRev = modifiedRev;
                }
                else if (node.Name == "FlyoutName")
                {
                    FlyoutName flyoutName = new FlyoutName(this.Database);
                    if ((status = flyoutName.read(filer, cc)) != FilerStatus.kOk)
                        return status;
                    else
                        this.FlyoutName = flyoutName;
                }
                else if (node.Name == "Description")
                {
                    Description description = new Description(this.Database);
                    if ((status = description.read(filer, cc)) != FilerStatus.kOk)
                        return status;
                    else
                        this.Description = description;
                }
                else if (node.Name == "SmallImage")
                {
                    SmallImage smallImage = new SmallImage(this.Database);
                    if ((status = smallImage.read(filer, cc)) != FilerStatus.kOk)
                        return status;
                    else
                        this.SmallImage = smallImage;
                }
                else if (node.Name == "LargeImage")
                {
                    LargeImage largeImage = new LargeImage(this.Database);
                    if ((status = largeImage.read(filer, cc)) != FilerStatus.kOk)
                        return status;
                    else
                        this.LargeImage = largeImage;
                }
                // Moves on to the next sibling child. The loop ends when nextNode returns null.
                node = filer.nextNode();
            }
            // Returns the filer from the child level back to the flyout's parent, so the caller's
            // loop continues at the right depth.
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The new node is made current so that each child's write nests its element under this
            // ToolbarFlyout node.
            Node writeNode = filer.createAndAddNode("ToolbarFlyout");
            filer.CurrentNode = writeNode;
            if (writeNode != null)
            {
                string attrNamespaceURI = null;
                // Attributes are written only when non-null. The UseOwnIcon getter never returns
                // null, so that attribute is always emitted.
                if (UseOwnIcon != null)
                    writeNode.setAttribute("UseOwnIcon", attrNamespaceURI, UseOwnIcon);
                if (pTargetAlias != null)
                    writeNode.setAttribute("pTargetAlias", attrNamespaceURI, pTargetAlias);
                if (UID != null)
                    writeNode.setAttribute("UID", attrNamespaceURI, UID);
                // A ModifiedRev is created if missing, so the written element always contains one,
                // even for a flyout built without init.
                if (ModifiedRev == null)
                    mModifiedRev = new ModifiedRev(Database);
                if (ModifiedRev != null) ModifiedRev.write(filer);
                if (FlyoutName != null) FlyoutName.write(filer);
                if (Description != null) Description.write(filer);
                if (SmallImage != null) SmallImage.write(filer);
                if (LargeImage != null) LargeImage.write(filer);
            }
            // Steps back to the parent node so that the next sibling is written beside this
            // flyout, not inside it.
            filer.seekOwner();
            return filer.Status;
        }

        public override CuiObject clone(Database db)
        {
            // With a null database no copy is made, and the method returns null.
            if (db == null) return null;
            ToolbarFlyout toolbarflyout = new ToolbarFlyout(db);
            toolbarflyout.copyFrom(this);
            return toolbarflyout;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base copy runs first, and a false result stops the copy. The cast that follows
            // assumes the source is a ToolbarFlyout.
            if (!base.copyFrom(cuiObjSrc))
                return false;
            ToolbarFlyout toolbarflyour = cuiObjSrc as ToolbarFlyout;
            UseOwnIcon = toolbarflyour.UseOwnIcon;
            pTargetAlias = toolbarflyour.pTargetAlias;
            // The UID is copied unchanged, so the clone shares the source's identity. wcopyFrom
            // issues a new one instead.
            UID = toolbarflyour.UID;
            // Each child is cloned into this flyout's database. A null child in the source leaves
            // the current child here unchanged.
            if (toolbarflyour.ModifiedRev != null)
                ModifiedRev = toolbarflyour.ModifiedRev.clone(Database) as ModifiedRev;
            if (toolbarflyour.FlyoutName != null)
                FlyoutName = toolbarflyour.FlyoutName.clone(Database) as FlyoutName;
            if (toolbarflyour.Description != null)
                Description = toolbarflyour.Description.clone(Database) as Description;
            if (toolbarflyour.SmallImage != null)
                SmallImage = toolbarflyour.SmallImage.clone(Database) as SmallImage;
            if (toolbarflyour.LargeImage != null)
                LargeImage = toolbarflyour.LargeImage.clone(Database) as LargeImage;
            return true;
        }


        /// <summary>
        /// Like clone, but it goes through wcopyFrom, which renames UIDs and can pull the target
        /// toolbar across databases.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            if (db == null) return null;
            ToolbarFlyout toolbarflyour = new ToolbarFlyout(db);
            toolbarflyour.wcopyFrom(this);
            return toolbarflyour;
        }



        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
                return false;
            ToolbarFlyout toolbarflyour = cuiObjSrc as ToolbarFlyout;
            // The copy fails unless the source is a flyout whose database has a ToolbarRoot to
            // look the target toolbar up in.
            if (toolbarflyour == null || toolbarflyour.Database == null || toolbarflyour.Database.ToolbarRoot == null)
                return false;
            string srcTargetAlias = toolbarflyour.pTargetAlias;
            // For a copy between databases, the source's own group prefix is stripped from the
            // alias. For example, with MenuGroupName "GroupA" and pTargetAlias "groupa.TB_X", the
            // prefix "GroupA." has length 7. The first 7 characters match it case-insensitively,
            // so srcTargetAlias becomes "TB_X". Within the same database the alias is used
            // unchanged.
            if (!Database.Equals(toolbarflyour.Database))
            {
                string cTargetAliasProfix = toolbarflyour.Database.MenuGroupName + ".";
                if (toolbarflyour.pTargetAlias != null && toolbarflyour.pTargetAlias.Length >= cTargetAliasProfix.Length)
                {
                    string tempTargetAliasProfix = toolbarflyour.pTargetAlias.Substring(0, cTargetAliasProfix.Length);
                    if (string.Compare(cTargetAliasProfix, tempTargetAliasProfix, true,CultureInfo.InvariantCulture) == 0)
                    {
                        srcTargetAlias = toolbarflyour.pTargetAlias.Substring(cTargetAliasProfix.Length);
                    }
                }
            }

            // The target toolbar must exist in the source database, or the copy fails before
            // anything is changed here.
            Toolbar sToolbarObj = toolbarflyour.Database.ToolbarRoot.GetToolBarByAlias(srcTargetAlias);
            if (sToolbarObj == null) return false;

            // If this database has no toolbar with that alias, the source toolbar is wcloned into
            // it and added to its ToolbarRoot, so the copied flyout's local alias resolves.
            Toolbar cToolbar = this.Database.ToolbarRoot.GetToolBarByAlias(srcTargetAlias);
            if (cToolbar == null)
            {
                Toolbar cloneToolbarObj = sToolbarObj.wclone(this.Database) as Toolbar;
                if (cloneToolbarObj == null) return false;
                if (this.Database == null || this.Database.ToolbarRoot == null) return false;


                this.Database.ToolbarRoot.AddSubElement(cloneToolbarObj);//添加到自己菜单中
            }

            UseOwnIcon = toolbarflyour.UseOwnIcon;
            // The alias stored is the stripped, local form, so it now points into this database.
            pTargetAlias = srcTargetAlias;
            // A new random UID keeps the copy from colliding with the source flyout.
            UID = "ID_TBFLYOUT_" + CuiRandom.GetRandom(5, true);

            if (toolbarflyour.ModifiedRev != null)
                ModifiedRev = toolbarflyour.ModifiedRev.wclone(Database) as ModifiedRev;

            if (toolbarflyour.FlyoutName != null)
                FlyoutName = toolbarflyour.FlyoutName.wclone(Database) as FlyoutName;

            if (toolbarflyour.Description != null)
            {
                Description = toolbarflyour.Description.wclone(Database) as Description;
                if (Description != null)
                {
                    // The cloned description also gets a new UID with the flyout description
                    // prefix.
                    Description.UID =  "ID_TBFLYOUT_DSCRP_" + CuiRandom.GetRandom(5, true);
                }
            }

            if (toolbarflyour.SmallImage != null)
                SmallImage = toolbarflyour.SmallImage.wclone(Database) as SmallImage;
            if (toolbarflyour.LargeImage != null)
                LargeImage = toolbarflyour.LargeImage.wclone(Database) as LargeImage;
            return true;
        }



        #region 协议属性
        /// <summary>
        /// The display name is stored in the FlyoutName child. The setter creates and initialises
        /// that child if it is missing.
        /// </summary>
        [Browsable(true)]
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_Toolbar_PropName_Description")]
        [CuiPropertyOrder(1)]
        public override string PropName
        {
            get
            {
                if (this.FlyoutName == null) return null;
                return this.FlyoutName.AbcText;
            }
            set
            {
                if (this.FlyoutName != null)
                {
                    this.FlyoutName.AbcText = value;
                }
                else
                {
                    this.FlyoutName = new FlyoutName(this.Database);
                    this.FlyoutName.init();
                    this.FlyoutName.AbcText = value;
                }
            }
        }
        /// <summary>
        /// Edits Description.AbcText. A null Description reads as null, and the setter creates one
        /// on first assignment.
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ToolbarFlyout_PropDescription_Description")]
        [CuiPropertyOrder(2)]
        public string PropDescription
        {
            get
            {
                if (this.Description != null)
                {
                    return this.Description.AbcText;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Description != null)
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
        /// <summary>
        /// Read-only in the grid; the alias changes only through read, copying or the pTargetAlias
        /// property.
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropPTargetAlias_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ToolbarFlyout_PropPTargetAlias_Description")]
        [CuiPropertyOrder(3)]
        public string PropPTargetAlias
        {
            get
            {
                return pTargetAlias;
            }
        }

        /// <summary>
        /// Parses the stored text case-insensitively, and unparseable text falls back to False. The
        /// setter stores the enum member name as declared, which can differ in case from the
        /// "false" written by init. That is why the getter ignores case.
        /// </summary>
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropUseOwnIcon_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ToolbarFlyout_PropUseOwnIcon_Description")]
        [CuiPropertyOrder(4)]
        public eRibbonTabDisplay PropUseOwnIcon
        {
            get
            {
                eRibbonTabDisplay Display = eRibbonTabDisplay.False;
                if (Enum.TryParse<eRibbonTabDisplay>(UseOwnIcon, true, out Display))
                {
                    return Display;
                }
                else
                {
                    return eRibbonTabDisplay.False;
                }
            }
            set { UseOwnIcon = Enum.GetName(typeof(eRibbonTabDisplay), value); }
        }
        /// <summary>
        /// Hidden from the grid. The setter creates a SmallImage without calling init before it
        /// sets the name.
        /// </summary>
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropSmallImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropSmallImage_Description")]
        [Editor(typeof(CuiProertyImageEditAttribute), typeof(UITypeEditor))]
        [CuiPropertyOrder(5)]
        public string PropSmallImage
        {
            get
            {
                if (this.SmallImage == null) return null;
                return this.SmallImage.SmallImageName;
            }
            set
            {
                if (this.SmallImage != null)
                {
                    this.SmallImage.SmallImageName = value;
                }
                else
                {
                    this.SmallImage = new SmallImage(this.Database);
                    this.SmallImage.SmallImageName = value;
                }
            }
        }
        /// <summary>
        /// Same scheme as PropSmallImage, applied to the LargeImage child.
        /// </summary>
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLargeImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropLargeImage_Description")]
        [Editor(typeof(CuiProertyImageEditAttribute), typeof(UITypeEditor))]
        [CuiPropertyOrder(6)]
        public string PropLargeImage
        {
            get
            {
                if (this.LargeImage == null) return null;
                return this.LargeImage.LargeImageName;
            }
            set
            {
                if (this.LargeImage != null)
                {
                    this.LargeImage.LargeImageName = value;
                }
                else
                {
                    this.LargeImage = new LargeImage(this.Database);
                    this.LargeImage.LargeImageName = value;
                }
            }
        }

        #endregion

        #region ToolBar相关协议



        /// <summary>
        /// Resolves pTargetAlias to a Toolbar. A dot marks a group prefix: for "GroupB.TB_X" it
        /// asks DatabaseSetContext for the "GroupB" database and looks up "TB_X" in that database's
        /// ToolbarRoot. If DatabaseSetContext is null, it looks up "TB_X" in its own database. If
        /// no database of that name is found, the full "GroupB.TB_X" is looked up in its own root.
        /// A leading dot as in ".TB_X", or a trailing one as in "GroupB.", leaves the alias
        /// unstripped.
        /// </summary>
        void GetToolBar()
        {
            // An already resolved toolbar is kept, so every later call returns without looking
            // anything up.
            if (mToolBar != null) return;
            if (pTargetAlias == null) return;
            Database db = Database;
            if (db == null) return;
            ToolbarRoot project = db.ToolbarRoot;
            if (project == null)
                return;
            string strAlias = pTargetAlias;
            if (strAlias.Contains("."))//有组名,跨组查找
            {
                string groupName = pTargetAlias.Substring(0, strAlias.IndexOf("."));
                if (!string.IsNullOrEmpty(groupName))
                {
                    if (DatabaseSetContext != null)
                        db = DatabaseSetContext.getDatabaseByName(groupName);
                    if (db != null && pTargetAlias.Length > strAlias.IndexOf(".") + 1)
                    {
                        strAlias = pTargetAlias.Substring(strAlias.IndexOf(".") + 1);
                        project = db.ToolbarRoot;
                    }
                }
            }
            if (project != null && !string.IsNullOrEmpty(strAlias))
                mToolBar = project.GetToolBarByAlias(strAlias);
        }
        [Browsable(false)]
        public bool HasSubNode
        {
            // True only when the alias resolves and the toolbar's ToolbarItems container has at
            // least one child.
            get
            {
                GetToolBar();//使用前获取
                if (mToolBar == null)
                    return false;
                CuiObjectContainer subContainer = mToolBar.ToolbarItems as CuiObjectContainer;
                if (subContainer == null)
                    return false;
                if (subContainer.ChildCount > 0)
                {
                    return true;
                }
                return false;
            }
        }
        [Browsable(false)]
        public int SubNodeCount
        {
            // Returns 0 when the alias does not resolve or the item container is missing;
            // otherwise the container's child count.
            get
            {
                GetToolBar();//使用前获取
                if (mToolBar == null)
                    return 0;
                CuiObjectContainer subContainer = mToolBar.ToolbarItems as CuiObjectContainer;
                if (subContainer == null)
                    return 0;
                return subContainer.ChildCount;
            }
        }
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                // Returns null rather than an empty list when the toolbar cannot be resolved, so
                // callers must check for null.
                GetToolBar();//使用前获取
                if (mToolBar == null)
                    return null;
                CuiObjectContainer subContainer = mToolBar.ToolbarItems as CuiObjectContainer;
                if (subContainer == null)
                    return null;
                if (m_subNodes == null)
                {
                    m_subNodes = new List<ICuiTreeNode>();
                }
                m_subNodes.Clear();
                // Only ToolbarButton, ToolbarControl and ToolbarFlyout children are listed; other
                // objects in the container are left out. Each listed child gets its display text
                // set with setData, and its PreviewToolbar set to the resolved toolbar.
                foreach (CuiObject curObject in subContainer)
                {
                    if (curObject != null)
                    {
                        if (curObject is ToolbarButton)
                        {
                            ToolbarButton menuItem = curObject as ToolbarButton;
                            menuItem.PreviewToolbar = this.mToolBar;
                            // The separator check is an exact, case-sensitive match with "true".
                            // Separators are labelled "- -" instead of with their name.
                            if (menuItem.IsSeparator.Equals("true"))
                            {
                                menuItem.setData("- -");
                            }
                            else
                            {
                                menuItem.setData(menuItem.PropName);
                            }
                            m_subNodes.Add(menuItem);
                        }
                        else if (curObject is ToolbarControl)
                        {
                            ToolbarControl control = curObject as ToolbarControl;
                            control.setData(control.PropName);
                            control.PreviewToolbar = this.mToolBar;
                            m_subNodes.Add(control);
                        }
                        else if (curObject is ToolbarFlyout)
                        {
                            // A nested flyout is listed as a node too. Its own SubNodeList will
                            // then resolve its own target toolbar.
                            ToolbarFlyout subFlyout = curObject as ToolbarFlyout;
                            subFlyout.setData(subFlyout.PropName);
                            subFlyout.PreviewToolbar = this.mToolBar;
                            m_subNodes.Add(subFlyout);
                        }
                    }
                }

                return m_subNodes;
            }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            // The flyout is always shown in the property grid.
            get { return true; }
        }

        /// <summary>
        /// Set by a parent flyout's SubNodeList to the toolbar that the parent resolved, so
        /// previews know which toolbar the item is shown under.
        /// </summary>
        [Browsable(false)]
        public Toolbar PreviewToolbar
        { get; set; }

        #endregion


        #region 属性
        [Browsable(false)]
        public string UseOwnIcon
        {
            get
            {
                // Both the getter and the setter map null or empty to "false", so the value never
                // reads as empty.
                if (string.IsNullOrEmpty(mUseOwnIcon))
                {
                    return "false";
                }
                else
                {
                    return mUseOwnIcon;
                }
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mUseOwnIcon = "false";
                }
                else
                {
                    mUseOwnIcon = value;
                }
            }
        }
        [Browsable(false)]
        public string pTargetAlias
        {
            // A plain field accessor; assigning it does not clear mToolBar, so an already resolved
            // toolbar stays in use.
            get { return mpTargetAlias; }
            set { mpTargetAlias = value; }
        }
        [Browsable(false)]
        public FlyoutName FlyoutName
        {
            get { return mFlyoutName; }
            set { mFlyoutName = value; }
        }
        [Browsable(false)]
        public Description Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }
        [Browsable(false)]
        public SmallImage SmallImage
        {
            get { return mSmallImage; }
            set { mSmallImage = value; }
        }
        [Browsable(false)]
        public LargeImage LargeImage
        {
            get { return mLargeImage; }
            set { mLargeImage = value; }
        }

        #endregion

        #region 菜单操作功能

        [Browsable(false)]
        public override bool IsContainer
        {
            // Reports itself as a container, although inserted and removed items actually live in
            // the target toolbar.
            get { return true; }
        }

        /// <summary>
        /// 获取右键菜单命令
        /// </summary>
        /// <param name="cmds"></param>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // With a null list nothing is added. Otherwise three commands are appended in this
            // order: insert separator, new item, delete.
            if (cmds == null) return;

            //插入分隔线菜单命令
            InsertToolbarSeparatorMenuCmd separatorMenuCmd = new InsertToolbarSeparatorMenuCmd(this);
            if (separatorMenuCmd != null)
                cmds.Add(separatorMenuCmd);

            //新建Toolbar下子菜单命令
            NewPopItemMenuCmd newPopItemMenuCmd = new NewPopItemMenuCmd(this);
            if (newPopItemMenuCmd != null)
                cmds.Add(newPopItemMenuCmd);

            //删除菜单命令
            DeleteMenuCmd deleteMenuCmd = new DeleteMenuCmd(this);
            if (deleteMenuCmd != null)
                cmds.Add(deleteMenuCmd);
        }

        /// <summary>
        /// 能否插入对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // Acceptance goes only by the Name string, so exactly four kinds are allowed: toolbar
            // button, control, flyout and menu macro.
            if (obj == null) return false;

            if (obj.Name == "ToolbarButton"
                || obj.Name == "ToolbarControl"
                || obj.Name == "ToolbarFlyout"
                || obj.Name == "MenuMacro")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 插入CuiObject
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            // Needs an alias and a ToolbarRoot in its own database before resolving. The insert
            // itself is handed to the resolved toolbar, which may belong to another group's
            // database.
            if (pTargetAlias == null) return false;

            Database db = Database;
            if (db == null) return false;
            ToolbarRoot toolBarRoot = db.ToolbarRoot;
            if (toolBarRoot == null) return false;

            GetToolBar();//使用前获取
            Toolbar TB = mToolBar;
            if (TB == null) return false;

            return TB.insertCuiObject(objRef, obj, bClone, bForward, menuCmdOp);
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // Removal is handed to RemoveSubElement, which applies the same alias checks as
            // insertion.
            return RemoveSubElement(obj);
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Returns false when the alias, the database or the ToolbarRoot is missing, or when
            // the alias does not resolve. Otherwise the resolved toolbar's removeCuiObject
            // decides.
            if (pTargetAlias == null) return false;
            Database db = Database;
            if (db == null) return false;
            ToolbarRoot toolBarRoot = db.ToolbarRoot;
            if (toolBarRoot == null) return false;

            GetToolBar();//使用前获取
            Toolbar TB = mToolBar;
            if (TB == null) return false;

            return TB.removeCuiObject(removeObj);
        }

        public override bool isBrother(CuiObject dragObj)
        {
            // When dragging, only another ToolbarFlyout counts as a sibling of this one.
            if (dragObj is ToolbarFlyout) return true;
            return false;
        }

        #endregion

    }
}
