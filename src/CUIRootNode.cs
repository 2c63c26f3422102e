/*
 * Builds the root of the customization tree for one database. The constructor resolves the
 * database's menu group, then takes one child root per customization category, reusing the
 * database's own root when it exists and otherwise creating and registering one. It exposes the
 * menu group's name, display name and file path as properties. Renaming through PropName first
 * rewrites every workspace reference that carries the old group name, then renames the group. The
 * flag given at construction decides whether a workspace child is built and whether creation
 * commands for partial menus, toolbars and accelerator menus are offered.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

using System.Resources;

namespace RaltaRen
{
    /// <summary>
    /// 根节点类
    /// </summary>
    public class CUIRootNode : CuiObject, ICuiTreeNode, ICuiData
    {
        /// <summary>
        /// Children in the order the constructor generates them, followed by any appended later
        /// through AddPatrilCuiNode; the tree reads this list directly.
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes = new List<ICuiTreeNode>();

        public CUIRootNode(Database dataBase = null, bool hasSubNode = true, int nFlag = 0)
            : base(dataBase)
        {
            mName = "CUIRootNode";

            // getMenuCommands reads this value later, so it must keep the constructor argument.
            mFlag = nFlag;

            // Assigned before GeneratorNodes runs, because every generator reads mDataBase to find
            // the existing category roots.
            mDataBase = dataBase;

            if (mDataBase != null)
            {
                // The cast yields null when the database's MenuGroup is not a MenuGroup; all menu
                // group properties then read null and ignore writes.
                menuGroup = mDataBase.MenuGroup as MenuGroup;
            }

            // Starting from an empty list makes the child order exactly the order GeneratorNodes
            // appends in.
            m_SubNodes.Clear();

            // With hasSubNode false the root gets no children at all, while the menu group
            // properties still work.
            if (hasSubNode)
            {
                GeneratorNodes(nFlag);
            }

            // Runs last so the label uses the menu group resolved above; without a database or
            // menu group the label data is null.
            setData(PropName);
        }

        #region 属性

        //菜单组名称
        [Browsable(true)]
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
        [CuiPropertyDescription("RaltaRen_WorkspaceRoot_PropName_Description")]
        public override string PropName
        {
            // Reads straight through to the menu group, so a rename made on the group elsewhere
            // shows here too; null when no menu group was resolved.
            get
            {
                if (menuGroup != null)
                {
                    return menuGroup.MenuGroupName;
                }
                return null;
            }
            set
            {
                if (menuGroup != null)
                {
                    #region 跟新Workspace以修改相应的菜单组名

                    // Without a Database the setter returns before anything changes, so the group
                    // keeps its old name.
                    if (Database == null)
                    {
                        return;
                    }

                    // With no workspace collection there are no references to rewrite, so only the
                    // group name changes.
                    if (Database.Workspaces == null)
                    {
                        menuGroup.MenuGroupName = value;
                        return;
                    }

                    // References are matched against the old group name, so this loop must run
                    // before the group is renamed at the end. Renaming "Main" to "Custom" rewrites
                    // a toolbar whose MenuGroup is "MAIN", since each comparison ignores case
                    // under the invariant culture.
                    foreach (Workspace workSpace in Database.Workspaces)
                    {
                        #region 判断类型

                        if (workSpace == null)
                        {
                            continue;
                        }

                        #endregion

                        #region 右键菜单

                        // Pop menu references are checked first; a missing root or list, or a null
                        // entry, is skipped rather than ending the loop.
                        if (workSpace.WSPopRoot != null)
                        {
                            if (workSpace.WSPopRoot.WSPops != null)
                            {
                                foreach (WSPop wsPop in workSpace.WSPopRoot.WSPops)
                                {
                                    if (wsPop == null)
                                    {
                                        continue;
                                    }

                                    if (string.Compare(menuGroup.MenuGroupName, wsPop.MenuGroup, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                    {
                                        wsPop.MenuGroup = value;
                                    }
                                }
                            }
                        }

                        #endregion

                        #region 工具栏

                        // Toolbar references follow the same null-skipping and case-insensitive
                        // match as the pop menus.
                        if (workSpace.WSToolBarRoot != null)
                        {
                            if (workSpace.WSToolBarRoot.WSToolbars != null)
                            {
                                foreach (WSToolBar wsToolbar in workSpace.WSToolBarRoot.WSToolbars)
                                {
                                    if (wsToolbar == null)
                                    {
                                        continue;
                                    }

                                    if (string.Compare(menuGroup.MenuGroupName, wsToolbar.MenuGroup, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                    {
                                        wsToolbar.MenuGroup = value;
                                    }
                                }
                            }
                        }

                        #endregion

                        #region QuickAccessToolbar

                        if (workSpace.WSQuickAccessToolbarRoot != null)
                        {
                            if (workSpace.WSQuickAccessToolbarRoot.WSQuickAccessToolbarReference != null)
                            {
                                // The quick access toolbar holds a single reference rather than a
                                // list, so it is compared once per workspace.
                                string refName = workSpace.WSQuickAccessToolbarRoot.WSQuickAccessToolbarReference.MenuGroup;
                                if (string.Compare(menuGroup.MenuGroupName, refName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                {
                                    workSpace.WSQuickAccessToolbarRoot.WSQuickAccessToolbarReference.MenuGroup = value;
                                }
                            }
                        }

                        #endregion

                        #region RibbonRoot

                        if (workSpace.RibbonRoot != null)
                        {
                            // Ribbon tab source references are the last kind checked for each
                            // workspace.
                            if (workSpace.RibbonRoot.WSRibbonTabSourceReferences != null)
                            {
                                foreach (WSRibbonTabSourceReference ref2 in workSpace.RibbonRoot.WSRibbonTabSourceReferences)
                                {
                                    if (ref2 == null)
                                    {
                                        continue;
                                    }

                                    if (string.Compare(menuGroup.MenuGroupName, ref2.MenuGroup, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                                    {
                                        ref2.MenuGroup = value;
                                    }
                                }
                            }
                        }

                        #endregion
                    }

                    // Renaming only after the loop keeps the old name available to the comparisons
                    // above. Doing it first would leave every reference still pointing at the old
                    // name.
                    menuGroup.MenuGroupName = value;

                    #endregion
                }
            }
        }

        //菜单组显示名称
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_ShowingName")]
        [CuiPropertyDescription("RaltaRen_WorkspaceRoot_PropDisplayName_Description")]
        public string PropDisplayName
        {
            get
            {
                // The display name lives on the menu group alone; unlike PropName, changing it
                // touches no workspace references.
                if (menuGroup != null)
                {
                    return menuGroup.DisplayName;
                }
                return null;
            }
            set
            {
                if (menuGroup != null)
                {
                    menuGroup.DisplayName = value;
                }
            }
        }

        //菜单组菜单文件
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropName_FileName")]
        [CuiPropertyDescription("RaltaRen_WorkspaceRoot_PropFileName_Description")]
        public string PropFileName
        {
            get
            {
                // Read-only: the path comes from the database this root was built with, and null
                // is returned when there is none.
                if (mDataBase != null)
                {
                    return mDataBase.CuixFilePathName;
                }
                return null;
            }
        }

        /// <summary>
        /// 指定在定制页中是否显示树
        /// </summary>
        [Browsable(false)]
        public bool IsTabCustomize
        {
            get
            {
                // Defaults to true through the field initializer; nothing in this class changes it
                // except the setter.
                return mbTabCustomize;
            }
            set
            {
                mbTabCustomize = value;
            }
        }

        /// <summary>
        /// 是否支持复制命令
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 是否为容器
        /// </summary>
        [Browsable(false)]
        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region ICuiTreeNode 成员

        /// <summary>
        /// 根据需要创建操作菜单
        /// </summary>
        /// <param name="cmds"></param>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // Only a root built with flag 1 offers commands; any other flag, or a null list,
            // leaves cmds unchanged. The three commands are appended in this order and each is
            // bound to this root.
            if (cmds == null || mFlag != 1)
                return;

            NewPopMenuPartCUIMenuCmd cmdCreatePartial = new NewPopMenuPartCUIMenuCmd(this);
            cmds.Add(cmdCreatePartial);

            NewToolbarPartCUIMenuCmd cmdCreateNewToolbarPart = new NewToolbarPartCUIMenuCmd(this);
            cmds.Add(cmdCreateNewToolbarPart);

            NewAcceleratorMenuPartCUIMenuCmd cmdCreatNewAcceleratorMenuPart = new NewAcceleratorMenuPartCUIMenuCmd(this);
            cmds.Add(cmdCreatNewAcceleratorMenuPart);
        }

        #endregion

        #region 构造节点

        /// <summary>
        /// Fixes the order of the tree's children. Flag 0 puts the workspace root first, giving
        /// twelve children at construction; any other flag skips it, giving eleven. Each generator
        /// below appends exactly one node.
        /// </summary>
        private void GeneratorNodes(int bFlag)
        {
            if (bFlag == 0) GeneratorWSNode();
            GeneratorQATNode();
            GeneratorFunctionANode();
            GeneratorToolBarNode();
            GeneratorPopMenuNode();
            GeneratorDocLessPopMenuNode();
            GeneratorQuickPropertiesNode();
            GeneratorAcceleratorMenuNode();
            GeneratorAcceleratorKeyNode();
            GeneratorDoubleClickNode();
            GeneratorMouseButtonNode();
            GeneratorLispFilesNode();
        }

        /// <summary>
        /// Reuses the database's workspace root when present, so edits in the tree act on the
        /// database's own object. A root created here has not had init called, so it reports no
        /// children until a config root is assigned.
        /// </summary>
        private void GeneratorWSNode()
        {
            WorkspaceRoot wsNode = null;
            if (mDataBase != null)
            {
                if (mDataBase.WorkspaceRoot != null)
                {
                    wsNode = mDataBase.WorkspaceRoot;
                }
            }
            if (wsNode == null)
            {
                wsNode = new WorkspaceRoot(mDataBase);
                if (mDatabase != null)
                {
                    // Registering the new root under its element name lets later lookups through
                    // the database find this same object.
                    mDataBase.appendObj("WorkspaceRoot", wsNode);
                }
            }

            m_SubNodes.Add(wsNode);
        }

        private void GeneratorQATNode()
        {
            // Same find-or-create step as the workspace node, for the quick access toolbar root.
            QuickAccessToolbarRoot qatNode = null;
            if (mDataBase != null)
            {
                if (mDataBase.QuickAccessToolbarRoot != null)
                {
                    qatNode = mDataBase.QuickAccessToolbarRoot;
                }
            }

            if (qatNode == null)
            {
                qatNode = new QuickAccessToolbarRoot(mDataBase);
                if (mDatabase != null)
                {
                    mDataBase.appendObj("QuickAccessToolbarRoot", qatNode);
                }
            }

            m_SubNodes.Add(qatNode);
        }

        private void GeneratorFunctionANode()
        {
            RibbonRoot RibbonNode = null;
            if (mDataBase != null)
            {
                if (mDataBase.RibbonRoot != null)
                {
                    RibbonNode = mDataBase.RibbonRoot;
                }
            }
            if (RibbonNode == null)
            {
                RibbonNode = new RibbonRoot(mDataBase);
                // A newly created ribbon root is given empty panel source, tab source and tab
                // selector collections before registration. A reused ribbon root keeps whatever
                // collections the database already holds.
                RibbonNode.RibbonPanelSourceCollection = new RibbonPanelSourceCollection(mDataBase);
                RibbonNode.RibbonTabSourceCollection = new RibbonTabSourceCollection(mDataBase);
                RibbonNode.RibbonTabSelectors = new RibbonTabSelectors(mDataBase);

                if (mDatabase != null)
                {
                    mDataBase.appendObj("RibbonRoot", RibbonNode);
                }

            }

            m_SubNodes.Add(RibbonNode);
        }

        private void GeneratorToolBarNode()
        {
            // Find-or-create for the toolbar root, registered under "ToolbarRoot" when new.
            ToolbarRoot toolBarNode = null;
            if (mDataBase != null)
            {
                if (mDataBase.ToolbarRoot != null)
                {
                    toolBarNode = mDataBase.ToolbarRoot;
                }
            }
            if (toolBarNode == null)
            {
                toolBarNode = new ToolbarRoot(mDataBase);
                if (mDatabase != null)
                {
                    mDataBase.appendObj("ToolbarRoot", toolBarNode);
                }
            }
            m_SubNodes.Add(toolBarNode);
        }

        private void GeneratorPopMenuNode()
        {
            // Find-or-create for the ordinary pop menu root. The accelerator menu generator later
            // reads the database's pop menu root as well.
            PopMenuRoot PopMenuNode = null;
            if (mDataBase != null)
            {
                if (mDataBase.PopMenuRoot != null)
                {
                    PopMenuNode = mDataBase.PopMenuRoot;
                }
            }
            if (PopMenuNode == null)
            {
                PopMenuNode = new PopMenuRoot(mDataBase);
                if (mDatabase != null)
                {
                    mDataBase.appendObj("PopMenuRoot", PopMenuNode);
                }
            }
            m_SubNodes.Add(PopMenuNode);
        }

        private void GeneratorDocLessPopMenuNode()
        {
            // The documentless pop menu root is a separate object from the ordinary pop menu root
            // and is registered under its own key.
            PopMenuRoot_Documentless PopMenuNode = null;
            if (mDataBase != null)
            {
                if (mDataBase.PopMenuRoot_Documentless != null)
                {
                    PopMenuNode = mDataBase.PopMenuRoot_Documentless;
                }
            }
            if (PopMenuNode == null)
            {
                PopMenuNode = new PopMenuRoot_Documentless(mDataBase);
                if (mDatabase != null)
                {
                    mDataBase.appendObj("PopMenuRoot_Documentless", PopMenuNode);
                }
            }
            m_SubNodes.Add(PopMenuNode);
        }

        private void GeneratorQuickPropertiesNode()
        {
            // Find-or-create for the quick properties root, registered under "QuickPropertiesRoot"
            // when new.
            QuickPropertiesRoot QuickPropNode = null;
            if (mDataBase != null)
            {
                if (mDataBase.QuickPropertiesRoot != null)
                {
                    QuickPropNode = mDataBase.QuickPropertiesRoot;
                }
            }
            if (QuickPropNode == null)
            {
                QuickPropNode = new QuickPropertiesRoot(mDataBase);
                if (mDatabase != null)
                {
                    mDataBase.appendObj("QuickPropertiesRoot", QuickPropNode);
                }
            }

            m_SubNodes.Add(QuickPropNode);
        }

        private void GeneratorRolloverTooltipNode()
        {
            RolloverTooltipRoot RoollTipNode = null;
            if (mDataBase != null)
            {
                if (mDataBase.RolloverTooltipRoot != null)
                {
                    RoollTipNode = mDataBase.RolloverTooltipRoot;
                }
            }
            if (RoollTipNode == null)
            {
                RoollTipNode = new RolloverTooltipRoot(mDataBase);
                if (mDatabase != null)
                {
                    mDataBase.appendObj("PopMenuRoot_Documentless", RoollTipNode);
                }
            }

            m_SubNodes.Add(RoollTipNode);
        }

        private void GeneratorAcceleratorMenuNode()
        {
            // Unlike most categories, this root is always created fresh and never registered with
            // the database. It is handed the database's pop menu root, or null for both arguments
            // when there is no database.
            if (mDataBase != null)
            {
                var accelMenuNode = new AcceleratorMenuRoot(mDataBase, mDatabase.PopMenuRoot);
                m_SubNodes.Add(accelMenuNode);
            }
            else
            {
                var accelMenuNode = new AcceleratorMenuRoot(null, null);
                m_SubNodes.Add(accelMenuNode);
            }
        }

        /// <summary>
        /// 构造按键定义（快捷键）
        /// </summary>
        private void GeneratorAcceleratorKeyNode()
        {
            // The access key root is also always created fresh, even without a database, and is
            // not registered with it.
            AccessKeyRoot newNode = new AccessKeyRoot(mDataBase);
            m_SubNodes.Add(newNode);
        }

        /// <summary>
        /// 构造双击设置
        /// </summary>
        private void GeneratorDoubleClickNode()
        {
            // Find-or-create for the double-click root, registered under "DoubleClickRoot" when
            // new.
            DoubleClickRoot doubleClickNode = null;
            if (mDataBase != null)
            {
                if (mDataBase.DoubleClickRoot != null)
                {
                    doubleClickNode = mDataBase.DoubleClickRoot;
                }
            }
            if (doubleClickNode == null)
            {
                doubleClickNode = new DoubleClickRoot(mDataBase);
                if (mDatabase != null)
                {
                    mDatabase.appendObj("DoubleClickRoot", doubleClickNode);
                }
            }
            m_SubNodes.Add(doubleClickNode);
        }

        /// <summary>
        /// 构造鼠标按键快捷菜单
        /// </summary>
        private void GeneratorMouseButtonNode()
        {
            // Find-or-create for the mouse button root, registered under "MouseButtonRoot" when
            // new.
            MouseButtonRoot mouseButtonNode = null;
            if (mDataBase != null)
            {
                if (mDataBase.MouseButtonRoot != null)
                {
                    mouseButtonNode = mDataBase.MouseButtonRoot;
                }
            }
            if (mouseButtonNode == null)
            {
                mouseButtonNode = new MouseButtonRoot(mDataBase);
                if (mDatabase != null)
                {
                    mDatabase.appendObj("MouseButtonRoot", mouseButtonNode);
                }
            }
            m_SubNodes.Add(mouseButtonNode);
        }

        /// <summary>
        /// 构造Lisp文件读取节点
        /// </summary>
        private void GeneratorLispFilesNode()
        {
            // Find-or-create for the Lisp files node, registered under "LSPFiles" when new; it is
            // the last child generated.
            RaltaRen.LSPFiles mLspFilesNode = null;
            if (mDataBase != null)
            {
                if (mDataBase.LSPFiles != null)
                {
                    mLspFilesNode = mDataBase.LSPFiles;
                }
            }
            if (mLspFilesNode == null)
            {
                mLspFilesNode = new LSPFiles(mDataBase);
                if (mDatabase != null)
                {
                    mDatabase.appendObj("LSPFiles", mLspFilesNode);
                }
            }
            m_SubNodes.Add(mLspFilesNode);
        }

        #endregion

        #region 成员变量

        /// <summary>
        /// This root's own database reference, set from the constructor argument; the generators
        /// and PropFileName read it.
        /// </summary>
        protected Database mDataBase;
        /// <summary>
        /// Resolved once in the constructor; every menu group property depends on it and does
        /// nothing when it is null.
        /// </summary>
        protected MenuGroup menuGroup;
        /// <summary>
        /// A value of 0 adds the workspace child at construction; 1 enables the creation commands
        /// in getMenuCommands. Any other value does neither.
        /// </summary>
        protected int mFlag;
        protected bool mbTabCustomize = true;                //指定在定制页中是否显示树

        #endregion

        #region 接口函数

        //插入一个子节点
        public void AddPatrilCuiNode(ICuiTreeNode cuiTreeNode)
        {
            // Appends after the generated children without a duplicate check, so nodes added here
            // show last in the tree.
            m_SubNodes.Add(cuiTreeNode);
        }

        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                if (m_SubNodes.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                return m_SubNodes.Count;
            }
        }
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                // Returns the live list, so callers that modify it change this root's children
                // directly.
                return m_SubNodes;
            }
        }

        //本身及子节点是否在属性列表显示属性
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                // The root and its children are shown in the property grid, unlike the partial
                // node and the workspace root.
                return true;
            }
        }

        #endregion
    }
}
