/*
 * Context-menu commands that edit a customisable UI tree of ribbon panels, rows, tabs, toolbars,
 * pop menus, quick access toolbars and workspaces. Each command is built around DbObj, the item
 * the menu was opened on, and sets its Header from a resource string in its constructor. The
 * caller then passes a parameter to Execute, usually the container that owns or will receive the
 * item. Execute creates new objects in DbObj's Database, calls init() on them, and then inserts or
 * removes them through insertCuiObject, removeCuiObject or AddSubElement. The bool it returns
 * reports whether that edit succeeded.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace RaltaRen
{
    /// <summary>
    /// Base menu command: CanExecute allows everything and Execute does nothing and reports false,
    /// so a subclass must override Execute to have any effect.
    /// </summary>
    public class CuiObjectMenuCommand
    {
        /// <summary>
        /// Plain stored flag behind IsDisable; CanExecute does not read it, so setting it alone
        /// does not change what CanExecute returns.
        /// </summary>
        protected bool mbDisabled = false;
        /// <summary>
        /// Starts empty; every subclass here replaces it with a localised resource string in its
        /// constructor.
        /// </summary>
        protected String mHeader = string.Empty;

        public CuiObjectMenuCommand()
        {
        }

        /// <summary>
        /// This virtual method will be called each time a submenu is brought into
        /// focus (i.e., when the user hovers the mouse over or otherwise selects the
        /// submenu container). It advises us whether we should disable our
        /// menu or not.
        /// </summary>
        /// <param name="parameter">
        /// A custom bff which is used to pass extra information.
        /// </param>
        /// <returns></returns>
        public virtual bool CanExecute(object parameter)
        {
            // Default enables the command for any parameter, including null.
            return true;
        }

        /// <summary>
        /// This virtual method will be called each time the user triggers our now-active
        /// menu command.
        /// </summary>
        /// <param name="parameter">
        /// A custom bff which is used to pass extra information.
        /// </param>
        /// <returns></returns>
        public virtual bool Execute(object parameter)
        {
            // Returning false tells the caller that nothing was changed.
            return false;
        }

        /// <summary>
        /// Whether Command is disabled.
        /// </summary>
        public bool IsDisable
        {
            get { return mbDisabled; }
            set { mbDisabled = value; }
        }

        /// <summary>
        /// Header property is the command header.
        /// </summary>
        public string Header
        {
            get { return mHeader; }
            set { mHeader = value; }
        }
    }

    /// <summary>
    /// Adds the target item DbObj. Subclasses use it as the source of the Database for new objects,
    /// as the anchor for sibling inserts, or as the item to remove.
    /// </summary>
    public class ObjMenuCmdBase : CuiObjectMenuCommand
    {
        protected CuiObject mDbObj = null;
        public CuiObject DbObj
        {
            get { return mDbObj; }
            set { mDbObj = value; }
        }

        /// <summary>
        /// A null dbObj is accepted here; most Execute overrides check DbObj and return false, but
        /// not all of them do.
        /// </summary>
        public ObjMenuCmdBase(CuiObject dbObj)
        {
            mDbObj = dbObj;
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            return false;
        }
    }

    #region 插入分类线
    /// <summary>
    /// Insert Ribbon separator.
    /// </summary>
    public class InsertRibbonSeparatorMenuCmd : ObjMenuCmdBase
    {
        public InsertRibbonSeparatorMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            // All three separator-insert commands share this resource key, so they show the same
            // caption in their different menus.
            Header = DbResourceUtil.GetString("ID_MENU0001");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            // Both the target and the parameter are required; the parameter must be the container
            // that holds DbObj.
            if (null == parameter || null == DbObj)
                return false;

            CuiObject curCuiObject = parameter as CuiObject;
            if (null == curCuiObject)
                return false;

            // The separator is created in the same Database as DbObj and initialised before it is
            // inserted anywhere.
            RibbonSeparator pSeparator = new RibbonSeparator(DbObj.Database);
            pSeparator.init();

            // When the clicked item is a container, the separator goes inside it with no anchor.
            // Otherwise it goes into the parent (parameter) with DbObj passed as the position
            // anchor.
            if (DbObj.IsContainer)
                return DbObj.insertCuiObject(null, pSeparator, false, true, CuiMenuCmdOp.kNewOp);
            else
                return curCuiObject.insertCuiObject(DbObj, pSeparator, false, false, CuiMenuCmdOp.kNewOp);
        }
    }

    /// <summary>
    /// Insert Toolbar separator.
    /// </summary>
    public class InsertToolbarSeparatorMenuCmd : ObjMenuCmdBase
    {
        public InsertToolbarSeparatorMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0001");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (null == parameter || null == DbObj)
                return false;

            CuiObject curCuiObject = parameter as CuiObject;
            if (null == curCuiObject)
                return false;

            ToolbarButton pSeparator = new ToolbarButton(DbObj.Database);
            pSeparator.init();
            // Toolbar separators are flagged with the string "true", not a bool;
            // InsertToolbarItems in CopyToMainPanelMenuCmd tests for exactly this text.
            pSeparator.IsSeparator = "true";

            if (DbObj.IsContainer)
                return DbObj.insertCuiObject(null, pSeparator, false, true, CuiMenuCmdOp.kNewOp);
            else
                return curCuiObject.insertCuiObject(DbObj, pSeparator, false, false, CuiMenuCmdOp.kNewOp);
        }
    }

    /// <summary>
    /// Insert popmenu separator.
    /// </summary>
    public class InsertPopMenuSeparatorMenuCmd : ObjMenuCmdBase
    {
        public InsertPopMenuSeparatorMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0001");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (null == parameter || null == DbObj)
                return false;

            CuiObject curCuiObject = parameter as CuiObject;
            if (null == curCuiObject)
                return false;

            PopMenuItem pSeparator = new PopMenuItem(DbObj.Database);
            pSeparator.init();
            // Pop menu items mark separators with a bool, unlike toolbar buttons.
            pSeparator.IsSeparator = true;

            if (DbObj.IsContainer)
                return DbObj.insertCuiObject(null, pSeparator, false, true, CuiMenuCmdOp.kNewOp);
            else
                return curCuiObject.insertCuiObject(DbObj, pSeparator, false, false, CuiMenuCmdOp.kNewOp);
        }
    }
    #endregion

    /// <summary>
    /// Add ribbon panel separator.
    /// </summary>
    public class AddSeparatorMenuCmd : ObjMenuCmdBase
    {
        public AddSeparatorMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0002");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (null == parameter || null == DbObj)
                return false;

            // Only a RibbonRow parameter receives a separator; any other type returns false and
            // nothing is created.
            if (parameter is RibbonRow)
            {
                RibbonRow rRow = parameter as RibbonRow;

                RibbonSeparator rSeparator = new RibbonSeparator(DbObj.Database);
                rSeparator.init();

                return rRow.insertCuiObject(null, rSeparator, false, true, CuiMenuCmdOp.kNewOp);
            }
            return false;
        }
    }

    /// <summary>
    /// Delete menu.
    /// </summary>
    public class DeleteMenuCmd : ObjMenuCmdBase
    {
        public DeleteMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0003");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (null == parameter || null == DbObj)
                return false;

            CuiObject curCuiObject = parameter as CuiObject;
            if (null == curCuiObject)
                return false;

            // The prompt text comes from resources and the dialog caption is the OEM product name.
            string strInfo = DbResourceUtil.GetString("ID_DLG0021");
            string strDialogName = DbResourceUtil.GetOemProductName();
            // When the OEM name is null or empty, a fixed caption is used instead.
            if (string.IsNullOrEmpty(strDialogName))
                strDialogName = "ZALDELIX";

            // Any answer other than Yes ends the command with false before anything is touched.
            if (DialogResult.Yes != MessageBox.Show(strInfo, strDialogName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                return false;
            
            //首先判断要删除的项是不是PopMenuRef.
            if(DbObj as PopMenuRef!=null)
            {
                //先取出PopMenuRef的UID.
                PopMenuRef pRef = DbObj as PopMenuRef;
                // A PopMenuRef without a UID cannot be matched to its PopMenu, so nothing is
                // deleted.
                string uid = pRef.pUID;
                if (uid == null)
                    return false;

                Database pDb = DbObj.Database;
                if (pDb == null)
                    return false;

                //再找出PopMenuRef对应的PopMenu.
                PopMenuRoot pPmRoot = pDb.PopMenuRoot;
                if (pPmRoot == null)
                    return false;

                // If no PopMenu carries this UID, neither the PopMenu nor the reference is removed
                // and false is returned.
                PopMenu pPm = pPmRoot.GetPopMenuByUID(uid);
                if (pPm == null)
                    return false;

                //先删除PopMenu
                bool bRes = pPmRoot.removeCuiObject(pPm);
                //再删除PopMenuRef本身
                bool bRefRes = curCuiObject.removeCuiObject(DbObj);
                // Both removals run no matter how the first one turns out; the result is true only
                // when both succeed.
                return (bRes && bRefRes);
            }
            else if(curCuiObject as RibbonTabSelector!=null && DbObj as RibbonTabSource!=null)
            {
                // When DbObj is a tab listed under a tab selector, the tab source is not removed
                // from the tree. Only its UID is taken out of the selector's semicolon-separated
                // Tabs list.
                RibbonTabSelector tabSelector = curCuiObject as RibbonTabSelector;
                RibbonTabSource tabSource = DbObj as RibbonTabSource;
                string strTabs= tabSelector.Tabs;
                if (string.IsNullOrEmpty(strTabs))
                    return false;

                string strUID = tabSource.UID;
                if (string.IsNullOrEmpty(strUID))
                    return false;
                
                string newStrTabs = string.Empty;
                var strArry = strTabs.Split(new Char[] { ';' });
                if (strArry == null || strArry.Length < 1)
                    return false;
                // The list is rebuilt without the tab's UID and without empty segments. For
                // example, Tabs "A;B;;C" with UID "B" becomes "A;C"; a UID that is absent leaves
                // the list the same, minus any empty entries.
                foreach (string s in strArry)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        if (s != strUID)
                        {
                            if (!string.IsNullOrEmpty(newStrTabs))
                                newStrTabs += ";";
                            newStrTabs += s;
                        }
                    }
                }
                // The new list is written back and marked modified even if it is now empty, and
                // the command reports true.
                tabSelector.Tabs = newStrTabs;
                tabSelector.ChangeModifiedRev(true);
                return true;
            }
            // Every other item is removed from the container passed as the parameter.
            return curCuiObject.removeCuiObject(DbObj);
        }
    }

    /// <summary>
    /// New workspace.
    /// </summary>
    public class NewWorkSpaceMenuCmd : ObjMenuCmdBase
    {
        public NewWorkSpaceMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0004");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (null == parameter || null == DbObj)
                return false;

            // Only a WorkspaceRoot parameter is handled; DbObj is used here only to reach the
            // Database.
            if (parameter is WorkspaceRoot)
            {
                WorkspaceRoot pWsRoot = parameter as WorkspaceRoot;

                WorkspaceConfig pWsConfig = new WorkspaceConfig(DbObj.Database);
                pWsConfig.init();

                // The configuration root is created on demand the first time a workspace is added.
                if (pWsRoot.WorkspaceConfigRoot == null)
                    pWsRoot.WorkspaceConfigRoot = new WorkspaceConfigRoot(DbObj.Database);
                if (pWsRoot.WorkspaceConfigRoot == null)
                    return false;

                // A fresh name is generated from the existing configurations and a localised base
                // name. The same text is later given to both the config and the workspace.
                string strValue = CuiObject.genNewName(pWsRoot.WorkspaceConfigRoot.WorkspaceConfigs, DbResourceUtil.GetString("ID_INFO3005"));
                if (!string.IsNullOrEmpty(strValue) && null != pWsConfig.WorkspaceName)
                {
                    pWsConfig.WorkspaceName.AbcText = strValue;
                }

                // The Workspace is built and appended only after its config has been inserted. If
                // that insertion fails, no workspace is added and false is returned.
                if (pWsRoot.WorkspaceConfigRoot != null
                    && pWsRoot.WorkspaceConfigRoot.insertCuiObject(null, pWsConfig, false, true, CuiMenuCmdOp.kNewOp))
                {
                    Workspace pWs = new Workspace(DbObj.Database);
                    pWs.init();
                    if (!string.IsNullOrEmpty(strValue) && null != pWs.WorkspaceName)
                    {
                        pWs.WorkspaceName.AbcText = strValue;
                    }
                    // An index of -1 is passed to AddSubElement, in contrast with the
                    // insertCuiObject calls used for the config.
                    pWsRoot.AddSubElement(pWs, -1);
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Set current workspace.
    /// </summary>
    public class SetCurrentWorkSpaceMenuCmd : ObjMenuCmdBase
    {
        public SetCurrentWorkSpaceMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0005");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (null == parameter || null == DbObj)
                return false;

            if (parameter is WorkspaceRoot)
            {
                WorkspaceRoot pWsRoot = parameter as WorkspaceRoot;
                if (pWsRoot == null)
                    return false;
                WorkspaceConfigRoot pWsConfigRoot = pWsRoot.WorkspaceConfigRoot;
                if (null == pWsConfigRoot)
                    return false;

                WorkspaceConfig pWsConfig = DbObj as WorkspaceConfig;
                if (pWsConfig == null)
                    return false;

                CuiObjectContainer wsConfigContainer = pWsConfigRoot.WorkspaceConfigs as CuiObjectContainer;
                if (wsConfigContainer == null)
                    return false;

                // Every config that is currently flagged is cleared and marked modified, and only
                // then is DbObj flagged. Configs that were already false are not marked modified.
                foreach (WorkspaceConfig item in wsConfigContainer)
                {
                    if (null == item) continue;
                    if (item.myWorkspace)
                    {
                        item.myWorkspace = false;
                        item.ChangeModifiedRev(true);
                    }
                }

                // DbObj is flagged whether or not it was found in the container that was just
                // scanned.
                pWsConfig.myWorkspace = true;
                pWsConfig.ChangeModifiedRev(true);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Set default workspace.
    /// </summary>
    public class SetDefaultWorkSpaceMenuCmd : ObjMenuCmdBase
    {
        public SetDefaultWorkSpaceMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0006");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (null == parameter || null == DbObj)
            {
                return false;
            }

            if (parameter is WorkspaceRoot)
            {
                WorkspaceRoot pWsRoot = parameter as WorkspaceRoot;
                if (pWsRoot == null)
                    return false;

                WorkspaceConfig pWsConfig = DbObj as WorkspaceConfig;
                if (pWsConfig == null)
                    return false;

                CuiObjectContainer wsContainer = pWsRoot.Workspaces as CuiObjectContainer;
                if (wsContainer == null)
                    return false;
                // DefaultWorkspace is a string, and the comparison is ordinal and case-sensitive,
                // so only the exact value "true" is cleared to "false".
                foreach (Workspace item in wsContainer)
                {
                    if (null == item)
                        continue;
                    string defaultWorkspace = item.DefaultWorkspace;
                    if (string.Equals(defaultWorkspace, "true"))
                    {
                        item.DefaultWorkspace = "false";
                        item.ChangeModifiedRev(true);
                    }
                }

                Database pDb = pWsConfig.Database;
                if (pDb != null)
                {
                    // The workspace is found through the config's PropName. If none matches, all
                    // defaults stay cleared but the command still returns true.
                    Workspace ws = pDb.GetWorkspace(pWsConfig.PropName);
                    if (ws != null)
                    {
                        ws.DefaultWorkspace = "true";
                        ws.ChangeModifiedRev(true);
                    }
                }

                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// New QAToolBar.
    /// </summary>
    public class NewQAToolBarMenuCmd : ObjMenuCmdBase
    {
        public NewQAToolBarMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0007");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (null == parameter || null == DbObj)
                return false;

            if (parameter is QuickAccessToolbarRoot)
            {
                QuickAccessToolbarRoot qaTbRoot = parameter as QuickAccessToolbarRoot;

                QuickAccessToolbar qaTb = new QuickAccessToolbar(DbObj.Database);
                qaTb.init();

                // The new toolbar is appended to the quick access toolbar root with no anchor.
                return qaTbRoot.insertCuiObject(null, qaTb, false, true, CuiMenuCmdOp.kNewOp);
            }
            return false;
        }
    }

    /// <summary>
    /// New drop down button.
    /// </summary>
    public class NewDropDownListMenuCmd : ObjMenuCmdBase
    {
        public NewDropDownListMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0008");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (null == parameter || null == DbObj)
                return false;

            CuiObject curCuiObject = parameter as CuiObject;

            RibbonSplitButton rSplitButton = new RibbonSplitButton(DbObj.Database);
            rSplitButton.init();

            // The split button is appended to the end of whatever CuiObject the parameter is, with
            // no type check on the container.
            return curCuiObject.insertCuiObject(null, rSplitButton, false, true, CuiMenuCmdOp.kNewOp);
        }
    }

    /// <summary>
    /// New optional tab.
    /// </summary>
    public class NewOpionTabMenuCmd : ObjMenuCmdBase
    {
        public NewOpionTabMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0009");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            // Only a RibbonTabSourceCollection parameter is accepted; the new tab source is
            // appended to it.
            if (parameter is RibbonTabSourceCollection)
            {
                RibbonTabSourceCollection tabs = parameter as RibbonTabSourceCollection;

                RibbonTabSource rTab = new RibbonTabSource(DbObj.Database);
                rTab.init();

                return tabs.insertCuiObject(null, rTab, false, true, CuiMenuCmdOp.kNewOp);
            }
            return false;
        }
    }

    /// <summary>
    /// New panel.
    /// </summary>
    public class NewPanelMenuCmd : ObjMenuCmdBase
    {
        public NewPanelMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0010");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (parameter is RibbonPanelSourceCollection)
            {
                RibbonPanelSourceCollection panels = parameter as RibbonPanelSourceCollection;

                RibbonPanelSource rPanel = new RibbonPanelSource(DbObj.Database);
                rPanel.init();

                // A row and a panel break are created and added to the new panel before the panel
                // goes into the collection, so it arrives with both children: the row first, then
                // the break.
                RibbonRow rRow = new RibbonRow(DbObj.Database);
                rRow.init();
                RibbonPanelBreak pBreak = new RibbonPanelBreak(DbObj.Database);
                pBreak.init();

                //新添加的panel自动添加Row
                if (rRow != null)
                    rPanel.AddSubElement(rRow, -1);
                //添加panleBreak,避免显示上出现有问题.
                if (pBreak != null)
                    rPanel.AddSubElement(pBreak, -1);

                return panels.insertCuiObject(null, rPanel, false, true, CuiMenuCmdOp.kNewOp);
            }
            return false;
        }
    }

    /// <summary>
    /// New Row.
    /// </summary>
    public class NewRowMenuCmd : ObjMenuCmdBase
    {
        public NewRowMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0011");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            CuiObject pCurCuiObj = null;
            // Rows can be added either to a top-level panel source or to a sub panel; any other
            // parameter type returns false.
            if (parameter is RibbonPanelSource)
            {
                pCurCuiObj = parameter as RibbonPanelSource;
            }
            else if (parameter is RibbonRowPanel)
            {
                pCurCuiObj = parameter as RibbonRowPanel;
            }
            else
            {
                return false;
            }

            RibbonRow rRow = new RibbonRow(DbObj.Database);
            rRow.init();
            return pCurCuiObj.insertCuiObject(null, rRow, false, true, CuiMenuCmdOp.kNewOp);
        }
    }

    /// <summary>
    /// New sub panel.
    /// </summary>
    public class NewSubPanelMenuCmd : ObjMenuCmdBase
    {
        public NewSubPanelMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0012");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            // Sub panels are created only inside a RibbonRow, and the new panel is appended to the
            // end of that row.
            if (parameter is RibbonRow)
            {
                RibbonRow rRow = parameter as RibbonRow;
                RibbonRowPanel rRowpanel = new RibbonRowPanel(DbObj.Database);
                rRowpanel.init();

                return rRow.insertCuiObject(null, rRowpanel, false, true, CuiMenuCmdOp.kNewOp);
            }
            return false;
        }
    }

    /// <summary>
    /// New fold panel.
    /// </summary>
    public class NewFoldPanelMenuCmd : ObjMenuCmdBase
    {
        public NewFoldPanelMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0013");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            // Same as adding a sub panel, but the new child is a RibbonFoldPanel.
            if (parameter is RibbonRow)
            {
                RibbonRow rRow = parameter as RibbonRow;
                RibbonFoldPanel rfoldpanel = new RibbonFoldPanel(DbObj.Database);
                rfoldpanel.init();

                return rRow.insertCuiObject(null, rfoldpanel, false, true, CuiMenuCmdOp.kNewOp);
            }
            return false;
        }
    }

    /// <summary>
    /// 装化为RibbonRowPanel.
    /// </summary>
    public class ConvertSubPanelMenuCmd : ObjMenuCmdBase
    {
        public ConvertSubPanelMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0014");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            // Conversion inserts a freshly initialised RibbonRowPanel into the row, anchored at
            // the fold panel, and then removes the fold panel. If the insert fails, the old panel
            // stays and false is returned.
            if (parameter is RibbonRow && DbObj is RibbonFoldPanel)
            {
                RibbonRow pRow = parameter as RibbonRow;
                RibbonRowPanel rRowpanel = new RibbonRowPanel(DbObj.Database);
                rRowpanel.init();
                if (pRow.insertCuiObject(DbObj, rRowpanel, false, true, CuiMenuCmdOp.kNewOp))
                {
                    return pRow.removeCuiObject(DbObj);
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 转化为RibbonFoldPanel.
    /// </summary>
    public class ConvertFoldPanelMenuCmd : ObjMenuCmdBase
    {
        public ConvertFoldPanelMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0015");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            // The reverse of ConvertSubPanelMenuCmd: a new fold panel is inserted at the row
            // panel's position, and the row panel is removed only after that insert succeeds.
            if (parameter is RibbonRow && DbObj is RibbonRowPanel)
            {
                RibbonRow pRow = parameter as RibbonRow;
                RibbonFoldPanel rOldPanel = new RibbonFoldPanel(DbObj.Database);
                rOldPanel.init();
                if (pRow.insertCuiObject(DbObj, rOldPanel, false, true, CuiMenuCmdOp.kNewOp))
                {
                    return pRow.removeCuiObject(DbObj);
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 删除命令菜单栏.
    /// </summary>
    public class DeleteCommandMenuCmd : ObjMenuCmdBase
    {
        public DeleteCommandMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0051");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (null == parameter || null == DbObj)
                return false;

            CuiObject curCuiObject = parameter as CuiObject;
            if (null == curCuiObject)
                return false;

            // removeCuiObject is called on the parameter with a null item, and the command reports
            // true whatever that call returns.
            curCuiObject.removeCuiObject(null);
            return true;
        }
    }

    /// <summary>
    /// 显示不同的工程.
    /// </summary>
    public class ShowCurUsingProjectMenuCmd : ObjMenuCmdBase
    {
        public ShowCurUsingProjectMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0016");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            // Makes no change and always reports false.
            return false;
        }
    }

    /// <summary>
    /// 添加工具栏.
    /// </summary>
    public class NewToolBarMenuCmd : ObjMenuCmdBase
    {
        public NewToolBarMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0017");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (null == parameter || null == DbObj)
                return false;

            // Only a ToolbarRoot parameter receives the new toolbar, which is appended with no
            // anchor.
            if (parameter is ToolbarRoot)
            {
                ToolbarRoot tbRoot = parameter as ToolbarRoot;
                Toolbar newTb = new Toolbar(DbObj.Database);
                newTb.init();
                return tbRoot.insertCuiObject(null, newTb, false, true, CuiMenuCmdOp.kNewOp);
            }
            return false;
        }
    }

    /// <summary>
    /// Copy to Main panel.
    /// </summary>
    public class CopyToMainPanelMenuCmd : ObjMenuCmdBase
    {
        public CopyToMainPanelMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0018");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Converts the toolbar items at indexes idxBeg up to but not including idxEnd into ribbon
        /// items appended to objContainer. Buttons become command buttons, separators become ribbon
        /// separators, controls become ribbon controls, and flyouts become split buttons filled
        /// recursively from their target toolbar.
        /// </summary>
        protected bool InsertToolbarItems(CuiObject objContainer, Toolbar toolbar, int idxBeg, int idxEnd)
        {
            //提取出Toolbar的所有commandItem.
            for (int i = idxBeg; i < idxEnd; i++)
            {
                // The item container is fetched on each pass, and items are read by index, so
                // idxEnd must not exceed its ChildCount.
                CuiObjectContainer toolItems = toolbar.ToolbarItems as CuiObjectContainer;
                CuiObject toolbarItem = toolItems[i];

                if (toolbarItem is ToolbarButton)
                {
                    ToolbarButton tb = toolbarItem as ToolbarButton;

                    // A button whose IsSeparator is exactly "true" turns into a RibbonSeparator,
                    // and its name and macro are ignored.
                    if (tb.IsSeparator == "true")
                    {
                        RibbonSeparator rSeparator = new RibbonSeparator(DbObj.Database);
                        rSeparator.init();
                        objContainer.insertCuiObject(null, rSeparator, false, true, CuiMenuCmdOp.kNewOp);
                        continue;
                    }

                    // The ribbon button takes its text and tooltip title from the toolbar button's
                    // name and copies the macro id from the button's menu item.
                    RibbonCommandButton newRBtn = new RibbonCommandButton(DbObj.Database);
                    newRBtn.init();
                    newRBtn.Text = tb.ToolbarButtonName.AbcText;
                    newRBtn.MenuMacroID = tb.MenuItem.MacroRef.MenuMacroID;
                    newRBtn.TooltipTitle.AbcText = tb.ToolbarButtonName.AbcText;

                    objContainer.insertCuiObject(null, newRBtn, false, false, CuiMenuCmdOp.kNone);
                }
                else if (toolbarItem is ToolbarControl)
                {
                    ToolbarControl tc = toolbarItem as ToolbarControl;

                    // The control name is used both as the ribbon control's Id and as its Text.
                    RibbonControl rc = new RibbonControl(DbObj.Database);
                    rc.init();
                    rc.Id = tc.Control;
                    rc.Text = tc.Control;

                    objContainer.insertCuiObject(null, rc, false, false, CuiMenuCmdOp.kNone);
                }
                else if (toolbarItem is ToolbarFlyout)
                {
                    ToolbarFlyout tFlyout = toolbarItem as ToolbarFlyout;

                    // The flyout's target toolbar is found by its alias. If it is not found, the
                    // flyout is skipped and the loop goes on to the next item.
                    Toolbar tlbInside = DbObj.Database.ToolbarRoot.GetToolBarByAlias(tFlyout.pTargetAlias);
                    if (tlbInside != null)
                    {
                        RibbonSplitButton newRSplitBtn = new RibbonSplitButton(DbObj.Database);
                        newRSplitBtn.init();

                        if (tFlyout.FlyoutName != null)
                            newRSplitBtn.Text = tFlyout.FlyoutName.AbcText;

                        if (tFlyout.SmallImage != null)
                            newRSplitBtn.SmallImage = tFlyout.SmallImage.SmallImageName;

                        if (tFlyout.LargeImage != null)
                            newRSplitBtn.LargeImage = tFlyout.LargeImage.LargeImageName;

                        objContainer.insertCuiObject(null, newRSplitBtn, false, false, CuiMenuCmdOp.kNone);

                        CuiObjectContainer tlbContainer = tlbInside.ToolbarItems as CuiObjectContainer;

                        // Recursion copies the whole target toolbar, from index 0 to its
                        // ChildCount, into the new split button, so nested flyouts become nested
                        // split buttons.
                        InsertToolbarItems(newRSplitBtn, tlbInside, 0, tlbContainer.ChildCount);
                    }
                }
                else
                {
                    // An item of any other type stops the copy with false; items already inserted
                    // into objContainer stay there.
                    return false;
                }
            }
            return true;
        }

        public override bool Execute(object parameter)
        {
            if (DbObj is Toolbar)
            {
                // The new panel goes into the ribbon's panel source collection. A toolbar with no
                // such collection available, or any non-Toolbar DbObj, yields false.
                RibbonPanelSourceCollection panelCollection = DbObj.Database.RibbonRoot.RibbonPanelSourceCollection;
                if (panelCollection != null)
                {
                    Toolbar oldTb = DbObj as Toolbar;

                    // The panel takes the toolbar's name as both Text and PanelName, and gets two
                    // rows and a panel break before it is added to the collection.
                    RibbonPanelSource newPs = new RibbonPanelSource(DbObj.Database);
                    newPs.init();
                    newPs.Text = oldTb.ToolbarName.AbcText;
                    newPs.PanelName.AbcText = oldTb.ToolbarName.AbcText;
                    RibbonRow newRow1 = new RibbonRow(DbObj.Database);
                    newRow1.init();
                    newPs.insertCuiObject(null, newRow1, false, true, CuiMenuCmdOp.kNewOp);
                    RibbonRow newRow2 = new RibbonRow(DbObj.Database);
                    newRow2.init();
                    newPs.insertCuiObject(null, newRow2, false, true, CuiMenuCmdOp.kNewOp);
                    RibbonPanelBreak newPb = new RibbonPanelBreak(DbObj.Database);
                    newPb.init();
                    newPs.insertCuiObject(null, newPb, false, true, CuiMenuCmdOp.kNewOp);
                    panelCollection.insertCuiObject(null, newPs, false, false, CuiMenuCmdOp.kNone);

                    CuiObjectContainer toolCOt = oldTb.ToolbarItems as CuiObjectContainer;
                    int totalCount = toolCOt.ChildCount;

                    int beg1 = 0;
                    // The first row takes the larger half. For example, 5 items give end1 = 5/2 +
                    // 5%2 = 3, so row one gets indexes 0–2 and row two gets 3–4. With 0 items,
                    // both ranges are empty and both calls return true.
                    int end1 = totalCount / 2 + totalCount % 2;

                    int beg2 = end1;
                    int end2 = totalCount;

                    // The second row is filled only if the first copy succeeds, and the panel
                    // stays in the collection even when either copy fails.
                    if (InsertToolbarItems(newRow1, oldTb, beg1, end1) &&
                        InsertToolbarItems(newRow2, oldTb, beg2, end2))
                        return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// New Pop item.
    /// </summary>
    public class NewPopItemMenuCmd : ObjMenuCmdBase
    {
        public NewPopItemMenuCmd(CuiObject dbObj)
            : base(dbObj)
        {
            Header = DbResourceUtil.GetString("ID_MENU0019");
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override bool Execute(object parameter)
        {
            // A new toolbar is created first and added to the ToolbarRoot; the flyout created
            // afterwards points to it.
            Toolbar newTb = new Toolbar(DbObj.Database);
            newTb.init();

            // When the menu was opened on a toolbar or a flyout, the new flyout is appended inside
            // DbObj itself.
            if (DbObj is Toolbar || DbObj is ToolbarFlyout)
            {
                if (DbObj.Database.ToolbarRoot.insertCuiObject(null, newTb, false, true, CuiMenuCmdOp.kNewOp))
                {
                    CuiObject curCuiObj = DbObj;

                    ToolbarFlyout newFo = new ToolbarFlyout(DbObj.Database);
                    newFo.init();
                    if (newTb.ToolbarName != null && newFo.FlyoutName != null)
                    {
                        newFo.FlyoutName.AbcText = newTb.ToolbarName.AbcText;
                        // The flyout's target alias is set to the new toolbar's name text, which
                        // is the value GetToolBarByAlias is asked for when CopyToMainPanelMenuCmd
                        // resolves flyouts.
                        newFo.pTargetAlias = newTb.ToolbarName.AbcText;
                    }

                    return curCuiObj.insertCuiObject(null, newFo, false, true, CuiMenuCmdOp.kNewOp);
                }
            }
            else if (DbObj is ToolbarButton || DbObj is ToolbarControl)
            {
                if (DbObj.Database.ToolbarRoot.insertCuiObject(null, newTb, false, true, CuiMenuCmdOp.kNewOp))
                {
                    // When the menu was opened on a button or a control, the flyout goes into the
                    // parent container passed as the parameter, anchored at DbObj.
                    CuiObject curCuiObj = parameter as CuiObject;

                    ToolbarFlyout newFo = new ToolbarFlyout(DbObj.Database);
                    newFo.init();
                    if (newTb.ToolbarName != null && newFo.FlyoutName != null)
                    {
                        newFo.FlyoutName.AbcText = newTb.ToolbarName.AbcText;
                        newFo.pTargetAlias = newTb.ToolbarName.AbcText;
                    }

                    return curCuiObj.insertCuiObject(DbObj, newFo, false, false, CuiMenuCmdOp.kNewOp);
                }
            }
            return false;
        }
    }
}
