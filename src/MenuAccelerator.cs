/*
 * Models one shortcut-key entry in a customization tree. It owns an Accelerator child and a
 * ModifiedRev child, and stores them as a "MenuAccelerator" node with a UID attribute. It also
 * supports comparing, deep cloning, cloning with a new UID, and merging. Most of its grid
 * properties forward to a MenuMacro. That macro is found lazily from the database through the ID
 * at Accelerator.MenuItem.MacroRef, then cached. Key text set through MainKeyProp is upper-cased,
 * split into modifiers and main key, and checked against fixed per-modifier key tables. Rejected
 * text shows a message box and leaves the KeyCombo unchanged. Accelerator stays null until init,
 * read or a copy fills it, and until then every key property returns null or does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
namespace RaltaRen
{
    public class MenuAccelerator : CuiObject, ICuiTreeNode, ICuiData,ICuiAccelerator
    {
        /// <summary>
        /// Holds the KeyCombo and the MenuItem that the key and element-ID properties read through.
        /// While it is null those properties return null and setters return early.
        /// </summary>
        protected Accelerator mAccelerator;
        /// <summary>
        /// Cache filled by GetMenuMacro on the first lookup that succeeds, and not looked up again
        /// afterwards. copyFrom and wcopyFrom do not copy it, so a copy finds its own macro through
        /// its own Accelerator.
        /// </summary>
        protected MenuMacro mMenuMarco;
        [Browsable(false)]
        public Accelerator Accelerator { get => mAccelerator; set => mAccelerator = value; }
        /// <summary>
        /// Starts as Active and is only touched through StatusProp. read, write, compare and the
        /// copy methods never handle it, so it exists only in memory.
        /// </summary>
        protected eAcceleratorStatus mAccStatus = eAcceleratorStatus.Active;
        

        /// <summary>
        /// compare and merge both check this name, so it must stay exactly "MenuAccelerator" for
        /// those methods to treat the object as this kind.
        /// </summary>
        public MenuAccelerator(Database db):base(db)
        {
            mName = "MenuAccelerator";
        }
        //可与MenuMacro节点和MenuAccelerator节点同级
        public override bool isBrother(CuiObject dragObj)
        {
            // A dragged MenuMacro or MenuAccelerator may sit at the same level as this node; any
            // other object type is refused.
            if(dragObj is MenuMacro || dragObj is MenuAccelerator)
            {
                return true;
            }
            return false;
        }
        public void init()
        {
            // Builds a new UID from the "ID_MA_" prefix plus a random part; wcopyFrom uses the
            // same prefix when it renews a copy's UID.
            UID = "ID_MA_"+CuiRandom.GetRandom(5,true);
            ModifiedRev = new ModifiedRev(Database);
            ModifiedRev.init();
            // Without this step mAccelerator stays null, and MainKeyProp's getter and setter do
            // nothing.
            Accelerator = new Accelerator(Database);
            Accelerator.init();
        }

        public  override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus rs;
            // The base class reads the shared part first; any status other than kOk stops the read
            // before the UID or children are touched.
            if((rs=base.read(filer,cc))!= FilerStatus.kOk)
            {
                return rs;
            }
            //----------属性--------------
            mUID = filer.CurrentNode.getAttribute("UID", null);
            //----------子节点------------
            var subNode = filer.seekChild(1);
            // A node without children returns the filer status at once, leaving Accelerator and
            // ModifiedRev as they were.
            if (subNode == null) return filer.Status;
            // Walks the sibling child nodes and ignores unknown names. If ModifiedRev or
            // Accelerator appears twice, the later node replaces the earlier one.
            while (subNode != null )
            {
                if(subNode.Name == "ModifiedRev")
                {
                    mModifiedRev = new ModifiedRev(Database);
                    // Each child reads its own subtree; a failing child status is passed straight
                    // back to the caller.
                    if((rs=mModifiedRev.read(filer,cc))!= FilerStatus.kOk)
                    {
                        return rs;
                    }
                }
                else if(subNode.Name == "Accelerator")
                {
                    mAccelerator = new Accelerator(Database);
                    if((rs=mAccelerator.read(filer,cc))!= FilerStatus.kOk)
                    {
                        return rs;
                    }
                }
                subNode = filer.nextNode();
            }
            // Moves the filer back up from the child level before reporting success.
            filer.seekOwner();
            return FilerStatus.kOk;
        }
        
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Creates the element and makes it the current node, so the children written below
            // become nested inside it.
            var subNode = filer.createAndAddNode("MenuAccelerator", false);
            subNode.setAttribute("UID", null, mUID);
            filer.CurrentNode = subNode;
            // A missing ModifiedRev is created empty here, so the written element always contains
            // one.
            if (ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(Database);
            }
            if (mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }
            // Children are written as ModifiedRev then Accelerator; read accepts them in either
            // order. A null Accelerator is simply left out.
            if (mAccelerator != null)
            {
                mAccelerator.write(filer);
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }
        
        /// <summary>
        /// Two objects count as equal when the names match, the source is a MenuAccelerator, and
        /// the Accelerators match or are both null. UID, ModifiedRev and status are not compared,
        /// so a wclone with a new UID can still compare equal.
        /// </summary>
        public override bool compare(CuiObject cuiObjSrc)
        {
            if (cuiObjSrc == null) return false;
            if (mName != cuiObjSrc.Name) return false;
            MenuAccelerator srcObj = cuiObjSrc as MenuAccelerator;
            if (srcObj == null) return false;
            // When this side has an Accelerator, its compare decides, even against a null source
            // Accelerator. When this side has none, the source must have none either.
            if ((Accelerator != null && !Accelerator.compare(srcObj.Accelerator)) || (Accelerator == null && srcObj.Accelerator != null))
                return false;
            return true;
        }
        
        /// <summary>
        /// Full copy into the target database, including the same UID; use wclone to get a copy
        /// with a new UID.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            MenuAccelerator ret = new MenuAccelerator(db);
            ret.copyFrom(this);
            return ret;
        }
        
        /// <summary>
        /// bCopySubNode is not used; children are always deep-cloned into this object's Database. A
        /// null child on the source leaves this object's current child in place rather than
        /// clearing it.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if(base.copyFrom(cuiObjSrc))
            {
                MenuAccelerator srcObj = cuiObjSrc as MenuAccelerator;
                UID = srcObj.UID;
                if(srcObj.ModifiedRev != null)
                {
                    ModifiedRev = srcObj.ModifiedRev.clone(Database) as ModifiedRev;
                }
                if(srcObj.Accelerator != null)
                {
                    Accelerator = srcObj.Accelerator.clone(Database) as Accelerator;
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Like clone, but it goes through wcopyFrom, so the result gets a new UID and wclone'd
        /// children.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            MenuAccelerator ret = new MenuAccelerator(db);
            ret.wcopyFrom(this);
            return ret;
        }
        
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if(base.wcopyFrom(cuiObjSrc))
            {
                MenuAccelerator srcObj = cuiObjSrc as MenuAccelerator;
                //UID　加前缀
                UID = "ID_MA_" + CuiRandom.GetRandom(5, true);
                if (srcObj.ModifiedRev != null)
                {
                    ModifiedRev = srcObj.ModifiedRev.wclone(Database) as ModifiedRev;
                }
                if(srcObj.Accelerator != null)
                {
                    Accelerator = srcObj.Accelerator.wclone(Database) as Accelerator;
                }
                // Needs the Accelerator assigned just above. NameProp's setter writes through
                // GetMenuMacro, which follows this object's new Accelerator to find the macro;
                // with no macro reachable, the name is dropped.
                if(srcObj.NameProp != null)
                {
                    NameProp = srcObj.NameProp;
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Only a node named "MenuAccelerator" is merged; any other name gives kNotSupportMerge.
        /// The Accelerators are merged first, and the result is returned unchanged. Only when it is
        /// kOverrided is the whole Accelerator replaced by a clone of the source's.
        /// </summary>
        public override eMergeResult merge(CuiObject cuiObj, MergeContext mctx)
        {
            eMergeResult mergeRet = eMergeResult.kNotSupportMerge;
            if(cuiObj.Name == "MenuAccelerator")
            {
                MenuAccelerator srcObj = cuiObj as MenuAccelerator;
                // mAccelerator is dereferenced without a check, so it must be set before merge is
                // called.
                if((mergeRet=(mAccelerator.merge(srcObj.mAccelerator,mctx)))==eMergeResult.kOverrided)
                {
                    eMergeControl ctl = eMergeControl.kContinueMerge;
                    if(mctx != null)
                    {
                        // With no MergeContext the merge always goes on; otherwise the context may
                        // stop the replacement below.
                        ctl = mctx.continueMerge(mergeRet, null, this, null, cuiObj);
                    }
                    if (ctl == eMergeControl.kContinueMerge)
                    {
                        if(srcObj.mAccelerator != null)
                        {
                            mAccelerator = srcObj.mAccelerator.clone(Database) as Accelerator;
                        }
                    }
                }
            }
            return mergeRet;
        }
        
        /// <summary>
        /// The only menu command this node offers is delete.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            //删除菜单
            DeleteMenuCmd cmd = new DeleteMenuCmd(this);
            cmds.Add(cmd);
        }

        //设置加速器的KeyCombo属性
        public bool parseAccelFVirt(string strAccelFVirt)
        {
            // Parses text of the form CONTROL+SHIFT+"K" into the KeyCombo. The split gives
            // CONTROL, SHIFT and "K", which produce accKeys CTRL+SHIFT and key K. No table check
            // is done, modifier order is kept as written, and bUseVirtual is not changed.
            // Accelerator and its KeyCombo must exist.
            if (string.IsNullOrEmpty(strAccelFVirt))
                return false;
            string[] arrStr = strAccelFVirt.Split('+');
            if (arrStr == null || arrStr.Length < 1)
                return false;

            string accKeys = string.Empty;
            string key = string.Empty;
            foreach (string str in arrStr)
            {
                // Empty pieces, as from a doubled "++", are skipped.
                if (string.IsNullOrEmpty(str))
                    continue;

                // Modifier names are matched without regard to case, using the invariant culture,
                // so "control" and "Control" both map to CTRL.
                if (string.Compare(str, "CONTROL", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    accKeys += "+CTRL";
                }
                else if (string.Compare(str, "SHIFT", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    accKeys += "+SHIFT";
                }
                else if (string.Compare(str, "ALT", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    accKeys += "+ALT";
                }
                else
                {
                    //发现一个双引号以后，其后面的字符串便是键，中间不可能再出现修饰键
                    if (str.Substring(0, 1) == "\"")
                    {
                        // Only a token starting with a double quote is taken as the key; unquoted
                        // tokens that are not modifiers are ignored. If several quoted tokens
                        // appear, the last one wins.
                        key = str;
                        key = key.TrimStart('"');
                        key = key.TrimEnd('"');
                    }
                }
            }
            // Each modifier was added with a leading '+', so "+CTRL+SHIFT" becomes "CTRL+SHIFT"
            // here.
            accKeys = accKeys.TrimStart('+');
            accKeys = accKeys.TrimEnd('+');
            if (string.IsNullOrEmpty(accKeys))
            {
                // "NONE" is the same marker MainKeyProp writes and checks for when there are no
                // modifiers.
                Accelerator.KeyCombo.accKeys = "NONE";
            }
            else
            {
                Accelerator.KeyCombo.accKeys = accKeys;
            }
            // Written even when no quoted token was found, which leaves AccelChar empty.
            Accelerator.KeyCombo.AccelChar = key;
            return true;
        }
        //属性
        [Browsable(true), CuiPropertyCategroy("IDPC_COMMON_NAME"), CuiPropertyDisplayName("RaltaRen_PropName_DisplayName"), CuiPropertyDescription("RaltaRen_PopMenuItem_PropName_Description")]
        public override string PropName
        {
            // Reads the macro's PropCommandName; returns null when no macro can be reached through
            // the element ID.
            get
            {
                GetMenuMacro();
                if(mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropCommandName;
            }
            set
            {
                // With no macro reachable, the new value is dropped without notice.
                GetMenuMacro();
                if(mMenuMarco != null)
                {
                    mMenuMarco.PropCommandName = value;
                }
            }
        }
        [CuiPropertyCategroy("IDPC_COMMAND_NAME"), CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName"), CuiPropertyDescription("RaltaRen_MenuMacro_PropDescription_Description")]
        public string PropDescription
        {
            // Like the other Prop* forwarders below, this finds the macro lazily and returns null,
            // or drops a set value, when there is none.
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropDescription;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropDescription = value;
                }
            }
        }
        [Browsable(false), CuiPropertyCategroy("IDPC_COMMAND_NAME"), CuiPropertyDisplayName("RaltaRen_PropExtendedHelpFile_DisplayName"), CuiPropertyDescription("RaltaRen_ButtonItem_PropExtendedHelpFile_Description")]
        public string PropExtendedHelpFile
        {
            // Browsable(false) hides this forwarder from the property grid, but code can still
            // read and write it.
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropExtendedHelpFile;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropExtendedHelpFile = value;
                }
            }
        }
        [CuiPropertyCategroy("IDPC_COMMAND_NAME"), CuiPropertyDisplayName("RaltaRen_PropCommandDisplayName_DisplayName"), CuiPropertyDescription("RaltaRen_ToolbarButton_PropCommandDisplayName_Description")]
        public string PropCommandDisplayName
        {
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropCommandDisplayName;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropCommandDisplayName = value;
                }
            }
        }
        [CuiPropertyCategroy("IDPC_COMMAND_NAME"), CuiPropertyDisplayName("RaltaRen_PropMacro_DisplayName"), CuiPropertyDescription("RaltaRen_ButtonItem_PropMacro_Description"), Editor(typeof(CuiLongStringEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        public string PropMacro
        {
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropMacro;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropMacro = value;
                }
            }
        }
        [CuiPropertyCategroy("IDPC_COMMAND_NAME"), CuiPropertyDisplayName("RaltaRen_PropLabel_DisplayName"), CuiPropertyDescription("RaltaRen_ButtonItem_PropLabel_Description")]
        [Editor(typeof(CuiLabelEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        [ReadOnly(true)]
        public string PropLabel
        {
            // ReadOnly(true) only blocks editing in the property grid; the setter still forwards
            // to the macro when code calls it.
            get
            {
                GetMenuMacro();
                if (mMenuMarco == null)
                {
                    return null;
                }
                return mMenuMarco.PropLabel;
            }
            set
            {
                GetMenuMacro();
                if (mMenuMarco != null)
                {
                    mMenuMarco.PropLabel = value;
                }
            }
        }
        [CuiPropertyCategroy("IDPC_ACCESS_NAME"), CuiPropertyDisplayName("RaltaRen_PropKey_DisplayName"), CuiPropertyDescription("RaltaRen_MenuAccelerator_PropKey_Description"), Editor(typeof(CuiAcceleratorEditAttribute), typeof(System.Drawing.Design.UITypeEditor))]
        public string PropKeytip
        {
            // The property-grid view of MainKeyProp, edited through the accelerator editor; it
            // adds no logic of its own.
            get { return MainKeyProp; }
            set
            {
                MainKeyProp = value;
            }
        }
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_MenuMacro_PropElementID_Description")]
        [Browsable(true)]
        public override string PropElementID
        {
            // Follows Accelerator, then MenuItem, then MacroRef, and returns null at the first
            // missing link. This ID is the key GetMenuMacro uses to look up the macro.
            get
            {
                if(mAccelerator == null)
                {
                    return null;
                }
                MenuItem menuItem = mAccelerator.MenuItem;
                if(menuItem == null)
                {
                    return null;
                }
                MacroRef macroRef = menuItem.MacroRef;
                if(macroRef == null)
                {
                    return null;
                }
                return macroRef.MenuMacroID;
            }
        }
        private void GetMenuMacro()
        {
            // Once a macro is cached, later calls return at once.
            if(mMenuMarco != null)
            {
                return;
            }
            string menuMarkoID = PropElementID;
            if(menuMarkoID == null)
            {
                return;
            }
            Database db = Database;
            if(db == null)
            {
                return;
            }
            // If the lookup gives null, nothing is cached and the next property access tries
            // again.
            mMenuMarco = db.GetMenuMarco(menuMarkoID);
        }
        //接口
        #region ICuiTreeNode
        [Browsable(false)]
        public bool HasSubNode { get { return false; } }
        /// <summary>
        /// A leaf node: it reports no children, and SubNodeList is null, not an empty list.
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount { get { return 0; } }
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList { get { return null; } }
        #endregion
        #region ICuiData
        /// <summary>
        /// Always true, so the property grid is shown for this node.
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible { get => true; }
        #endregion
        /*======================ICuiAccelerator=====================================================*/
        //【属性】
        [System.ComponentModel.Browsable(false)]
        public eAcceleratorStatus StatusProp
        {
            // Reads and writes the in-memory status field only.
            set
            {
                mAccStatus = value;
            }
            get
            {
                return mAccStatus;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string NameProp
        {
            // Alias for PropName, so both read and write the macro's command name.
            set
            {
                PropName = value;
            }
            get
            {
                return PropName;
            }
        }


        //数字键
        private static string[] sArr0_9 = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

        //字母键
        private static string[] sArrA_Z = new string[]
            {
            "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K",
            "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V",
            "W", "X", "Y", "Z"
            };

        //数字键盘的0-9 
        private static string[] sArrNum0_9 = new string[]
            {
            "NUMPAD0", "NUMPAD1", "NUMPAD2",
            "NUMPAD3",  "NUMPAD4", "NUMPAD5",
            "NUMPAD6", "NUMPAD7", "NUMPAD8",
            "NUMPAD9"
            };
        //功能键
        private static string[] sArrF1_F12 = new string[]
            {
            "F1", "F2", "F3", "F4", "F5", "F6",
            "F7", "F8", "F9", "F10", "F11", "F12"
            };

        //特殊键
        private static string[] sArrSpecialKey = new string[]
            {
            "LEFT", "RIGHT", "UP", "DOWN", "INSERT",
            "HOME", "PAGE UP", "DELETE", "END", "PAGE DOWN"
            };
        /// <summary>
        /// Holds the only key accepted in the NONE table besides F1 to F12. All the key tables are
        /// matched exactly and are case-sensitive, so input must be upper-cased first. "PAGE UP"
        /// and "PAGE DOWN" contain a space.
        /// </summary>
        private static string[] sArrEsc = new string[]
        {
          "ESCAPE"
        };

        //判断是否是虚拟键：F1-F12、小键盘0-9、特殊键和ESCAPE
        private bool IsVirtualKey(string sKey)
        {
            // Function keys, numpad keys, the special keys and ESCAPE count as virtual and go to
            // VirtualChar. Digits and letters do not, and go to AccelChar.
            if (string.IsNullOrEmpty(sKey))
                return false;
            if (sArrF1_F12.Contains(sKey) || sArrNum0_9.Contains(sKey) ||
                sArrSpecialKey.Contains(sKey) || sArrEsc.Contains(sKey))
                return true;
            return false;
        }

        //格式化第一个修饰键
        private string FormatFirstKey(string sFirstKey)
        {
            // Puts modifier combinations into one fixed order: ALT+CTRL becomes CTRL+ALT, and any
            // order of all three becomes CTRL+SHIFT+ALT. Other text, such as SHIFT+ALT or
            // CTRL+CTRL, passes through unchanged and is later rejected, since no table exists for
            // it.
            if (string.IsNullOrEmpty(sFirstKey))
                return sFirstKey;
            //转成ZWCAD的要求
            if (sFirstKey == "CTRL+ALT" || sFirstKey == "ALT+CTRL")
                return "CTRL+ALT";
            else if (sFirstKey == "CTRL+SHIFT" || sFirstKey == "SHIFT+CTRL")
                return "CTRL+SHIFT";
            else if (sFirstKey == "CTRL+SHIFT+ALT" || sFirstKey == "CTRL+ALT+SHIFT" || sFirstKey == "SHIFT+CTRL+ALT"
                || sFirstKey == "SHIFT+ALT+CTRL" || sFirstKey == "ALT+SHIFT+CTRL" || sFirstKey == "ALT+CTRL+SHIFT")
                return "CTRL+SHIFT+ALT";
            return sFirstKey;
        }

        //ZWCAD的快捷键要求.
        private bool IsValidAcceleratorKey(string sFirstKey, string sSecondKey)
        {
            // CTRL alone allows digits, letters, numpad, special keys and most F keys. F1, F4, F6
            // and F10 are excluded, so CTRL+F4 fails while CTRL+F5 passes.
            if (sFirstKey == "CTRL")
            {
                //0-9都可以
                if (sArr0_9.Contains(sSecondKey))//数字键 0-9
                    return true;
                if (sArrA_Z.Contains(sSecondKey))//字母键 A-Z
                    return true;
                if (sArrNum0_9.Contains(sSecondKey)) //小键盘 0-9
                    return true;
                if (sArrSpecialKey.Contains(sSecondKey))//特殊键
                    return true;
                // sArrF1_F12 contains only F1 to F12, so what remains after the four exclusions is
                // F2, F3, F5, F7, F8, F9, F11 and F12.
                if (sArrF1_F12.Contains(sSecondKey) && sSecondKey != "F1" && sSecondKey != "F4" && sSecondKey != "F6" && sSecondKey !="F10" ) //功能键 F2,F3,F5,F7,F8,F9,F11,F12。
                    return true;
            }
            else if (sFirstKey == "ALT")
            {
                //只有一个数字小键盘。
                if (sArrNum0_9.Contains(sSecondKey))
                    return true;
            }
            else if (sFirstKey == "SHIFT")
            {
                //数字
                if (sArr0_9.Contains(sSecondKey))
                    return true;
                //字母
                if (sArrA_Z.Contains(sSecondKey))
                    return true;
                //功能键
                if (sArrF1_F12.Contains(sSecondKey))
                    return true;
                //小键盘不支持。
            }
            else if (sFirstKey == "CTRL+ALT")
            {
                //数字
                if (sArr0_9.Contains(sSecondKey))
                    return true;
                //字母
                if (sArrA_Z.Contains(sSecondKey))
                    return true;
                //小数字键盘
                if (sArrNum0_9.Contains(sSecondKey))
                    return true;
                //功能键
                if (sArrF1_F12.Contains(sSecondKey))
                    return true;
                //特殊键，DELETE除外
                if (sArrSpecialKey.Contains(sSecondKey) && sSecondKey != "DELETE")
                    return true;
            }
            else if (sFirstKey == "CTRL+SHIFT")
            {
                //功能键
                if (sArrF1_F12.Contains(sSecondKey))
                    return true;
                // CTRL+SHIFT allows F keys, special keys, letters and digits, but not numpad keys
                // or ESCAPE.
                if (sArrSpecialKey.Contains(sSecondKey))
                    return true;
                //字母
                if (sArrA_Z.Contains(sSecondKey))
                    return true;
                // Digit 0 is excluded, so CTRL+SHIFT+0 fails while CTRL+SHIFT+1 passes.
                if (sArr0_9.Contains(sSecondKey)&& sSecondKey != "0")
                    return true;
            }
            else if (sFirstKey == "CTRL+SHIFT+ALT")
            {
                //0-9都可以
                if (sArr0_9.Contains(sSecondKey))//数字键 0-9
                    return true;
                // CTRL+SHIFT+ALT allows every table except ESCAPE.
                if (sArrA_Z.Contains(sSecondKey))//字母键 A-Z
                    return true;
                if (sArrNum0_9.Contains(sSecondKey)) //小键盘 0-9
                    return true;
                if (sArrF1_F12.Contains(sSecondKey) ) //功能键 全部12个F-keys
                    return true;
                if (sArrSpecialKey.Contains(sSecondKey))
                    return true;
            }
            else if (sFirstKey == "NONE")
            {
                //功能键 
                if (sArrF1_F12.Contains(sSecondKey))
                    return true;
                // With no modifier, only F1 to F12 and ESCAPE are accepted, so a bare "A" fails.
                if (sArrEsc.Contains(sSecondKey))
                    return true;
            }
            // An unknown modifier string, or a main key in no table, ends up here as invalid.
            return false;
        }

        //快捷键
        [Browsable(false)]
        public string MainKeyProp
        {
            get
            {
                // Builds text in the same form the setter parses. For example, accKeys CTRL+SHIFT
                // with AccelChar K gives "CTRL+SHIFT+K", and accKeys NONE with VirtualChar F5
                // gives "F5".
                if(mAccelerator == null)
                {
                    return null;
                }
                KeyCombo keyCombo = mAccelerator.KeyCombo;
                if(keyCombo == null)
                {
                    return null;
                }
                string ret = "";
                //获取主键
                if (keyCombo.bUseVirtual)
                {
                    // bUseVirtual picks which of the two stored key fields is current; the other
                    // may still hold an older value.
                    ret = keyCombo.VirtualChar;
                }
                else
                {
                    ret = keyCombo.AccelChar;
                }
                string strAccelFVirt = ret;
                //获取组合键
                if (!string.IsNullOrEmpty(keyCombo.accKeys)&& keyCombo.accKeys.CompareTo("NONE") != 0)
                {
                    // An empty accKeys or "NONE" means no modifier prefix is added.
                    strAccelFVirt = keyCombo.accKeys + "+" + strAccelFVirt;
                }
                return strAccelFVirt;
            }
            set
            {
                // Returns without change when there is no Accelerator or KeyCombo to write into.
                if(mAccelerator == null)
                {
                    return ;
                }
                KeyCombo keyCombo = mAccelerator.KeyCombo;
                if(keyCombo == null)
                {
                    return ;
                }
                string strAccelFVirt = value;

                //验证strAccelFVirt是否正确
                if (string.IsNullOrEmpty(strAccelFVirt))
                {
                    //删除关键字
                    keyCombo.bUseVirtual = false;
                    // Empty or null input clears the key and resets the modifiers to "NONE"; the
                    // table check is skipped in this case.
                    keyCombo.AccelChar = "";
                    keyCombo.accKeys = "NONE";
                    return;
                }

                // Upper-casing lets lower-case input match the upper-case key tables, so "ctrl+k"
                // is checked as "CTRL+K".
                strAccelFVirt = strAccelFVirt.ToUpper();

                // Splits at the last '+': "CTRL+SHIFT+K" gives the modifiers "CTRL+SHIFT" and the
                // key "K". Text with no '+' is a key with the modifier NONE. A trailing '+' leaves
                // an empty key, which no table accepts.
                int nPos = strAccelFVirt.LastIndexOf('+');
                string sFirstKey = "";//主关键字，第一个键
                if (nPos < 0)
                {
                    sFirstKey = "NONE";
                }
                else
                {
                    sFirstKey = strAccelFVirt.Substring(0, nPos);

                    //格式化行为键。
                    sFirstKey = FormatFirstKey(sFirstKey);
                    //得到第二个键
                    strAccelFVirt = strAccelFVirt.Substring(nPos + 1);
                }

                //判断是否符合ZWCAD要求
                if (!IsValidAcceleratorKey(sFirstKey, strAccelFVirt))
                {
                    // Rejected input shows a warning titled with the product name, or a fixed
                    // fallback, and returns. The KeyCombo is untouched, so the caller can only see
                    // the rejection by reading the value back.
                    string msg = DbResourceUtil.GetString("ID_DLG0001");//加速键不符合要求的提示
                    string cap = DbResourceUtil.GetOemProductName();
                    if(string.IsNullOrEmpty(cap))
                    {
                        cap = "ZALDELIX";
                    }
                    System.Windows.Forms.MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The modifiers are stored already normalised. Only the key field selected by
                // bUseVirtual is overwritten; the other keeps its old value.
                keyCombo.accKeys = sFirstKey;
                if (IsVirtualKey(strAccelFVirt))
                {
                    keyCombo.bUseVirtual = true;
                    keyCombo.VirtualChar = strAccelFVirt;
                }
                else
                {
                    keyCombo.bUseVirtual = false;
                    keyCombo.AccelChar = strAccelFVirt;
                }
            }
        }
        //类型
        [Browsable(false)]
        public eAcceleratorType TypeProp
        {
            get
            {
                // Always the accelerator-key type for this class.
                return eAcceleratorType.AcceleratorKey;
            }
        }
        //源(可选)
        [Browsable(false)]
        public string SourceProp
        {
            get
            {
                // The source is the database's menu group name; it is null when the database or
                // its MenuGroup is missing.
                Database db = Database;
                if(db == null)
                {
                    return null;
                }
                MenuGroup menuGroup = db.MenuGroup;
                if(menuGroup == null)
                {
                    return null;
                }
                return menuGroup.MenuGroupName;
            }
        }
        //父对象
        [Browsable(false)]
        public ICuiAcceleratorCollection ParentObject { set; get; }
    }
}
