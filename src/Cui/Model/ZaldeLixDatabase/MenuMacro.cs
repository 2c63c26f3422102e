/*
 * Wraps a single Macro record so it can be shown and edited in a property grid and used as a
 * command. Most Prop* properties read a sub-element of mMacro (name, help string, CLI command,
 * command text, tags, images), and on write they create that sub-element the first time it is
 * missing. The Cmd* and Command* properties forward to those Prop* properties, so the grid and the
 * command interface share one store. read and write move the object to and from a "MenuMacro" node
 * that holds a UID attribute and a nested Macro node. clone/copyFrom duplicate it inside one
 * database, while wclone/wcopyFrom import it from another database, resolve UID clashes, register
 * image files and attach it to a "User" macro group. Every setter except PropExtendedHelpFile does
 * nothing while mMacro is null, so init or a successful read has to supply the Macro first.
 */
using System;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel;
using ZwXML;
namespace RaltaRen
{
    /// <summary>
    /// Holds a Macro and the MacroGroup it belongs to; neither is required, so each getter returns
    /// null when the data it needs is absent.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class MenuMacro : CuiObject, ICuiCommand, ICuiData
    {
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropCommandName_Description")]
        [CuiPropertyOrder(1)]
        public string PropCommandName
        {
            // Returns null when there is no Macro or when the Macro has no MacroName yet.
            get
            {
                if (null != mMacro )
                {
                    Name name = mMacro.MacroName;
                    if (null != name)
                    {
                        return name.AbcText;
                    }
                }
                return null;
            }
            set
            {
                if (null != mMacro)
                {
                    Name name = mMacro.MacroName;
                    if (null != name)
                    {
                        // Renaming an existing name goes through StringCheck with a dialog
                        // resource key; if the check fails, the old text stays and nothing is
                        // reported back to the caller.
                        if (CuiAttributeHelper.StringCheck(value, "ID_DLG0025"))
                        {
                            name.AbcText = value;
                        }
                    }
                    else
                    {
                        // A first-time name skips the StringCheck validation; the Name is built,
                        // initialised and attached in one step.
                        name = new Name(Database);
                        name.init();
                        name.AbcText = value;
                        mMacro.MacroName = name;
                    }
                }
            }
        }
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropDescription_Description")]
        [CuiPropertyOrder(2)]
        public string PropDescription
        {
            get
            {
                if (null != mMacro)
                {
                    HelpString helpString = mMacro.HelpString;
                    if (null != helpString)
                    {
                        return helpString.AbcText;
                    }
                }
                return null;
            }
            // No validation is done here, so a null or empty description is stored as given.
            set
            {
                if (null != mMacro)
                {
                    HelpString helpString = mMacro.HelpString;
                    if (null != helpString)
                    {
                        helpString.AbcText = value;
                    }
                    else
                    {
                        // A missing HelpString is created, initialised and attached to the Macro
                        // before the text is kept.
                        helpString = new HelpString(Database);
                        helpString.init();
                        helpString.AbcText = value;
                        mMacro.HelpString = helpString;
                    }
                }
            }
        }
        /// <summary>
        /// Hidden from the grid by Browsable(false), although it still carries the category,
        /// display and order attributes.
        /// </summary>
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropExtendedHelpFile_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropExtendedHelpFile_Description")]
        [CuiPropertyOrder(3)]
        public string PropExtendedHelpFile
        {
            get
            {
                if (null != mMacro)
                {
                    return mMacro.ExtendHelpFile;
                }
                return null;
            }
            // Unlike the other setters, this one builds and initialises a new Macro when none
            // exists, so writing here can bring mMacro into being.
            set
            {
                if (null != mMacro)
                {
                    mMacro.ExtendHelpFile = value;
                }
                else
                {
                    mMacro = new Macro(Database);
                    mMacro.init();
                    mMacro.ExtendHelpFile = value;
                }
            }
        }
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropCommandDisplayName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ToolbarButton_PropCommandDisplayName_Description")]
        [CuiPropertyOrder(4)]
        public string PropCommandDisplayName
        {
            // Each level is checked in turn, and the result is null if either the Macro or its
            // CLICommand is missing.
            get
            {
                if (null == mMacro)
                {
                    return null;
                }

                CLICommand cliCommand = mMacro.CLICommand;
                if (null == cliCommand)
                {
                    return null;
                }

                return cliCommand.AbcText;
            }

            set
            {
                if (null != mMacro)
                {
                    CLICommand cliCommand = mMacro.CLICommand;
                    if (null != cliCommand)
                    {
                        cliCommand.AbcText = value;
                    }
                    else
                    {
                        // The new CLICommand is attached without an init call, unlike the new
                        // Name, HelpString and Command objects in the other setters.
                        cliCommand = new CLICommand(Database);
                        cliCommand.AbcText = value;
                        mMacro.CLICommand = cliCommand;
                    }
                }
            }
        }

        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropMacro_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropMacro_Description")]
        [Editor(typeof(CuiLongStringEditAttribute), typeof(UITypeEditor))]
        [CuiPropertyOrder(5)]
        public string PropMacro
        {
            // The macro text shown in the grid is the NameText of the Macro's Command element.
            get
            {
                if (null != mMacro)
                {
                    Command command = mMacro.Command;
                    if (null != command)
                    {
                        return command.NameText;
                    }
                }

                return null;
            }
            set
            {
                if (null != mMacro)
                {
                    Command command = mMacro.Command;
                    if (null != command)
                    {
                        // The existing Command is edited in place and then assigned back to
                        // mMacro.Command, which runs that setter again with the same reference.
                        command.NameText = value;
                        mMacro.Command = command;
                    }
                    else
                    {
                        command = new Command(Database);
                        command.init();
                        command.NameText = value;
                        mMacro.Command = command;
                    }
                }
            }
        }

        /// <summary>
        /// Read-only with an empty setter, so tag labels can't be changed through this property;
        /// the editor attribute only affects how the value is shown.
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMAND_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLabel_DisplayName")]
        [CuiPropertyDescription("RaltaRen_ButtonItem_PropLabel_Description")]
        [Editor(typeof(CuiLabelEditAttribute), typeof(UITypeEditor))]
        [ReadOnly(true)]
        [CuiPropertyOrder(6)]
        public string PropLabel
        {
            get
            {
                // Joins the NameText of every Tags child into one comma-separated string,
                // returning an empty string when the container has no Tags children and null when
                // there is no Macro or Tagss.
                if (null != mMacro && null != mMacro.Tagss)
                {
                    int index = 0;

                    string s = string.Empty;
                    CuiObjectContainer container = mMacro.Tagss as CuiObjectContainer;

                    //遍历容器中的每个子节点对象
                    foreach (CuiObject sub in container)
                    {
                        if (null != sub && sub is Tags)
                            {
                            s += (sub as Tags).NameText;
                            // A separator follows each name except when the running Tags index
                            // reaches ChildCount - 1; with two Tags "X" and "Y", index 0 gives "X,
                            // " and index 1 gives "X, Y".
                            if (index != container.ChildCount - 1)
                            {
                                s += ", ";
                            }
                            index++;
                        }
                    }
                    return s; 
                }
                return null;
            }
            set
            {
            }
        }

        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description")]
        [Browsable(true)]
        [CuiPropertyOrder(7)]
        public override string PropElementID
        {
            // Returns the UID given by init, read, copyFrom or wcopyFrom, such as an
            // "ID_MM_"-prefixed value from init.
            get
            {
                return mUID;
            }
        }

        /// <summary>
        /// Localised names of the three categories used in this class's attributes, looked up when
        /// each instance is constructed.
        /// </summary>
        private List<string> categorys = new List<string>()
        {
            DbResourceUtil.GetString("IDPC_COMMAND_NAME"),
            DbResourceUtil.GetString("IDPC_ADVANCE_NAME"),
            DbResourceUtil.GetString("IDPC_IMAGE_NAME"),
        };

        #region 图标

        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropLargeImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropLargeImage_Description")]
        [Editor(typeof(CuiProertyImageEditAttribute), typeof(UITypeEditor))]
        [CuiPropertyOrder(9)]
        public string PropLargeImage
        {
            get
            {
                if (null != mMacro)
                {
                    LargeImage img = mMacro.LargeImage;
                    if (null != img)
                    {
                        return img.LargeImageName;
                    }
                }
                return null;
            }
            // A null or empty value clears the stored image name directly; any other value goes
            // through setCmdImage first, and a null result cancels the write, leaving the current
            // image unchanged.
            set
            {
                if (null != mMacro)
                {
                    string sImage = null;
                    if (string.IsNullOrEmpty(value))
                    {
                        sImage = value;
                    }
                    else
                    {
                        // The stored name is what setCmdImage returns, not the raw value the user
                        // passed in.
                        sImage = CuiAttributeHelper.setCmdImage(this, value);
                        if (null == sImage)
                        {
                            return;
                        }
                    }
                    LargeImage img = mMacro.LargeImage;
                    if (null != img)
                    {
                        img.LargeImageName = sImage;
                    }
                    else
                    {
                        // A missing LargeImage is created without init and given the processed
                        // name.
                        img = new LargeImage(Database);
                        img.LargeImageName = sImage;
                        mMacro.LargeImage = img;
                    }
                }
            }
        }

        [CuiPropertyCategroy("IDPC_IMAGE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropSmallImage_DisplayName")]
        [CuiPropertyDescription("RaltaRen_PopMenuItem_PropSmallImage_Description")]
        [Editor(typeof(CuiProertyImageEditAttribute), typeof(UITypeEditor))]
        [CuiPropertyOrder(8)]
        public string PropSmallImage
        {
            get
            {
                if (null != mMacro)
                {
                    SmallImage img = mMacro.SmallImage;
                    if (null != img)
                    {
                        return img.SmallImageName;
                    }
                }
                return null;
            }
            // Same flow as PropLargeImage: clear on empty, otherwise process through setCmdImage
            // and stop if it returns null.
            set
            {
                if (null != mMacro)
                {
                    string sImage = null;
                    if (string.IsNullOrEmpty(value))
                    {
                        sImage = value;
                    }
                    else
                    {
                        sImage = CuiAttributeHelper.setCmdImage(this, value);
                        if (null == sImage)
                        {
                            return;
                        }
                    }
                    SmallImage img = mMacro.SmallImage;
                    if (null != img)
                    {
                        img.SmallImageName = sImage;
                    }
                    else
                    {
                        // A missing SmallImage is created without init and attached to the Macro.
                        img = new SmallImage(Database);
                        img.SmallImageName = sImage;
                        mMacro.SmallImage = img;
                    }
                }
            }
        }
        /// <summary>
        /// Command-interface alias for the large image, so reads and writes go through
        /// PropLargeImage and its image processing.
        /// </summary>
        [Browsable(false)]
        public string CmdBigImage
        {
            get
            {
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
                return PropSmallImage;
            }
            set
            {
                PropSmallImage = value;
            }
        }
        /// <summary>
        /// The normal image and the small image share one stored value, so setting either one
        /// changes both.
        /// </summary>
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
        /// <summary>
        /// The local command name is the same Name text as PropCommandName, and it passes through
        /// the same StringCheck gate on rename.
        /// </summary>
        [Browsable(false)]
        public string CommandLocalName
        {
            get
            {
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
            // Reports the owning database's MenuGroup name, or null when the Database or its
            // MenuGroup is missing.
            get
            {
                Database db = Database;
                if (null == db)
                {
                    return null;
                }

                MenuGroup mg = db.MenuGroup;
                if (null == mg)
                {
                    return null;
                }

                return mg.MenuGroupName;
            }
        }
        /// <summary>
        /// The command ID is the element's UID, taken through PropElementID.
        /// </summary>
        [Browsable(false)]
        public string CommandMenuMacroID
        {
            get
            {
                return PropElementID;
            }
        }
        /// <summary>
        /// A menu macro is never a separator.
        /// </summary>
        [Browsable(false)]
        public bool CmdIsSeparator
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region base

        /// <summary>
        /// The setter keeps the given reference as is; nothing is cloned here.
        /// </summary>
        [Browsable(false)]
        public Macro Macro
        {
            get { return mMacro; }
            set { mMacro = value; }
        }

        [Browsable(false)]
        public MacroGroup MacroGroup
        {
            get { return mMacroGroup; }
            set { mMacroGroup = value; }
        }
        #endregion

        /// <summary>
        /// The macro whose sub-elements back all the Prop* properties; null until init, read,
        /// copyFrom, wcopyFrom or PropExtendedHelpFile assigns one.
        /// </summary>
        protected Macro mMacro;
        /// <summary>
        /// The group this macro was created with or assigned to; isCustomMenuMacro uses it.
        /// </summary>
        protected MacroGroup mMacroGroup;

        /// <summary>
        /// No Macro is created here, so callers building a fresh macro must call init afterwards.
        /// </summary>
        public MenuMacro(Database db,MacroGroup macroGroup = null)
            : base(db)
        {
            mName = "MenuMacro";
            mMacroGroup = macroGroup;
        }

        public void init()
        {
            // Gives a new UID of "ID_MM_" plus a value from CuiRandom.GetRandom(5, true); no clash
            // check is done at this point, only in wcopyFrom.
            UID = "ID_MM_" + CuiRandom.GetRandom(5, true);
            Macro = new Macro(Database);
            Macro.init();
        }
        //////////////////////////////////////////////////////////////////////////
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fs = FilerStatus.kOk;
            // The base class reads its part first, and any failure status is returned at once.
            if (FilerStatus.kOk != (fs = base.read(filer, cc)))
            {
                return fs;
            }

            Node node = filer.CurrentNode;
            if (null == node)
            {
                return filer.Status;
            }

            // The UID comes from the node's attribute, replacing any UID set earlier.
            UID = node.getAttribute("UID");

            // Only the first child node is examined, so a MenuMacro node with no child keeps
            // whatever Macro this object already had.
            Node child = filer.seekChild(1);
            if (null == child)
            {
                return filer.Status;
            }

            // A first child with any other name is ignored; the filer is still moved back to the
            // owner below.
            if (child.Name == "Macro")
            {
                Macro macro = new Macro(Database);
                // The Macro is read into a local object first; if that read fails, the method
                // returns its status and this object's Macro is left unchanged.
                if (FilerStatus.kOk != (fs = macro.read(filer, cc)))
                {
                    return fs;
                }
                // Image names are remapped only when a ConvertContext is supplied.
                if (null != cc)
                {
                    String newImagePath = null;
                    String oldImagePath = null;

                    if (null != macro.LargeImage)
                    {
                        // If the converter returns nothing, newImagePath falls back to the old
                        // name, so the assignment below leaves the name as it was.
                        newImagePath = cc.convertLargeImage(macro.LargeImage.LargeImageName);
                        if (string.IsNullOrEmpty(newImagePath))
                        {
                            newImagePath = macro.LargeImage.LargeImageName;
                        }
                        oldImagePath = Database.UnCompressPath + "\\" + macro.LargeImage.LargeImageName;
                        // The converted name is used only when the old file is missing from
                        // UnCompressPath; for example, "a.bmp" converted to "b.png" becomes
                        // "b.png" only if UnCompressPath\a.bmp doesn't exist.
                        if (!System.IO.File.Exists(oldImagePath) &&
                            !string.IsNullOrEmpty(newImagePath))//旧图片文件不存在,而新字符串存在
                        {
                            macro.LargeImage.LargeImageName = newImagePath;
                        }

                    }
                    if (null != macro.SmallImage)
                    {
                        // The small image goes through the same conversion and existence check as
                        // the large image above.
                        newImagePath = cc.convertSmallImage(macro.SmallImage.SmallImageName);
                        if (string.IsNullOrEmpty(newImagePath))
                        {
                            newImagePath = macro.SmallImage.SmallImageName;
                        }
                        oldImagePath = Database.UnCompressPath + "\\" + macro.SmallImage.SmallImageName;
                        if (!System.IO.File.Exists(oldImagePath) && 
                            !string.IsNullOrEmpty(newImagePath))//旧图片文件不存在,而新字符串存在
                        {
                            macro.SmallImage.SmallImageName = newImagePath;
                        }
                    }
                }

                // The newly read Macro replaces the previous one only after its read succeeded.
                Macro = macro;
            }

            // Moves the filer back up from the child so the caller continues at the right level.
            filer.seekOwner();
            return filer.Status;
        }
        //////////////////////////////////////////////////////////////////////////
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // The node is made current so that Macro.write nests its node under this one.
            Node menuMacroNode = filer.createAndAddNode("MenuMacro", false);
            filer.CurrentNode = menuMacroNode;
            if (null != menuMacroNode)
            {
                String uri = null;
                // The UID attribute is written with a null namespace URI and is left out when UID
                // is null.
                if (UID != null)
                    menuMacroNode.setAttribute("UID", uri, UID);

                if (Macro != null)
                {
                    Macro.write(filer);
                }
            }
            // Returns the filer to the parent node after this subtree is written.
            filer.seekOwner();

            return filer.Status;
        }

        /// <summary>
        /// Marks only the Macro as modified, and it passes true whatever userRev is.
        /// </summary>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            if (Macro != null)
            {
                Macro.ChangeModifiedRev(true);
            }
        }
        //////////////////////////////////////////////////////////////////////////
        public override CuiObject clone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            MenuMacro cuiObj = new MenuMacro(db,mMacroGroup);
            cuiObj.copyFrom(this);
            return (cuiObj);
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // base.copyFrom is called without bCopySubNode, and the Macro below is cloned whatever
            // that flag is.
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            MenuMacro srcMenuMacro = cuiObjSrc as MenuMacro;
            // The UID is copied as is, so a clone shares its source's UID; the Macro is
            // deep-cloned into this object's Database.
            UID = srcMenuMacro.UID;
            if (null != srcMenuMacro.Macro)
            {
                Macro = srcMenuMacro.Macro.clone(Database) as Macro;
            }
            return true;
        }

        #region WidgetMenu CUI package
        /// <summary>
        /// The copy gets no MacroGroup from the constructor; wcopyFrom places it in the "User"
        /// group instead.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            MenuMacro cuiObj = new MenuMacro(db);
            cuiObj.wcopyFrom(this);
            return (cuiObj);
        }

        /// <summary>
        /// Fails when the target Database or its MenuGroup, the source Database, or a MenuMacro
        /// source is missing.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }

            if (Database == null || Database.MenuGroup == null)
            {
                return false;
            }

            Database fromDB = cuiObjSrc.Database;
            if (fromDB == null)
            {
                return false;
            }

            MenuMacro srcMenuMacro = cuiObjSrc as MenuMacro;
            if (srcMenuMacro == null)
            {
                return false;
            }

            //检查ID是否存在
            String newID = srcMenuMacro.UID;
            // The source UID is kept only if no macro in the target MenuGroup already uses it;
            // otherwise a fresh random "ID_MM_" UID is made.
            MenuMacro comparedMenuMacro = Database.MenuGroup.GetmMenuMarcoByMacroId(newID);
            if (comparedMenuMacro == null)
            {
                UID = newID;
            }
            else
            {
                UID = "ID_MM_" + CuiRandom.GetRandom(5, true);
            }

            if (srcMenuMacro.Macro != null)
            {
                // The Macro is cloned into this Database with wclone, so the image names below
                // come from this fresh copy.
                Macro = srcMenuMacro.Macro.wclone(Database) as Macro;
            }

            //处理图标
            if (srcMenuMacro.PropSmallImage != null && srcMenuMacro.PropSmallImage.Contains("."))
            {
                string sExt = string.Empty;
                try
                {
                    sExt = System.IO.Path.GetExtension(srcMenuMacro.PropSmallImage);
                    if (string.IsNullOrEmpty(sExt))
                    {
                        sExt = string.Empty;
                    }
                }
                catch
                {
                    sExt = string.Empty;
                }


                if (string.Compare(sExt, ".bmp", true,System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                    string.Compare(sExt, ".png", true,System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    // When the image file is not in the target's CuixTempPath but is in the
                    // source's, the source path is mapped to the image name in DictImagePathMap;
                    // paths already mapped are skipped.
                    string srcFilePath = Database.CuixTempPath + "\\" + PropSmallImage;
                    if (!System.IO.File.Exists(srcFilePath))
                    {
                        string newFilePath = fromDB.CuixTempPath + "\\" + PropSmallImage;
                        if (System.IO.File.Exists(newFilePath) && !Database.DictImagePathMap.ContainsKey(newFilePath))
                        {
                            Database.DictImagePathMap.Add(newFilePath, PropSmallImage);
                        }
                    }
                }
            }

            // The large image is handled the same way as the small image above.
            if (srcMenuMacro.PropLargeImage != null && srcMenuMacro.PropLargeImage.Contains("."))
            {
                string sExt = string.Empty;
                try
                {
                    sExt = System.IO.Path.GetExtension(srcMenuMacro.PropLargeImage);
                    if (string.IsNullOrEmpty(sExt))
                    {
                        sExt = string.Empty;
                    }
                }
                catch
                {
                    sExt = string.Empty;
                }


                if (0 == string.Compare(sExt, ".bmp", true) ||
                    0 == string.Compare(sExt, ".png", true))
                {
                    string srcFilePath = Database.CuixTempPath + "\\" + PropLargeImage;
                    if (!System.IO.File.Exists(srcFilePath))
                    {
                        string newFilePath = fromDB.CuixTempPath + "\\" + PropLargeImage;
                        if (System.IO.File.Exists(newFilePath) && !Database.DictImagePathMap.ContainsKey(newFilePath))
                        {
                            Database.DictImagePathMap.Add(newFilePath, PropLargeImage);
                        }
                    }
                }
            }

            //寻找菜单组，是否已经存在对应的命令
            bool isRepeated = ((comparedMenuMacro != null) && (string.Compare(comparedMenuMacro.PropCommandName, PropCommandName, true,System.Globalization.CultureInfo.InvariantCulture) == 0) && (string.Compare(comparedMenuMacro.UID, UID, true,System.Globalization.CultureInfo.InvariantCulture) == 0) && (string.Compare(comparedMenuMacro.Macro.Command.NameText, Macro.Command.NameText,true, System.Globalization.CultureInfo.InvariantCulture) == 0));
            if (isRepeated)
            {
                // A repeated macro is reported as copied without being added to any group.
                return true;
            }
            // Any other macro is added to the "User" macro group, which is created and added to
            // the MenuGroup when it doesn't exist yet.
            string tempMacroGroupName = "User";
            MacroGroup macroGroup = Database.GetMacroGroup(tempMacroGroupName);
            if (null == macroGroup)
            {
                macroGroup = new MacroGroup(Database);
                macroGroup.MacroGroupName = tempMacroGroupName;
                Database.MenuGroup.AddSubElement(macroGroup);
            }
            macroGroup.AddSubElement(this);
            return true;
        }

        #endregion


        public override bool IsSupportRenameCmd
        {
            get { return true; }
        }
        public override bool IsSupportCopyCmd
        {
            get { return true; }
        }

        /// <summary>
        /// True when the group is named "User" or the group's Citizen is not "Z"; a macro with no
        /// group is not custom.
        /// </summary>
        [Browsable(false)]
        public bool isCustomMenuMacro
        {
            get
            {
                MacroGroup macroGroup = MacroGroup;
                if (null != macroGroup && ("User" == macroGroup.MacroGroupName || "Z" != macroGroup.Citizen))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Case-insensitive search that returns false for an empty query or a missing Macro and
        /// true at the first match.
        /// </summary>
        public bool Search(string s)
        {
            if (string.IsNullOrEmpty(s) || null == Macro)
            {
                return false;
            }
            // The name matches when it begins with the query, for example "LI" matches "Line".
            if (null != Macro.MacroName && !string.IsNullOrEmpty(Macro.MacroName.AbcText) && Macro.MacroName.AbcText.ToUpper().StartsWith(s.ToUpper()))
            {
                return true;
            }
            if (null != Macro.Command && !string.IsNullOrEmpty(Macro.Command.NameText))
            {
                // The command text also matches after the prefixes "_", "^C^C" and "^C^C_", so the
                // query "line" matches "^C^C_LINE".
                if (Macro.Command.NameText.ToUpper().StartsWith(s.ToUpper()) ||
                    Macro.Command.NameText.ToUpper().StartsWith("_" + s.ToUpper()) ||
                    Macro.Command.NameText.ToUpper().StartsWith("^C^C" + s.ToUpper()) ||
                    Macro.Command.NameText.ToUpper().StartsWith("^C^C_" + s.ToUpper()))
                {
                    return true;
                }
            }
            // The help string matches anywhere in its text, not only at the start.
            if (null!=Macro.HelpString && !string.IsNullOrEmpty(Macro.HelpString.AbcText) && Macro.HelpString.AbcText.ToUpper().Contains(s.ToUpper()))
            {
                return true;
            }
            return false;
        }
    }
}
