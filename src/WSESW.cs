/*
 * Models one tool-window entry of a CUI workspace, holding its display, orientation, docking,
 * auto-hide and transparency settings, its floating and docked geometry, a default group, a class
 * name and an associated command. Enum-typed Att* properties carry the property-grid category,
 * name and order attributes; they parse the string-backed properties case-insensitively and fall
 * back to Ignore when parsing fails. The string properties turn empty input into "ignore", so the
 * enum wrappers always have text to parse. init gives a fresh object its defaults, a new UID, a
 * GUID class name, and new ModifiedRev and Name children. write and read map the same attributes
 * to and from an XML node, then step into the child nodes and back out with seekOwner.
 * clone/copyFrom keep the source UID, while wclone/wcopyFrom assign new random UIDs to the object
 * and its name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace RaltaRen
{
    //ESW 允许停靠状态 ，ESW 可以自动隐藏
    //属性 第三方面板窗体状态、定制面板工具窗口状态
    [TypeConverter(typeof(PropertySorter))]     //属性默认排序方式
    //先按Catalog分类顺序排序，相同Catalog内的，按Order排列
    public class WSESW : CuiObject, ICuiWSTreeNode
    {
        #region 对外属性

        //显示ESW toolWindow  eYesNoIgnore
        protected string mDockFloat = null;

        //定义控件透明度 int 0~100
        protected string mTransparencyAmount = null;

        /// <summary>
        /// Floating position values. init sets both to -2147483648, but read falls back to 0 when
        /// the attribute is missing or unparsable, so a reloaded object without these attributes
        /// does not match a freshly initialised one.
        /// </summary>
        protected double mxval;
        protected double myval;


        /// <summary>
        /// Size is kept as text. AttHeight/AttWidth range-check what they store, but the plain
        /// Height/Width properties, which read and copyFrom use, store any string unchecked.
        /// </summary>
        protected string mHeight = null;
        protected string mWidth = null;

        /// <summary>
        /// Docked geometry. Unlike the floating size it is numeric, so write always emits it, even
        /// when it is 0.
        /// </summary>
        protected double mdockxval;
        protected double mdockyval;
        protected double mdockwidth = 0;
        protected double mdockheight = 0;
        /// <summary>
        /// DefaultGroup starts as "" after init. ClassName is given a new braced GUID there, and
        /// copyFrom/wcopyFrom copy it unchanged.
        /// </summary>
        protected string mDefaultGroup = null;
        protected string mClassName = null;

        //与该控件关联的命令Cmd的名称  type
        protected string mCommandName = null;

        //控件位置  eESWCommandPosition 
        protected string mCommandPosition = null;


        /// <summary>
        /// Child Name object of this window. init gives it the UID prefix "ID_WSE_NM_", and write
        /// and read treat it as a nested "Name" XML node.
        /// </summary>
        protected Name mWSESWName = null;       //CUI WSESW 名称

        #endregion




        //是否显示
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropyDisplay_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ESW_PropDisplay_Description")]
        [CuiPropertyOrder(1)]
        public eYesNoIgnore AttDisplay
        {
            // Display is never null or empty, because its getter substitutes "ignore". TryParse
            // ignores case, so a stored "YES" maps to Yes, and any text that is not a member name
            // yields Ignore.
            get
            {
                eYesNoIgnore att = eYesNoIgnore.Ignore;                
                if (Enum.TryParse(Display, true, out att))
                {
                    return att;
                }
                return eYesNoIgnore.Ignore;
            }
            set
            {                
                // Stores the member name, for example Yes becomes "Yes". An undefined enum value
                // makes GetName return null, and the Display setter then turns that into "ignore".
                Display = Enum.GetName(typeof(eYesNoIgnore), value);
            }

        }

        //文字显示位置
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDirection_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ESW_PropOrientation_Description")]
        [CuiPropertyOrder(2)]
        public eESWOrientation AttOrientation
        {
            // Uses the same lenient parse as AttDisplay: unknown or mis-cased orientation text
            // gives Ignore, never an exception.
            get
            {
                eESWOrientation att = eESWOrientation.Ignore;
                if (Enum.TryParse(Orientation, true, out att))
                {
                    return att;
                }
                return eESWOrientation.Ignore;
            }
            set
            {                
                // The name stored here is what write later emits as the Orientation attribute.
                Orientation = Enum.GetName(typeof(eESWOrientation), value);
            }

        }

        //是否允许停靠
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropyAllowDock_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ESW_PropAllowDock_Description")]
        [CuiPropertyOrder(3)]
        public eYesNoIgnore AttAllowDock
        {
            // The AllowDock text is parsed case-insensitively; any text that fails to parse is
            // shown as Ignore.
            get
            {
                eYesNoIgnore att = eYesNoIgnore.Ignore;
                if (Enum.TryParse(AllowDock, true, out att))
                {
                    return att;
                }
                return eYesNoIgnore.Ignore;
            }
            set
            {                
                // Stores the member name; null from an undefined value ends up stored as "ignore".
                AllowDock = Enum.GetName(typeof(eYesNoIgnore), value);
            }

        }

        //自动隐藏  eOnOffIgnore 
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropyAutoHide_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ESW_PropAutoHide_Description")]
        [CuiPropertyOrder(4)]
        public eOnOffIgnore AttAutoHide
        {
            // The stored text uses eOnOffIgnore member names rather than Yes/No, and any text that
            // fails to parse reads as Ignore.
            get
            {
                eOnOffIgnore att = eOnOffIgnore.Ignore;
                if (Enum.TryParse(AutoHide, true, out att))
                {
                    return att;
                }
                return eOnOffIgnore.Ignore;
            }
            set
            {
                // The name written here becomes the AutoHide XML attribute on save.
                AutoHide = Enum.GetName(typeof(eOnOffIgnore), value);
            }

        }

        //使用透明度  eYesNoIgnore UseTransparency=属性
        [System.ComponentModel.Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropyUseTransparency_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ESW_PropUseTransparency_Description")]
        [CuiPropertyOrder(5)]
        public eYesNoIgnore AttUseTransparency
        {
            // This getter has a side effect: every read also sets AttTransparencyDegree to
            // read-only unless the value is Yes. The degree's editability therefore follows values
            // loaded by read or copyFrom, which bypass this setter.
            get
            {
                eYesNoIgnore att = eYesNoIgnore.Ignore;
                if (!Enum.TryParse(UseTransparency, true, out att))
                {
                    att = eYesNoIgnore.Ignore;
                }

                // Ignore and No both make the degree read-only; only Yes unlocks it.
                CuiAttributeHelper.SetPropertyReadOnly(this, "AttTransparencyDegree", !(att == eYesNoIgnore.Yes));
                return att;
            }
            set
            {
                // The read-only state is updated before the string is stored, so the grid's lock
                // always matches the value just chosen.
                CuiAttributeHelper.SetPropertyReadOnly(this, "AttTransparencyDegree", !(value == eYesNoIgnore.Yes));
                UseTransparency = Enum.GetName(typeof(eYesNoIgnore), value);
            }

        }

        //TransparencyAmount  [0, 100]    透明度
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropyTransparencyDegree_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ESW_PropTransparencyDegree_Description")]
        [Browsable(false)]
        [ReadOnly(false)]
        [CuiPropertyOrder(6)]
        public string AttTransparencyDegree
        {
            get
            {
                return mTransparencyAmount;
            }

            set
            {
                // The value is stored only when CuiAttributeHelper.IntRangeCheck accepts it for
                // the range 0 to 100. Otherwise the previous amount is kept silently and no error
                // is raised.
                if (CuiAttributeHelper.IntRangeCheck(0, 100, value))
                {
                    mTransparencyAmount = value;
                }
            }

        }

        //高度 int
        [CuiPropertyCategroy("IDPC_SIZE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropyHeight_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ESW_PropHeight_Description")]
        [CuiPropertyOrder(7)]
        public string AttHeight
        {
            get
            {
                return mHeight;
            }

            set
            {
                // Height edits outside what IntRangeCheck accepts for 0 to 860 are dropped, and
                // mHeight keeps its old text.
                if (CuiAttributeHelper.IntRangeCheck(0, 860, value))
                {
                    mHeight = value;
                }
            }

        }

        //宽度 int
        [CuiPropertyCategroy("IDPC_SIZE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropyWidth_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ESW_ProppWidth_Description")]
        [CuiPropertyOrder(8)]
        public string AttWidth
        {
            get
            {
                return mWidth;
            }

            set
            {
                // Width uses a wider upper bound of 1440. A rejected value leaves mWidth
                // unchanged.
                if (CuiAttributeHelper.IntRangeCheck(0, 1440, value))
                {
                    mWidth = value;
                }
            }

        }


        #region ICuiWSTreeNode 成员

        /// <summary>
        /// In the workspace tree this node is a leaf: it reports no children, and SubNodeList
        /// returns null instead of an empty list, so callers must check HasSubNode before
        /// iterating.
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                return false;
            }
        }
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                return 0;
            }
        }
        [Browsable(false)]
        public System.Collections.Generic.List<ICuiTreeNode> SubNodeList
        {
            get
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// The entry is always offered to the property grid when selected.
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Normalises in both directions. An empty or null value is stored as "ignore" and read
        /// back as "ignore", so write always emits the Display attribute.
        /// </summary>
        [Browsable(false)]
        public string Display
        {
            get
            {
                if (string.IsNullOrEmpty(mDisplay))
                {
                    return "ignore";
                }
                return mDisplay;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mDisplay = "ignore";
                    return;
                }
                mDisplay = value;
            }
        }
        /// <summary>
        /// Unlike the other state strings, DockFloat is not normalised. It may be null, for example
        /// when the attribute is missing on read, and write then omits it.
        /// </summary>
        [Browsable(false)]
        public string DockFloat
        {
            get
            {
                return mDockFloat;
            }

            set
            {
                mDockFloat = value;
            }
        }
                
        /// <summary>
        /// Has the same "ignore" normalisation as Display, which keeps AttOrientation parseable.
        /// </summary>
        [Browsable(false)]
        public string Orientation
        {
            get
            {
                if (string.IsNullOrEmpty(mOrientation))
                {
                    return "ignore";
                }
                return mOrientation;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mOrientation = "ignore";
                    return;
                }
                mOrientation = value;
            }
        }
        /// <summary>
        /// An empty value is stored as "ignore"; read also passes "ignore" as the attribute
        /// default.
        /// </summary>
        [Browsable(false)]
        public string AllowDock
        {
            get
            {
                if (string.IsNullOrEmpty(mAllowDock))
                {
                    return "ignore";
                }
                return mAllowDock;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mAllowDock = "ignore";
                    return;
                }
                mAllowDock = value;
            }
        }
        /// <summary>
        /// The stored text is matched case-insensitively against eOnOffIgnore by AttAutoHide.
        /// </summary>
        [Browsable(false)]
        public string AutoHide
        {
            get
            {
                if (string.IsNullOrEmpty(mAutoHide))
                {
                    return "ignore";
                }
                return mAutoHide;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mAutoHide = "ignore";
                    return;
                }
                mAutoHide = value;
            }
        }
        /// <summary>
        /// Setting this directly, as read and the copy methods do, does not change the degree's
        /// read-only flag; only the next AttUseTransparency access does.
        /// </summary>
        [Browsable(false)]
        public string UseTransparency
        {
            get
            {
                if (string.IsNullOrEmpty(mUseTransparency))
                {
                    return "ignore";
                }
                return mUseTransparency;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mUseTransparency = "ignore";
                    return;
                }
               mUseTransparency = value;
            }
        }
        /// <summary>
        /// Raw access to the same field as AttTransparencyDegree, without the 0 to 100 check. A
        /// null value means the attribute is omitted on write.
        /// </summary>
        [Browsable(false)]
        public string TransparencyAmount
        {
            get
            {
                return mTransparencyAmount;
            }

            set
            {
                mTransparencyAmount = value;
            }
        }
        /// <summary>
        /// Plain double accessors. write always emits x and y, so a missing value never occurs in
        /// files written by this class.
        /// </summary>
        [Browsable(false)]
        public double xval
        {
            get
            {
                return mxval;
            }

            set
            {
                mxval = value;
            }
        }
        [Browsable(false)]
        public double yval
        {
            get
            {
                return myval;
            }

            set
            {
                myval = value;
            }
        }
        /// <summary>
        /// Shares mHeight with AttHeight but skips its range check. read can therefore load any
        /// text, including null.
        /// </summary>
        [Browsable(false)]
        public string Height
        {
            get
            {
                return mHeight;
            }

            set
            {
                mHeight = value;
            }
        }
        [Browsable(false)]
        public string Width
        {
            get
            {
                return mWidth;
            }

            set
            {
                mWidth = value;
            }
        }
        /// <summary>
        /// Docked position. It is emitted unconditionally on write and parsed with a default of 0
        /// on read.
        /// </summary>
        [Browsable(false)]
        public double dockxval
        {
            get
            {
                return mdockxval;
            }

            set
            {
                mdockxval = value;
            }
        }
        [Browsable(false)]
        public double dockyval
        {
            get
            {
                return mdockyval;
            }

            set
            {
                mdockyval = value;
            }
        }
        [Browsable(false)]
        public double dockwidth
        {
            get
            {
                return mdockwidth;
            }

            set
            {
                mdockwidth = value;
            }
        }
        [Browsable(false)]
        public double dockheight
        {
            get
            {
                return mdockheight;
            }

            set
            {
                mdockheight = value;
            }
        }
        /// <summary>
        /// read may set null here when the attribute is absent, whereas init uses an empty string;
        /// write emits "" but skips null.
        /// </summary>
        [Browsable(false)]
        public string DefaultGroup
        {
            get
            {
                return mDefaultGroup;
            }

            set
            {
                mDefaultGroup = value;
            }
        }
        [Browsable(false)]
        public string ClassName
        {
            get
            {
                return mClassName;
            }

            set
            {
                mClassName = value;
            }
        }
        /// <summary>
        /// Name of the associated command. init leaves it null, so it is not written until
        /// something assigns it.
        /// </summary>
        [Browsable(false)]
        public string CommandName
        {
            get
            {
                return mCommandName;
            }

            set
            {
                mCommandName = value;
            }
        }
        /// <summary>
        /// Stored as text. init sets "0", but read yields null when the attribute is absent.
        /// </summary>
        [Browsable(false)]
        public string CommandPosition
        {
            get
            {
                return mCommandPosition;
            }

            set
            {
                mCommandPosition = value;
            }
        }
        /// <summary>
        /// The nested name object is replaced on read and on copy rather than mutated in place.
        /// </summary>
        [Browsable(false)]
      
        public Name WSESWName
        {
            get
            {
                return mWSESWName;
            }
            set
            {
                mWSESWName = value;
            }

        }

        /// <summary>
        /// Declares that this object supports workspace customisation but does not support command
        /// renaming.
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportWSCustom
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

        //定义取值范围  eYesNoIgnore   是否显示CUI
        protected string mDisplay = "ignore";

        //文字显示位置  eESWOrientation   
        protected string mOrientation = "ignore";

        //是否允许停靠    eYesNoIgnore 
        protected string mAllowDock = "ignore";

 

        //自动隐藏  eOnOffIgnore 
        protected string mAutoHide = "ignore";

        //使用透明度  eYesNoIgnore 
        protected string mUseTransparency = "ignore";

       

        /// <summary>
        /// Only names the object type. Callers must still call init, read or copyFrom to fill UID,
        /// class name and children.
        /// </summary>
        public WSESW(Database db)
            : base(db)
        {
            mName = "WSESW";
        }


        //初始化
        public void init()
        {
            // Each init produces a new UID made of the "ID_WSE_" prefix followed by CuiRandom's
            // 5-character output.
            mUID = "ID_WSE_" + CuiRandom.GetRandom(5, true);

            //定义取值范围  eYesNoIgnore   是否显示CUI
            mDisplay = "ignore";
            //显示ESW toolWindow  eYesNoIgnore
            mDockFloat = "ignore";
            //文字显示位置  eESWOrientation   
            mOrientation = "ignore";
            //是否允许停靠    eYesNoIgnore 
            mAllowDock = "ignore";
            
            //自动隐藏  eOnOffIgnore 
            mAutoHide = "ignore";
            //使用透明度  eYesNoIgnore 
            mUseTransparency = "ignore";
            //定义控件透明度 int 0~100
            mTransparencyAmount = null;

            // These values differ from read's fallback of 0 for the same attributes.
            mxval = -2147483648;
            myval = -2147483648;

            mHeight = "0";
            mWidth = "0";

            mdockxval = -2147483648;
            mdockyval = -2147483648;
            mdockwidth = 0;
            mdockheight = 0;
            mDefaultGroup = "";


            // The result has the form "{" + GUID + "}", so each initialised window gets a distinct
            // class name.
            mClassName = "{"+Guid.NewGuid().ToString()+"}";
            mCommandName = null;
            mCommandPosition = "0";

            mModifiedRev = new ModifiedRev(Database);
            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }
            // The name child gets its own prefix before init, so its UID starts with "ID_WSE_NM_".
            mWSESWName = new Name(Database);
            if (mWSESWName != null)
            {
                mWSESWName.setUIDPrefix("ID_WSE_NM_");
                mWSESWName.init();
            }

        }

       
        /// <summary>
        /// Writes attributes to a new "WSESW" node, then makes that node current so that
        /// ModifiedRev and the name are written as its children. seekOwner then returns the filer
        /// to the parent, and callers rely on this for sibling writes.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {          
            ZwXML.Node node = filer.createAndAddNode("WSESW", false);

            // Display, Orientation, AllowDock, AutoHide and UseTransparency getters never return
            // null, so these attributes are always present. The remaining string attributes appear
            // only when set.
            if (Display != null)
            {
                node.setAttribute("Display", null, Display.ToString());
            }
            if (DockFloat != null)
            {
                node.setAttribute("DockFloat", null, DockFloat.ToString());
            }
            if (Orientation != null)
            {
                node.setAttribute("Orientation", null, Orientation.ToString());
            }
            if (AllowDock != null)
            {
                node.setAttribute("AllowDock", null, AllowDock.ToString());
            }
            if (AutoHide != null)
            {
                node.setAttribute("AutoHide", null, AutoHide.ToString());
            }
            if (UseTransparency != null)
            {
                node.setAttribute("UseTransparency", null, UseTransparency.ToString());
            }
            if (TransparencyAmount != null)
            {
                node.setAttribute("TransparencyAmount", null, TransparencyAmount.ToString());
            }
            // Doubles are written with the default ToString, and read parses them back through
            // DataConvert.safeParseDouble.
            node.setAttribute("xval", null, xval.ToString());
            node.setAttribute("yval", null, yval.ToString());
            if (Height != null)
            {
                node.setAttribute("Height", null, Height.ToString());
            }
            if (Width != null)
            {
                node.setAttribute("Width", null, Width.ToString());
            }
            node.setAttribute("dockxval", null, dockxval.ToString());
            node.setAttribute("dockyval", null, dockyval.ToString());
            node.setAttribute("dockwidth", null, dockwidth.ToString());
            node.setAttribute("dockheight", null, dockheight.ToString());
            if (DefaultGroup != null)
            {
                node.setAttribute("DefaultGroup", null, DefaultGroup.ToString());
            }
            if (ClassName != null)
            {
                node.setAttribute("ClassName", null, ClassName.ToString());
            }

            if (CommandName != null)
            {
                node.setAttribute("CommandName", null, CommandName.ToString());
            }
            if (CommandPosition != null)
            {
                node.setAttribute("CommandPosition", null, CommandPosition.ToString());
            }

            // UID is written last among the attributes. read restores it after all the other
            // attributes.
            if (UID != null)
            {
                node.setAttribute("UID", null, UID.ToString());
            }

            // Nesting depends on this assignment; without it the children would be attached to the
            // previous current node.
            filer.CurrentNode = node;

            // Guarantees a ModifiedRev child is always emitted; an object that never ran init gets
            // a new one here.
            if (ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(this.Database);
            }
    
            if (mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }
            if (mWSESWName != null)
            {
                mWSESWName.write(filer);
            }
            
            // This restores the filer position taken by the CurrentNode change above and must pair
            // with it.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        //节点读取，读取节点属性与节点子元素
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {            
            // Common base data is read first, and any failure from the base is returned before any
            // attribute of this class is touched.
            FilerStatus ret = FilerStatus.kOk;
            if ((ret = base.read(filer,cc)) != FilerStatus.kOk)
            {
                return ret;
            }

            // The state attributes default to "ignore", while DockFloat and the remaining strings
            // default to null, so a sparse node gives a mix of "ignore" and null values.
            Display = filer.CurrentNode.getAttribute("Display", "ignore");
            DockFloat = filer.CurrentNode.getAttribute("DockFloat",null);
            Orientation = filer.CurrentNode.getAttribute("Orientation", "ignore");
            AllowDock = filer.CurrentNode.getAttribute("AllowDock", "ignore");
            AutoHide = filer.CurrentNode.getAttribute("AutoHide", "ignore");
            UseTransparency = filer.CurrentNode.getAttribute("UseTransparency", "ignore");
            TransparencyAmount = filer.CurrentNode.getAttribute("TransparencyAmount", null);
            // Missing or unparsable numbers become 0, not the -2147483648 used by init.
            xval = DataConvert.safeParseDouble(filer.CurrentNode.getAttribute("xval", null), 0);
            yval = DataConvert.safeParseDouble(filer.CurrentNode.getAttribute("yval", null), 0);
            Height = filer.CurrentNode.getAttribute("Height", null);
            Width = filer.CurrentNode.getAttribute("Width", null);
            dockxval = DataConvert.safeParseDouble(filer.CurrentNode.getAttribute("dockxval", null), 0);
            dockyval = DataConvert.safeParseDouble(filer.CurrentNode.getAttribute("dockyval", null), 0);
            dockwidth = DataConvert.safeParseDouble(filer.CurrentNode.getAttribute("dockwidth", null), 0);
            dockheight = DataConvert.safeParseDouble(filer.CurrentNode.getAttribute("dockheight", null), 0);
            DefaultGroup = filer.CurrentNode.getAttribute("DefaultGroup", null);
            ClassName = filer.CurrentNode.getAttribute("ClassName", null);
           
            CommandName = filer.CurrentNode.getAttribute("CommandName", null);
            CommandPosition = filer.CurrentNode.getAttribute("CommandPosition", null);

            UID = filer.CurrentNode.getAttribute("UID", null);

            // Walks the child nodes of this element. Only "ModifiedRev" and "Name" are loaded,
            // other names are skipped, and each recognised child replaces the current object with
            // a newly read one.
            ZwXML.Node node = filer.seekChild(1);  
            if (node == null)
            {
                // With no children this returns early without calling seekOwner, unlike the path
                // that visits children.
                return filer.Status;
            }
            while (node != null)
            {
                if (node.Name == "ModifiedRev")
                {
                    mModifiedRev = new ModifiedRev(this.Database);
                    // A failing child read aborts at once and returns its status.
                    if ((ret = mModifiedRev.read(filer,cc)) != FilerStatus.kOk)
                    {
                        return ret;
                    }
                }
                else if (node.Name == "Name")
                {
                    mWSESWName = new Name(this.Database);
                    if ((ret = mWSESWName.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return ret;
                    }
                }
                node = filer.nextNode();
            }
           
            // Returns the filer to the owner after the child loop, matching the seekChild above.
            filer.seekOwner();

            return FilerStatus.kOk;
        }
        //克隆
        public override CuiObject clone(Database db)
        {
            // Without a target database no copy is made, and callers get null.
            if (db == null)
            {
                return null;
            }

            WSESW newObj = new WSESW(db);         
                               
            // A full copy: the new object takes the source UID and deep copies of its children
            // into db.
            newObj.copyFrom(this,true);

            return newObj;

        }

        /// <summary>
        /// Runs the base copy first and stops with false if it fails. The rest then reads fields
        /// through src as a WSESW.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc,  bool bCopySubNode = true)
        {
            //拷贝父类基本信息
            if (!base.copyFrom(cuiObjSrc, true))
            {
                return false;
            }

            WSESW src = cuiObjSrc as WSESW;
            //属性
            Display = src.Display;
            //显示ESW toolWindow  eYesNoIgnore
            DockFloat = src.DockFloat;
            //文字显示位置  eESWOrientation   
            Orientation = src.Orientation;
            //是否允许停靠    eYesNoIgnore 
            AllowDock = src.AllowDock;
           
            //自动隐藏  eOnOffIgnore 
            AutoHide = src.AutoHide;
            //使用透明度  eYesNoIgnore 
            UseTransparency = src.UseTransparency;
            //定义控件透明度 int 0~100
            TransparencyAmount = src.TransparencyAmount;

            xval = src.xval;
            yval = src.yval;
            Height = src.Height;
            Width = src.Width;
            dockxval = src.dockxval;
            dockyval = src.dockyval;
            dockwidth = src.dockwidth;
            dockheight = src.dockheight;
            DefaultGroup = src.DefaultGroup;
            ClassName = src.ClassName;
            CommandName = src.CommandName;
            CommandPosition = src.CommandPosition;
            // The UID is kept, so the copy has the same identity as the source; wcopyFrom is the
            // variant that assigns a fresh one.
            UID = src.UID; 

            // Children are cloned into this object's Database, not the source's. A source without
            // them leaves the current children in place.
            if (src.ModifiedRev != null)
            {
                ModifiedRev = (src.ModifiedRev.clone(Database) as ModifiedRev);
            }
            if (src.WSESWName != null)
            {
                WSESWName = (src.WSESWName.clone(Database) as Name);
            }

            return true;

        }

        /// <summary>
        /// Same shape as clone, but uses wcopyFrom, which assigns new identifiers.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            if (db == null)
            {
                return null;
            }

            WSESW newObj = new WSESW(db);
            newObj.wcopyFrom(this);
            return newObj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            //拷贝父类基本信息
            if (!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }

            // Copies the same attribute set as copyFrom. Only UID handling and the child copy
            // calls differ.
            WSESW src = cuiObjSrc as WSESW;
            //属性
            Display = src.Display;

            DockFloat = src.DockFloat;
          
            Orientation = src.Orientation;
           
            AllowDock = src.AllowDock;

            AutoHide = src.AutoHide;
          
            UseTransparency = src.UseTransparency;

            TransparencyAmount = src.TransparencyAmount;

            xval = src.xval;
            yval = src.yval;
            Height = src.Height;
            Width = src.Width;
            dockxval = src.dockxval;
            dockyval = src.dockyval;
            dockwidth = src.dockwidth;
            dockheight = src.dockheight;
            DefaultGroup = src.DefaultGroup;
            ClassName = src.ClassName;
            CommandName = src.CommandName;
            CommandPosition = src.CommandPosition;
            // A fresh random UID with the usual prefix, so the copy does not share the source's
            // identity.
            UID = "ID_WSE_" + CuiRandom.GetRandom(5, true);

            if (src.ModifiedRev != null)
            {
                ModifiedRev = (src.ModifiedRev.wclone(Database) as ModifiedRev);
            }
            if (src.WSESWName != null)
            {
                // The name child is copied with wclone and then given its own new "ID_WSE_NM_"
                // UID.
                WSESWName = (src.WSESWName.wclone(Database) as Name);
                if (WSESWName != null)
                {
                    WSESWName.UID = "ID_WSE_NM_" + CuiRandom.GetRandom(5, true);
                }
            }

           
            return true;
        }

      
    }
}
