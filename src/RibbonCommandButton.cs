/*
 * Models one command button inside a ribbon panel of a CUI menu database, showing its settings in
 * a property grid grouped by category. Most command and image properties are not stored here: they
 * are forwarded to a MenuMacro that GetMenuMacro looks up once, by MenuMacroID, in the owning
 * Database and then caches. read and write turn the button into an XML node with six attributes
 * plus GroupName, TooltipTitle and ModifiedRev child nodes. copyFrom keeps the source's UID and
 * macro ID, while wcopyFrom gives the copy a new UID and rebinds it to a macro cloned into the
 * destination database's menu group.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media.Animation;
using ZwXML;
using System.ComponentModel;
using System.Drawing.Design;

namespace RaltaRen
{
    /// <summary>
    /// 应用层命令处理,RibbonPanel 中的按钮对象
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class RibbonCommandButton : CommandItemCuiObject, ICuiRibbonPanelSourceChildren, ICuiTreeNode, ICuiData, ICuiPanelPreview, ICuiCommand
    {
         /// <summary>
         /// Cached macro found by GetMenuMacro; it stays null until a lookup succeeds, and once set
         /// it is never looked up again.
         /// </summary>
         protected MenuMacro mMenuMacro;
         /// <summary>
         /// Element ID of the linked macro; PropElementID returns it, so it is the key GetMenuMacro
         /// searches by.
         /// </summary>
         protected string mMenuMacroID;

         /// <summary>
         /// Localized names of the six category keys used on the properties below, resolved through
         /// DbResourceUtil each time an instance is constructed.
         /// </summary>
         private List<string> categorys = new List<string>() { DbResourceUtil.GetString("IDPC_DISPLAY_NAME"), DbResourceUtil.GetString("IDPC_APPEARANCE_NAME"), DbResourceUtil.GetString("IDPC_COMMAND_NAME"), DbResourceUtil.GetString("IDPC_ACCESS_NAME"), DbResourceUtil.GetString("IDPC_ADVANCE_NAME"), DbResourceUtil.GetString("IDPC_IMAGE_NAME") };

        /// <summary>
        /// Shown name: the button's own text, or the macro's command name when no text is set.
        /// </summary>
        [Browsable(true)]
        [CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropName_Description")]
        [CuiPropertyOrder(1)]
        public override string PropName 
        { 
             get
            {
                // Example: mText is "" and the macro's command name is "Line", so the result is
                // "Line"; with no macro resolved it is null.
                if (string.IsNullOrEmpty(mText))
                    return PropCommandName;
                else
                    return mText;
            }

            set
            {
                // Turns the two-character sequences backslash-r and backslash-n typed in the grid
                // into real line breaks; a null value throws at the first Replace call.
                string t = value;
                t = t.Replace( @"\r", "\r");
                // Both escapes become a carriage return, so "A\nB" typed literally is stored as
                // "A", CR, "B".
                t = t.Replace( @"\n", "\r");

                mText = t;
            }
        }

        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropButtonStyle_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonToggleButton_PropertyButtonStyle_Description")]
        [CuiPropertyOrder(2)]
        public eButtonStyle PropButtonStyle
        {
            get
            {
                string sstyle = ButtonStyle;
                // The horizontal-text style has no enum member of its own, so it is shown as
                // LargeWithText; saving from the grid then stores "LargeWithText".
                if (string.Compare(sstyle, "LargeWithHorizontalText", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                    sstyle = "LargeWithText";

                eButtonStyle outEnum = eButtonStyle.SmallWithoutText;
                // The parse ignores case, and Enum.TryParse also accepts numeric text; any other
                // unknown style reads as SmallWithoutText.
                if (Enum.TryParse(sstyle, true, out outEnum))
                    return outEnum;
                else
                    return eButtonStyle.SmallWithoutText;
            }

            set
            {
                // GetName returns null for a value with no defined member, and the ButtonStyle
                // setter turns that null into "SmallWithoutText".
                this.ButtonStyle = System.Enum.GetName(typeof(eButtonStyle), value);
            }
        }

        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropGroupName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonCommandButton_PropGroupName_Description")]
        [CuiPropertyOrder(3)]
        public string PropGroupName 
        { get
            {
                // Returns null while no GroupName child exists, for example after init, which does
                // not create one.
                if (mGroupName != null)
                    return mGroupName.AbcText;
                else
                    return null;
            }
            set
            {
                if (mGroupName != null)
                    mGroupName.AbcText = value;
                else
                {
                    // The child is created on the first set even when the value is null, so write
                    // will then emit a GroupName node.
                    mGroupName = new GroupName(this.Database);
                    mGroupName.AbcText = value;
                }
            }
        }

        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropCommandName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropCommandName_Description")]
        [CuiPropertyOrder(4)]
        public string PropCommandName
        {
            get
            {
                // Each forwarding property resolves the macro first; with no macro, the getter
                // returns null and the setter drops the value without error.
                GetMenuMacro();
                if (mMenuMacro == null)
                    return null;
                return mMenuMacro.PropCommandName;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMacro != null)
                    mMenuMacro.PropCommandName = value;
            }
        }

        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropDescription_Description")]
        [CuiPropertyOrder(5)]
        public string PropDescription
        {
            get
            {
                GetMenuMacro();
                if (mMenuMacro == null)
                    return null;
                return mMenuMacro.PropDescription;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMacro != null)
                    mMenuMacro.PropDescription = value;
            }
        }

        /// <summary>
        /// Hidden from the grid, but still read and written through the macro.
        /// </summary>
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropExtendedHelpFile_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropExtendedHelpFile_Description")]
        [CuiPropertyOrder(6)]
        public string PropExtendedHelpFile
        {
            get
            {
                GetMenuMacro();
                if (mMenuMacro == null)
                    return null;
                return mMenuMacro.PropExtendedHelpFile;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMacro != null)
                    mMenuMacro.PropExtendedHelpFile = value;
            }
        }

        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropCommandDisplayName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ToolbarButton_PropCommandDisplayName_Description")]
        [CuiPropertyOrder(7)]
        public string PropCommandDisplayName
        {
            get
            {
                GetMenuMacro();
                if (mMenuMacro == null)
                    return null;
                return mMenuMacro.PropCommandDisplayName;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMacro != null)
                    mMenuMacro.PropCommandDisplayName = value;
            }
        }

        /// <summary>
        /// Edited with the long-string editor; the text lives on the macro, not on the button.
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropMacro_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropMacro_Description")]
        [EditorAttribute(typeof(CuiLongStringEditAttribute), typeof(UITypeEditor))]
        [CuiPropertyOrder(8)]
        
        public string PropMacro
        {
            get
            {
                GetMenuMacro();
                if (mMenuMacro == null)
                    return null;
                return mMenuMacro.PropMacro;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMacro != null)
                    mMenuMacro.PropMacro = value;
            }
        }

        /// <summary>
        /// Read-only in the grid only; code can still set it, and the value is passed to the macro.
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLabel_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropLabel_Description")]
        [EditorAttribute(typeof(CuiLabelEditAttribute), typeof(UITypeEditor))]
        [ReadOnly(true)]
        [CuiPropertyOrder(9)]
        public string PropLabel
        {
            get
            {
                GetMenuMacro();
                if (mMenuMacro == null)
                    return null;
                return mMenuMacro.PropLabel;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMacro != null)
                    mMenuMacro.PropLabel = value;
            }
        }

        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_ACCESS_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropKeyHints_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropKeyHints_Description")]
        [CuiPropertyOrder(10)]
        public string PropKeyHints
        {
             get
            {
                return mKeyTip;
            }
            set
            {
                // A value that fails KeyHintsCheck is ignored without error, and the previous key
                // tip stays.
                if (CuiAttributeHelper.KeyHintsCheck(value))
                    mKeyTip = value;
            }
        }

        /// <summary>
        /// Tooltip title child node; it is also exposed as the TooltipTitle property and written as
        /// a child element.
        /// </summary>
        protected TooltipTitle mTooltipTitle;
        [CuiPropertyCategroy("IDPC_ACCESS_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropTooltipTitle_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropTooltipTitle_Description")]
        [CuiPropertyOrder(11)]
        public string AttTooltipTitle
        {
            get
            {
                if (mTooltipTitle == null)
                    return null;
                return mTooltipTitle.AbcText;
            }
            set
            {
                if (mTooltipTitle != null)
                    mTooltipTitle.AbcText = value;
                else
                {
                    // A new title object is init()ed before use, unlike the GroupName that
                    // PropGroupName creates.
                    mTooltipTitle = new TooltipTitle(this.Database);
                    mTooltipTitle.init();
                    mTooltipTitle.AbcText = value;
                }
            }
        }

        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID1_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description")]
        [Browsable(true)]
        [CuiPropertyOrder(12)]
        public override string PropElementID 
        {
            get
            {
                // This ID is what GetMenuMacro passes to the database, so the Prop* forwarders
                // depend on it.
                return MenuMacroID;
            }
        }

        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID2_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description")]
        [CuiPropertyOrder(13)]
        public string PropElementID2
        {
            get
            {
                // The button's own UID, distinct from the macro ID shown as PropElementID.
                return this.UID;
            }
        }

        /// <summary>
        /// Small and large images both belong to the macro, so buttons that share a macro share
        /// their images.
        /// </summary>
        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropSmallImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropSmallImage_Description")]
        [EditorAttribute(typeof(CuiProertyImageEditAttribute), typeof(UITypeEditor))]
        [CuiPropertyOrder(14)]
        public string PropSmallImage
        {
            get
            {
                GetMenuMacro();
                if (mMenuMacro == null)
                    return null;
                return mMenuMacro.PropSmallImage;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMacro != null)
                    mMenuMacro.PropSmallImage = value;
            }
        }

        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLargeImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropLargeImage_Description")]
        [EditorAttribute(typeof(CuiProertyImageEditAttribute), typeof(UITypeEditor))]
        [CuiPropertyOrder(15)]
        public string PropLargeImage
        {
            get
            {
                GetMenuMacro();
                if (mMenuMacro == null)
                    return null;
                return mMenuMacro.PropLargeImage;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMacro != null)
                    mMenuMacro.PropLargeImage = value;
            }
        }

        /// <summary>
        /// 获取名称对应的Macro
        /// </summary>
        private void GetMenuMacro()
        {
            // Because of the cache, a later change to MenuMacroID (as wcopyFrom makes) does not
            // switch a macro that has already been found.
            if (mMenuMacro != null)
                return;

            string strMacroName = this.PropElementID;
            // A null ID or a missing database leaves the cache null, so the next property access
            // tries again.
            if (strMacroName == null)
                return;

            Database db = Database;
            if (db == null)
                return;

            // If the lookup returns null, the null check above lets the next access repeat it.
            mMenuMacro = db.GetMenuMarco(strMacroName);
        }



        #region IRibbonPanelSourceChildren 接口成员
        /// <summary>
        /// Leaf in the CUI tree: no children, and SubNodeList below is null rather than an empty
        /// list.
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
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                return null;
            }
        }

        [Browsable(false)]
        public RibbonPanelSource RibbonPanelSource
        {
            // Owning panel source, set from outside; nothing in this class reads or assigns it.
            get;
            set;
        }
#endregion

	    #region ICuiPanelPreview 接口成员

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get 
            { 
                // The property grid is shown whenever this button is selected in a preview.
                return true;
            }
        }

		#endregion

		#region ICuiCommand 接口成员

        [Browsable(false)]
		public string CmdBigImage
		{
			get
			{
                // Big image maps to the macro's large image.
                return PropLargeImage;
			}
			set
			{
                PropLargeImage = value;
			}
		}
        [Browsable(false)]
		public string CmdSmallImage
		{
			get
			{
                // Small and normal images both map to PropSmallImage, so setting either one
                // overwrites the other.
                return PropSmallImage;
			}
			set
			{
                PropSmallImage = value;
			}
		}
        [Browsable(false)]
		public string CmdNormalImage
		{
			get
			{
                return PropSmallImage;
			}
			set
			{
                PropSmallImage = value;
			}
		}

		[Browsable(false)]
		public string CommandLocalName
		{
			get
			{
                // Another name for PropCommandName, with the same null result when no macro
                // resolves.
                return PropCommandName;
			}
            set
            {
                PropCommandName = value;
            }
		}

        [Browsable(false)]
        public string CommandSource
        {
            get
            {
                // Name of the database's menu group; null when the button has no database or the
                // database has no menu group.
                Database db = Database;
                if (db == null)
                    return null;
                MenuGroup mg = db.MenuGroup;
                if (mg == null)
                    return null;
                return mg.MenuGroupName;
            }
        }


		[Browsable(false)]
		public string CommandMenuMacroID
		{
			get
			{
                // Same value as MenuMacroID, read through PropElementID.
                return PropElementID;
			}
		}


        [Browsable(false)]
        public bool CmdIsSeparator
		{
			get
			{
                // A command button is never a separator.
                return false;
			}
		}
		#endregion

        /// <summary>
        /// Default type identifier; init and read may overwrite it.
        /// </summary>
        protected string mId = "ZwRibbonCommandButton";
        [Browsable(false)]
        public string Id
        {
            get { return mId; }
            set { mId = value; }
        }
        /// <summary>
        /// ButtonStyle turns null or empty into "SmallWithoutText" in both directions, so it never
        /// returns null and write always emits the attribute.
        /// </summary>
        protected string mButtonStyle = "SmallWithoutText";
        [Browsable(false)]
        public string ButtonStyle
        {
            get 
            {
                if (string.IsNullOrEmpty(mButtonStyle)) return "SmallWithoutText"; 
                return mButtonStyle;
            }
            set 
            {
                if (string.IsNullOrEmpty(value))
                {
                    mButtonStyle = "SmallWithoutText";
                    return;
                }
                mButtonStyle = value;
            }
        }
        protected string mText;
        protected GroupName mGroupName;
        /// <summary>
        /// Orientation, CheckState and Macro have no XML attribute in read or write; only copyFrom
        /// carries them to another object.
        /// </summary>
        protected int mnOrientation;

        protected bool? mCheckState = false;
        [Browsable(false)]
        public bool? CheckState
        {
            get { return mCheckState; }
            set { mCheckState = value; }
        }

        [Browsable(false)]
        public int Orientation
        {
            get { return mnOrientation;}
            set { mnOrientation = value; }
        }

        /// <summary>
        /// Macro string kept apart from the MenuMacro object; the forwarding properties do not use
        /// it.
        /// </summary>
        protected string msMenuMacro = string.Empty;
        [Browsable(false)]
        public string Macro
        {
            get { return msMenuMacro; }
            set { msMenuMacro = value; }
        }

        [Browsable(false)]
        public string MenuMacroID
        {
            get { return mMenuMacroID; }
            set { mMenuMacroID = value; }
        }

        [Browsable(false)]
        public GroupName GroupName
        {
            get { return mGroupName; }
            set { mGroupName = value; }
        }
        
        [Browsable(false)]
        public TooltipTitle TooltipTitle
        {
            get { return mTooltipTitle; }
            set { mTooltipTitle = value; }
        }

        #region 构造方法

        /// <summary>
        /// The constructor only fixes the object name; call init to give a new button its UID and
        /// child objects.
        /// </summary>
        public RibbonCommandButton(Database db)
            : base( db)
        {
            mName = "RibbonCommandButton";
        }

        public void init()
        {
            // A fresh UID with a random suffix; init sets no MenuMacroID, so no macro resolves
            // until one is assigned.
            UID = "ID_RBTN_" + CuiRandom.GetRandom(5, true);
            Id = "ZwRibbonCommandButton";
            Text = string.Empty;
            ButtonStyle = "SmallWithoutText";
            KeyTip = string.Empty;
            TooltipTitle = new TooltipTitle(Database);
            TooltipTitle.init();
            ModifiedRev = new ModifiedRev(Database);
            ModifiedRev.init();
        }

        #endregion

        #region Filer

        public override FilerStatus read(CuiReadFiler filer,ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;

            // The base part is read first, and any failure there stops the read.
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
                return status;

             ZwXML.Node pNode = filer.CurrentNode;

             UID = pNode.getAttribute("UID");
             Id = pNode.getAttribute("Id");
             Text = pNode.getAttribute("Text");
             // Only ButtonStyle has a default when its attribute is missing; the other attributes
             // take whatever getAttribute returns.
             ButtonStyle = pNode.getAttribute("ButtonStyle", "SmallWithoutText");
             MenuMacroID = pNode.getAttribute("MenuMacroID");
             KeyTip = pNode.getAttribute("KeyTip");

             // Moves into the child nodes; when there are none, the method returns here without
             // the seekOwner call below.
             pNode = filer.seekChild(1);
             if (pNode == null)
                 return filer.Status;

             // Each child object reads itself from the filer's current node; unknown names are
             // skipped, and a repeated name replaces the earlier object.
             while (pNode != null)
             {
                 string pNodeName = pNode.Name;
                 switch (pNodeName)
                 {
                     case "GroupName":
                         {
                             GroupName pGroupObj = new GroupName(Database);
                             pGroupObj.read(filer,cc);
                             GroupName = pGroupObj;
                         }
                         break;
                     case "TooltipTitle":
                         {
                             TooltipTitle pTooltipTitle = new TooltipTitle(Database);
                             pTooltipTitle.read(filer, cc);
                             TooltipTitle = pTooltipTitle;
                         }
                         break;
                     case "ModifiedRev":
                         {
                             ModifiedRev pModifiedRev = new ModifiedRev(Database);
                             pModifiedRev.read(filer,cc);
                             ModifiedRev = pModifiedRev;
                         }
                         break;
                     default:
                         break;
                 }
                 pNode = filer.nextNode();
             }
             // Goes back up to this button's level once all children have been read.
             filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
             // Attributes are written only when not null, so a null value is left out instead of
             // being written as an empty attribute.
             ZwXML.Node pNode = filer.createAndAddNode("RibbonCommandButton");

             if (UID != null)
                 pNode.setAttribute("UID",null, UID);
             if (Id != null)
                 pNode.setAttribute("Id",null, Id);
             if (Text != null)
                 pNode.setAttribute("Text",null, Text);
             if (ButtonStyle != null)
                 pNode.setAttribute("ButtonStyle",null, ButtonStyle);
             if (MenuMacroID != null)
                 pNode.setAttribute("MenuMacroID",null, MenuMacroID);
             if (KeyTip != null)
                 pNode.setAttribute("KeyTip",null, KeyTip);

             // Makes the new node current so the children below nest inside it.
             filer.CurrentNode = pNode;

             if (this.GroupName != null)
                 this.GroupName.write(filer);

             if (this.TooltipTitle != null)
                 this.TooltipTitle.write(filer);

            // A missing ModifiedRev is created here, not init()ed, so every write emits a
            // ModifiedRev child.
            if (this.ModifiedRev == null)
                mModifiedRev = new ModifiedRev(Database);
            if (this.ModifiedRev != null)
                this.ModifiedRev.write(filer);

            // Goes back up to the parent node; the result is always kOk.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        #endregion

        public override CuiObject clone( Database db)
        {
            RibbonCommandButton pRibbonCommandButton = new RibbonCommandButton(db);
            // Full copy into a new button owned by db; the UID and macro ID stay the same.
            pRibbonCommandButton.copyFrom(this, true);
            return pRibbonCommandButton;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // bCopySubNode is not passed on, so the base copy always uses its default of true.
            if (!base.copyFrom(cuiObjSrc))
                return false;

            // The source must be a RibbonCommandButton; otherwise the cast gives null and the
            // reads below fail.
            RibbonCommandButton pRibbonCommandButton = cuiObjSrc as RibbonCommandButton;

            // The copy keeps the same UID and MenuMacroID, so it refers to the macro with that ID
            // in its own database.
            UID = pRibbonCommandButton.UID;
            Id = pRibbonCommandButton.Id;
            Text = pRibbonCommandButton.Text;
            ButtonStyle = pRibbonCommandButton.ButtonStyle;
            MenuMacroID = pRibbonCommandButton.MenuMacroID;
            KeyTip = pRibbonCommandButton.KeyTip;

            // Copied here but not by wcopyFrom.
            this.Macro = pRibbonCommandButton.Macro;
            Orientation = pRibbonCommandButton.Orientation;
            CheckState = pRibbonCommandButton.CheckState;
            // Child objects are cloned into this button's database instead of being shared with
            // the source.
            if (pRibbonCommandButton.GroupName != null)
                this.GroupName = pRibbonCommandButton.GroupName.clone(this.Database) as GroupName;
            if (pRibbonCommandButton.TooltipTitle != null)
                this.TooltipTitle = pRibbonCommandButton.TooltipTitle.clone(this.Database) as TooltipTitle;

            if (pRibbonCommandButton.ModifiedRev != null)
                this.ModifiedRev = pRibbonCommandButton.ModifiedRev.clone(this.Database) as ModifiedRev;
          

            return true;
        }

        public override CuiObject wclone(Database db)
        {
            RibbonCommandButton pRibbonCommandButton = new RibbonCommandButton(db);
            // Copies into db as a new, separate button by way of wcopyFrom.
            pRibbonCommandButton.wcopyFrom(this);
            return pRibbonCommandButton;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
                return false;
            RibbonCommandButton pRibbonCommandButton = cuiObjSrc as RibbonCommandButton;

            // A new UID keeps the copy distinct from the source inside the destination database.
            UID = "ID_RBTN_" + CuiRandom.GetRandom(5, true);   
            Id = pRibbonCommandButton.Id;
            Text = pRibbonCommandButton.Text;
            ButtonStyle = pRibbonCommandButton.ButtonStyle;
            MenuMacroID = pRibbonCommandButton.MenuMacroID;
            KeyTip = pRibbonCommandButton.KeyTip;

            if (pRibbonCommandButton.GroupName != null)
                this.GroupName = pRibbonCommandButton.GroupName.wclone(this.Database) as GroupName;
            if (pRibbonCommandButton.TooltipTitle != null)
                this.TooltipTitle = pRibbonCommandButton.TooltipTitle.wclone(this.Database) as TooltipTitle;

            if (pRibbonCommandButton.ModifiedRev != null)
                this.ModifiedRev = pRibbonCommandButton.ModifiedRev.wclone(this.Database) as ModifiedRev;

            // The fields above are already copied when the source database check returns false.
            string srcID = pRibbonCommandButton.MenuMacroID;
            if (pRibbonCommandButton.Database == null || pRibbonCommandButton.Database.MenuGroup == null)
                return false;

            // Asks this database's menu group for a macro built from the source ID and source
            // database, and binds the button to the UID of that result.
            MenuMacro pMenuMacro = this.Database.MenuGroup.CloneInsertedMenuMacro(srcID, pRibbonCommandButton.Database);

            if (pMenuMacro == null)
                return false;
            MenuMacroID = pMenuMacro.UID;
            return true;
        }

        /// <summary>
        /// The only context-menu command offered is Delete.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            DeleteMenuCmd pMenuCmd = new DeleteMenuCmd(this);
            cmds.Add(pMenuCmd);

        }

        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            // Renaming is not offered, but copying is.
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
                return true;
            }
        }

        public override bool isBrother(CuiObject dragObj)
        {
            // True for any of ten panel-child types, or a subclass of one of them; null gives
            // false. The non-short-circuit | runs every cast, but the result is the same as with
            // ||.
            if ((dragObj as MenuMacro != null) |
                (dragObj as RibbonCommandButton != null) |
                (dragObj as RibbonSplitButton != null) |
                (dragObj as RibbonSeparator != null) |
                (dragObj as RibbonRowPanel != null) |
                (dragObj as RibbonButton != null) |
                (dragObj as RibbonControl != null) |
                (dragObj as RibbonGalleryControl != null) |
                (dragObj as RibbonToggleButton != null) |
                (dragObj as RibbonDataBoundDropDown != null) )
                return true;

            return false;
        }

    }
}
