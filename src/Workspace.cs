/*
 * Models one Workspace element of a CUI document. It holds display settings as string attributes
 * plus child parts for its name, description, modified revision, popup menu, toolbar, quick access
 * toolbar, WSESW and ribbon references. init builds a new workspace with default attributes, a
 * fresh UID and default children. read and write carry the same data to and from XML, handing each
 * child to its own class. copyFrom deep-copies and keeps the identifiers, while wcopyFrom
 * deep-copies with new UIDs for the workspace, its name and its description. The query methods
 * report visibility flags and map definition objects to this workspace's references.
 */
using System;
using System.Text;
using ZwXML;

namespace RaltaRen
{
    public class Workspace : CuiObject
    {
        /// <summary>
        /// The setter turns null or empty into "ignore" and the getter does the same for an empty
        /// field, so StartOn never reads as null or empty. ScrollBars, StatusBar, NavigationBar,
        /// MenuBar and LayoutModelTabs follow the same pattern with their own defaults.
        /// </summary>
        protected string mStartOn = "ignore";//StartOn
        public string StartOn
        {
            get
            {
                if (string.IsNullOrEmpty(mStartOn))
                {
                    return "ignore";
                }
                else
                {
                    return mStartOn;
                }
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mStartOn = "ignore";
                    return;
                }
                mStartOn = value;
            }
        }

        protected string mScrollBars = "ignore";//ScrollBars
        public string ScrollBars
        {
            get
            {
                if (string.IsNullOrEmpty(mScrollBars))
                {
                    return "ignore";
                }
                else
                {
                    return mScrollBars;
                }
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mScrollBars = "ignore";
                    return;
                }
                mScrollBars = value;
            }
        }

        /// <summary>
        /// Unlike the other display attributes, this one has no fallback: null stays null, and
        /// write then leaves the attribute out.
        /// </summary>
        protected string mScreenMenus;//ScreenMenus
        public string ScreenMenus
        {
            get
            {
                return mScreenMenus;
            }
            set
            {
                mScreenMenus = value;
            }
        }

        protected string mStatusBar = "ApplicationOnly";//StatusBar
        public string StatusBar
        {
            get
            {
                if (string.IsNullOrEmpty(mStatusBar))
                {
                    return "ApplicationOnly";
                }
                else
                {
                    return mStatusBar;
                }
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mStatusBar = "ApplicationOnly";
                    return;
                }
                mStatusBar = value;
            }
        }

        protected string mNavigationBar = "ignore";//NavigationBar
        public string NavigationBar
        {
            get
            {
                if (string.IsNullOrEmpty(mNavigationBar))
                {
                    return "ignore";
                }
                else
                {
                    return mNavigationBar;
                }
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mNavigationBar = "ignore";
                    return;
                }
                mNavigationBar = value;
            }
        }

        protected string mMenuBar = "off";//MenuBar
        public string MenuBar
        {
            get
            {
                if (string.IsNullOrEmpty(mMenuBar))
                {
                    return "off";
                }
                else
                {
                    return mMenuBar;
                }
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mMenuBar = "off";
                    return;
                }
                mMenuBar = value;
            }
        }

        protected string mLayoutModelTabs = "ignore";//LayoutModelTabs
        public string LayoutModelTabs
        {
            get
            {
                if (string.IsNullOrEmpty(mLayoutModelTabs))
                {
                    return "ignore";
                }
                else
                {
                    return mLayoutModelTabs;
                }
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mLayoutModelTabs = "ignore";
                    return;
                }
                mLayoutModelTabs = value;
            }
        }

        /// <summary>
        /// Only the getter substitutes a value: a null or empty field reads as "false", so write
        /// always emits this attribute.
        /// </summary>
        protected string mDefaultWorkspace;//DefaultWorkspace
        public string DefaultWorkspace
        {
            get
            {
                if (string.IsNullOrEmpty(mDefaultWorkspace))
                {
                    return "false";
                }
                else
                {
                    return mDefaultWorkspace;
                }
            }
            set
            {
                mDefaultWorkspace = value;
            }
        }

        /// <summary>
        /// The Name and Description children are created by init or read, and stay null on an
        /// object built by the constructor alone.
        /// </summary>
        protected Name mWorkspaceName;//Name
        public Name WorkspaceName
        {
            get { return mWorkspaceName; }
            set { mWorkspaceName = value; }
        }

        protected Description mDescription; //Description
        public Description Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        protected WSPopRoot mWSPopRoot;//WSPopRoot
        public WSPopRoot WSPopRoot
        {
            get { return mWSPopRoot; }
            set { mWSPopRoot = value; }
        }

        protected WSToolBarRoot mWSToolBarRoot;//WSToolBarRoot
        public WSToolBarRoot WSToolBarRoot
        {
            get { return mWSToolBarRoot; }
            set { mWSToolBarRoot = value; }
        }

        protected WSQuickAccessToolbarRoot mWSQuickAccessToolbarRoot;//WSQuickAccessToolbarRoot
        public WSQuickAccessToolbarRoot WSQuickAccessToolbarRoot
        {
            get { return mWSQuickAccessToolbarRoot; }
            set { mWSQuickAccessToolbarRoot = value; }
        }

        protected WSESWRoot mWSESWRoot;//WSESWRoot
        public WSESWRoot WSESWRoot
        {
            get { return mWSESWRoot; }
            set { mWSESWRoot = value; }
        }

        /// <summary>
        /// Has no setter; within this class it is assigned by init, read, copyFrom and wcopyFrom.
        /// </summary>
        protected WSRibbonRoot mWSRibbonRoot;
        public WSRibbonRoot RibbonRoot
        {
            get { return mWSRibbonRoot; }
        }

        /// <summary>
        /// Five rows, each a command name and a resource key. init turns each row into one WSESW
        /// entry, using the first column as CommandName and passing the second to
        /// DbResourceUtil.GetString for the entry's displayed name.
        /// </summary>
        private string[,] mStrInit = {      {"PROPERTIES","ID_WSESW06"},
                                            {"QuickCalc","ID_WSESW10"},
                                            {"TOOLPALETTES","ID_WSESW11"},
                                            {"RIBBON","ID_INFO3015"},
                                            {"COMMANDLINE","ID_WSESW16"}};//初始化值

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="db">所属数据库对象</param>
        public Workspace(Database db) : base(db)
        {
            mName = "Workspace";
        }

        /// <summary>
        /// 新增节点初始化
        /// </summary>
        public void init()
        {
            // The display attributes get the same defaults the property fallbacks use. ScreenMenus
            // has no fallback, yet it is set to "ignore" here.
            mStartOn = "ignore";
            mScrollBars = "ignore";
            mScreenMenus = "ignore";
            mStatusBar = "ApplicationOnly";
            mNavigationBar = "ignore";
            mMenuBar = "off";
            mLayoutModelTabs = "ignore";
            // A new UID with the ID_WS_ prefix. The name and description below get their own
            // prefixes through setUIDPrefix, which is called before their init.
            mUID = "ID_WS_" + CuiRandom.GetRandom(5, true);

            mModifiedRev = new ModifiedRev(Database);

            mWorkspaceName = new Name(Database);
            mDescription = new Description(Database);
            //添加子节点初始化
            if (mModifiedRev != null)
            {
                this.mModifiedRev.init();
            }
            if(mWorkspaceName != null)
            {
                mWorkspaceName.setUIDPrefix("ID_WS_NM_");
                mWorkspaceName.init();
            }

            if (mDescription != null)
            {
                mDescription.setUIDPrefix("ID_WS_DSCRP_");//节点为ID时可指定修改
                mDescription.init();
            }

            // The popup, toolbar and quick access roots start empty. Only the WSESW root is
            // filled, with one entry per mStrInit row in table order.
            mWSPopRoot = new WSPopRoot(Database);

            mWSToolBarRoot = new WSToolBarRoot(Database);

            mWSQuickAccessToolbarRoot = new WSQuickAccessToolbarRoot(Database);

            mWSESWRoot = new WSESWRoot(Database);
            if(mWSESWRoot != null)
            {
                mWSESWRoot.init();
                WSESW obj = null;
                for (int ii = 0; ii < mStrInit.GetLength(0); ii++)
                {
                    obj =new WSESW(Database);
                    obj.init();
                    obj.CommandName = mStrInit[ii, 0];
                    // Each new entry is initialised before its command name and display name are
                    // set, and is then appended using AddSubElement's default position.
                    obj.WSESWName.AbcText = DbResourceUtil.GetString(mStrInit[ii,1]);
                    mWSESWRoot.AddSubElement(obj);
                }
            }

            mWSRibbonRoot = new WSRibbonRoot(Database);
            if (mWSRibbonRoot != null)
            {
                mWSRibbonRoot.init();
            }
        }

        /// <summary>
        /// 从cui中读元素
        /// </summary>
        /// <param name="filer">对象</param>
        /// <param name="cc">转换过程中的上下文对象</param>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus kRt = FilerStatus.kOk;
            if ((kRt = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return kRt;
            }
             
            // Assigning through the setters means an attribute that is present but empty still
            // ends up as the property default.
            StartOn = filer.CurrentNode.getAttribute("StartOn", "ignore");//StartOn

            ScrollBars = filer.CurrentNode.getAttribute("ScrollBars", "ignore");//ScrollBars

            ScreenMenus = filer.CurrentNode.getAttribute("ScreenMenus", null);//ScreenMenus

            StatusBar = filer.CurrentNode.getAttribute("StatusBar", "ApplicationOnly");//StatusBar

            NavigationBar = filer.CurrentNode.getAttribute("NavigationBar", "ignore");//NavigationBar

            MenuBar = filer.CurrentNode.getAttribute("MenuBar", "off");//MenuBar

            LayoutModelTabs = filer.CurrentNode.getAttribute("LayoutModelTabs", "ignore");//LayoutModelTabs

            // Stored as read. A missing attribute leaves the field null, which the getter reports
            // as "false".
            DefaultWorkspace = filer.CurrentNode.getAttribute("DefaultWorkspace", null);//DefaultWorkspace

            UID = filer.CurrentNode.getAttribute("UID", null);

            // Children are matched by element name. Unknown names are skipped, and a repeated name
            // replaces the earlier object. The toolbar root is matched as "WSToolbarRoot", with a
            // lower-case b.
            Node subNode = filer.seekChild();//转到第一个子节点
            if (subNode == null)
            {
                return filer.Status;
            }
            while (subNode != null)//有子节点
            {
                if (subNode.Name == "ModifiedRev")//遇到子类节点
                {
                    mModifiedRev = new ModifiedRev(Database);//ModifiedRev
                    // The first child whose read fails ends the whole read with that status.
                    if ((kRt = mModifiedRev.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return kRt;
                    }
                }
                else if (subNode.Name == "Name")
                {
                    mWorkspaceName = new Name(Database);
                    if ((kRt = mWorkspaceName.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return kRt;
                    }
                }
                else if (subNode.Name == "Description")
                {
                    mDescription = new Description(Database);
                    if ((kRt = mDescription.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return kRt;
                    }
                }
                else if (subNode.Name == "WSPopRoot")
                {
                    mWSPopRoot = new WSPopRoot(Database);
                    if ((kRt = mWSPopRoot.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return kRt;
                    }
                }
                else if (subNode.Name == "WSToolbarRoot")
                {
                    mWSToolBarRoot = new WSToolBarRoot(Database);
                    if ((kRt = mWSToolBarRoot.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return kRt;
                    }
                }
                else if (subNode.Name == "WSQuickAccessToolbarRoot")
                {
                    mWSQuickAccessToolbarRoot = new WSQuickAccessToolbarRoot(Database);
                    if ((kRt = mWSQuickAccessToolbarRoot.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return kRt;
                    }
                }
                else if (subNode.Name == "WSESWRoot")
                {
                    mWSESWRoot = new WSESWRoot(Database);
                    if ((kRt = mWSESWRoot.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return kRt;
                    }
                }
                else if (subNode.Name == "WSRibbonRoot")
                {
                    mWSRibbonRoot = new WSRibbonRoot(Database);
                    if((kRt = mWSRibbonRoot.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return kRt;
                    }
                }
                subNode = filer.nextNode();
            }
            
            // Moves the filer back to the parent element once all children have been read.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 向cui中写元素
        /// </summary>
        /// <param name="filer">对象</param>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            var node = filer.createAndAddNode("Workspace", false);
            // The checks for attributes with fallbacks, and for DefaultWorkspace, always pass
            // because their getters never return null; only ScreenMenus and UID can be left out.
            if (StartOn != null)
            {
                node.setAttribute("StartOn", null, StartOn.ToString());
            }
            if (ScrollBars != null)
            {
                node.setAttribute("ScrollBars", null, ScrollBars.ToString());
            }
            if (ScreenMenus != null)
            {
                node.setAttribute("ScreenMenus", null, ScreenMenus.ToString());
            }
            if (StatusBar != null)
            {
                node.setAttribute("StatusBar", null, StatusBar.ToString());
            }
            if (NavigationBar != null)
            {
                node.setAttribute("NavigationBar", null, NavigationBar.ToString());
            }
            if (MenuBar != null)
            {
                node.setAttribute("MenuBar", null, MenuBar.ToString());
            }
            if (LayoutModelTabs != null)
            {
                node.setAttribute("LayoutModelTabs", null, LayoutModelTabs.ToString());
            }
            if (DefaultWorkspace != null)
            {
                node.setAttribute("DefaultWorkspace", null, DefaultWorkspace.ToString());
            }
            if (UID != null)
            {
                node.setAttribute("UID", null, UID.ToString());
            }
            // While this element is current, the children write their nodes beneath it; seekOwner
            // at the end returns the filer to the parent.
            filer.CurrentNode = node;

            // A ModifiedRev child is always written, created here when ModifiedRev is null. The
            // children follow in a fixed order: ModifiedRev, Name, Description, then the popup,
            // toolbar, quick access, WSESW and ribbon roots.
            if (ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(Database);
            }
            if (mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }

            if (mWorkspaceName != null)
            {
                mWorkspaceName.write(filer);
            }

            if (mDescription != null)
            {
                mDescription.write(filer);
            }

            if (mWSPopRoot != null)
            {
                mWSPopRoot.write(filer);
            }

            if (mWSToolBarRoot != null)
            {
                mWSToolBarRoot.write(filer);
            }

            if (mWSQuickAccessToolbarRoot != null)
            {
                mWSQuickAccessToolbarRoot.write(filer);
            }

            if (mWSESWRoot != null)
            {
                mWSESWRoot.write(filer);
            }

            if (mWSRibbonRoot != null)
            {
                mWSRibbonRoot.write(filer);
            }

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Marks each of the five reference roots and their descendants as changed, always passing
        /// true whatever userRev holds. The name, description and revision children are not
        /// touched.
        /// </summary>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            if (mWSPopRoot != null)
            {
                mWSPopRoot.ChangeModifiedRev(true);
                mWSPopRoot.ChangeSubNodesModifiedRev(true);
            }

            if (mWSToolBarRoot != null)
            {
                mWSToolBarRoot.ChangeModifiedRev(true);
                mWSToolBarRoot.ChangeSubNodesModifiedRev(true);
            }

            if (mWSQuickAccessToolbarRoot != null)
            {
                mWSQuickAccessToolbarRoot.ChangeModifiedRev(true);
                mWSQuickAccessToolbarRoot.ChangeSubNodesModifiedRev(true);
            }

            if (mWSESWRoot != null)
            {
                mWSESWRoot.ChangeModifiedRev(true);
                mWSESWRoot.ChangeSubNodesModifiedRev(true);
            }

            if(mWSRibbonRoot != null)
            {
                mWSRibbonRoot.ChangeModifiedRev(true);
                mWSRibbonRoot.ChangeSubNodesModifiedRev(true);
            }
        }

        public override CuiObject clone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            // A null Database yields null instead of a copy.
            var obj = new Workspace(db);
            obj.copyFrom(this, true);
            return obj;
        }

        /// <summary>
        /// 拷贝成员
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base copy must succeed before any field is taken from the source.
            if (!base.copyFrom(cuiObjSrc, true))
            {
                return false;
            }
            var obj = cuiObjSrc as Workspace;

            StartOn = obj.StartOn;

            ScrollBars = obj.ScrollBars;

            ScreenMenus = obj.ScreenMenus;

            StatusBar = obj.StatusBar;

            NavigationBar = obj.NavigationBar;

            MenuBar = obj.MenuBar;

            LayoutModelTabs = obj.LayoutModelTabs;

            DefaultWorkspace = obj.DefaultWorkspace;

            // The UID is carried over unchanged, unlike in wcopyFrom.
            UID = obj.UID;

            // Each child is cloned into this object's Database, so no child instance is shared. A
            // child that is null in the source leaves this object's own child as it was.
            if (obj.ModifiedRev != null)
            {
                ModifiedRev = obj.ModifiedRev.clone(Database) as ModifiedRev;
            }

            if (obj.WorkspaceName != null)
            {
                WorkspaceName = obj.WorkspaceName.clone(Database) as Name;
            }

            if (obj.Description != null)
            {
                Description = obj.Description.clone(Database) as Description;
            }

            if (obj.WSPopRoot != null)
            {
                WSPopRoot = obj.WSPopRoot.clone(Database) as WSPopRoot;
            }

            if (obj.WSToolBarRoot != null)
            {
                WSToolBarRoot = obj.WSToolBarRoot.clone(Database) as WSToolBarRoot;
            }

            if (obj.WSQuickAccessToolbarRoot != null)
            {
                WSQuickAccessToolbarRoot = obj.WSQuickAccessToolbarRoot.clone(Database) as WSQuickAccessToolbarRoot;
            }

            if (obj.WSESWRoot != null)
            {
                WSESWRoot = obj.WSESWRoot.clone(Database) as WSESWRoot;
            }

            // The ribbon root has no setter, so the field is assigned directly.
            if(obj.mWSRibbonRoot != null)
            {
                mWSRibbonRoot = obj.RibbonRoot.clone(Database) as WSRibbonRoot;
            }
            return true;
        }

        public override CuiObject wclone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            var obj = new Workspace(db);
            obj.wcopyFrom(this);
            return obj;
        }

        /// <summary>
        /// Weak copy: the same attribute values and children as the source, but fresh identifiers.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }
            var obj = cuiObjSrc as Workspace;

            // DefaultWorkspace is not copied here, so this object keeps its own value; on a fresh
            // wclone that reads as "false".
            StartOn = obj.StartOn;

            ScrollBars = obj.ScrollBars;

            ScreenMenus = obj.ScreenMenus;

            StatusBar = obj.StatusBar;

            NavigationBar = obj.NavigationBar;

            MenuBar = obj.MenuBar;

            LayoutModelTabs = obj.LayoutModelTabs;

            // A new UID replaces the source's. The name and description below also get new UIDs
            // with their own prefixes, so the copy shares none of these identifiers with the
            // source.
            UID = "ID_WS_" + CuiRandom.GetRandom(5, true); ;

            // Children are copied with wclone, each into this object's Database.
            if (obj.ModifiedRev != null)
            {
                ModifiedRev = obj.ModifiedRev.wclone(Database) as ModifiedRev;
            }

            if (obj.WorkspaceName != null)
            {
                WorkspaceName = obj.WorkspaceName.wclone(Database) as Name;
                if (WorkspaceName != null)
                {
                    WorkspaceName.UID = "ID_WS_NM_" + CuiRandom.GetRandom(5, true);
                }
            }

            if (obj.Description != null)
            {
                Description = obj.Description.wclone(Database) as Description;
                if (Description != null)
                {
                    Description.UID = "ID_WS_DSCRP_" + CuiRandom.GetRandom(5, true);
                }
            }

            if (obj.WSPopRoot != null)
            {
                WSPopRoot = obj.WSPopRoot.wclone(Database) as WSPopRoot;
            }

            if (obj.WSToolBarRoot != null)
            {
                WSToolBarRoot = obj.WSToolBarRoot.wclone(Database) as WSToolBarRoot;
            }

            if (obj.WSQuickAccessToolbarRoot != null)
            {
                WSQuickAccessToolbarRoot = obj.WSQuickAccessToolbarRoot.wclone(Database) as WSQuickAccessToolbarRoot;
            }

            if (obj.WSESWRoot != null)
            {
                WSESWRoot = obj.WSESWRoot.wclone(Database) as WSESWRoot;
            }

            if (obj.mWSRibbonRoot != null)
            {
                mWSRibbonRoot = obj.RibbonRoot.wclone(Database) as WSRibbonRoot;
            }
            return true;
        }
        /// <summary>
        /// 判断WSESW中Menubar节点是否显示
        /// </summary>
        /// <returns></returns>
        public bool isMenubarVisible()
        {
            // True only when MenuBar, trimmed, equals "on" ignoring case. For example, " ON "
            // counts as visible, while the default "off" does not.
            if (!String.IsNullOrEmpty(MenuBar))
            {
                if (string.Equals(MenuBar.Trim(), "on", StringComparison.OrdinalIgnoreCase))//节点显示为on时
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断NavigationBar节点是否显示
        /// </summary>
        /// <returns></returns>
        public bool isNavigationBarVisible()
        {
            // Uses the same rule as isMenubarVisible, so the default "ignore" counts as not
            // visible.
            if (!String.IsNullOrEmpty(NavigationBar))
            {
                if (string.Equals(NavigationBar.Trim(), "on", StringComparison.OrdinalIgnoreCase))//节点显示为on时
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// riggon命令是否显示
        /// </summary>
        /// <returns></returns>
        public bool isRibbonMenuBarVisible()
        {
            // Visible unless a ribbon entry says otherwise, which includes the case where there is
            // no WSESW root or list.
            bool bvisible = true;

            if(WSESWRoot == null || WSESWRoot.WSESWs == null)
            {
                return bvisible;
            }

            // Entries that are null, are not WSESW objects or have an empty command name are
            // skipped.
            foreach (var p in WSESWRoot.WSESWs)
            {
                if (p != null)
                {
                    var wseswItem = p as WSESW;
                    if (wseswItem != null)
                    {
                        string cmdname = wseswItem.CommandName;
                        if (!string.IsNullOrEmpty(cmdname))
                        {
                            // The first entry whose command name is RIBBON or _RIBBON, in any
                            // case, decides the result and ends the scan. A Display of "no", in
                            // any case, hides the ribbon; any other value, including null, leaves
                            // it visible.
                            if (string.Compare(cmdname, "_RIBBON", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
                               string.Compare(cmdname, "RIBBON", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                            {
                                if (string.Compare(wseswItem.Display, "no", true, System.Globalization.CultureInfo.InvariantCulture) != 0 &&
                                    string.Compare(wseswItem.Display, "No", true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                                    break;
                                else
                                {
                                    bvisible = false;
                                    break;
                                }
                            }
                        } //end of string.IsNullOrEmpty(cmdname)
                    }
                }
            }

            return bvisible;
        }
        /// <summary>
        /// 通过WS_ID得到工作空间中相应的Object
        /// </summary>
        /// <returns></returns>
        public CuiObject getWorkSpaceObject(CuiObject obj)
        {
            // Returns null for a null input, for types other than the four handled here, and when
            // the matching root holds no reference.
            if(obj == null)
            {
                return null;
            }

            CuiObject cuiObj = null;
            
            if(obj is QuickAccessToolbar)
            {
                var quickAccessToolbar = obj as QuickAccessToolbar;
                if(quickAccessToolbar != null)
                { 
                    // A quick access toolbar is matched by comparing its UID with the single
                    // reference's ToolbarId. The other three types are looked up in their own root
                    // by group name and UID.
                    if (mWSQuickAccessToolbarRoot != null && mWSQuickAccessToolbarRoot.WSQuickAccessToolbarReference != null
                        && mWSQuickAccessToolbarRoot.WSQuickAccessToolbarReference.ToolbarId == quickAccessToolbar.UID)
                    {
                        cuiObj = mWSQuickAccessToolbarRoot.WSQuickAccessToolbarReference;
                    }
                }
            }
            else if(obj is PopMenu)
            {
                var popMenu = obj as PopMenu;
                if(popMenu != null)
                {
                    if (mWSPopRoot != null)
                    {
                        // The popup's MGroupName is passed to the lookup together with its UID; a
                        // failed lookup leaves the result null.
                        String strPUID = obj.MGroupName;
                        cuiObj = mWSPopRoot.getWSPopByPUID(strPUID, popMenu.UID);
                    }
                }
            }
            else if(obj is Toolbar)
            {
                var toolbar = obj as Toolbar;
                if (toolbar != null)
                {
                    if (mWSToolBarRoot != null)
                    {
                        String strPUID = obj.MGroupName;
                        cuiObj = mWSToolBarRoot.getWSToolBarByPUID(strPUID, toolbar.UID);
                    }
                }
               
            }
            else if(obj is RibbonTabSource)
            {
                var rtabSrc = obj as RibbonTabSource;
                if (rtabSrc != null)
                {
                    if (mWSRibbonRoot != null)
                    {
                        String strPUID = obj.MGroupName;
                        cuiObj = mWSRibbonRoot.getWSRTabSourRefByTabId(strPUID, rtabSrc.UID);
                    }
                }
            }

            return cuiObj;
        }

        /// <summary>
        /// 通过WSESW对象的命令名来找到该对象
        /// </summary>
        /// <param name="strCmdName">命令名</param>
        /// <returns></returns>
        public WSESW getWSESWObjByCmdName(string strCmdName)
        {
            // Returns null when there is no WSESW root or the name is null or empty; otherwise the
            // root does the search.
            if (WSESWRoot == null || string.IsNullOrEmpty(strCmdName))
            {
                return null;
            }

            return WSESWRoot.getWSESWObjByCmdName(strCmdName);
        }
    }
}
