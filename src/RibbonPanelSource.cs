/*
 * Models one ribbon panel as a CUI tree node. It holds an ordered container of sub-elements
 * (DialogBoxLauncher, RibbonRow and RibbonPanelBreak objects) plus a Name, optional Alias entries,
 * display text, a key tip, a hidden-in-editor flag and a ModifiedRev. init builds a panel with a
 * launcher already in place, and SubNodeList also inserts a launcher at the front when the first
 * recognised child is something else, so tree views always list the launcher first. read and write
 * map the panel to a RibbonPanelSource XML element whose children are dispatched by element name.
 * insertCuiObject and removeCuiObject mark the panel modified, while AddSubElement and
 * RemoveSubElement only change the container. clone copies IDs, and wclone issues fresh random
 * UIDs for both the panel and its name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Media;
using System.Collections;

namespace RaltaRen
{
    /// <summary>
    /// Ribbon面板资源
    /// </summary>
    public class RibbonPanelSource : CuiObject, ICuiTreeNode, ICuiData, ICuiPanelPreview
    {
        /// <summary>
        /// 子节点列表
        /// </summary>
        protected List<ICuiTreeNode> mSubNodes;

        // 面板描述字符串
        protected string mText;

        // 是否在编辑时隐藏此源
        protected bool mbHiddenInEditor;

        // 键盘提示
        protected string mKeyTip;

        // 别名
        protected CuiObjectContainer mAliass;

        //名称
        protected Name mPanelName;

        // 面板源的子对象
        protected CuiObjectContainer mRibbonPanelSourceSubElements;

        /// <summary>
        /// Within this class it is set only when read parses a DialogBoxLauncher element; the
        /// launchers made by init and SubNodeList go into the sub-element container but are not
        /// stored here.
        /// </summary>
        protected DialogBoxLauncher mDialogBoxLauncher;

        // 外部提供的DIALOG_LAUNCHER数据
        protected object mDialogLauncherExternal;

        #region

        /// <summary>
        /// 名字
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonTabSource_PropDisplayText_Description")]
        [Browsable(true)]
        public override string PropName
        {
            get
            {
                // The panel name is kept in the Name object's AbcText; with no Name the getter
                // returns null.
                if (PanelName != null)
                    return PanelName.AbcText;
                return null;
            }
            set
            {
                // Setting a name on a panel that has no Name first creates and initialises one,
                // then stores the text.
                if (PanelName != null)
                    PanelName.AbcText = value;
                else
                {
                    PanelName = new Name(Database);
                    PanelName.init();
                    PanelName.AbcText = value;
                }
            }
        }

        /// <summary>
        /// 面板上描述字符的通用属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDisplayText_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonTabSource_PropDisplayText_Description")]
        public string AttDisplayText
        {
            get { return mText; }
            set { mText = value; }
        }

        /// <summary>
        /// 按键提示的通用属性
        /// </summary>
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_ACCESS_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropKeyHints_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropKeyHints_Description")]
        public string AttKeyHints
        {
            get { return KeyTip; }
            set { 
                // The key tip changes only when CuiAttributeHelper.KeyHintsCheck accepts the text;
                // rejected input leaves the old value.
                if(CuiAttributeHelper.KeyHintsCheck(value))
                    mKeyTip = value; 
            }
        }

        /// <summary>
        /// 别名的通用属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropAlias_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonPanelSource_PropAlias_Description")]
        [Editor(typeof(CuiAliasEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [ReadOnly(true)]
        public string PropAliasName
        {
            get
            {
                return CuiAttributeHelper.GetAlias(mAliass);
            }

            set
            {
                // The alias container is created on demand so SetAlias always has a container to
                // fill.
                if (mAliass == null)
                    mAliass = new CuiObjectContainer();
                CuiAttributeHelper.SetAlias(value, mAliass, Database);
            }
        }

        /// <summary>
        /// 元素ID的通用属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonToggleButton_PropertyElementID_Description")]
        public string AttElementID
        {
            // Shows the panel's own UID.
            get { return UID; }
        }
        #endregion

        #region ICuiTreeNode 属性成员

        /// <summary>
        /// 是否有子节点
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // Counts raw container children, so a panel holding only its launcher still
                // reports sub-nodes.
                if (mRibbonPanelSourceSubElements != null && mRibbonPanelSourceSubElements.ChildCount > 0)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// 子节点数量
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount 
        {
            get 
            {
                if (mRibbonPanelSourceSubElements != null)
                    return mRibbonPanelSourceSubElements.ChildCount;
                return 0;
            }
        }

        /// <summary>
        /// 子节点列表
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList 
        {
            get
            {
                // Returns null, not an empty list, when the container is missing or empty, so
                // callers must check for null.
                if (mRibbonPanelSourceSubElements == null || mRibbonPanelSourceSubElements.ChildCount < 1)
                    return null;

                // The same list instance is cleared and refilled on every read, so a list obtained
                // earlier changes when the property is read again.
                if (mSubNodes == null)
                    mSubNodes = new List<ICuiTreeNode>();
                mSubNodes.Clear();

                // Rows are numbered from 1 in container order, and launchers and breaks do not
                // advance the count. For example, [launcher, row, break, row] gives the rows 1 and
                // 2, which are formatted into the ID_MENU0047 resource text as their display data.
                int nRowIndex = 0;
                foreach (CuiObject obj in mRibbonPanelSourceSubElements)
                {
                    // Null entries and any type other than launcher, row or break are left out of
                    // the tree; each kept child gets this panel as its back-reference.
                    if (obj == null)
                        continue;

                    if (obj is DialogBoxLauncher)
                    {
                        ((DialogBoxLauncher)obj).RibbonPanelSource = this;
                        mSubNodes.Add(obj as DialogBoxLauncher);
                    }
                    else if (obj is RibbonRow)
                    {
                        nRowIndex++;
                        RibbonRow rr = obj as RibbonRow;
                        String strData = String.Format(DbResourceUtil.GetString("ID_MENU0047"), nRowIndex);
                        rr.setData(strData);
                        rr.RibbonPanelSource = this;
                        mSubNodes.Add(rr);
                    }
                    else if (obj is RibbonPanelBreak)
                    {
                        ((RibbonPanelBreak)obj).RibbonPanelSource = this;
                        mSubNodes.Add(obj as RibbonPanelBreak);
                    }
                }

                // If the first kept node is not a launcher, a new initialised launcher is inserted
                // before the container's first element and at the front of the list. Reading this
                // getter therefore changes the panel's stored children, and a later write includes
                // the added launcher.
                if (mSubNodes.Count > 0)
                {
                    ICuiTreeNode firstNode = mSubNodes[0];
                    if (firstNode != null && !(firstNode is DialogBoxLauncher))
                    {
                        DialogBoxLauncher dbl = new DialogBoxLauncher(Database);
                        dbl.init();
                        dbl.RibbonPanelSource = this;
                        mRibbonPanelSourceSubElements.insertBefore(mRibbonPanelSourceSubElements[0], dbl);
                        mSubNodes.Insert(0, dbl);
                    }
                }
                return mSubNodes;
            }
        }
        #endregion

        #region ICuiPanelPreview 接口成员

        /// <summary>
        /// 在编辑器中，能编辑属性(Property)
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible 
        {
            get { return true; }
        }
        #endregion

        /// <summary>
        /// 外部提供的DIALOG_LAUNCHER数据
        /// </summary>
        [Browsable(false)]
        public object DialogLauncherExternal
        {
            // Opaque object that this class only stores and passes on; copyFrom shares the same
            // reference with the source.
            get
            {
                return mDialogLauncherExternal;
            }
            set
            {
                mDialogLauncherExternal = value;
            }
        }

        /// <summary>
        /// 对话框启动器
        /// </summary>
        [Browsable(false)]
        public DialogBoxLauncher DialogBoxLauncher
        {
            get
            {
                return mDialogBoxLauncher;
            }
        }

        /// <summary>
        /// 面板源的子对象
        /// </summary>
        [Browsable(false)]
        public System.Collections.IEnumerable RibbonPanelSourceSubElements
        {
            get
            {
                // Children below returns the same container; it may be null before init or read.
                return mRibbonPanelSourceSubElements;
            }
        }

        /// <summary>
        /// 子对象容器
        /// </summary>
        [Browsable(false)]
        public override System.Collections.IEnumerable Children
        {
            get
            {
                return mRibbonPanelSourceSubElements;
            }
        }

        /// <summary>
        /// 别名
        /// </summary>
        [Browsable(false)]
        public override System.Collections.IEnumerable Aliass
        {
            get
            {
                // Creates an empty container on first access so callers can always enumerate it.
                // compare treats a null alias container and an empty one as different.
                if (mAliass == null)
                    mAliass = new CuiObjectContainer();
                return mAliass;
            }
        }

        /// <summary>
        /// 面板上描述字符
        /// </summary>
        [Browsable(false)]
        public string Text
        {
            get { return mText; }
            set { mText = value; }
        }

        /// <summary>
        /// 是否在编辑时隐藏此源
        /// </summary>
        [Browsable(false)]
        public bool HiddenInEditor
        {
            get { return mbHiddenInEditor; }
            set { mbHiddenInEditor = value; }
        }

        /// <summary>
        /// 键盘提示
        /// </summary>
        [Browsable(false)]
        public string KeyTip
        {
            get { return mKeyTip; }
            set { mKeyTip = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        [Browsable(false)]
        public Name PanelName
        {
            get
            {
                return mPanelName;
            }

            set
            {
                mPanelName = value;
            }
        }

        /// <summary>
        /// 容器
        /// </summary>
        public override bool IsContainer { get { return true; } }

        /// <summary>
        /// 构造函数
        /// </summary>
        public RibbonPanelSource(Database db) : base(db) 
        {
            mName = "RibbonPanelSource";
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // Sets up a fresh panel with a random ID_RBPS_ UID, no text, the panel shown in the
            // editor, and an initialised ModifiedRev. It also creates a Name whose UID prefix is
            // set to ID_RBPS_NM_ before the Name's own init runs.
            mUID = "ID_RBPS_" + CuiRandom.GetRandom(5, true);
            mText = null;
            mbHiddenInEditor = false;
            mModifiedRev = new ModifiedRev(Database);
            mPanelName = new Name(Database);
            if (mRibbonPanelSourceSubElements == null)
                mRibbonPanelSourceSubElements = new CuiObjectContainer();
            if (mModifiedRev != null)
                mModifiedRev.init();
            if (mPanelName != null)
            {
                mPanelName.setUIDPrefix("ID_RBPS_NM_");
                mPanelName.init();
            }
            // On a new panel this launcher becomes the first child, so SubNodeList finds it at the
            // front and creates none of its own.
            DialogBoxLauncher dbl = new DialogBoxLauncher(Database);
            dbl.init();
            if(dbl != null)
                mRibbonPanelSourceSubElements.add(dbl);
        }

        /// <summary>
        /// 从Filer中读取
        /// </summary>
        /// <param name="filer">读取器</param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            // The base read must succeed before any attribute is read.
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
                return status;

            ZwXML.Node node = filer.CurrentNode;
            UID = node.getAttribute("UID");
            Text = node.getAttribute("Text");
            // A missing HiddenInEditor attribute defaults to false; Boolean.Parse accepts true or
            // false in any letter case and throws FormatException for other text.
            HiddenInEditor = Boolean.Parse(node.getAttribute("HiddenInEditor", "false"));
            KeyTip = node.getAttribute("KeyTip");

            // Children are matched by element name in any order, and unknown names are skipped.
            // Launchers, rows and breaks are appended in document order, so the file's order
            // becomes the panel's order.
            node = filer.seekChild();
            if (node == null)
                return filer.Status;
            while (node != null)
            {
                switch (node.Name)
                {
                    case "ModifiedRev":
                        ModifiedRev tagV = new ModifiedRev(Database);
                        tagV.read(filer, cc);
                        ModifiedRev = tagV;
                        break;

                    case "Name":
                        Name tagName = new Name(Database);
                        tagName.read(filer, cc);
                        mPanelName = tagName;
                        break;

                    // A launcher read from file goes both into the sub-elements and into
                    // mDialogBoxLauncher; a later DialogBoxLauncher element would replace the
                    // field, while both stay in the container.
                    case "DialogBoxLauncher":
                        DialogBoxLauncher tag1 = new DialogBoxLauncher(Database);
                        tag1.read(filer, cc);
                        if (mRibbonPanelSourceSubElements == null)
                            mRibbonPanelSourceSubElements = new CuiObjectContainer();
                        mRibbonPanelSourceSubElements.add(tag1);
                        mDialogBoxLauncher = tag1;
                        break;

                    case "Alias":
                        Alias tag3 = new Alias(Database);
                        tag3.read(filer, cc);
                        if (mAliass == null)
                            mAliass = new CuiObjectContainer();
                        mAliass.add(tag3);
                        break;
                    
                    case "RibbonRow":
                        RibbonRow row = new RibbonRow(Database);
                        row.read(filer, cc);
                        if (mRibbonPanelSourceSubElements == null)
                            mRibbonPanelSourceSubElements = new CuiObjectContainer();
                        mRibbonPanelSourceSubElements.add(row);
                        break;
                    
                    case "RibbonPanelBreak":
                        RibbonPanelBreak ribbonPB = new RibbonPanelBreak(Database);
                        ribbonPB.read(filer, cc);
                        if (mRibbonPanelSourceSubElements == null)
                            mRibbonPanelSourceSubElements = new CuiObjectContainer();
                        mRibbonPanelSourceSubElements.add(ribbonPB);
                        break;
                }
                
                // The loop ends when nextNode returns null, after which seekOwner steps the filer
                // back up from the child level.
                node = filer.nextNode();
            }

            filer.seekOwner();

            return filer.Status;
        }

        /// <summary>
        /// 更改子节点修订
        /// </summary>
        /// <param name="userRev">是否更改用户修订</param>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            // The userRev argument is not used. Each non-null child gets ChangeModifiedRev(true)
            // and then recurses into its own children with true, so the whole subtree is marked
            // but the panel itself is not.
            if (RibbonPanelSourceSubElements != null)
            {
                foreach (CuiObject item in RibbonPanelSourceSubElements)
                {
                    if (item != null)
                    {
                        // A child without a revision first receives this panel's Database before
                        // its revision is changed.
                        if (item.ModifiedRev == null)
                            item.Database = Database;
                        item.ChangeModifiedRev(true);
                        item.ChangeSubNodesModifiedRev(true);
                    }
                }
            }
        }

        /// <summary>
        /// 写入Filer
        /// </summary>
        /// <param name="filer">写入器</param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node node = filer.createAndAddNode("RibbonPanelSource", false);
            if (UID != null) node.setAttribute("UID", null, UID);
            if (Text != null) node.setAttribute("Text", null, Text);
            // HiddenInEditor is always written, as lowercase true or false, which Boolean.Parse in
            // read accepts.
            node.setAttribute("HiddenInEditor", null, HiddenInEditor.ToString().ToLower());
            if (KeyTip != null) node.setAttribute("KeyTip", null, KeyTip);
            filer.CurrentNode = node;

            // Puts a new revision in the backing field when the property reports none, so a
            // ModifiedRev child can still be written.
            if (ModifiedRev == null)
                mModifiedRev = new ModifiedRev(Database);
            if (ModifiedRev != null)
                ModifiedRev.write(filer);

            // Writes the ModifiedRev, then the aliases, the Name and the sub-elements in container
            // order; read matches these children by name and re-adds the sub-elements in the order
            // written.
            if (mAliass != null)
            {
                foreach (CuiObject obj in mAliass)
                {
                    if (obj != null)
                        obj.write(filer);
                }
            }

            if (PanelName != null)
                PanelName.write(filer);

            if (mRibbonPanelSourceSubElements != null)
            {
                foreach (CuiObject obj in mRibbonPanelSourceSubElements)
                {
                    if (obj != null)
                        obj.write(filer);
                }
            }

            filer.seekOwner();

            return FilerStatus.kOk;
        }

        /// <summary>
        /// 比较此对象和指定对象
        /// </summary>
        /// <param name="cuiObjSrc">另一个对象</param>
        /// <returns>相等返回true；否则返回false</returns>
        public override bool compare(CuiObject cuiObjSrc)
        {
            // Compares the base state, then Text, UID, HiddenInEditor and KeyTip, then the Name
            // and the aliases; sub-elements are not compared.
            if (!base.compare(cuiObjSrc))
                return false;

            RibbonPanelSource tagSrc = cuiObjSrc as RibbonPanelSource;
            if (tagSrc == null)
                return false;

            if (this.Text != tagSrc.Text)
                return false;

            if (this.UID != tagSrc.UID)
                return false;

            if (this.HiddenInEditor != tagSrc.HiddenInEditor)
                return false;

            if (this.KeyTip != tagSrc.KeyTip)
                return false;

            // When this panel has a Name, Name.compare decides; when it has none, the other panel
            // must have none either.
            if ((PanelName != null && !PanelName.compare(tagSrc.PanelName)) ||
                (PanelName == null && tagSrc.PanelName != null))
                return false;

            // Aliases must match in count and, position by position, in Value, so the same values
            // in another order count as different. A null alias container equals only another null
            // one.
            if (mAliass != null && tagSrc.mAliass != null)
            {
                if (mAliass.ChildCount != tagSrc.mAliass.ChildCount)
                    return false;

                int i = 0;
                while (i < mAliass.ChildCount)
                {
                    if (tagSrc.mAliass[i].Value != mAliass[i].Value)
                        return false;
                    i++;
                }
            }
            else
            {
                if (mAliass == null && tagSrc.mAliass == null)
                    return true;
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// 克隆此对象
        /// </summary>
        /// <returns>新克隆出来的对象</returns>
        public override CuiObject clone(Database db)
        {
            RibbonPanelSource tagNew = new RibbonPanelSource(db);
            // copyFrom keeps the source UID, so a clone has the same ID as the original.
            tagNew.copyFrom(this);

            return tagNew;
        }      

        /// <summary>
        /// 复制cuiObjSrc的内容
        /// </summary>
        /// <param name="cuiObjSrc">源cui对象</param>
        /// <returns>复制成功返回true；否则返回false</returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
			// The base copy uses its default arguments. Sub-elements are replaced only when
			// bCopySubNode is true; otherwise this panel's existing container is kept as it is.
			if (base.copyFrom(cuiObjSrc))
            {
                RibbonPanelSource tagSrc = cuiObjSrc as RibbonPanelSource;
                this.UID = tagSrc.UID;
                this.Text = tagSrc.Text;
                this.HiddenInEditor = tagSrc.HiddenInEditor;
                this.KeyTip = tagSrc.KeyTip;
                // The external launcher data is shared by reference, not cloned.
                DialogLauncherExternal = tagSrc.DialogLauncherExternal;

                if (tagSrc.ModifiedRev != null)
                    this.ModifiedRev = tagSrc.ModifiedRev.clone(Database) as ModifiedRev;


                // Aliases, the Name and the sub-elements are cloned into this object's Database
                // and replace the earlier containers; a null alias container on the source leaves
                // this panel's aliases unchanged.
                if (tagSrc.mAliass != null)
                {
                    mAliass = new CuiObjectContainer();

                    foreach (CuiObject tag2 in tagSrc.mAliass)
                    {
                        if (tag2 != null)
                            mAliass.add(tag2.clone(Database));
                    }
                }

                if (tagSrc.PanelName != null)
                    this.PanelName = tagSrc.PanelName.clone(this.Database) as Name;

                if (tagSrc.RibbonPanelSourceSubElements != null&&bCopySubNode)
                {
                    mRibbonPanelSourceSubElements = new CuiObjectContainer();

                    foreach (CuiObject tag3 in tagSrc.RibbonPanelSourceSubElements)
                    {
                        if (tag3 != null)
                            mRibbonPanelSourceSubElements.add(tag3.clone(Database));
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 克隆此对象
        /// </summary>
        /// <returns>新克隆出来的对象</returns>
        public override CuiObject wclone(Database db)
        {
            RibbonPanelSource tagNew = new RibbonPanelSource(db);
            tagNew.wcopyFrom(this);

            return tagNew;
        }

        /// <summary>
        /// 复制cuiObjSrc的内容(工作空间)
        /// </summary>
        /// <param name="cuiObjSrc">源cui对象</param>
        /// <returns>复制成功返回true；否则返回false</returns>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
			if (base.wcopyFrom(cuiObjSrc))
            {
                RibbonPanelSource tagSrc = cuiObjSrc as RibbonPanelSource;
                // A workspace copy gets new random UIDs for the panel and for its Name so it can
                // sit beside the source without clashing IDs. Sub-elements are always copied
                // through their own wclone, with no bCopySubNode switch.
                this.UID = "ID_RBPS_" + CuiRandom.GetRandom(5, true);
                this.Text = tagSrc.Text;
                this.HiddenInEditor = tagSrc.HiddenInEditor;
                this.KeyTip = tagSrc.KeyTip;

                if (tagSrc.ModifiedRev != null)
                    this.ModifiedRev = tagSrc.ModifiedRev.wclone(Database) as ModifiedRev;

                if (tagSrc.mAliass != null)
                {
                    mAliass = new CuiObjectContainer();

                    // The foreach casts each entry to Alias, so the alias container must hold only
                    // Alias objects.
                    foreach (Alias tag2 in tagSrc.mAliass)
                    {
                        if (tag2 != null)
                            mAliass.add(tag2.wclone(Database) as Alias);
                    }
                }

                if (tagSrc.PanelName != null)
                {
                    this.PanelName = tagSrc.PanelName.wclone(this.Database) as Name;
                    if (PanelName != null)
                        PanelName.UID = "ID_RBPS_NM_" + CuiRandom.GetRandom(5, true);
                }

                if (tagSrc.RibbonPanelSourceSubElements != null)
                {
                    mRibbonPanelSourceSubElements = new CuiObjectContainer();

                    foreach (CuiObject tag3 in tagSrc.RibbonPanelSourceSubElements)
                    {
                        if (tag3 != null)
                            mRibbonPanelSourceSubElements.add(tag3.wclone(Database));
                    }
                }
 
                return true;
            }
        
            return false;
        }

        #region 向容器添加或删除子节点

        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // Null elements and indexes below -1 are ignored; -1, or any index at or past
            // ChildCount, appends the element.
            if (subElement == null)
                return;
            if (nIndex < -1)
                return;

            if (mRibbonPanelSourceSubElements == null)
                mRibbonPanelSourceSubElements = new CuiObjectContainer();

            if (nIndex >= mRibbonPanelSourceSubElements.ChildCount || nIndex == -1)
            {
                mRibbonPanelSourceSubElements.add(subElement);
                return;
            }

            // Otherwise the index counts only entries whose Name is not Alias; with [launcher,
            // row, row] and nIndex 1, the element goes before the first row.
            int i = 0;
            foreach (CuiObject obj in mRibbonPanelSourceSubElements)
            {
                if (obj.Name == "Alias")
                    continue;

                if (nIndex == i)
                {
                    mRibbonPanelSourceSubElements.insertBefore(obj, subElement);
                    break;
                }
                i++;
            }
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Removes only an element already in the container; the revision is left unchanged
            // here, and removeCuiObject is the caller that marks it.
            if (removeObj != null && mRibbonPanelSourceSubElements != null && mRibbonPanelSourceSubElements.contains(removeObj))
            {
                mRibbonPanelSourceSubElements.remove(removeObj);
                return true;
            }
            return false;
        }
        #endregion

        #region 向容器插入或删除数据
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
                return false;

            // Only objects named RibbonRow can be dropped onto a panel.
            return obj.Name == "RibbonRow";
        }

        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true,CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mRibbonPanelSourceSubElements == null)
                mRibbonPanelSourceSubElements = new CuiObjectContainer();

            CuiObject insertObj = null;

            // 克隆此对象
            if (bClone == true)
            {
                // A cloned insert is a wclone copy, and the copy and its subtree are marked
                // modified.
                insertObj = obj.wclone(Database);
                insertObj.ChangeModifiedRev(true);
                insertObj.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                // Without cloning, the object is moved: it is first taken out of this panel so it
                // can be reinserted at the new spot. If it was not here and the operation is a
                // drop, a marked wclone copy is inserted instead of the object itself.
                Boolean isRemove = mRibbonPanelSourceSubElements.remove(obj);
                insertObj = obj;
                if (!isRemove && menuCmdOp == CuiMenuCmdOp.kDropOp)
                {
                    insertObj = obj.wclone(Database);
                    insertObj.ChangeModifiedRev(true);
                    insertObj.ChangeSubNodesModifiedRev(true);
                }
            }
            // objRef decides the position only if it is in this container; otherwise the object is
            // appended at the end.
            if (mRibbonPanelSourceSubElements.contains(objRef))
            {
                if (bForward)
                    mRibbonPanelSourceSubElements.insertBefore(objRef, insertObj);
                else
                    mRibbonPanelSourceSubElements.insertAfter(objRef, insertObj);
            }
            else
                mRibbonPanelSourceSubElements.add(insertObj);

            // The panel itself is marked modified after every insert, and the method always
            // returns true.
            ChangeModifiedRev(true);
            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // Only a successful removal marks the panel modified.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }
        #endregion

        #region 获取右键菜单的命令项数据

        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // Offers a new-row command and then a delete command; cmds must not be null.
            NewRowMenuCmd newRowCmd = new NewRowMenuCmd(this);
            cmds.Add(newRowCmd);

            DeleteMenuCmd delCmd = new DeleteMenuCmd(this);
            cmds.Add(delCmd);
        }

        /// <summary>
        /// 是否支持重命名菜单项
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd { get { return true; } }

        /// <summary>
        /// 是否支持复制命令
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportCopyCmd { get { return true; } }
        #endregion

        #region 拖放支持
        public override bool isBrother(CuiObject dragObj)
        {
            // Another panel counts as a sibling for drag and drop; all other cases fall through to
            // the base rule.
            if (dragObj is RibbonPanelSource)
                return true;

            return base.isBrother(dragObj);
        }
        #endregion
    }
}
