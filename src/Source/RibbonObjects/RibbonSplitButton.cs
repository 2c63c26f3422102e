/*
 * Models a ribbon split button node: it keeps its settings as strings that fall back to defaults,
 * shows them in the property grid through enum-typed wrapper properties, and owns an ordered
 * container of child ribbon items. read fills the object from the filer's current XML node and
 * recurses into child elements by element name. write emits the same attributes and nests the
 * revision, description, tooltip and children under a new node. clone and copyFrom copy within one
 * database and keep the UID, while wclone and wcopyFrom copy into another database and give the
 * copy new UIDs. insertCuiObject, AddSubElement and RemoveSubElement edit the child container, and
 * the tree view reads it through SubNodeList.
 */
using System;
using System.Collections.Generic;

namespace RaltaRen
{
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public class RibbonSplitButton : RibbonListButton, ICuiRibbonPanelSourceChildren, ICuiTreeNode, ICuiData, ICuiPanelPreview
    {
        /// <summary>
        /// Identifier written as the Id attribute; init sets it to a fixed value, while read,
        /// copyFrom and wcopyFrom take it from their source.
        /// </summary>
        protected string mId;
        protected string mCommandID;
        protected string mCommandType;
        protected string mSmallImage;
        protected string mLargeImage;
        protected Description mDescription;
        protected TooltipTitle mTooltipTitle;
        /// <summary>
        /// Child ribbon items in display order. init, read, AddSubElement and insertCuiObject
        /// create it when it is null, and copyFrom and wcopyFrom replace it with a new container.
        /// </summary>
        protected CuiObjectContainer mRibboSplitButtonSubElements;
        /// <summary>
        /// Orientation, list image size and the numeric list style are held only in memory: read
        /// and write never store them, compare ignores them, and copyFrom carries them over.
        /// </summary>
        protected int mnOrientation;
        /// <summary>
        /// Defaults for the four style strings. The matching properties fall back to these same
        /// literals whenever the stored or assigned value is null or empty, so a reader never sees
        /// an empty style.
        /// </summary>
        protected string mBehavior = "DropDownFollow";
        protected string mListStyle = "IconText";
        protected string mButtonStyle = "SmallWithoutText";
        /// <summary>
        /// Kept as text rather than a bool so that Grouping can hold any eRibbonTabDisplay name;
        /// BGrouping converts it to a bool when asked.
        /// </summary>
        protected string mbGrouping = "true";
        protected int mnListImageSize = 1;
        protected int mnListStyle = 1;

        //属性栏控制
        //常规
        [System.ComponentModel.Browsable(true)]
        [CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropName_Description")]
        [CuiPropertyOrder(1)]
        public override string PropName
        {
            // The grid name reads and writes the inherited mText field directly, with no default
            // and no validation.
            get { return mText; }
            set { mText = value; }
        }

        [CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropExplain_Description")]
        [CuiPropertyOrder(2)]
        public string PropDescription
        {
            // Returns null while no Description object exists, so an untouched button shows an
            // empty field.
            get { if (Description != null) return Description.AbcText; else return null; }
            set
            {
                if (Description != null)
                    Description.AbcText = value;
                else
                {
                    // The first assignment creates the Description in this object's Database and
                    // runs init before the text is set, so later assignments reuse that same
                    // object.
                    Description = new Description(Database);
                    Description.init();
                    Description.AbcText = value;
                }
            }
        }

        //外观
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropBehavior_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropBehavior_Description")]
        [CuiPropertyOrder(6)]
        public eBehavior AttBehavior
        {
            get
            {   //行为内部字符串"DropDownFollow"、"DropDownOnly"、"SplitButtonClick"。
                //使用类型转换操作
                eBehavior eB = eBehavior.DropDownFollow;
                // The parse ignores case, so a stored "dropdownonly" still maps to its member. Any
                // text that does not parse falls back to DropDownFollow, the same default the
                // Behavior property uses.
                if (Enum.TryParse(Behavior, true, out eB))
                    return eB;
                else
                    return eBehavior.DropDownFollow;
            }
            // Enum.GetName returns null for a value that is not a defined member, and the Behavior
            // setter turns null into "DropDownFollow". The stored string is therefore either a
            // member name or that default.
            set { Behavior = Enum.GetName(typeof(eBehavior), value); }
        }

        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropListStyle_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropListStyle_Description")]
        [CuiPropertyOrder(5)]
        public eListStyle AttListStyle
        {
            get
            {   //ListStyle内部字符串"Icons"、"IconText"或"List"
                //使用类型转换操作
                eListStyle eSt = eListStyle.IconText;
                // Same pattern as AttBehavior: a case-insensitive parse of ListStyle, with
                // IconText as the fallback for text that does not parse.
                if (Enum.TryParse(ListStyle, true, out eSt))
                    return eSt;
                else
                    return eListStyle.IconText;
            }
            // Stores the member name. An undefined value yields null from GetName, and the
            // ListStyle setter replaces that null with "IconText".
            set { ListStyle = Enum.GetName(typeof(eListStyle), value); }
        }

        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropButtonStyle_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonToggleButton_PropertyButtonStyle_Description")]
        [CuiPropertyOrder(3)]
        public eButtonStyle AttButtonStyle
        {
            // Before parsing, a stored "LargeWithHorizontalText" (compared ignoring case,
            // invariant culture) is rewritten to "LargeWithText". Files holding that spelling
            // therefore map through the enum instead of failing the parse.
            get
            {   //ButtonStyle内部字符串"Default"、"SmallWithText"、"SmallWithoutText"、"LargeWithHorizontalText"或"LargeWithVericalText"
                //使用类型转换操作
                string sButtonStyle = ButtonStyle;
                //注意：为了提高向前兼容
                if (string.Compare(sButtonStyle, "LargeWithHorizontalText", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                    sButtonStyle = "LargeWithText";
                eButtonStyle eBtnSt = eButtonStyle.SmallWithoutText;
                // Text that still does not parse, for example "Huge", yields SmallWithoutText,
                // which matches the ButtonStyle default.
                if (Enum.TryParse(sButtonStyle, true, out eBtnSt))
                    return eBtnSt;
                else
                    return eButtonStyle.SmallWithoutText;
            }
            // Writes the member name back through ButtonStyle, so picking a value in the grid
            // replaces whatever spelling was stored before.
            set { ButtonStyle = Enum.GetName(typeof(eButtonStyle), value); }
        }

        /// <summary>
        /// Browsable(false) hides this from the grid even though it carries category and order
        /// attributes. The getter still maps Grouping, with True as the fallback.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropGrouping_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropGrouping_Description")]
        [CuiPropertyOrder(4)]
        public eRibbonTabDisplay AttGrouping
        {
            get
            {   //Grouping内部字符串"true"、"false"、"collapse"、"true_native"、"false_native"或"collapse_native"
                //使用类型转换操作
                eRibbonTabDisplay eB = eRibbonTabDisplay.True;
                if (Enum.TryParse(Grouping, true, out eB))
                    return eB;
                else
                    return eRibbonTabDisplay.True;
            }
            // Stores the member name. An undefined value becomes null, and the Grouping setter
            // then stores "true".
            set { Grouping = Enum.GetName(typeof(eRibbonTabDisplay), value); }
        }

        //访问
        [System.ComponentModel.Browsable(false)]
        [CuiPropertyCategroy("IDPC_ACCESS_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropKeyHints_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropKeyHints_Description")]
        [CuiPropertyOrder(7)]
        public string AttKeyHints
        {
            get { return mKeyTip; }
            set
            {   //快捷键通过校验后才赋值
                // A value that fails CuiAttributeHelper.KeyHintsCheck is dropped without any
                // error, leaving the previous key tip in place.
                if (CuiAttributeHelper.KeyHintsCheck(value))
                    mKeyTip = value;
            }
        }

        [CuiPropertyCategroy("IDPC_ACCESS_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropTooltipTitle_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropTooltipTitle_Description")]
        [CuiPropertyOrder(8)]
        public string AttTooltipTitle
        {
            get
            {
                // Returns null until a TooltipTitle exists; the setter creates one on first use.
                if (mTooltipTitle == null)
                    return null;
                else
                    return mTooltipTitle.AbcText;
            }
            set
            {
                if (mTooltipTitle != null)
                    mTooltipTitle.AbcText = value;
                else
                {
                    // Created lazily in this Database and initialised before its text is set, the
                    // same way PropDescription works.
                    mTooltipTitle = new TooltipTitle(Database);
                    mTooltipTitle.init();
                    mTooltipTitle.AbcText = value;
                }
            }
        }

        //高级
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonToggleButton_PropertyElementID_Description")]
        [CuiPropertyOrder(9)]
        public string AttElementID
        {
            // Read-only in the grid. It exposes the UID, which init, read, copyFrom and wcopyFrom
            // set.
            get { return UID; }//不可修改
        }


        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropSmallImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropSmallImage_Description")]
        [System.ComponentModel.Editor(typeof(CuiProertyImageEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [CuiPropertyOrder(10)]
        public string AttSmallPicture
        {
            // Shares mSmallImage with SmallImage, so grid edits, read and the copy methods all
            // work on one value.
            get { return mSmallImage; }
            set { mSmallImage = value; }
        }
        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLargeImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropLargeImage_Description")]
        [System.ComponentModel.Editor(typeof(CuiProertyImageEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [CuiPropertyOrder(11)]
        public string AttBigPicture
        {
            // Shares mLargeImage with LargeImage in the same way.
            get { return mLargeImage; }
            set { mLargeImage = value; }
        }
        //子节点接口定义
        List<string> categorys = new List<string>()
        { DbResourceUtil.GetString("IDPC_DISPLAY_NAME")
            , DbResourceUtil.GetString("IDPC_APPEARANCE_NAME")
            , DbResourceUtil.GetString("IDPC_ACCESS_NAME")
            , DbResourceUtil.GetString("IDPC_ADVANCE_NAME")
            ,DbResourceUtil.GetString("IDPC_IMAGE_NAME")
        };

        [System.ComponentModel.Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // Reads the field once into a local. With no container there are no children, so
                // the answer is false.
                CuiObjectContainer container = mRibboSplitButtonSubElements;
                if (container == null)
                    return false;
                else if (container.ChildCount > 0)
                    return true;
                else
                    return false;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                // Counts every child in the container, including types that SubNodeList leaves
                // out.
                CuiObjectContainer container = mRibboSplitButtonSubElements;
                if (container == null)
                    return 0;
                return container.ChildCount;
            }
        }

        /// <summary>
        /// A single list instance that SubNodeList reuses. Each call clears and refills it, so a
        /// reference kept from an earlier call changes on the next call.
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes = new List<ICuiTreeNode>();
        [System.ComponentModel.Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                // Returns null, not an empty list, when the container has never been created.
                CuiObjectContainer container = mRibboSplitButtonSubElements;
                if (container == null)
                    return null;
                m_SubNodes.Clear();
                foreach (CuiObject subObj in container)
                {
                    if (subObj != null)
                    {
                        // The type tests run in order and the first match wins. Each listed item
                        // gets its tree label through setData and takes this button's
                        // RibbonPanelSource before it is added.
                        if (subObj is RibbonButton)
                        {
                            RibbonButton btn = subObj as RibbonButton;
                            btn.setData(btn.Text);
                            btn.RibbonPanelSource = RibbonPanelSource;
                            m_SubNodes.Add(btn);
                        }
                        else if (subObj is RibbonCommandButton)
                        {
                            RibbonCommandButton btn = subObj as RibbonCommandButton;
                            // Command buttons are labelled by PropName instead of Text. A null or
                            // empty name becomes an empty string, and carriage returns become
                            // spaces, so "Line1\rLine2" shows as "Line1 Line2".
                            string strText = btn.PropName;
                            if (string.IsNullOrEmpty(strText))
                                strText = string.Empty;
                            strText = strText.Replace("\r", " ");
                            btn.setData(strText);
                            btn.RibbonPanelSource = RibbonPanelSource;
                            m_SubNodes.Add(btn);
                        }
                        else if (subObj is RibbonControl)
                        {
                            RibbonControl btn = subObj as RibbonControl;
                            btn.setData(btn.Text);
                            btn.RibbonPanelSource = RibbonPanelSource;
                            m_SubNodes.Add(btn);
                        }
                        else if (subObj is RibbonDataBoundDropDown)
                        {
                            RibbonDataBoundDropDown btn = subObj as RibbonDataBoundDropDown;
                            btn.setData(btn.Text);
                            btn.RibbonPanelSource = RibbonPanelSource;
                            m_SubNodes.Add(btn);
                        }
                        else if (subObj is RibbonGalleryControl)
                        {
                            RibbonGalleryControl btn = subObj as RibbonGalleryControl;
                            btn.setData(btn.Text);
                            btn.RibbonPanelSource = RibbonPanelSource;
                            m_SubNodes.Add(btn);
                        }
                        else if (subObj is RibbonSeparator)
                        {
                            RibbonSeparator btn = subObj as RibbonSeparator;
                            // Separators carry no text, so they get the fixed label "--".
                            btn.setData("--");
                            btn.RibbonPanelSource = RibbonPanelSource;
                            m_SubNodes.Add(btn);
                        }
                        else if (subObj is RibbonToggleButton)
                        {
                            RibbonToggleButton btn = subObj as RibbonToggleButton;
                            btn.setData(btn.Text);
                            btn.RibbonPanelSource = RibbonPanelSource;
                            m_SubNodes.Add(btn);
                        }
                    }
                }
                // Children that match none of the branches are skipped, so this list can hold
                // fewer entries than SubNodeCount reports.
                return m_SubNodes;
            }
        }

        /// <summary>
        /// The panel source this button belongs to; SubNodeList copies it onto each listed child.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public RibbonPanelSource RibbonPanelSource { get; set; }

        [System.ComponentModel.Browsable(false)]
        public bool PropertyGridVisible
        { get { return true; } }

        [System.ComponentModel.Browsable(false)]
        public int ListImageSize
        {
            get { return mnListImageSize; }
            set { mnListImageSize = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public int ListStyleEx
        {
            get { return mnListStyle; }
            set { mnListStyle = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public int Orientation
        {
            get { return mnOrientation; }
            set { mnOrientation = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public System.Collections.IEnumerable RibboSplitButtonSubElements
        {
            // Hands out the container only as IEnumerable, so this property gives callers
            // iteration and nothing more.
            get { return mRibboSplitButtonSubElements; }
        }

        [System.ComponentModel.Browsable(false)]
        public string Id
        {
            get { return mId; }
            set { mId = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string CommandID
        {
            get { return mCommandID; }
            set { mCommandID = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string CommandType
        {
            get { return mCommandType; }
            set { mCommandType = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string SmallImage
        {
            get { return mSmallImage; }
            set { mSmallImage = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string LargeImage
        {
            get { return mLargeImage; }
            set { mLargeImage = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string Behavior
        {
            get
            {
                // A null or empty value falls back to "DropDownFollow" both when reading and when
                // writing, so this property never returns an empty string.
                if (string.IsNullOrEmpty(mBehavior))
                    return "DropDownFollow";
                return mBehavior;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    mBehavior = "DropDownFollow";
                else
                    mBehavior = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string ListStyle
        {
            get
            {
                // The same fallback rule, with "IconText" as the default.
                if (string.IsNullOrEmpty(mListStyle))
                    return "IconText";
                return mListStyle;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    mListStyle = "IconText";
                else
                    mListStyle = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string ButtonStyle
        {
            get
            {
                // The same fallback rule, with "SmallWithoutText" as the default.
                if (string.IsNullOrEmpty(mButtonStyle))
                    return "SmallWithoutText";
                return mButtonStyle;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    mButtonStyle = "SmallWithoutText";
                else
                    mButtonStyle = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string Grouping
        {
            get
            {
                // The same fallback rule, with "true" as the default.
                if (string.IsNullOrEmpty(mbGrouping))
                    return "true";
                return mbGrouping;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    mbGrouping = "true";
                else
                    mbGrouping = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool BGrouping
        {
            // Reads the raw field. Convert.ToBoolean accepts "true" or "false" in any case, and a
            // null field gives false even though Grouping would report "true" for it.
            get { return Convert.ToBoolean(mbGrouping); }
            // bool.ToString writes "True" or "False", and the case-insensitive parse in
            // AttGrouping still reads that text.
            set { mbGrouping = value.ToString(); }
        }

        [System.ComponentModel.Browsable(false)]
        public Description Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public TooltipTitle TooltipTitle
        {
            get { return mTooltipTitle; }
            set { mTooltipTitle = value; }
        }

        public override bool IsContainer
        {
            // Reports this node as one that can hold children, which matches the child container
            // it owns.
            get { return true; }
        }

        /// <summary>
        /// Only sets the node name. The fields keep their declaration defaults, and no UID,
        /// description or child container exists until init, read or a copy fills them.
        /// </summary>
        public RibbonSplitButton(Database db) : base(db)
        {   //初始化
            mName = "RibbonSplitButton";
        }
        /// <summary>
        /// Prepares a brand-new button: a random UID with the ID_RBTN_ prefix, a fixed Id, no text,
        /// the default styles, and a fresh revision and description. New objects call it after the
        /// constructor, whereas loaded objects get these values from read.
        /// </summary>
        public void init()
        {   //初始化
            //初始化自身属性
            mUID = "ID_RBTN_" + CuiRandom.GetRandom(5, true);
            mId = "ZwRibbonSplitButton";
            mText = null;
            mBehavior = "DropDownFollow";
            mListStyle = "IconText";
            mButtonStyle = "SmallWithoutText";
            mbGrouping = "true";
            // The revision and the description are created in this Database before init runs on
            // them. The description gets its UID prefix before its own init runs.
            mModifiedRev = new ModifiedRev(Database);
            mDescription = new Description(Database);
            if (mModifiedRev != null)
                mModifiedRev.init();
            if (mDescription != null)
            {   //初始化UID前缀为ID_RBTN_DSCRP_
                mDescription.setUIDPrefix("ID_RBTN_DSCRP_");
                mDescription.init();
            }
            // An existing container is kept, so calling init on an object that already has
            // children does not drop them.
            if (mRibboSplitButtonSubElements == null)//若SubElement为空，则新建一个Container对象
                mRibboSplitButtonSubElements = new CuiObjectContainer();
        }

        /// <summary>
        /// 读取XML文件
        /// </summary>
        /// <param name="filer"></param>
        /// <param name="cc"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {   //读取XML文件保存数据
            // The base class reads its part first. Any status other than kOk stops the read here,
            // before any field of this class is set.
            FilerStatus filerStatus = FilerStatus.kOk;
            if ((filerStatus = base.read(filer, cc)) != FilerStatus.kOk)
                return filerStatus;
            // Attributes are taken from the filer's current node, which is the element being read.
            ZwXML.Node child = filer.CurrentNode;

            //读取各属性值
            UID = child.getAttribute("UID", null);
            Id = child.getAttribute("Id", null);
            CommandID = child.getAttribute("CommandID", null);
            mCommandType = child.getAttribute("CommandType", null);
            Text = child.getAttribute("Text", null);
            SmallImage = child.getAttribute("SmallImage", null);
            LargeImage = child.getAttribute("LargeImage", null);
            // Missing style attributes get their defaults here, and the setters apply the same
            // defaults to empty values, so an empty Behavior attribute also becomes
            // DropDownFollow.
            Behavior = child.getAttribute("Behavior", "DropDownFollow");
            ListStyle = child.getAttribute("ListStyle", "IconText");
            ButtonStyle = child.getAttribute("ButtonStyle", "SmallWithoutText");
            Grouping = child.getAttribute("Grouping", "true");
            KeyTip = child.getAttribute("KeyTip", null);

            // Children read below are appended to any existing container, so reading into an
            // object that already has children keeps them ahead of the loaded ones.
            if (mRibboSplitButtonSubElements == null)//若SubElement为空，则新建一个Container对象
                mRibboSplitButtonSubElements = new CuiObjectContainer();

            //读取SubElement
            child = filer.seekChild(1);
            // With no child element there is nothing more to read, and the filer status is
            // returned without calling seekOwner.
            if (child == null)
                return filer.Status;
            // Walks the child elements in file order; nextNode returns null after the last one.
            for (; child != null; child = filer.nextNode())
            {
                // Dispatch is by exact element name. A name that is not listed matches no case and
                // is skipped.
                switch (child.Name)
                {
                    case "ModifiedRev":
                        // Revision, description and tooltip are single slots, so a later element
                        // with the same name replaces an earlier one.
                        ModifiedRev modifyR = new ModifiedRev(Database);
                        modifyR.read(filer, cc);
                        ModifiedRev = modifyR;
                        break;
                    case "Description":
                        Description dscriptor = new Description(Database);
                        dscriptor.read(filer, cc);
                        Description = dscriptor;
                        break;
                    case "TooltipTitle":
                        TooltipTitle title = new TooltipTitle(Database);
                        title.read(filer, cc);
                        TooltipTitle = title;
                        break;
                    // Each item child is built in this Database, reads itself from the filer and
                    // is appended, so the file order becomes the display order.
                    case "RibbonButton":
                        RibbonButton ribbonBtn = new RibbonButton(Database);
                        ribbonBtn.read(filer, cc);
                        mRibboSplitButtonSubElements.add(ribbonBtn);
                        break;
                    case "RibbonCommandButton":
                        RibbonCommandButton cmdButton = new RibbonCommandButton(Database);
                        cmdButton.read(filer, cc);
                        mRibboSplitButtonSubElements.add(cmdButton);
                        break;
                    case "RibbonControl":
                        RibbonControl ribCtrl = new RibbonControl(Database);
                        ribCtrl.read(filer, cc);
                        mRibboSplitButtonSubElements.add(ribCtrl);
                        break;
                    case "RibbonDataBoundDropDown":
                        RibbonDataBoundDropDown ddDropDown = new RibbonDataBoundDropDown(Database);
                        ddDropDown.read(filer, cc);
                        mRibboSplitButtonSubElements.add(ddDropDown);
                        break;
                    case "RibbonGalleryControl":
                        RibbonGalleryControl galleryCtrl = new RibbonGalleryControl(Database);
                        galleryCtrl.read(filer, cc);
                        mRibboSplitButtonSubElements.add(galleryCtrl);
                        break;
                    case "RibbonSeparator":
                        RibbonSeparator separator = new RibbonSeparator(Database);
                        separator.read(filer, cc);
                        mRibboSplitButtonSubElements.add(separator);
                        break;
                    case "RibbonToggleButton":
                        RibbonToggleButton toggleButton = new RibbonToggleButton(Database);
                        toggleButton.read(filer, cc);
                        mRibboSplitButtonSubElements.add(toggleButton);
                        break;
                    // A nested split button reads itself recursively through this same method.
                    case "RibbonSplitButton":
                        RibbonSplitButton splitBtn = new RibbonSplitButton(Database);
                        splitBtn.read(filer, cc);
                        mRibboSplitButtonSubElements.add(splitBtn);
                        break;
                }
            }
            // Moves the filer back to the owner of this element after its children have been
            // consumed.
            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// 更新子节点修改版本号
        /// </summary>
        /// <param name="userRev"></param>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {   //更新子节点修改版本
            // Does nothing when there is no container, and null children are skipped.
            if (mRibboSplitButtonSubElements != null)
            {
                foreach (CuiObject obj in mRibboSplitButtonSubElements)
                {
                    if (obj != null)
                    {
                        // A child that has no revision object first gets this object's Database
                        // assigned, before its revision is changed.
                        if (obj.ModifiedRev == null)
                            obj.Database = Database;
                        obj.ChangeModifiedRev(userRev);
                        // The call recurses, so every descendant gets its revision updated with
                        // the same userRev flag, not just the direct children.
                        obj.ChangeSubNodesModifiedRev(userRev);
                    }
                }
            }
        }

        /// <summary>
        /// 保存XML文件
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {   //写入XML文件的数据
            // Creates the element and then sets attributes. Each attribute is written only when
            // its value is non-null, so an absent value is left out rather than written as empty.
            ZwXML.Node child = filer.createAndAddNode("RibbonSplitButton", false);//建立节点
            if (UID != null)child.setAttribute("UID", null, UID);
            if (Id != null) child.setAttribute("Id", null, Id);
            if (CommandID != null) child.setAttribute("CommandID", null, CommandID);
            if (CommandType != null) child.setAttribute("CommandType", null, CommandType);
            if (Text != null) child.setAttribute("Text", null, Text);
            if (SmallImage != null) child.setAttribute("SmallImage", null, SmallImage);
            if (LargeImage != null) child.setAttribute("LargeImage", null, LargeImage);
            // The style and grouping getters never return null, so these four attributes are
            // always written, with defaults where they were never set.
            if (Behavior != null) child.setAttribute("Behavior", null, Behavior);
            if (ListStyle != null) child.setAttribute("ListStyle", null, ListStyle);
            if (ButtonStyle != null) child.setAttribute("ButtonStyle", null, ButtonStyle);
            if (Grouping != null) child.setAttribute("Grouping", null, Grouping);
            if (KeyTip != null) child.setAttribute("KeyTip", null, KeyTip);
            // Making the new node current nests the revision, description, tooltip and children
            // written next inside it.
            filer.CurrentNode = child;

            //写入SubElement
            if (ModifiedRev == null)
                mModifiedRev = new ModifiedRev(Database);
            // The assignment just before guarantees a revision object, so a revision element is
            // written even for objects that never had one.
            if (ModifiedRev != null)
                ModifiedRev.write(filer);
            if (Description != null)
                Description.write(filer);
            if (TooltipTitle != null)
                TooltipTitle.write(filer);
            // Children are written in container order and each writes its own element, so read
            // restores them in the same order.
            if (mRibboSplitButtonSubElements != null)
            {
                foreach (CuiObject obj in mRibboSplitButtonSubElements)
                {
                    if (obj != null)
                        obj.write(filer);
                }
            }
            // Returns to the parent node. The result is kOk regardless of what the child writes
            // returned.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 克隆一个CUI对象
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public override CuiObject clone(Database db)
        {   //拷贝
            // A same-database copy that includes the children. copyFrom keeps the source UID, so
            // the clone and the original share an identifier.
            RibbonSplitButton rbtnSplitBtn = new RibbonSplitButton(db);
            rbtnSplitBtn.copyFrom(this, true);
            return rbtnSplitBtn;
        }

        /// <summary>
        /// 比较两对象是否一致
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool compare(CuiObject cuiObjSrc)
        {   //比较
            //先调用基类方法进行比较
            if (!base.compare(cuiObjSrc))
                return false;
            // After the base check passes, a source of any other type counts as unequal.
            RibbonSplitButton rbtnSplitBtn = cuiObjSrc as RibbonSplitButton;
            if (rbtnSplitBtn == null)
                return false;

            //属性比较
            if (Id != rbtnSplitBtn.Id)
                return false;
            // The scalar fields are compared with string ==, which is ordinal and case-sensitive,
            // so "true" and "True" in Grouping differ. Because the style getters apply defaults, a
            // null Behavior equals an explicit "DropDownFollow".
            if (CommandID != rbtnSplitBtn.CommandID)
                return false;
            if (CommandType != rbtnSplitBtn.CommandType)
                return false;
            if (Text != rbtnSplitBtn.Text)
                return false;
            if (this.SmallImage != rbtnSplitBtn.SmallImage)
                return false;
            if (this.LargeImage != rbtnSplitBtn.LargeImage)
                return false;
            if (Behavior != rbtnSplitBtn.Behavior)
                return false;
            if (ListStyle != rbtnSplitBtn.ListStyle)
                return false;
            if (ButtonStyle != rbtnSplitBtn.ButtonStyle)
                return false;
            if (KeyTip != rbtnSplitBtn.KeyTip)
                return false;
            if (Grouping != rbtnSplitBtn.Grouping)
                return false;

            //SubNode比较
            if ((Description != null && !Description.compare(rbtnSplitBtn.Description)) ||
                (Description == null && rbtnSplitBtn.Description != null))
                return false;
            // Description and tooltip match when both are null, or when this side's compare
            // accepts the other side. The child container is not part of the comparison.
            if ((TooltipTitle != null && !TooltipTitle.compare(rbtnSplitBtn.TooltipTitle)) ||
                (TooltipTitle == null && rbtnSplitBtn.TooltipTitle != null))
                return false;

            return true;
        }

        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <param name="bCopySubNode"></param>
        /// <returns></returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {   //拷贝
            //先调用基类方法进行拷贝
            if (base.copyFrom(cuiObjSrc, true))
            {
                // The base copy always runs with subnodes included, whatever bCopySubNode says;
                // the flag only governs this class's child items further down.
                RibbonSplitButton rbtnSplitBtn = cuiObjSrc as RibbonSplitButton;

                //拷贝属性
                UID = rbtnSplitBtn.UID;
                // With the UID copied unchanged just before this, the result is a replica in the
                // same Database. ListImageSize, ListStyleEx and Orientation are carried over as
                // well.
                Id = rbtnSplitBtn.Id;
                CommandID = rbtnSplitBtn.CommandID;
                CommandType = rbtnSplitBtn.CommandType;
                Text = rbtnSplitBtn.Text;
                SmallImage = rbtnSplitBtn.SmallImage;
                LargeImage = rbtnSplitBtn.LargeImage;
                Behavior = rbtnSplitBtn.Behavior;
                ListStyle = rbtnSplitBtn.ListStyle;
                ButtonStyle = rbtnSplitBtn.ButtonStyle;
                KeyTip = rbtnSplitBtn.KeyTip;
                Grouping = rbtnSplitBtn.Grouping;
                ListImageSize = rbtnSplitBtn.ListImageSize;
                ListStyleEx = rbtnSplitBtn.ListStyleEx;
                Orientation = rbtnSplitBtn.Orientation;

                //拷贝SubNode
                if (rbtnSplitBtn.ModifiedRev != null)
                    ModifiedRev = rbtnSplitBtn.ModifiedRev.clone(Database) as ModifiedRev;
                // The description and tooltip are cloned into this Database rather than shared, so
                // editing the copy leaves the source unchanged. When a source slot is null, the
                // value already held here stays.
                if (rbtnSplitBtn.Description != null)
                    Description = rbtnSplitBtn.Description.clone(Database) as Description;
                if (rbtnSplitBtn.TooltipTitle != null)
                    TooltipTitle = rbtnSplitBtn.TooltipTitle.clone(Database) as TooltipTitle;

                //拷贝SubElement
                if (rbtnSplitBtn.mRibboSplitButtonSubElements != null && bCopySubNode)
                {
                    // A fresh container replaces the old one, and each non-null child is cloned in
                    // order. When the flag is false or the source has no container, the existing
                    // children stay.
                    mRibboSplitButtonSubElements = new CuiObjectContainer();//建立子节点
                    foreach (CuiObject subObj in rbtnSplitBtn.mRibboSplitButtonSubElements)
                    {
                        if (subObj != null)
                            mRibboSplitButtonSubElements.add(subObj.clone(Database));
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public override CuiObject wclone(Database db)
        {   //不同数据库的拷贝
            // The new object belongs to the Database passed in, and wcopyFrom fills it from this
            // one.
            RibbonSplitButton rbtnSplitBtn = new RibbonSplitButton(db);//注意这里，用了新的Database
            rbtnSplitBtn.wcopyFrom(this);
            return rbtnSplitBtn;
        }

        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {   //不同数据库的拷贝
            //先调用基类方法进行拷贝
            if (base.wcopyFrom(cuiObjSrc))
            {
                // Unlike copyFrom, this does not take the source UID: it generates a new random
                // UID with the ID_RBTN_ prefix and then copies the text and style fields.
                RibbonSplitButton rbtnSplitBtn = cuiObjSrc as RibbonSplitButton;

                //拷贝属性
                UID = "ID_RBTN_" + CuiRandom.GetRandom(5, true);
                Id = rbtnSplitBtn.Id;
                CommandID = rbtnSplitBtn.CommandID;
                CommandType = rbtnSplitBtn.CommandType;
                Text = rbtnSplitBtn.Text;
                SmallImage = rbtnSplitBtn.SmallImage;
                LargeImage = rbtnSplitBtn.LargeImage;
                Behavior = rbtnSplitBtn.Behavior;
                ListStyle = rbtnSplitBtn.ListStyle;
                ButtonStyle = rbtnSplitBtn.ButtonStyle;
                KeyTip = rbtnSplitBtn.KeyTip;
                Grouping = rbtnSplitBtn.Grouping;

                //拷贝SubNode，这里需要注意不能直接赋值
                if (rbtnSplitBtn.ModifiedRev != null)
                    ModifiedRev = rbtnSplitBtn.ModifiedRev.wclone(Database) as ModifiedRev;
                // The description is cloned across databases and then given a new ID_RBTN_DSCRP_
                // UID, the same prefix init uses, so it does not carry the source's identifier.
                if (rbtnSplitBtn.Description != null)
                {
                    Description = rbtnSplitBtn.Description.wclone(Database) as Description;
                    if (Description != null)
                        Description.UID = "ID_RBTN_DSCRP_" + CuiRandom.GetRandom(5, true);
                }
                if (rbtnSplitBtn.TooltipTitle != null)
                    TooltipTitle = rbtnSplitBtn.TooltipTitle.wclone(Database) as TooltipTitle;

                //拷贝SubElement
                if (rbtnSplitBtn.mRibboSplitButtonSubElements != null)
                {
                    // The children are rebuilt with wclone into this Database, so each child gets
                    // the cross-database treatment too. They are copied whenever the source has a
                    // container; no flag can skip them.
                    mRibboSplitButtonSubElements = new CuiObjectContainer();//建立子节点
                    foreach (CuiObject subObj in rbtnSplitBtn.mRibboSplitButtonSubElements)
                    {
                        if (subObj != null)
                            mRibboSplitButtonSubElements.add(subObj.wclone(Database));//这里必须使用克隆
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 添加子元素
        /// </summary>
        /// <param name="subElement"></param>
        /// <param name="nIndex"></param>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {   //添加SubElement，nIndex=-1表示Add(末尾)
            // A null element or an index below -1 is ignored without any error.
            if (subElement == null || nIndex < -1)
                return;
            if (mRibboSplitButtonSubElements == null)
                mRibboSplitButtonSubElements = new CuiObjectContainer();//建立子节点
            // An index of -1, or one that is at least ChildCount, appends. Any other index inserts
            // before the item at that index and takes its position. With 3 children, index 1
            // inserts between the first and second child, while index 3 or 7 appends.
            if (nIndex >= mRibboSplitButtonSubElements.ChildCount || nIndex == -1)
                mRibboSplitButtonSubElements.add(subElement);//添加子节点
            else//插入指定位置
                mRibboSplitButtonSubElements.insertBefore(mRibboSplitButtonSubElements[nIndex], subElement);
        }

        /// <summary>
        /// 移除子元素
        /// </summary>
        /// <param name="removeObj"></param>
        /// <returns></returns>
        public override bool RemoveSubElement(CuiObject removeObj)
        {   //移除SubElement
            // Removes only an object that the container actually holds and returns false
            // otherwise. The revision is not touched here; removeCuiObject does that.
            if (removeObj != null && mRibboSplitButtonSubElements != null
                && mRibboSplitButtonSubElements.contains(removeObj))
            {
                mRibboSplitButtonSubElements.remove(removeObj);//移除子对象
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断是否能插入CuiObject
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="bClone"></param>
        /// <returns></returns>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {   //是否能插入CuiObject，下列CuiObjec是按钮定义库的一部分
            if (obj == null)
                return false;
            // Accepts by the Name string, not by type, and only these six names; bClone does not
            // affect the answer. MenuMacro is accepted because insertCuiObject turns a macro into
            // a command button.
            if (obj.Name == "RibbonCommandButton" ||
                obj.Name == "RibbonControl" ||
                obj.Name == "RibbonToggleButton" ||
                obj.Name == "RibbonSeparator" ||
                obj.Name == "RibbonButton" ||
                obj.Name == "MenuMacro")
                return true;
            return false;
        }

        /// <summary>
        /// 插入控件
        /// </summary>
        /// <param name="objRef"></param>
        /// <param name="obj"></param>
        /// <param name="bClone"></param>
        /// <param name="bForward"></param>
        /// <param name="menuCmdOp"></param>
        /// <returns></returns>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true,
            CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {   //插入CUiObject
            // The container is created on demand, so insertion also works on a button that never
            // ran init.
            if (mRibboSplitButtonSubElements == null)
                mRibboSplitButtonSubElements = new CuiObjectContainer();

            //克隆或者脱离另存
            CuiObject objTmp = null;
            // A dropped macro is not inserted itself. Instead, a new, initialised
            // RibbonCommandButton is created and linked to a macro in this Database's menu group.
            if (obj.Name == "MenuMacro")
            {   //宏拖拽成新的Ribbon按钮（RibbonCommandButton按钮）
                RibbonCommandButton cmdBtn = new RibbonCommandButton(Database);
                cmdBtn.init();
                MenuMacro mnuMacro = obj as MenuMacro;
                string strUID = mnuMacro.UID;
                // Without a Database or a menu group there is no place to look up the macro, so
                // the insert fails and nothing is added.
                if (Database == null || Database.MenuGroup == null)
                    return false;
                // The lookup uses the dropped macro's UID. When it finds nothing, or finds a macro
                // whose command name, UID or macro command name differs in an ordinal compare, a
                // cross-database clone of the dropped macro is used instead.
                MenuMacro mnuMarco = Database.MenuGroup.GetmMenuMarcoByMacroId(strUID);
                //对mnuMarco是否为空判断，并且进行更新处理
                if (mnuMarco == null) //不存在则克隆
                {
                    mnuMarco = mnuMacro.wclone(Database) as MenuMacro;
                }
                else if (string.Compare(mnuMarco.PropCommandName, mnuMacro.PropCommandName) != 0 ||
                    string.Compare(mnuMarco.UID, mnuMacro.UID) != 0 ||
                    string.Compare(
                        mnuMarco.Macro.Command == null ? null : mnuMarco.Macro.Command.NameText,
                        mnuMacro.Macro.Command == null ? null : mnuMacro.Macro.Command.NameText) != 0)
                {   //只要CommandName或者UID不一致时或者MacroCommand命令不一致时，
                    //都应该需要进行更新数据库
                    mnuMarco = mnuMacro.wclone(Database) as MenuMacro;
                }

                //建立对mnuMarco索引，形成Command宏命令的关联
                cmdBtn.MenuMacroID = mnuMarco.UID;
                // The button refers to the macro by its UID, set just before this, and takes the
                // macro name as both its tooltip title and its text.
                cmdBtn.TooltipTitle.AbcText = mnuMarco.Macro.MacroName.AbcText;
                cmdBtn.Text = mnuMarco.Macro.MacroName.AbcText;
                objTmp = cmdBtn;
            }
            else if (bClone)//克隆
            {
                // A copy is a cross-database clone into this Database. ChangeModifiedRev(true)
                // then marks the clone and all its descendants.
                objTmp = obj.wclone(Database);
                objTmp.ChangeModifiedRev(true);
                objTmp.ChangeSubNodesModifiedRev(true);
            }
            else//脱离另存
            {   //直接脱离另存的情况下，直接从源数据库删除对象
                // A move first tries to remove the object from this button's own children, which
                // covers reordering inside the button; that same instance is then reinserted.
                bool bRemove = mRibboSplitButtonSubElements.remove(obj);//只要有一个删除成功了，则不执行拷贝另存
                objTmp = obj;
                // If the object was not a child here and the operation is a drop, a marked
                // cross-database clone is inserted instead. For any other operation the original
                // instance is inserted as it is.
                if (!bRemove && menuCmdOp == CuiMenuCmdOp.kDropOp)//另存
                {
                    objTmp = obj.wclone(Database);
                    objTmp.ChangeModifiedRev(true);
                    objTmp.ChangeSubNodesModifiedRev(true);
                }
            }

            //多分支模式
            if (mRibboSplitButtonSubElements.contains(objRef))
            {
                // When objRef is one of the children, bForward chooses before or after it;
                // otherwise the item is appended at the end.
                if (bForward)//插入在对象之前
                    mRibboSplitButtonSubElements.insertBefore(objRef, objTmp);
                else
                    mRibboSplitButtonSubElements.insertAfter(objRef, objTmp);
            }
            else
                mRibboSplitButtonSubElements.add(objTmp);
            // Marks this button as modified after every successful insert.
            ChangeModifiedRev(true);
            return true;
        }

        /// <summary>
        /// 删除子元素
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool removeCuiObject(CuiObject obj)
        {   //删除子元素
            // Removal goes through RemoveSubElement, and the revision changes only when something
            // was actually removed.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取菜单命令，
        /// </summary>
        /// <param name="cmds"></param>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {   //获取菜单命令
            // Offers two context commands in this order, both acting on this button: insert a
            // separator, then delete.
            InsertRibbonSeparatorMenuCmd insertRibbonSepCmd = new InsertRibbonSeparatorMenuCmd(this);
            cmds.Add(insertRibbonSepCmd);
            DeleteMenuCmd deleteCmd = new DeleteMenuCmd(this);
            cmds.Add(deleteCmd);
        }

        /// <summary>
        /// 是否支持改名
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            // Rename is allowed for split buttons.
            get { return true; }
        }

        /// <summary>
        /// 是否支持复制
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            // Copy is allowed for split buttons.
            get { return true; }
        }

        /// <summary>
        /// 是否是兄弟节点
        /// </summary>
        /// <param name="dragObj"></param>
        /// <returns></returns>
        public override bool isBrother(CuiObject dragObj)
        {   //判断兄弟节点
            // Accepts these ribbon item types and macros as siblings for a drag. The tests use is,
            // so subclasses of the listed types count too.
            if (dragObj is MenuMacro)
                return true;
            else if (dragObj is RibbonCommandButton)
                return true;
            else if (dragObj is RibbonSplitButton)
                return true;
            else if (dragObj is RibbonSeparator)
                return true;
            else if (dragObj is RibbonRowPanel)
                return true;
            else if (dragObj is RibbonButton)
                return true;
            else if (dragObj is RibbonControl)
                return true;
            else if (dragObj is RibbonGalleryControl)
                return true;
            else if (dragObj is RibbonToggleButton)
                return true;
            else if (dragObj is RibbonDataBoundDropDown)
                return true;
            // Any other dragged object, including null, is not a sibling.
            return false;
        }
    }

}
