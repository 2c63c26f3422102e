/*
 * Models a quick access toolbar in a CUI database. It holds a name, a description, aliases and an
 * ordered container of toolbar items, shows them as property-grid properties and tree-node
 * children, and loads and saves them as XML elements. Items come in through init (six default
 * standard items), read (one per recognised child element), AddSubElement and insertCuiObject.
 * init, read and copyFrom fill a second display container as well as the main one, while the add,
 * remove and insert methods and write use only the main container. SubNodeList rebuilds a cached
 * child list on each access and sets each child's display text as it goes.
 */
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Globalization;
using System.Windows;

namespace RaltaRen
{
    /// <summary>
    ///快速访问工具栏对象
    /// </summary>
    public class QuickAccessToolbar : CuiObject, ICuiTreeNode, ICuiData {

        #region mem

        /// <summary>
        /// Cache that SubNodeList clears and refills on every access. A list returned earlier
        /// changes when the property is read again, because the same instance is reused.
        /// </summary>
        protected List<ICuiTreeNode> mSubNodes;
        /// <summary>
        /// Alias objects. This container is created on demand by the PropAliasName setter, the
        /// Aliass getter and read, and write saves it before the name and description.
        /// </summary>
        protected CuiObjectContainer mAliass;
        /// <summary>
        /// Name object that holds the toolbar's text, read and written through PropName.
        /// </summary>
        protected Name mToolbarName;
        /// <summary>
        /// Description object behind PropDescription. It stays null until init, read, copyFrom or
        /// the PropDescription setter assigns one.
        /// </summary>
        protected Description mDescription;
        /// <summary>
        /// Ordered toolbar items. write saves this container, the editing methods change it, and
        /// SubNodeList, HasSubNode and GetQuickAccessToolbarItemById read it.
        /// </summary>
        protected CuiObjectContainer mQuickAccessToolbarStandardItems;
        /// <summary>
        /// Second item container. init and read fill it with the same instances they add to the
        /// main container, and copyFrom clones it. write and the editing methods do not touch it.
        /// </summary>
        protected CuiObjectContainer mQuickAccessToolbarStandardItemsForDisplay;

        #endregion

        #region PropertyProvider

        /// <summary>
        /// 属性
        /// </summary>
        [Browsable(true)]
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_QuickAccessToolbar_PropName_Description")]
        public override string PropName
        {
            // If a name object already exists, the new text is applied only when
            // CuiAttributeHelper.StringCheck accepts it with the given resource key. If none
            // exists, a new Name is built and given the text without that check.
            set
            {
                //名字存储在 mToolbarName
                if (ToolbarName != null)
                {
                    if (CuiAttributeHelper.StringCheck(value, "ID_DLG0024"))
                        ToolbarName.AbcText = value;
                }
                else
                {
                    // The new Name is initialised first, then given the text, and only then
                    // attached, so ToolbarName is never set to a half-built object.
                    Name n = new Name(Database);
                    n.init();
                    n.AbcText = value;
                    ToolbarName = n;
                }
            }
            // Returns null when there is no name object, for example on an instance made by the
            // constructor alone, before init or read.
            get
            {
                //名字存储在 mToolbarName
                Name n = ToolbarName;
                if (n != null)
                    return n.AbcText;
                return null;
            }
        }

        /// <summary>
        /// 属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName")]
        [CuiPropertyDescription("RaltaRen_QuickAccessToolbar_PropDescription_Description")]
        public string PropDescription
        {
            // Null when no Description object exists yet.
            get { return (Description != null) ? Description.AbcText : null; }
            // Unlike PropName, no string check is made here. A missing Description is created,
            // initialised and then given the text.
            set
            {
                if (Description != null)
                    Description.AbcText = value;
                else
                {
                    Description = new Description(Database);
                    Description.init();
                    Description.AbcText = value;
                }
            }
        }

        /// <summary>
        /// 属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropAlias_DisplayName")]
        [CuiPropertyDescription("RaltaRen_QuickAccessToolbar_PropAlias_Description")]
        [Editor(typeof(CuiAliasEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [ReadOnly(true)]
        public string PropAliasName
        {
            // The container is made first so that CuiAttributeHelper.SetAlias always gets a
            // non-null target. Parsing and storing the alias text is left to that helper, together
            // with this object's database.
            set
            {
                if (mAliass == null)
                    mAliass = new CuiObjectContainer();

                CuiAttributeHelper.SetAlias(value, mAliass, Database);
            }
            get
            {
                // The field is passed as it is, so GetAlias may get null when no alias container
                // exists yet.
                return CuiAttributeHelper.GetAlias(mAliass);
            }
        }


        /// <summary>
        /// 属性
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_QuickAccessToolbar_PropElementId_Description")]
        [Browsable(true)]
        public override string PropElementID
        {
            // The element ID shown in the grid is the object's UID. There is no setter, so the
            // grid cannot change it.
            get
            {
                return UID;
            }
        }
        #endregion

        #region PropertyInherited

        /// <summary>
        /// 属性
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            // Reads the field directly. It is true only when the main container exists and holds
            // at least one child, and false for a missing or empty one.
            get
            {
                var sn = mQuickAccessToolbarStandardItems;
                if (sn == null)
                    return false;
                else if (sn.ChildCount > 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// 属性
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                // Goes through the IEnumerable property and casts back to the container. It gives
                // 0 when the container is missing.
                var c = QuickAccessToolbarStandardItems as CuiObjectContainer;
                return (c != null) ? c.ChildCount : 0;
            }
        }

        /// <summary>
        /// 属性
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            // Rebuilds the child list from the main container on every read. Null entries are
            // skipped, and every object matching one of the type tests gets its display text
            // through setData and is appended in container order. Objects matching none of the
            // tests are left out of the list.
            get
            {
                CuiObjectContainer l = QuickAccessToolbarStandardItems as CuiObjectContainer;
                // With no item container it returns null rather than an empty list, and the cached
                // list keeps whatever it held before.
                if (l == null)
                    return null;

                if (mSubNodes == null)
                    mSubNodes = new List<ICuiTreeNode>();

                // The same list instance is emptied and refilled, so no stale entries survive from
                // an earlier call.
                mSubNodes.Clear();

                foreach (CuiObject obj in l)
                {
                    if (obj == null)
                    {
                        continue;
                    }

                    // The type tests run in order, and an object that satisfies several of them
                    // takes the first matching branch only.
                    if (obj is QuickAccessToolbarStandardItem)
                    {
                        QuickAccessToolbarStandardItem data = obj as QuickAccessToolbarStandardItem;
                        if (data != null)
                        {
                            string controlId = data.Id;
                            string strMethodName = null;

                            // Standard items are labelled from their Id. Both spellings map to the
                            // same resource text, e.g. "AcQATSave" and "ID_QTSave" both get the
                            // ID_MENU0040 string. A null Id, or one matching no branch, leaves the
                            // label null.
                            if (controlId != null)
                            {
                                // 之前"AcQATNew" "AcQATOpen" "AcQATSave"
                                if (controlId == "AcQATNew"
                                    || controlId == "ID_QTNew")
                                {
                                    // 资源新建
                                    strMethodName = DbResourceUtil.GetString("ID_MENU0038");
                                }
                                else if (controlId == "AcQATOpen" || controlId == "ID_QTOpen")
                                {
                                    // 资源打开
                                    strMethodName = DbResourceUtil.GetString("ID_MENU0039");
                                }
                                else if (controlId == "AcQATSave" || controlId == "ID_QTSave")
                                {
                                    // 资源保存
                                    strMethodName = DbResourceUtil.GetString("ID_MENU0040");
                                }
                                else if (controlId == "AcQATSaveAs" || controlId == "ID_QTSaveAs")
                                {
                                    // 资源另存为
                                    strMethodName = DbResourceUtil.GetString("ID_MENU0032");
                                }
                                else if (controlId == "AcQATSaveAll" || controlId == "ID_QTSaveAll")
                                {
                                    // 资源全部保存
                                    strMethodName = DbResourceUtil.GetString("ID_MENU0055");
                                }
                                else if (controlId == "AcQATCloudSplit")
                                {
                                    // 合并工具栏的上云与下云
                                    strMethodName = DbResourceUtil.GetString("ID_MENU0042");
                                }
                                else if (controlId == "AcQATPlot" || controlId == "ID_QTPrint")
                                {
                                    // 打印
                                    strMethodName = DbResourceUtil.GetString("ID_MENU0043");
                                }
                                else if (controlId == "AcQATUndo" || controlId == "ID_QTUndo")
                                {
                                    // 撤销
                                    strMethodName = DbResourceUtil.GetString("ID_MENU0044");
                                }
                                else if (controlId == "AcQATRedo" || controlId == "ID_QTRedo")
                                {
                                    // 恢复撤销
                                    strMethodName = DbResourceUtil.GetString("ID_MENU0045");
                                }
                                else if (controlId == "AcQATWorkspace" || controlId == "ID_QTWorkspace")
                                {
                                    // 切换工作空间
                                    strMethodName = DbResourceUtil.GetString("ID_MENU0046");
                                }
                                else if (controlId == "ID_PltPrev")
                                {
                                    // 打印预览
                                    strMethodName = DbResourceUtil.GetString("IDS_PLOTPREVIEW");
                                }
                                else if (controlId == "ID_QTHelp")
                                {
                                    // 帮助
                                    strMethodName = DbResourceUtil.GetString("IDS_HELP");
                                }
                            }
                            // The item is added even when no label was found, in which case
                            // setData gets null.
                            data.setData(strMethodName);
                            mSubNodes.Add(data);
                        }
                    }
                    else if (obj is RibbonCommandButton)
                    {
                        RibbonCommandButton data = obj as RibbonCommandButton;
                        if (data != null)
                        {
                            // Command buttons, ribbon controls and split buttons use their own
                            // PropName as display text.
                            data.setData(data.PropName);
                            mSubNodes.Add(data);
                        }
                    }
                    else if (obj is RibbonControl)
                    {
                        RibbonControl data = obj as RibbonControl;
                        if (data != null)
                        {
                            data.setData(data.PropName);
                            mSubNodes.Add(data);
                        }
                    }
                    else if (obj is RibbonSplitButton)
                    {
                        RibbonSplitButton data = obj as RibbonSplitButton;
                        if (data != null)
                        {
                            data.setData(data.PropName);
                            mSubNodes.Add(data);
                        }
                    }
                    else if (obj is RibbonSeparator)
                    {
                        RibbonSeparator data = obj as RibbonSeparator;
                        if (data != null)
                        {
                            // Separators always show the fixed text "--" whatever their properties
                            // hold.
                            data.setData("--");
                            mSubNodes.Add(data);
                        }
                    }
                    else if (obj is RibbonGalleryControl)
                    {
                        RibbonGalleryControl data = obj as RibbonGalleryControl;
                        if (data != null)
                        {
                            // Gallery controls use AttName rather than PropName as their display
                            // text.
                            data.setData(data.AttName);
                            mSubNodes.Add(data);
                        }
                    }
                }
                // Returns the shared cache itself, not a copy, so later reads of this property
                // refill the same list.
                return mSubNodes;
            }
        }

        /// <summary>
        /// 属性
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                // The toolbar node is always shown in the property grid.
                return true;
            }
        }
        #endregion

        #region Property

        /// <summary>
        /// 属性
        /// </summary>
        [Browsable(false)]
        public IEnumerable QuickAccessToolbarStandardItems
        {
            get
            {
                // Returns the field without creating it, so callers must allow for null here,
                // unlike the display-container getter below.
                return mQuickAccessToolbarStandardItems;
            }
        }

        /// <summary>
        /// 属性
        /// </summary>
        public IEnumerable QuickAccessToolbarStandardItemsForDisplay
        {
            get
            {
                // Created on first read, so this getter never returns null even for an object that
                // was never initialised or read.
                if (mQuickAccessToolbarStandardItemsForDisplay == null)
                    mQuickAccessToolbarStandardItemsForDisplay = new CuiObjectContainer();
                return mQuickAccessToolbarStandardItemsForDisplay;
            }
        }

        /// <summary>
        /// 属性
        /// </summary>
        [Browsable(false)]
        public override IEnumerable Aliass
        {
            get
            {
                // Created on first read, so enumerating Aliass never meets null.
                if (mAliass == null)
                    mAliass = new CuiObjectContainer();
                return mAliass;
            }
        }

        /// <summary>
        /// 属性
        /// </summary>
        [Browsable(false)]
        public Name ToolbarName
        {
            get { return mToolbarName; }
            set { mToolbarName = value; }
        }

        /// <summary>
        /// 属性
        /// </summary>
        [Browsable(false)]
        public Description Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }
        #endregion

        #region Protocol

        /// <summary>
        /// 协议
        /// </summary>
        [Browsable(false)]
        public override bool IsContainer
        {
            // The toolbar reports itself as a container node that holds child items.
            get { return true; }
        }

        /// <summary>
        /// 协议
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get { return true; }
        }
        #endregion

        #region CUI对象构造接口

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="db"></param>
        public QuickAccessToolbar(Database db)
            : base(db)
        {
            // The constructor only sets the type name, which canInsertCuiObject-style checks
            // compare against. UID, name, description and item containers stay unset until init,
            // read or copyFrom.
            mName = "QuickAccessToolbar";
        }


        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // The toolbar UID is the prefix "ID_QATB_" plus CuiRandom.GetRandom(5). wcopyFrom
            // builds new UIDs in the same way.
            mUID = "ID_QATB_" + CuiRandom.GetRandom(5);

            // Revision, aliases, name and description are replaced unconditionally. The item
            // containers below are created only when null, so calling init on a filled object
            // appends six more default items to the existing ones.
            mModifiedRev = new ModifiedRev(Database);
            mAliass = new CuiObjectContainer();
            mToolbarName = new Name(Database);
            mDescription = new Description(Database);

            if (mModifiedRev != null)
                mModifiedRev.init();

            if (mToolbarName != null)
            {
                // The same "ID_QATB_NM_" prefix is used by wcopyFrom when it gives a copied name a
                // new UID.
                mToolbarName.setUIDPrefix("ID_QATB_NM_");
                mToolbarName.init();
            }

            if (mDescription != null)
            {
                // The same "ID_QATB_DSCRP_" prefix is used by wcopyFrom when it gives a copied
                // description a new UID.
                mDescription.setUIDPrefix("ID_QATB_DSCRP_");
                mDescription.init();
            }

            if (mQuickAccessToolbarStandardItems == null)
                mQuickAccessToolbarStandardItems = new CuiObjectContainer();

            if (mQuickAccessToolbarStandardItemsForDisplay == null)
                mQuickAccessToolbarStandardItemsForDisplay = new CuiObjectContainer();

            // Six default items are created in the order New, Open, Save, Undo, Redo, Plot. Each
            // instance is added to both containers, so the two containers share these objects
            // rather than holding copies.
            QuickAccessToolbarStandardItem qati = null;

            // 新建 QATNew
            qati = new QuickAccessToolbarStandardItem(Database);
            if (qati != null)
            {
                qati.init();
                // The Id is set after init. These "AcQAT" values are the ones SubNodeList maps to
                // resource labels, e.g. "AcQATNew" gets the ID_MENU0038 text.
                qati.Id = "AcQATNew";
                mQuickAccessToolbarStandardItems.add(qati);
                mQuickAccessToolbarStandardItemsForDisplay.add(qati);
            }

            // 新建 QATOpen
            qati = new QuickAccessToolbarStandardItem(Database);
            if (qati != null)
            {
                qati.init();
                qati.Id = "AcQATOpen";
                mQuickAccessToolbarStandardItems.add(qati);
                mQuickAccessToolbarStandardItemsForDisplay.add(qati);
            }

            // 新建 QATSave
            qati = new QuickAccessToolbarStandardItem(Database);
            if (qati != null)
            {
                qati.init();
                qati.Id = "AcQATSave";
                mQuickAccessToolbarStandardItems.add(qati);
                mQuickAccessToolbarStandardItemsForDisplay.add(qati);
            }

            // 新建 QATUndo
            qati = new QuickAccessToolbarStandardItem(Database);
            if (qati != null)
            {
                qati.init();
                qati.Id = "AcQATUndo";
                mQuickAccessToolbarStandardItems.add(qati);
                mQuickAccessToolbarStandardItemsForDisplay.add(qati);
            }

            // 新建 QATRedo
            qati = new QuickAccessToolbarStandardItem(Database);
            if (qati != null)
            {
                qati.init();
                qati.Id = "AcQATRedo";
                mQuickAccessToolbarStandardItems.add(qati);
                mQuickAccessToolbarStandardItemsForDisplay.add(qati);
            }

            // 新建 QATPlot
            qati = new QuickAccessToolbarStandardItem(Database);
            if (qati != null)
            {
                qati.init();
                // In SubNodeList "AcQATPlot" is labelled with the ID_MENU0043 text, the same one
                // used for "ID_QTPrint".
                qati.Id = "AcQATPlot";
                mQuickAccessToolbarStandardItems.add(qati);
                mQuickAccessToolbarStandardItemsForDisplay.add(qati);
            }
        }


        /// <summary>
        /// 加载CUI对象
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // The base class reads first. If it fails, its status is returned and none of this
            // toolbar's fields are touched.
            FilerStatus stu = FilerStatus.kOk;

            // 调用基类的加载方法加载
            if ((stu = base.read(filer, cc)) != FilerStatus.kOk)
                return stu;

            // The UID attribute is read from the toolbar's own node before the filer moves down to
            // the children.
            ZwXML.Node node = filer.CurrentNode;
            UID = node.getAttribute("UID", null);

            // seekChild moves to the first child element. If there is none, the method returns
            // here without the seekOwner call made at the end.
            node = filer.seekChild();

            if (node == null)
                return filer.Status;
            do
            {
                // Children are handled by element name, and names matching no case are skipped
                // silently. A repeated ModifiedRev, Name or Description replaces the earlier one,
                // so the last wins, while aliases and items pile up in document order.
                switch (node.Name)
                {
                    // The revision is read into a new object and then replaces any existing one.
                    case "ModifiedRev":
                        {
                            ModifiedRev modRev = new ModifiedRev(Database);
                            modRev.read(filer, cc);
                            ModifiedRev = modRev;
                            break;
                        }
                    // The alias container is created on the first Alias element. Aliases already
                    // present, e.g. from init, are kept and added to.
                    case "Alias":
                        {
                            Alias a = new Alias(Database);
                            a.read(filer, cc);
                            if (mAliass == null)
                                mAliass = new CuiObjectContainer();
                            mAliass.add(a);
                            break;
                        }
                    case "Name":
                        {
                            Name n = new Name(Database);
                            n.read(filer, cc);
                            ToolbarName = n;
                            break;
                        }
                    case "Description":
                        {
                            Description desc = new Description(Database);
                            desc.read(filer, cc);
                            Description = desc;
                            break;
                        }
                    // Each item element is read into a new object. The same instance goes into
                    // both containers, which are created on the first item, just as init does.
                    case "QuickAccessToolbarStandardItem":
                        {
                            QuickAccessToolbarStandardItem qati = new QuickAccessToolbarStandardItem(Database);
                            qati.read(filer, cc);
                            if (mQuickAccessToolbarStandardItems == null)
                                mQuickAccessToolbarStandardItems = new CuiObjectContainer();
                            if (mQuickAccessToolbarStandardItemsForDisplay == null)
                                mQuickAccessToolbarStandardItemsForDisplay = new CuiObjectContainer();
                            mQuickAccessToolbarStandardItems.add(qati);
                            mQuickAccessToolbarStandardItemsForDisplay.add(qati);
                            break;
                        }
                    // Plain ribbon buttons are loaded and added to both containers in the same way
                    // as the other item types.
                    case "RibbonButton":
                        {
                            RibbonButton rb = new RibbonButton(Database);
                            rb.read(filer, cc);
                            if (mQuickAccessToolbarStandardItems == null)
                                mQuickAccessToolbarStandardItems = new CuiObjectContainer();
                            if (mQuickAccessToolbarStandardItemsForDisplay == null)
                                mQuickAccessToolbarStandardItemsForDisplay = new CuiObjectContainer();
                            mQuickAccessToolbarStandardItems.add(rb);
                            mQuickAccessToolbarStandardItemsForDisplay.add(rb);
                            break;
                        }
                    case "RibbonCommandButton":
                        {
                            RibbonCommandButton rcb = new RibbonCommandButton(Database);
                            rcb.read(filer, cc);
                            if (mQuickAccessToolbarStandardItems == null)
                                mQuickAccessToolbarStandardItems = new CuiObjectContainer();
                            if (mQuickAccessToolbarStandardItemsForDisplay == null)
                                mQuickAccessToolbarStandardItemsForDisplay = new CuiObjectContainer();
                            mQuickAccessToolbarStandardItems.add(rcb);
                            mQuickAccessToolbarStandardItemsForDisplay.add(rcb);
                            break;
                        }
                    case "RibbonToggleButton":
                        {
                            RibbonToggleButton rtb = new RibbonToggleButton(Database);
                            rtb.read(filer, cc);
                            if (mQuickAccessToolbarStandardItems == null)
                                mQuickAccessToolbarStandardItems = new CuiObjectContainer();
                            if (mQuickAccessToolbarStandardItemsForDisplay == null)
                                mQuickAccessToolbarStandardItemsForDisplay = new CuiObjectContainer();
                            mQuickAccessToolbarStandardItems.add(rtb);
                            mQuickAccessToolbarStandardItemsForDisplay.add(rtb);
                            break;
                        }
                    case "RibbonSplitButton":
                        {
                            RibbonSplitButton rsb = new RibbonSplitButton(Database);
                            rsb.read(filer, cc);
                            if (mQuickAccessToolbarStandardItems == null)
                                mQuickAccessToolbarStandardItems = new CuiObjectContainer();
                            if (mQuickAccessToolbarStandardItemsForDisplay == null)
                                mQuickAccessToolbarStandardItemsForDisplay = new CuiObjectContainer();
                            mQuickAccessToolbarStandardItems.add(rsb);
                            mQuickAccessToolbarStandardItemsForDisplay.add(rsb);
                            break;
                        }
                    case "RibbonSeparator":
                        {
                            RibbonSeparator rs = new RibbonSeparator(Database);
                            rs.read(filer, cc);
                            if (mQuickAccessToolbarStandardItems == null)
                                mQuickAccessToolbarStandardItems = new CuiObjectContainer();
                            if (mQuickAccessToolbarStandardItemsForDisplay == null)
                                mQuickAccessToolbarStandardItemsForDisplay = new CuiObjectContainer();
                            mQuickAccessToolbarStandardItems.add(rs);
                            mQuickAccessToolbarStandardItemsForDisplay.add(rs);
                            break;
                        }
                    case "RibbonControl":
                        {
                            RibbonControl rc = new RibbonControl(Database);
                            rc.read(filer, cc);
                            if (mQuickAccessToolbarStandardItems == null)
                                mQuickAccessToolbarStandardItems = new CuiObjectContainer();
                            if (mQuickAccessToolbarStandardItemsForDisplay == null)
                                mQuickAccessToolbarStandardItemsForDisplay = new CuiObjectContainer();
                            mQuickAccessToolbarStandardItems.add(rc);
                            mQuickAccessToolbarStandardItemsForDisplay.add(rc);
                            break;
                        }
                    case "RibbonGalleryControl":
                        {
                            RibbonGalleryControl rgc = new RibbonGalleryControl(Database);
                            rgc.read(filer, cc);
                            if (mQuickAccessToolbarStandardItems == null)
                                mQuickAccessToolbarStandardItems = new CuiObjectContainer();
                            if (mQuickAccessToolbarStandardItemsForDisplay == null)
                                mQuickAccessToolbarStandardItemsForDisplay = new CuiObjectContainer();
                            mQuickAccessToolbarStandardItems.add(rgc);
                            mQuickAccessToolbarStandardItemsForDisplay.add(rgc);
                            break;
                        }
                }
            } while ((node = filer.nextNode()) != null);

            // Returns the filer cursor to the parent node so the caller continues at this
            // toolbar's level. The filer's status is returned rather than the children's read
            // results.
            filer.seekOwner();
            return filer.Status;
        }


        /// <summary>
        ///保存cui对象
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Creates the toolbar element, makes it current, and writes its children in the order
            // revision, aliases, name, description, items.
            ZwXML.Node myNode;
            myNode = filer.createAndAddNode("QuickAccessToolbar");
            // The UID attribute is left out when the UID is null.
            if (UID != null) myNode.setAttribute("UID", null, UID);
            filer.CurrentNode = myNode;
            // A missing revision is replaced by a new ModifiedRev, on which init is not called, so
            // a revision element is always written. This means write can change the object.
            if (ModifiedRev == null) mModifiedRev = new ModifiedRev(Database);
            if (ModifiedRev != null)
                ModifiedRev.write(filer);

            // Null entries in the alias container are skipped. Each alias writes its own element
            // under the toolbar node.
            if (mAliass != null)
                foreach (CuiObject subObj in mAliass)
                {
                    if (subObj != null)
                        subObj.write(filer);
                }

            if (ToolbarName != null)
                ToolbarName.write(filer);
            if (Description != null)
                Description.write(filer);

            // Only the main container is written. read rebuilds the display container from these
            // same elements.
            if (mQuickAccessToolbarStandardItems != null)
                foreach (CuiObject subObj in mQuickAccessToolbarStandardItems)
                {
                    if (subObj != null)
                        subObj.write(filer);
                }

            // Restores the cursor to the parent node. kOk is returned whatever the child writes
            // returned, since their results are not checked.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 统一修改所有节点版本号
        /// </summary>
        /// <param name="userRev"></param>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            // Only the items are updated here; aliases, name and description are not. An item
            // without a revision first gets this toolbar's Database, then its own revision is
            // changed, and the call recurses into its children.
            if (mQuickAccessToolbarStandardItems != null)
                foreach (CuiObject subObj in mQuickAccessToolbarStandardItems)
                {
                    if (subObj != null)
                    {
                        if (subObj.ModifiedRev == null)
                            subObj.Database = this.Database;
                        subObj.ChangeModifiedRev(userRev);
                        subObj.ChangeSubNodesModifiedRev(userRev);
                    } 
                }
        }
        #endregion

        #region CUI对象基本操作接口

        /// <summary>
        /// 对比两个对象是否一样
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public override bool compare(CuiObject cuiObjSrc)
        {
            // 基类先比较
            if (!base.compare(cuiObjSrc))
                return false;

            // After the base comparison, the other object must also be a QuickAccessToolbar,
            // otherwise the result is false.
            QuickAccessToolbar tObj = cuiObjSrc as QuickAccessToolbar;
            if (tObj == null)
                return false;


            // 不存在别名直接比较工具条描述得了
            if (mAliass != null && mAliass.ChildCount > 0)
                return false;


            // The descriptions match when both are null or when this one compares equal to the
            // other's. This one null and the other set gives false.
            if ((Description != null && !Description.compare(tObj.Description))
                || (Description == null && tObj.Description != null))
                return false;

            // Aliases are compared by count, then by Value at each position. A null container
            // counts the same as one with zero aliases, e.g. null here against an empty container
            // there passes.
            if (mAliass != null)
            {
                if (tObj.mAliass != null)
                {
                    if (mAliass.ChildCount != tObj.mAliass.ChildCount)
                        return false;
                    for (int i = 0; i < mAliass.ChildCount; i++)
                    {
                        if (tObj.mAliass[i].Value != mAliass[i].Value)
                            return false;
                    }
                }
                else
                {
                    if (mAliass.ChildCount > 0)
                        return false;
                }
            }
            else
            {
                if (tObj.mAliass != null && tObj.mAliass.ChildCount > 0)
                    return false;
            }

            // 暂不比较快速访问工具条的子项
            return true;
        }


        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <param name="db">克隆的目标数据库</param>
        /// <returns>克隆对象成功返回新的对象指针否则返回0</returns>
        public override CuiObject clone(Database db)
        {
            // Builds a new toolbar in the target database and fills it through copyFrom with the
            // default bCopySubNode of true, so all items are cloned as well.
            QuickAccessToolbar t = new QuickAccessToolbar(db);
            t.copyFrom(this);
            return t;
        }


        /// <summary>
        /// 复制目标内容到本对象上
        /// </summary>
        /// <param name="cuiObjSrc">源对象</param>
        /// <returns>拷贝成功返回ture否则返回false</returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // Every part of the source is cloned into this object's Database. Where a source part
            // is null, this object's own value is left as it was rather than cleared.
            // base.copyFrom is called without bCopySubNode.
            if (base.copyFrom(cuiObjSrc))
            {
                QuickAccessToolbar src = cuiObjSrc as QuickAccessToolbar;

                // The UID is copied unchanged, so the copy has the same UID as the source, unlike
                // wcopyFrom.
                UID = src.UID;
                if (src.ModifiedRev != null)
                {
                    ModifiedRev = src.ModifiedRev.clone(Database) as ModifiedRev;
                }
                // A new alias container replaces the old one and gets a clone of each non-null
                // source alias.
                if (src.mAliass != null)
                {
                    mAliass = new CuiObjectContainer();
                    foreach (CuiObject obj in src.mAliass)
                    {
                        if (obj != null)
                            mAliass.add(obj.clone(Database));
                    }
                }
                if (src.ToolbarName != null)
                {
                    ToolbarName = src.ToolbarName.clone(Database) as Name;
                }

                if (src.Description != null)
                {
                    Description = src.Description.clone(Database) as Description;
                }

                // The two containers are cloned separately. An item that both source containers
                // share therefore becomes two distinct clones in the copy. With bCopySubNode false
                // both containers are left as they were.
                if (src.mQuickAccessToolbarStandardItems != null && bCopySubNode)
                {
                    mQuickAccessToolbarStandardItems
                        = new CuiObjectContainer();
                    foreach (CuiObject obj in src.mQuickAccessToolbarStandardItems)
                    {
                        if (obj != null)
                            mQuickAccessToolbarStandardItems.add(
                                obj.clone(Database));
                    }
                }

                // The display container gets its own clones, so later changes to the copied items
                // are not shared with the source toolbar.
                if (src.mQuickAccessToolbarStandardItemsForDisplay != null && bCopySubNode)
                {
                    mQuickAccessToolbarStandardItemsForDisplay
                        = new CuiObjectContainer();
                    foreach (CuiObject obj in src.mQuickAccessToolbarStandardItemsForDisplay)
                    {
                        if (obj != null)
                            mQuickAccessToolbarStandardItemsForDisplay.add(
                                obj.clone(Database));
                    }
                }

                return true;
            }
            return false;
        }


        /// <summary>
        /// 复制本对象到目标对象上生成一个具有本对象属性内容的新对象用于界面汉化处理
        /// </summary>
        /// <param name="cuiObjSrc">克隆的目标数据库</param>
        /// <returns>包含本对象属性内容的新对象用于界面汉化处理</returns>
        public override CuiObject wclone(Database db)
        {
            // Builds a new toolbar in the target database through wcopyFrom, which gives the
            // toolbar, its name and its description new UIDs.
            QuickAccessToolbar t = new QuickAccessToolbar(db);
            t.wcopyFrom(this);
            return t;
        }


        /// <summary>
        /// 复制目标内容到本对象上用于界面汉化处理
        /// </summary>
        /// <param name="cuiObjSrc">源对象</param>
        /// <returns>拷贝成功返回ture否则返回false</returns>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                QuickAccessToolbar src = cuiObjSrc as QuickAccessToolbar;

                // Unlike copyFrom, a new random UID is made with the same "ID_QATB_" prefix that
                // init uses.
                UID = "ID_QATB_" + CuiRandom.GetRandom(5);

                if (src.ModifiedRev != null)
                {
                    ModifiedRev = src.ModifiedRev.wclone(Database) as ModifiedRev;
                }
                // Aliases are not copied. A source that has an alias container produces an empty
                // one here.
                if (src.mAliass != null)
                {
                    mAliass = new CuiObjectContainer();
                }
                if (src.ToolbarName != null)
                {
                    ToolbarName = src.ToolbarName.wclone(Database) as Name;
                    // The copied name and description each get a new UID with the prefixes that
                    // init uses, so they do not clash with the source's IDs.
                    if (ToolbarName != null)
                        ToolbarName.UID = "ID_QATB_NM_" + CuiRandom.GetRandom(5);
                }
                if (src.Description != null)
                {
                    Description = src.Description.wclone(Database) as Description;
                    if (Description != null)
                        Description.UID = "ID_QATB_DSCRP_" + CuiRandom.GetRandom(5);
                }

                // Only the main container is rebuilt, from wclones of its items. The display
                // container is not set, so on a new object it stays null until its getter creates
                // an empty one.
                if (src.mQuickAccessToolbarStandardItems != null)
                {
                    mQuickAccessToolbarStandardItems
                        = new CuiObjectContainer();
                    foreach (CuiObject obj in src.mQuickAccessToolbarStandardItems)
                    {
                        if (obj != null)
                            mQuickAccessToolbarStandardItems.add(obj.wclone(Database));
                    }
                }

                return true;
            }
            return false;
        }

        #endregion

        #region 增删改查CUI菜单组下的数据

        /// <summary>
        /// 给菜单插入子菜单
        /// </summary>
        /// <param name="subElement">新的子菜单</param>
        /// <param name="nIndex">插入显示顺序 -1表示添加到末尾</param>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // Null elements and indexes below -1 are ignored. -1, or any index at or past the item
            // count, appends. The item's revision and the toolbar's revision are not updated here.
            if (subElement == null || nIndex < -1)
                return;

            if (mQuickAccessToolbarStandardItems == null)
                mQuickAccessToolbarStandardItems = new CuiObjectContainer();

            // With three items, nIndex 1 inserts before the item at index 1 so the new one takes
            // index 1, while nIndex 5 appends it at index 3.
            if (nIndex >= mQuickAccessToolbarStandardItems.ChildCount || nIndex == -1)
                mQuickAccessToolbarStandardItems.add(subElement);
            else
                mQuickAccessToolbarStandardItems.insertBefore(mQuickAccessToolbarStandardItems[nIndex], subElement);
            return;
        }


        /// <summary>
        /// 删除一个菜单下的指定对象
        /// </summary>	
        /// <param name="removeObj">要删除的子对象</param>
        /// <returns>成功返回ture否则返回false</returns>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Returns false without changing anything when the object is null, the container is
            // missing, or the object is not in it. No revision is changed here; removeCuiObject
            // adds that.
            if (removeObj != null
                && mQuickAccessToolbarStandardItems != null
                && mQuickAccessToolbarStandardItems.contains(removeObj))
            {
                mQuickAccessToolbarStandardItems.remove(removeObj);
                return true;
            }

            return false;
        }


        /// <summary>
        /// 检查节点是否可以插入
        /// </summary>
        /// <param name="obj">要插入的节点</param>
        /// <param name="bClone">当节点从其他地方拖过来的时候需要复制节点inClone值为ture否则为false</param>
        /// <returns>可以插入返回ture否则返回false</returns>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // The answer depends only on obj.Name matching one of nine type names, and bClone is
            // not used. MenuMacro is accepted even though it is never stored directly:
            // insertCuiObject wraps it in a RibbonCommandButton.
            if (obj != null)
            {
                if (
                    obj.Name == "MenuMacro"//快捷菜单
                    || obj.Name == "RibbonSeparator"//分隔条
                    || obj.Name == "RibbonButton"//大图标排列时的按钮
                    || obj.Name == "RibbonSplitButton"//图标排列时的按钮
                    || obj.Name == "RibbonToggleButton"//大图标列表时的开关按钮
                    || obj.Name == "RibbonCommandButton"//按钮
                    || obj.Name == "QuickAccessToolbarStandardItem"//系统默认的快速访问工具条子项
                    || obj.Name == "RibbonControl"//组合框
                    || obj.Name == "RibbonGalleryControl"//画廊
                    )
                {
                    return true;
                }
                
            }
            return false;
        }


        /// <summary>
        /// 把一个对象插入到当前节点指定的位置
        /// </summary>
        /// <param name="objRef">插入位置左边的参考节点</param>
        /// <param name="obj">要插入的节点</param>
        /// <param name="bClone">是否是拖拽过来的对象如果是拖拽过来的则为ture否则为false</param>
        /// <param name="bForward">ture表示插入到objRef之前false表示插入到objRef之后</param>
        /// <param name="menuCmdOp">插入方法ZMCT_DropOp和ZMCT_NewOp分别表示上下文菜单按钮的下拉列表和新建各种类型的快键菜单</param>
        /// <returns>插入节点成功返回ture否则返回false</returns>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            // 插入剪贴板上的快捷菜单时,需要生成对应的RibbonCommandButton
            if (mQuickAccessToolbarStandardItems == null)
                mQuickAccessToolbarStandardItems = new CuiObjectContainer();

            // tObj is the object actually placed in the container. For a MenuMacro it is a new
            // command button that refers to the macro; otherwise it is obj itself or a wclone of
            // it. obj must not be null, since its Name is read directly.
            CuiObject tObj = null;

            //如果插入的是快捷菜单需要单独处理
            if (obj.Name == "MenuMacro")
            {
                // The button is created and initialised before the database check. If that check
                // fails, the button is dropped and false is returned with nothing inserted.
                RibbonCommandButton rbnCmdBtn = new RibbonCommandButton(Database);
                rbnCmdBtn.init();

                MenuMacro menuMorco = obj as MenuMacro;
                string menuMacroID = menuMorco.UID;
                if (Database == null || Database.MenuGroup == null)
                {
                    return false;
                }
                // Looks up the macro in the database's menu group by the incoming macro's UID. If
                // it is not found, or if the command name, UID or command-name text differ, a
                // wclone of the incoming macro made in this database is used instead.
                MenuMacro dbMenuMacro = Database.MenuGroup.GetmMenuMarcoByMacroId(menuMacroID);
                if (dbMenuMacro == null)
                {
                    dbMenuMacro = menuMorco.wclone(Database) as MenuMacro;
                }
                else if (string.Compare(dbMenuMacro.PropCommandName,  menuMorco.PropCommandName) != 0
                   || string.Compare(dbMenuMacro.UID, menuMorco.UID) != 0
                   || string.Compare(dbMenuMacro.Macro.Command?.NameText, menuMorco.Macro.Command?.NameText) != 0)
                {
                    // 快捷菜单克隆后，数据库中的快捷菜单被修改
                    dbMenuMacro = menuMorco.wclone(Database) as MenuMacro;
                }

                // The button refers to the macro by the UID of the macro chosen above, which may
                // be the wclone rather than the incoming one.
                rbnCmdBtn.MenuMacroID = dbMenuMacro.UID;


                // Both the tooltip title and the button text take the macro name text.
                rbnCmdBtn.TooltipTitle.AbcText = dbMenuMacro.Macro.MacroName.AbcText;
                rbnCmdBtn.Text = dbMenuMacro.Macro.MacroName.AbcText;

                tObj = rbnCmdBtn;
            }
            else
            {
                // For an object dragged in from elsewhere, a wclone is inserted and its revision
                // and its children's revisions are updated, while the original stays where it was.
                if (bClone)
                {
                    tObj = obj.wclone(Database);
                    tObj.ChangeModifiedRev(true);
                    tObj.ChangeSubNodesModifiedRev(true);
                }
                else
                {
                    // For a move within this toolbar, the object is first removed from its old
                    // position so that reinserting it does not duplicate it. If it was not here
                    // and the operation is a drop, a wclone is used instead. Otherwise obj itself
                    // is inserted.
                    bool b = mQuickAccessToolbarStandardItems.remove(obj);
                    tObj = obj;
                    if (!b && menuCmdOp == CuiMenuCmdOp.kDropOp)
                    {
                        tObj = obj.wclone(Database);
                        tObj.ChangeModifiedRev(true);
                        tObj.ChangeSubNodesModifiedRev(true);
                    }
                }
            }

            //如果插入的是分裂按钮
            if (menuCmdOp == CuiMenuCmdOp.kNewOp
                && tObj is RibbonSplitButton)
            {
                // Only split buttons added by a new operation get the default text from resource
                // ID_MENU0008. Moved or dropped ones keep their own text.
                RibbonSplitButton rsb = tObj as RibbonSplitButton;
                rsb.Text = DbResourceUtil.GetString("ID_MENU0008");
            }
            // If objRef is in the container, bForward chooses before or after it; otherwise the
            // item is appended. For example, with [A,B,C], moving C with objRef A and bForward
            // true gives [C,A,B]. Moving an item onto itself appends it, because it was just
            // removed.
            if (mQuickAccessToolbarStandardItems.contains(objRef))
            {
                if (bForward)
                    mQuickAccessToolbarStandardItems.insertBefore(objRef,
                        tObj);
                else
                    mQuickAccessToolbarStandardItems.insertAfter(objRef,
                        tObj);
            }
            else
            {
                mQuickAccessToolbarStandardItems.add(tObj);
            }

            // The toolbar's own revision is changed after any successful insert, and true is
            // returned whenever this point is reached.
            ChangeModifiedRev(true);
            return true;
        }

        /// <summary>
        /// 删除一个对象
        /// </summary>
        /// <param name="obj">要删除的对象</param>
        /// <returns>删除成功返回ture否则返回false</returns>
        public override bool removeCuiObject(CuiObject obj)
        {
            // The revision is changed only when an object was actually removed, so a failed
            // removal leaves the toolbar unmodified.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }
        #endregion

        #region 界面编辑器附加功能

        /// <summary>
        /// 获取当前节点的右键菜单命令
        /// </summary>
        /// <param name="cmds">返回右键菜单项</param>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // Adds three commands after whatever the list already holds, in the order insert
            // separator, new drop-down list, delete. A null list is ignored.
            if (cmds != null)
            {
                // 新增分割条
                InsertRibbonSeparatorMenuCmd cmd1 = new InsertRibbonSeparatorMenuCmd(this);
                if (cmd1 != null)
                    cmds.Add(cmd1);

                // 新建控制按钮
                NewDropDownListMenuCmd cmd2 = new NewDropDownListMenuCmd(this);
                if (cmd2 != null)
                    cmds.Add(cmd2);

                // 删除
                DeleteMenuCmd cmd3 = new DeleteMenuCmd(this);
                if (cmd3 != null)
                    cmds.Add(cmd3);
            }
        }

        /// <summary>
        /// 根据ID获取子项,快速访问工具条的结点ID按照微软规定是固定的.
        /// 暂时所有的快速访问工具条子项定义都的有UID,可以根据UID查找
        /// </summary>
        /// <param name="sItemId"></param>
        /// <returns></returns>
        public CuiObject GetQuickAccessToolbarItemById(string sItemId)
        {
            // Searches the main container in order and returns the first item whose UID matches,
            // or null when there is no container or no match.
            if (mQuickAccessToolbarStandardItems == null)
                return null;

            foreach (CuiObject curObj in mQuickAccessToolbarStandardItems)
            {
                if (curObj != null)
                {
                    // Items with a null or empty Name are skipped and never match.
                    if (string.IsNullOrEmpty(curObj.Name))
                        continue;

                    string itemId = null;
                    // Every branch reads UID. The branch is picked by the Name string rather than
                    // by runtime type, so an object's Name decides whether it takes part in the
                    // search.
                    if (curObj.Name == "MenuMacro")
                    {
                        MenuMacro objItem = curObj as MenuMacro;
                        if (objItem != null)
                            itemId = objItem.UID;
                    }
                    else if (curObj.Name == "RibbonSeparator")
                    {
                        RibbonSeparator objItem = curObj as RibbonSeparator;
                        if (objItem != null)
                            itemId = objItem.UID;
                    }
                    else if (curObj.Name == "RibbonButton")
                    {
                        RibbonButton objItem = curObj as RibbonButton;
                        if (objItem != null)
                            itemId = objItem.UID;
                    }
                    else if (curObj.Name == "RibbonSplitButton")
                    {
                        RibbonSplitButton objItem = curObj as RibbonSplitButton;
                        if (objItem != null)
                            itemId = objItem.UID;
                    }
                    else if (curObj.Name == "RibbonToggleButton")
                    {
                        RibbonToggleButton objItem = curObj as RibbonToggleButton;
                        if (objItem != null)
                            itemId = objItem.UID;
                    }
                    else if (curObj.Name == "RibbonCommandButton")
                    {
                        RibbonCommandButton objItem = curObj as RibbonCommandButton;
                        if (objItem != null)
                            itemId = objItem.UID;
                    }
                    else if (curObj.Name == "QuickAccessToolbarStandardItem")
                    {
                        QuickAccessToolbarStandardItem objItem = curObj as QuickAccessToolbarStandardItem;
                        if (objItem != null)
                            itemId = objItem.UID;
                    }
                    else if (curObj.Name == "RibbonControl")
                    {
                        RibbonControl objItem = curObj as RibbonControl;
                        if (objItem != null)
                            itemId = objItem.UID;
                    }
                    else if (curObj.Name == "RibbonGalleryControl")
                    {
                        RibbonGalleryControl objItem = curObj as RibbonGalleryControl;
                        if (objItem != null)
                            itemId = objItem.UID;
                    }
                    if (string.IsNullOrEmpty(itemId))
                        return null;

                    // The match ignores case under the invariant culture, so "abc" matches "ABC".
                    if (string.Compare(itemId, sItemId, true, CultureInfo.InvariantCulture) == 0)
                        return curObj;
                }
            }
            return null;
        }
        #endregion

        #region 拖、拉、删、移、复制等操作的检查协议

        /// <summary>
        /// 判断一个对象是否是我的兄弟
        /// </summary>
        /// <param name="dragObj">目标对象</param>
        /// <returns>如果是我的兄弟返回ture否则返回false</returns>
        public override bool isBrother(CuiObject dragObj)
        {
            // True only when the dragged object is a QuickAccessToolbar or a type derived from it,
            // and false for null.
            if (dragObj as QuickAccessToolbar != null)
                return true;
            return false;
        }
        #endregion

    }
}
