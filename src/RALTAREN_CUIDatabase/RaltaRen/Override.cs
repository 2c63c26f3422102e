/*
 * Holds one temporary-override shortcut entry of a CUI database: an optional key code, a name, a
 * description and two override items, one tagged "down" and one tagged "up", each carrying a menu
 * macro. The property-grid properties (PropName, PropDescription, PropKey, PropMacro1, PropMacro2)
 * read and write these child objects. PropKey goes through MainKeyProp and the static Override_Key
 * table to turn a stored code into a key label and back. read and write move the same children to
 * and from XML nodes, and copyFrom, clone and merge copy them between databases by cloning each
 * child. Call init on a new object before use; it builds every child, so the grid setters that
 * check for null find their targets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZwXML;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace RaltaRen
{
    /// <summary>
    /// Tree-view leaf and accelerator entry whose accelerator type is always TemporarySubstitute.
    /// </summary>
    public class Override
        : CuiObject,
          ICuiTreeNode,
          ICuiData,
          ICuiAccelerator
    {
        protected MenuMacro mMenuMarco;
        protected Key mKey;
        protected Name mOverrideName;
        protected Description mDecsription;
        /// <summary>
        /// Item whose KeyState is "down"; PropMacro1 reads and edits its menu macro.
        /// </summary>
        protected OverrideItem mOverrideItemDown;
        /// <summary>
        /// Item whose KeyState is "up"; PropMacro2 reads and edits its menu macro.
        /// </summary>
        protected OverrideItem mOverrideItemUp;

        /// <summary>
        /// Grid-visible name text, stored in OverrideName; the getter returns null while no Name
        /// object exists.
        /// </summary>
        [Browsable(true)]
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
         [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_OverrideRoot_PropName_Description")]
        public override string PropName
        {
            get
            {
                if (OverrideName == null)
                    return null;
                return OverrideName.AbcText;
            }
            set
            {
                if (OverrideName != null)
                {
                    OverrideName.AbcText = value;
                }
                else
                {
                    // With no Name yet, one is created and initialised before the text is set, so
                    // setting a value always leaves a Name that write will save.
                    OverrideName = new Name(this.Database);
                    OverrideName.init();
                    OverrideName.AbcText = value;
                }
            }
        }

        /// <summary>
        /// Grid-visible description text, using the same lazy-create pattern as PropName but backed
        /// by Description.
        /// </summary>
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName")]
        [CuiPropertyDescription("RaltaRen_OverrideRoot_PropDescription_Description")]
        public string PropDescription
        {
            get
            {
                if (Description != null)
                    return Description.AbcText;
                return null;
            }
            set
            {
                if (Description != null)
                {
                    Description.AbcText = value;
                }
                else
                {
                    Description = new Description(this.Database);
                    Description.init();
                    Description.AbcText = value;
                }
            }
        }

        /// <summary>
        /// Shortcut label shown in the grid; it only forwards to MainKeyProp, so edits made here
        /// get the same table check and warning dialog.
        /// </summary>
        [CuiPropertyCategroy("IDPC_SHORTCUT_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropKey_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuAccelerator_PropKey_Description")]
        [Editor(typeof(CuiAcceleratorEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        public string PropKey
        {
            get
            {
                return MainKeyProp;
            }
            set
            {
                MainKeyProp = value;
            }
        }

        /// <summary>
        /// Macro of the "down" item; the getter returns null and the setter does nothing while the
        /// item or its MenuItem is missing.
        /// </summary>
        [CuiPropertyCategroy("IDPC_SHORTCUT_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropMacro1_DisplayName")]
        [CuiPropertyDescription("RaltaRen_OverrideRoot_PropMacro1_Description")]
        [Editor(typeof(CuiLongStringEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]//使用自己编写的类型编辑器
        public string PropMacro1
        {
            get
            {
                if (mOverrideItemDown == null || mOverrideItemDown.MenuItem == null)
                    return null;
                return mOverrideItemDown.MenuItem.PropMacro;
            }
            set
            {
                if (mOverrideItemDown == null || mOverrideItemDown.MenuItem == null)
                    return;
                mOverrideItemDown.MenuItem.PropMacro = value;
            }
        }

        /// <summary>
        /// Macro of the "up" item, with the same null handling as PropMacro1.
        /// </summary>
        [CuiPropertyCategroy("IDPC_SHORTCUT_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropMacro2_DisplayName")]
        [CuiPropertyDescription("RaltaRen_OverrideRoot_PropMacro2_Description")]
        [Editor(typeof(CuiLongStringEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]//使用自己编写的类型编辑器
        public string PropMacro2
        {
            get
            {
                if (mOverrideItemUp == null || mOverrideItemUp.MenuItem == null)
                    return null;
                return mOverrideItemUp.MenuItem.PropMacro;
            }
            set
            {
                if (mOverrideItemUp == null || mOverrideItemUp.MenuItem == null)
                    return;
                mOverrideItemUp.MenuItem.PropMacro = value;
            }
        }

        /// <summary>
        /// An override is a leaf in the CUI tree, so HasSubNode, SubNodeCount and SubNodeList
        /// report no children; SubNodeList is null, not an empty list.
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
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Accelerator status kept in mAccStatus, which starts as Active.
        /// </summary>
        [Browsable(false)]
        public eAcceleratorStatus StatusProp
        {
            get { return mAccStatus; }
            set { mAccStatus = value; }
        }

        /// <summary>
        /// Unlike PropName, this setter does not create a Name when none exists, so the value is
        /// dropped in that case.
        /// </summary>
        [Browsable(false)]
        public string NameProp
        {
            get
            {
                if (mOverrideName != null)
                    return mOverrideName.AbcText;

                return null;
            }
            set
            {
                if (mOverrideName != null)
                {
                    mOverrideName.AbcText = value;
                }
            }
        }

        /// <summary>
        /// Translates the stored key code into its label from Override_Key, giving "" when no Key,
        /// no code, no table or no match exists.
        /// </summary>
        [Browsable(false)]
        public string MainKeyProp
        {
            get
            {
                if (mKey == null)
                    return "";

                if (String.IsNullOrEmpty(mKey.Code))
                    return "";

                if (null == Override_Key)
                    return "";

                // Linear scan with string.CompareTo, which is culture-aware and case-sensitive, so
                // the table's OrdinalIgnoreCase comparer plays no part; for example a stored code
                // "0x10" returns "SHIFT+Q".
                foreach (var interData in Override_Key)
                    if (interData.Key.CompareTo(mKey.Code) == 0)
                        return interData.Value;

                return "";
            }
            // Turns a label back into a code; a missing Key is created here without calling its
            // init.
            set
            {
                if (mKey == null)
                    mKey = new Key(this.Database);
                string tempKeyValue = value;
                // An empty or null label clears the code instead of searching the table.
                if (String.IsNullOrEmpty(tempKeyValue))
                {
                    mKey.Code = "";
                    return;
                }
                // The input is upper-cased so typed labels match the table: "shift+q" becomes
                // "SHIFT+Q" and stores code "0x10". The first entry whose label matches is used.
                tempKeyValue = tempKeyValue.ToUpper();
                foreach (var interData in Override_Key)
                    if (tempKeyValue.CompareTo(interData.Value) == 0)
                    {
                        mKey.Code = interData.Key;
                        return;
                    }

                // No label matched, so a warning dialog is shown and the previous code is left as
                // it was.
                string MsgText = DbResourceUtil.GetString("ID_DLG0001");
                string productName = DbResourceUtil.GetOemProductName();
                if (String.IsNullOrEmpty(productName))
                    productName = "ZALDELIX";
                MessageBox.Show(MsgText, productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// Fixed type, so every Override is listed as a temporary substitute.
        /// </summary>
        [Browsable(false)]
        public eAcceleratorType TypeProp
        {
            get { return eAcceleratorType.TemporarySubstitute; }
        }

        /// <summary>
        /// Source shown for the accelerator: the owning database's menu group name, or null when
        /// the database or its MenuGroup is absent.
        /// </summary>
        [Browsable(false)]
        public string SourceProp
        {
            get
            {
                Database db = this.Database;
                if (db == null)
                    return null;
                MenuGroup theMG = db.MenuGroup;
                if (theMG == null)
                    return null;
                //获取菜单组名
                return theMG.MenuGroupName;
            }
        }

        [Browsable(false)]
        public ICuiAcceleratorCollection ParentObject
        {
            get;set;
        }

        [Browsable(false)]
        public Key Key
        {
            get { return mKey; }
            set { mKey = value; }
        }

        [Browsable(false)]
        public Name OverrideName
        {
            get { return mOverrideName; }
            set { mOverrideName = value; }
        }

        [Browsable(false)]
        public Description Description
        {
            get { return mDecsription; }
            set { mDecsription = value; }
        }

        [Browsable(false)]
        public OverrideItem OverrideItemDown
        {
            get { return mOverrideItemDown; }
            set { mOverrideItemDown = value; }
        }

        [Browsable(false)]
        public OverrideItem OverrideItemUp
        {
            get { return mOverrideItemUp; }
            set { mOverrideItemUp = value; }
        }

        protected eAcceleratorStatus mAccStatus = eAcceleratorStatus.Active;

        /// <summary>
        /// Sets mName to "Override", the same string that merge tests on the other object's Name.
        /// </summary>
        public Override(Database db) : base(db)
        {
            mName = "Override";
        }

        /// <summary>
        /// Builds a default child of every kind, replacing any existing ones.
        /// </summary>
        public void init()
        {
            ModifiedRev = new ModifiedRev(this.Database);
            ModifiedRev.init();
            Key = new Key(this.Database);
            Key.init();
            OverrideName = new Name(this.Database);
            OverrideName.init();
            Description = new Description(this.Database);
            Description.init();
            OverrideItemDown =new OverrideItem(this.Database); 
            // KeyState is set before init; read uses the same "down"/"up" tags to choose which
            // slot a loaded item fills.
            OverrideItemDown.KeyState = "down";
            OverrideItemDown.init();

            OverrideItemUp = new OverrideItem(this.Database);
            OverrideItemUp.KeyState = "up";
            OverrideItemUp.init();
        }
        /// <summary>
        /// Loads this object from the filer's current node: base data first, then the UID
        /// attribute, then each known child element.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus stts = FilerStatus.kOk;
            // A failed base read stops loading at once and returns that status.
            if ((stts = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return stts;
            }

            // Get the Id
            //
            Node myhead = filer.CurrentNode;
            UID = myhead.getAttribute(@"UID", (string)null);

            // Go down a level to load the children.
            // 
            Node childNode = filer.seekChild(1);
            // With no child elements, this returns the filer status at once and skips the
            // seekOwner call at the end.
            if (childNode == null)
                return filer.Status;

            while (childNode != null)
            {
                // Each child is read into a new object and then assigned, replacing what init or
                // an earlier element of the same name set; unknown element names are skipped.
                switch (childNode.Name)
                {
                    case "ModifiedRev":
                        {
                            ModifiedRev tmpModifiedRev = new ModifiedRev(this.Database);
                            tmpModifiedRev.read(filer, cc);
                            ModifiedRev = tmpModifiedRev;
                            break;
                        }
                    case "Key":
                        {
                            Key tmpKey = new Key(this.Database);
                            tmpKey.read(filer, cc);
                            Key = tmpKey;
                            break;
                        }
                    case "Name":
                        {
                            Name tmpName = new Name(this.Database);
                            tmpName.read(filer, cc);
                            OverrideName= tmpName;
                            break;
                        }
                    case "Description":
                        {
                            Description tmpDescript = new Description(this.Database);
                            tmpDescript.read(filer, cc);
                            Description = tmpDescript;
                            break;
                        }
                    case "OverrideItem":
                        {
                            OverrideItem tmpOverrideItem = new OverrideItem(this.Database);
                            tmpOverrideItem.read(filer, cc);
                            // The item's own KeyState decides its slot; an item tagged neither
                            // "down" nor "up" is dropped, and a second "down" item replaces the
                            // first.
                            if (tmpOverrideItem.KeyState == "down" )
                                OverrideItemDown = tmpOverrideItem;
                            else if (tmpOverrideItem.KeyState == "up")
                                OverrideItemUp = tmpOverrideItem;
                            break;
                        }
                    default:
                        break;
                }
                // nextNode moves to the next sibling; null ends the loop.
                childNode = filer.nextNode();
            }

            // Returns the filer to the owner level that seekChild left, so the caller keeps
            // reading siblings of this node.
            filer.seekOwner();
            return filer.Status;
        }
        /// <summary>
        /// Writes an "Override" element holding the UID attribute and then its children in a fixed
        /// order: ModifiedRev, Key, Name, Description, the down item, the up item.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Create our element.
            //
            Node nodeMyself = filer.createAndAddNode("Override", false);
            // The UID attribute is written only when set, and read gets null back when it is
            // absent.
            if(UID != null)
            {
                nodeMyself.setAttribute("UID", (string)null, UID);
            }

            // Making the new node current puts every child written below inside it.
            filer.CurrentNode = nodeMyself;
            // When no revision exists, a new uninitialised one is assigned to mModifiedRev before
            // the guarded write below.
            if(ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(this.Database);
            }

            if (ModifiedRev != null)
            {
                ModifiedRev.write(filer);
            }

            // Other children are optional; a null child is simply left out of the output.
            if (Key!=null)
            {
                Key.write(filer);
            }

            if (OverrideName != null)
            {
                OverrideName.write(filer);
            }

            if(Description != null)
            {
                Description.write(filer);
            }

            if (OverrideItemDown!=null)
            {
                OverrideItemDown.write(filer);
            }

            if (OverrideItemUp!=null)
            {
                OverrideItemUp.write(filer);
            }

            // Moves back to the parent node; the method returns kOk whatever the children's write
            // calls returned.
            filer.seekOwner();
            return FilerStatus.kOk;
        }
        /// <summary>
        /// Builds a new Override bound to the given database and fills it by copyFrom, which clones
        /// each child into that database.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            var target = new Override(db);
            target.copyFrom(this);
            return target;
        }
        /// <summary>
        /// Copies UID and clones every non-null child of the source into this database; children
        /// the source lacks keep their current values here. The base copy is called with true, and
        /// a false result skips all of this and returns false.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc,bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc,true))
            {
                Override otherObj = cuiObjSrc as Override;
                UID = otherObj.UID;
                if (otherObj.ModifiedRev != null)
                    ModifiedRev = otherObj.ModifiedRev.clone(this.Database) as ModifiedRev;
                if (otherObj.Key != null)
                    Key = otherObj.Key.clone(this.Database) as Key;
                if (otherObj.OverrideName != null)
                    OverrideName = otherObj.OverrideName.clone(this.Database) as Name;
                if (otherObj.Description != null)
                    Description = otherObj.Description.clone(this.Database) as Description;
                if (otherObj.OverrideItemDown != null)
                    OverrideItemDown = otherObj.OverrideItemDown.clone(this.Database) as OverrideItem;
                if (otherObj.OverrideItemUp != null)
                    OverrideItemUp = otherObj.OverrideItemUp.clone(this.Database) as OverrideItem;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Merges only with another Override. The Key merge decides the outcome, and the other
        /// children are taken from the incoming object only when the key result is kOverrided.
        /// </summary>
        public override eMergeResult merge(CuiObject cuiObj, MergeContext mctx)
        {
            eMergeResult eRes = eMergeResult.kNotSupportMerge;
            if (cuiObj.Name == "Override")
            {
                Override othOverride = cuiObj as Override;
                eRes = this.Key.merge(othOverride.Key, mctx);
                if (eRes == eMergeResult.kOverrided)
                {
                    eMergeControl enRes = eMergeControl.kContinueMerge;
                    if (mctx != null)
                    {
                        // A merge context may stop the copy; with no context the merge always
                        // continues.
                        enRes = mctx.continueMerge(eRes, null, this, null, cuiObj);
                    }

                    if (enRes == eMergeControl.kContinueMerge)
                    {
                        // Name, description and both items are replaced by clones when present on
                        // the other object; UID and ModifiedRev are not touched, and Key was
                        // already handled by Key.merge.
                        if (othOverride.OverrideName != null)
                            OverrideName =
                                othOverride.OverrideName.clone(this.Database)as Name;
                        if (othOverride.Description != null)
                            Description =
                                othOverride.Description.clone(this.Database) as Description;
                        if (othOverride.OverrideItemDown != null)
                            OverrideItemDown =
                                othOverride.OverrideItemDown.clone(this.Database) as OverrideItem;
                        if (othOverride.OverrideItemUp != null)
                            OverrideItemUp =
                                othOverride.OverrideItemUp.clone(this.Database) as OverrideItem;
                    }//if continue merge
                    
                }
            }
            // Returns the Key merge result, or kNotSupportMerge when the other object is not named
            // "Override".
            return eRes;
        }
        /// <summary>
        /// The context menu for an override offers only a delete command bound to this object.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            DeleteMenuCmd newCmd = new DeleteMenuCmd(this);

            cmds.Add(newCmd);
        }
        /// <summary>
        /// Drag-and-drop sibling test: MenuMacro and Override objects count as siblings, any other
        /// type does not.
        /// </summary>
        public override bool isBrother(CuiObject dragObj)
        {
            if (dragObj is MenuMacro || dragObj is Override)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Table from stored key code strings to the labels shown in the grid; the empty code maps
        /// to the empty label. MainKeyProp scans it by key in its getter and by label in its
        /// setter, so the case-insensitive comparer affects only indexer lookups, which this class
        /// does not make.
        /// </summary>
        public static Dictionary<string, string> Override_Key
                            = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                            {
                                {"", ""},
                                {"0x1", "SHIFT+ESCAPE"},
                                {"0x2", "SHIFT+1"},
                                {"0x3", "SHIFT+2"},
                                {"0x4", "SHIFT+3"},
                                {"0x5", "SHIFT+4"},
                                {"0x6", "SHIFT+5"},
                                {"0x7", "SHIFT+6"},
                                {"0x8", "SHIFT+7"},
                                {"0x9", "SHIFT+8"},
                                {"0xA", "SHIFT+9"},
                                {"0xB", "SHIFT+0"},
                                {"0xC", "SHIFT+-"},
                                {"0xD", "SHIFT+="},
                                {"0x10", "SHIFT+Q"},
                                {"0x11", "SHIFT+W"},
                                {"0x12", "SHIFT+E"},
                                {"0x13", "SHIFT+R"},
                                {"0x14", "SHIFT+T"},
                                {"0x15", "SHIFT+Y"},
                                {"0x16", "SHIFT+U"},
                                {"0x17", "SHIFT+I"},
                                {"0x18", "SHIFT+O"},
                                {"0x19", "SHIFT+P"},
                                {"0x1A", "SHIFT+["},
                                {"0x1B", "SHIFT+]"},
                                {"0x1E", "SHIFT+A"},
                                {"0x1F", "SHIFT+S"},
                                {"0x20", "SHIFT+D"},
                                {"0x21", "SHIFT+F"},
                                {"0x22", "SHIFT+G"},
                                {"0x23", "SHIFT+H"},
                                {"0x24", "SHIFT+J"},
                                {"0x25", "SHIFT+K"},
                                {"0x26", "SHIFT+L"},
                                {"0x27", "SHIFT+;"},
                                {"0x28", "SHIFT+\'"},
                                {"0x29", "SHIFT+`"},
                                {"0x2A", "SHIFT"},
                                    {"0x2B", "SHIFT+\\"},
                                    {"0x2C", "SHIFT+Z"},
                                    {"0x2D", "SHIFT+X"},
                                    {"0x2E", "SHIFT+C"},
                                    {"0x2F", "SHIFT+V"},
                                    {"0x30", "SHIFT+B"},
                                    {"0x31", "SHIFT+N"},
                                    {"0x32", "SHIFT+M"},
                                    {"0x33", "SHIFT+,"},
                                    {"0x34", "SHIFT+."},
                                    {"0x35", "SHIFT+/"},
                                    {"0x3B", "F1"},
                                    {"0x3C", "F2"},
                                    {"0x3D", "F3"},
                                    {"0x3E", "F4"},
                                    {"0x3F", "F5"},
                                    {"0x40", "F6"},
                                    {"0x41", "F7"},
                                    {"0x42", "F8"},
                                    {"0x43", "F9"},
                                    {"0x44", "F10"},
                                    {"0x45", "PAUSE"},
                                    {"0x46", "SCROLL LOCK"},
                                    {"0x47", "SHIFT+NUMPAD7"},
                                    {"0x48", "SHIFT+NUMPAD8"},
                                    {"0x49", "SHIFT+NUMPAD9"},
                                    {"0x4B", "SHIFT+NUMPAD4"},
                                    {"0x4C", "SHIFT+NUMPAD5"},
                                    {"0x4D", "SHIFT+NUMPAD6"},
                                    {"0x4F", "SHIFT+NUMPAD1"},
                                    {"0x50", "SHIFT+NUMPAD2"},
                                    {"0x51", "SHIFT+NUMPAD3"},
                                    {"0x52", "SHIFT+NUMPAD0"},
                                    {"0x53", "SHIFT+NUMPADEL"},
                                    {"0x57", "F11"},
                                    {"0x58", "F12"}
                            };
    }
}
