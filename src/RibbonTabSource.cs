/*
 * Models one ribbon tab: its display text, key tip, and three display settings kept as strings
 * with fallback defaults and shown as enums in the property grid. A tab also holds a Name child, a
 * container of Alias objects and an ordered container of RibbonPanelSourceReference objects that
 * point at panels by UID. read walks the child nodes into these members, and write emits them back
 * in the order ModifiedRev, Name, aliases, references. copyFrom keeps UIDs, while wcopyFrom issues
 * new ones and lets each reference's own wcopyFrom bring missing panels into the target Database.
 * For the tree view, SubNodeList lists only the references whose panels resolve, and
 * insertCuiObject turns a dropped panel into a new reference, cloning the panel into this Database
 * first when it belongs to another one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

using ZwXML;

/////////////////////////////////////////////////////////////////////////
//RibbonTabSource
///////////////////////////////////////////////////////////////////////
///<summary>
///RibbonTabSource Class
///</summary>

namespace RaltaRen
{
    public class RibbonTabSource : CuiObject, ICuiTreeNode, ICuiData
    {
        /// <summary>
        /// Backing store shared by AttDisplayText and Text, so both always show the same value.
        /// </summary>
        protected string mText;
        protected string mKeyTip;
        /// <summary>
        /// Name child whose AbcText is exposed through PropName.
        /// </summary>
        protected Name mTabName;
        /// <summary>
        /// Alias objects. Aliass, PropAliasName and read create the container lazily; init sets a
        /// new empty one, and so does wcopyFrom when the source has a container.
        /// </summary>
        protected CuiObjectContainer mAliass;
        /// <summary>
        /// Panel references in tab order: read appends them in file order, and write emits them in
        /// container order.
        /// </summary>
        protected CuiObjectContainer mRibbonPanelSourceReferences;
        /// <summary>
        /// These three flags and mbIsPanelEnabled are runtime state. read and write never touch
        /// them, copyFrom copies them, and wcopyFrom here does not.
        /// </summary>
        protected bool mbIsActive;
        protected bool mbIsContextualTab;
        protected bool mbIsMergedContextualTab;

        /// <summary>
        /// text of the ribbon tab
        /// </summary>
        /// Range: Any valid string.
        /// Default: The predefined localized name of the tab if the panel is one of the predefined workspace panels, or can be null if a panel or tab or the name is created at runtime.
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDisplayText_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonTabSource_PropDisplayText_Description")]
        public string AttDisplayText
        {
            // Same field as Text; the property grid edits this one while the file code uses Text.
            get { return mText; }
            set { mText = value; }
        }

        [Browsable(false)]
        public override String PropName
        {
            // Mirrors TabName.AbcText and gives null when there is no TabName. The setter creates
            // and initializes a Name when none exists, so a value can always be stored.
            get { return TabName == null ? null : TabName.AbcText; }
            set
            {
                if (TabName != null)
                    TabName.AbcText = value;
                else
                {
                    TabName = new Name(Database);
                    TabName.init();
                    TabName.AbcText = value;
                }
            }
        }

        /// <summary>
        /// display type of the ribbon tab, Full type is default value 
        /// </summary>
        /// Range: Enum(Full, Mini)
        /// Default: Full
        [CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDisplayType_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonTabSource_PropDisplayType_Description")]
        public eDisplayType AttDisplayType
        {
            get
            {
                eDisplayType t = eDisplayType.Full;
                // Parsing ignores case; any string that is not a member name yields Full.
                bool bConverted = System.Enum.TryParse(DisplayType, true, out t);
                if (bConverted == true)
                {
                    return t;
                }
                else
                {
                    return eDisplayType.Full;
                }
            }
            set { DisplayType = System.Enum.GetName(typeof(eDisplayType), value); }
        }

        /// <summary>
        /// Default state for this tab when creating a new workspaces based on the StartWorkspace.cuix.
        /// This attribute takes effect only when adding the cuix file to a new workspace. 
        /// The user customization actions on the tabs in the current workspace will not be saved to StartWorkspace.cuix.
        /// As a result, adding the same cuix file to the same workspace will not create different results.
        /// i.e., this attribute does not influence the result of menu macros $(addcuix).
        /// </summary>
        /// Range: Enum(AddToWorkspace, RemoveFromWorkspace, Preset).
        /// Default: eDefaultDisplayType.AddToWorkspace
        [CuiPropertyCategroy("IDPC_LOCALFILEBEHAVIOR_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDefaultDisplayType_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonTabSource_PropDefaultDisplayType_Description")]
        public eDefaultDisplayType AttDefaultDisplayType
        {
            get
            {
                // The default string "AddToWorkspace" differs in case from the member
                // AddToWorkSpace, but TryParse ignores case and still matches it. After a set, the
                // string becomes "AddToWorkSpace", the member's own spelling.
                eDefaultDisplayType t = eDefaultDisplayType.AddToWorkSpace;
                bool bConverted = System.Enum.TryParse(DefaultDisplay, true, out t);
                if (bConverted == true)
                {
                    return t;
                }
                else
                {
                    return eDefaultDisplayType.AddToWorkSpace;
                }
            }
            set { DefaultDisplay = System.Enum.GetName(typeof(eDefaultDisplayType), value); }
        }

        /// <summary>
        /// The tab is merged if a tab with the same name already exists, or otherwise added at load time
        /// </summary>
        /// Range: Enum(MergeOrAddTab, AlwaysAdd)
        /// Default: eWorkspaceBehavior.MergeOrAddTab
        [CuiPropertyCategroy("IDPC_LOCALFILEBEHAVIOR_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropWorkspaceBehavior_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonTabSource_PropWorkspaceBehavior_Description")]
        public eWorkspaceBehavior AttWorkspaceBehavior
        {
            get
            {
                eWorkspaceBehavior t = eWorkspaceBehavior.MergeOrAddTab;
                // Any string that does not parse as a member yields MergeOrAddTab.
                bool bConverted = System.Enum.TryParse(WorkspaceBehavior, true, out t);
                if (bConverted == true)
                {
                    return t;
                }
                else
                {
                    return eWorkspaceBehavior.MergeOrAddTab;
                }
            }
            set { WorkspaceBehavior = System.Enum.GetName(typeof(eWorkspaceBehavior), value); }
        }

        /// <summary>
        /// key tips of ribbon tab
        /// </summary>
        /// Range: Any valid string. Must consist of unique English letters (uppercase only), which can appear in the alias.
        /// Default: No default
        /// If empty, No effect
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_ACCESS_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropKeyHints_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonSplitButton_PropKeyHints_Description")]
        public string AttKeyHints
        {
            get { return mKeyTip; }
            set
            {
                // A value that fails KeyHintsCheck is dropped without notice and the previous key
                // tip stays. KeyTip below writes the same field without this check, and read uses
                // KeyTip.
                if (CuiAttributeHelper.KeyHintsCheck(value))
                {
                    mKeyTip = value;
                }
            }
        }

        /// <summary>
        /// alias of ribbon tab
        /// Can input a number of alias
        /// </summary>
        /// Range: string array
        /// Default: No default
        [Editor(typeof(CuiAliasEditAttribute), typeof(UITypeEditor))]
        [ReadOnly(true)]
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropAlias_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonTabSource_PropAlias_Description")]
        public string PropAliasName
        {
            get
            {
                // The alias container is shown as one string built by CuiAttributeHelper.GetAlias;
                // the setter creates the container if needed and hands the string to SetAlias.
                return CuiAttributeHelper.GetAlias(mAliass);
            }
            set
            {
                if (mAliass == null)
                {
                    mAliass = new CuiObjectContainer();
                }
                CuiAttributeHelper.SetAlias(value, mAliass, Database);
            }
        }

        /// <summary>
        /// ElementID of ribbonTab
        /// No UseEdit
        /// </summary>
        [CuiPropertyCategroy("IDPC_ADVANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropElementID_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonTabSource_PropElementID_Description")]
        public string AttElementID
        {
            // Read-only view of the UID, which init, read, copyFrom and wcopyFrom set.
            get { return UID; }
        }

        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // A tab that was never initialized, read or given a reference has no container,
                // and so reports no children.
                if (mRibbonPanelSourceReferences == null) return false;
                return mRibbonPanelSourceReferences.ChildCount > 0;
            }
        }

        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                // Counts every stored entry, including references that SubNodeList leaves out
                // because their panel is missing.
                if (mRibbonPanelSourceReferences == null) return 0;
                return mRibbonPanelSourceReferences.ChildCount;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                if (mRibbonPanelSourceReferences == null) return null;
                // The same list object is cleared and refilled on every get, so a list obtained
                // earlier changes when this property is read again. Each reference whose PanelId
                // resolves to a panel in this Database is labelled with the panel's name text
                // through setData and listed. Other entries and references to missing panels are
                // skipped.
                m_SubNodes.Clear();
                foreach (CuiObject obj in mRibbonPanelSourceReferences)
                {
                    if (obj != null && obj is RibbonPanelSourceReference)
                    {
                        RibbonPanelSourceReference refObj = obj as RibbonPanelSourceReference;
                        RibbonPanelSource panel = Database.GetRibbonPanelSource(refObj.PanelId);
                        if (panel != null)
                        {
                            if (panel.PanelName != null)
                            {
                                refObj.setData(panel.PanelName.AbcText);
                            }
                            m_SubNodes.Add(refObj);
                        }
                    }
                }
                return m_SubNodes;
            }
        }
        /// <summary>
        /// Reused buffer returned by SubNodeList.
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes = new List<ICuiTreeNode>();

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Mark whether the tab is active.
        /// </summary>
        [Browsable(false)]
        public bool IsActive
        {
            get { return mbIsActive; }
            set { mbIsActive = value; }
        }

        /// <summary>
        /// Mark whether the current tab is a context tab.
        /// </summary>
        [Browsable(false)]
        public bool IsContextualTab
        {
            get { return mbIsContextualTab; }
            set { mbIsContextualTab = value; }
        }

        /// <summary>
        /// Mark whether the current tab is a active merged context tab.
        /// </summary>
        [Browsable(false)]
        public bool IsMergedContextualTab
        {
            get { return mbIsMergedContextualTab; }
            set { mbIsMergedContextualTab = value; }
        }

        /// <summary>
        /// Mark whether the current panel is enble
        /// </summary>
        [Browsable(false)]
        public bool IsPanelEnabled
        {
            // Starts as true from its field initializer and is copied only by copyFrom.
            get { return mbIsPanelEnabled; }
            set { mbIsPanelEnabled = value; }
        }

        [Browsable(false)]
        public IEnumerable RibbonPanelSourceReferences
        {
            // Returns the raw container, which stays null until init, read, AddSubElement or
            // insertCuiObject creates it.
            get { return mRibbonPanelSourceReferences; }
        }

        [Browsable(false)]
        public override IEnumerable Aliass
        {
            get
            {
                // Creates an empty container on first access, so this never returns null.
                if (mAliass == null)
                {
                    mAliass = new CuiObjectContainer();
                }
                return mAliass;
            }
        }

        [Browsable(false)]
        public String Text
        {
            get { return mText; }
            set { mText = value; }
        }

        /// <summary>
        /// KeyTip shown when the user presses the Alt key to bring up key tips
        /// </summary>
        [Browsable(false)]
        public String KeyTip
        {
            get { return mKeyTip; }
            set { mKeyTip = value; }
        }

        /// <summary>
        /// Controls whether buttons on the tab are shown as a full set, or in a mini tab where buttons are displayed as they would be in a small ribbon panel.
        /// </summary>
        /// Range: Enum(Full, Mini)
        /// Default: Full
        [Browsable(false)]
        public String DisplayType
        {
            get {
                // Null or empty falls back to "Full" on both get and set, so the property never
                // returns null.
                if (String.IsNullOrEmpty(mDisplayType)) return "Full";
                return mDisplayType; 
            }
            set {
                if (String.IsNullOrEmpty(value)) { mDisplayType = "Full"; } 
                else { mDisplayType = value; }
            }
        }

        /// <summary>
        /// Default state for this tab when creating a new workspace based on the StartWorkspace.cuix.
        /// </summary>
        /// Range: Enum(AddToWorkspace, RemoveFromWorkspace, Preset).
        /// Default: eDefaultDisplayType.AddToWorkspace
        [Browsable(false)]
        public String DefaultDisplay
        {
            get {
                // Same fallback rule as DisplayType, with "AddToWorkspace".
                if (String.IsNullOrEmpty(mDefaultDisplay)) return "AddToWorkspace";
                return mDefaultDisplay; 
            }
            set{
                if (String.IsNullOrEmpty(value)) { mDefaultDisplay = "AddToWorkspace"; } 
                else { mDefaultDisplay = value; }
            }
        }

        /// <summary>
        /// Defines how tabs from various cuix files are managed within the workspace at load time.
        /// </summary>
        [Browsable(false)]
        public String WorkspaceBehavior
        {
            get {
                // Same fallback rule, with "MergeOrAddTab".
                if (String.IsNullOrEmpty(mWorkspaceBehavior)) return "MergeOrAddTab";
                return mWorkspaceBehavior; 
            }
            set {
                if (String.IsNullOrEmpty(value)) { mWorkspaceBehavior = "MergeOrAddTab"; } 
                else { mWorkspaceBehavior = value; }
            
            }
        }

        [Browsable(false)]
        public Name TabName
        {
            get { return mTabName; }
            set { mTabName = value; }
        }

        [Browsable(false)]
        public override bool IsContainer
        {
            // Marks the tab as an object that holds children, namely its panel references.
            get { return true; }
        }

        [Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get { return true; }
        }

        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the first reference whose PanelId equals panelId exactly, case included. Returns
        /// null when none matches or the container is missing.
        /// </summary>
        public RibbonPanelSourceReference GetPanelSourceReferenceByPanelId(String panelId)
        {
            if (RibbonPanelSourceReferences == null) return null;
            foreach (RibbonPanelSourceReference obj in RibbonPanelSourceReferences)
            {
                if (obj == null) continue;
                if (obj.PanelId == panelId) { return obj; }
            }
            return null;
        }

        /// <summary>
        /// Gives the position of a reference counted only among references that point at the same
        /// panel, with ids matched without regard to case. Example: with references A→P, B→Q and
        /// C→P in that order, ("C", "P") counts A as 0 and C as 1 and returns 1. An empty argument
        /// or no match returns -1, and references with a null or empty UID are skipped and not
        /// counted.
        /// </summary>
        public int FindPanelIdIndexFromZero(String panelRefUID, String panelId)
        {
            if (!String.IsNullOrEmpty(panelRefUID) && !String.IsNullOrEmpty(panelId) && RibbonPanelSourceReferences != null)
            {
                int nCount = -1;
                foreach (RibbonPanelSourceReference obj in RibbonPanelSourceReferences)
                {
                    if (obj == null || String.IsNullOrEmpty(obj.UID)) continue;
                    if ((String.Compare(obj.PanelId, panelId, true, CultureInfo.InvariantCulture) != 0)) continue;
                    nCount++;
                    if ((String.Compare(panelRefUID, obj.UID, true, CultureInfo.InvariantCulture) == 0)) return nCount;
                }
            }
            return -1;
        }
        ///////////////////////////////////////////////////////////
        // construct and decontruct   
        ///////////////////////////////////////////////////////////
        protected string mDisplayType = "Full";
        /// <summary>
        /// These field defaults match the getters' fallbacks, so a freshly constructed tab has them
        /// before init or read runs.
        /// </summary>
        protected string mDefaultDisplay = "AddToWorkspace";
        protected string mWorkspaceBehavior = "MergeOrAddTab";
        protected bool mbIsPanelEnabled = true;

        /// <summary>
        /// Sets only the object name; call init for a new tab, or read to load one.
        /// </summary>
        public RibbonTabSource(Database db) : base(db)
        {
            mName = "RibbonTabSource";
        }

        /// <summary>
        /// Gives the tab a new "ID_RBTS_" UID, a fresh ModifiedRev, a Name whose UID prefix is
        /// "ID_RBTS_NM_", and an empty alias container. The reference container is created only
        /// when missing, so references already present survive a second init.
        /// </summary>
        public void init()
        {
            mText = null;
            mUID = "ID_RBTS_" + CuiRandom.GetRandom(5, true);
            mModifiedRev = new ModifiedRev(Database);
            mTabName = new Name(Database);
            mAliass = new CuiObjectContainer();
            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }
            if (mTabName != null)
            {
                mTabName.setUIDPrefix("ID_RBTS_NM_");
                mTabName.init();
            }
            if (mRibbonPanelSourceReferences == null)
            {
                mRibbonPanelSourceReferences = new CuiObjectContainer();
            }
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk) return status;
            Node curNode = filer.CurrentNode;

            // NameEx is set to the same text as Text.
            Text = curNode.getAttribute("Text", null);    //string
            NameEx = Text;
            UID = curNode.getAttribute("UID", null);
            KeyTip = curNode.getAttribute("KeyTip", null);
            // Missing display attributes get the same defaults the getters use.
            DisplayType = curNode.getAttribute("DisplayType", "Full");
            DefaultDisplay = curNode.getAttribute("DefaultDisplay", "AddToWorkspace");
            WorkspaceBehavior = curNode.getAttribute("WorkspaceBehavior", "MergeOrAddTab");

            // Children are walked with nextNode until none is left. Unknown element names are
            // skipped, a repeated ModifiedRev or Name replaces the earlier one, and aliases and
            // references are appended in file order.
            curNode = filer.seekChild(1);
            if (curNode == null) return filer.Status;
            for (; curNode != null; curNode = filer.nextNode())
            {
                String name = curNode.Name;
                switch (name)
                {
                    case "ModifiedRev":
                        {
                            ModifiedRev modified = new ModifiedRev(Database);
                            modified.read(filer, cc);
                            ModifiedRev = modified;
                            break;
                        }
                    case "Name":

                        {
                            Name tabName = new Name(Database);
                            tabName.read(filer, cc);
                            TabName = tabName;
                            break;
                        }
                    case "Alias":
                        {
                            Alias alias = new Alias(Database);
                            alias.read(filer, cc);
                            if (mAliass == null)
                            {
                                mAliass = new CuiObjectContainer();
                            }
                            mAliass.@add(alias);
                            break;
                        }
                    case "RibbonPanelSourceReference":
                        {
                            RibbonPanelSourceReference obj = new RibbonPanelSourceReference(Database);
                            obj.read(filer, cc);
                            if (mRibbonPanelSourceReferences == null)
                            {
                                mRibbonPanelSourceReferences = new CuiObjectContainer();
                            }
                            mRibbonPanelSourceReferences.@add(obj);
                            break;
                        }
                }
            }

            // Returns the filer to this element for the caller.
            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// Passes the revision change to each panel reference and, through
        /// ChangeSubNodesModifiedRev, to anything below it. A reference without a ModifiedRev first
        /// gets this tab's Database assigned.
        /// </summary>
        public override void ChangeSubNodesModifiedRev(bool userRev)
        {
            if (mRibbonPanelSourceReferences != null)
            {
                foreach (CuiObject obj in mRibbonPanelSourceReferences)
                {
                    if (obj != null)
                    {
                        if (obj.ModifiedRev == null) { obj.Database = Database; }
                        obj.ChangeModifiedRev(userRev);
                        obj.ChangeSubNodesModifiedRev(userRev);
                    }
                }
            }
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Text, UID and KeyTip are written only when not null.
            Node curNode = filer.createAndAddNode("RibbonTabSource");

            if (Text != null) { curNode.setAttribute("Text", null, Text); }//string
            if (UID != null) { curNode.setAttribute("UID", null, UID); }
            if (KeyTip != null) { curNode.setAttribute("KeyTip", null, KeyTip); }//string
            // These getters never return null, so the first test is always true. All three display
            // attributes are therefore written every time, even when they hold their defaults.
            if ((DisplayType != null || String.Compare(DisplayType, "Full", true, CultureInfo.InvariantCulture) == 0)) { curNode.setAttribute("DisplayType", null, DisplayType); }
            if ((DefaultDisplay != null || String.Compare(DefaultDisplay, "AddToWorkspace", true, CultureInfo.InvariantCulture) == 0)) { curNode.setAttribute("DefaultDisplay", null, DefaultDisplay); }
            if ((WorkspaceBehavior != null || String.Compare(WorkspaceBehavior, "MergeOrAddTab", true, CultureInfo.InvariantCulture) == 0)) { curNode.setAttribute("WorkspaceBehavior", null, WorkspaceBehavior); }

            filer.CurrentNode = curNode;

            // A ModifiedRev child is always written, created on the spot if missing. Children
            // follow in the order ModifiedRev, Name, aliases, then references.
            if (ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(Database);
            }
            if (ModifiedRev != null)
            {
                ModifiedRev.write(filer);
            }
            if (TabName != null)
            {
                TabName.write(filer);
            }
            if (mAliass != null)
            {
                foreach (CuiObject subEle in mAliass)
                {
                    if (subEle != null)
                    {
                        subEle.write(filer);
                    }
                }
            }
            if (mRibbonPanelSourceReferences != null)
            {
                foreach (CuiObject subEle in mRibbonPanelSourceReferences)
                {
                    if (subEle != null)
                    {
                        subEle.write(filer);
                    }
                }
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Compares the text and display strings ordinally, then the Name child, then the aliases
        /// by Value at each index; a null alias container equals an empty one. This method does not
        /// compare UID, the runtime flags or the panel references.
        /// </summary>
        public override bool compare(CuiObject cuiObjSrc)
        {
            if (!base.compare(cuiObjSrc)) return false;
            RibbonTabSource objSrc = cuiObjSrc as RibbonTabSource;
            if (objSrc == null) return false;

            //string
            if (Text != objSrc.Text) return false;
            if (KeyTip != objSrc.KeyTip) return false;
            if (DisplayType != objSrc.DisplayType) return false;
            if (DefaultDisplay != objSrc.DefaultDisplay) return false;
            if (WorkspaceBehavior != objSrc.WorkspaceBehavior) return false;

            if (TabName != null)
            {
                if (!TabName.compare(objSrc.TabName)) return false;
            }
            else
            {
                // A missing Name counts as equal only when the other side has none either.
                if (objSrc.TabName != null) return false;
            }

            if (mAliass != null)
            {
                if (objSrc.mAliass != null)
                {
                    if (mAliass.ChildCount != objSrc.mAliass.ChildCount) return false;
                    for (int i = 0; i < mAliass.ChildCount; i++)
                    {
                        if (objSrc.mAliass[i].Value != mAliass[i].Value) { return false; }
                    }
                }
                else
                {
                    if (mAliass.ChildCount > 0) return false;
                }
            }
            else
            {
                if (objSrc.mAliass != null && objSrc.mAliass.ChildCount > 0) return false;
            }

            return true;
        }

        public override CuiObject clone(Database db)
        {
            RibbonTabSource cuiObj = new RibbonTabSource(db);
            cuiObj.copyFrom(this);
            return cuiObj;
        }

        /// <summary>
        /// A full copy that keeps the source UID and runtime flags. ModifiedRev, Name, aliases and
        /// references are cloned into this object's Database, replacing the current ones only where
        /// the source has them. With bCopySubNode false, the existing references are kept as they
        /// are.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if ((base.copyFrom(cuiObjSrc)))
            {
                RibbonTabSource objSrc = cuiObjSrc as RibbonTabSource;
                //string
                Text = objSrc.Text;
                UID = objSrc.UID;//string
                KeyTip = objSrc.KeyTip;
                DisplayType = objSrc.DisplayType;
                DefaultDisplay = objSrc.DefaultDisplay;
                WorkspaceBehavior = objSrc.WorkspaceBehavior;

                IsActive = objSrc.IsActive;
                IsPanelEnabled = objSrc.IsPanelEnabled;
                IsContextualTab = objSrc.IsContextualTab;
                IsMergedContextualTab = objSrc.IsMergedContextualTab;

                if (objSrc.ModifiedRev != null)
                {
                    ModifiedRev = objSrc.ModifiedRev.clone(Database) as ModifiedRev;
                }
                if (objSrc.TabName != null)
                {
                    TabName = objSrc.TabName.clone(Database) as Name;
                }
                if (objSrc.mAliass != null)
                {
                    mAliass = new CuiObjectContainer();
                    foreach (CuiObject subEle in objSrc.mAliass)
                    {
                        if (subEle != null)
                        {
                            mAliass.@add(subEle.clone(Database));
                        }
                    }
                }
                if (objSrc.mRibbonPanelSourceReferences != null && bCopySubNode)
                {
                    mRibbonPanelSourceReferences = new CuiObjectContainer();
                    foreach (CuiObject subEle in objSrc.mRibbonPanelSourceReferences)
                    {
                        if (subEle != null)
                        {
                            mRibbonPanelSourceReferences.@add(subEle.clone(Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            RibbonTabSource cuiObj = new RibbonTabSource(db);
            cuiObj.wcopyFrom(this);
            return cuiObj;
        }

        /// <summary>
        /// Produces a copy with a new identity: the tab and its Name get fresh random UIDs. Each
        /// reference is copied with wclone, which gives it a new UID and may bring its panel into
        /// this Database.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if ((base.wcopyFrom(cuiObjSrc)))
            {
                RibbonTabSource objSrc = cuiObjSrc as RibbonTabSource;
                //string
                Text = objSrc.Text;
                UID = "ID_RBTS_" + CuiRandom.GetRandom(5, true);
                KeyTip = objSrc.KeyTip;
                DisplayType = objSrc.DisplayType;
                DefaultDisplay = objSrc.DefaultDisplay;
                WorkspaceBehavior = objSrc.WorkspaceBehavior;
                if (objSrc.ModifiedRev != null)
                {
                    ModifiedRev = objSrc.ModifiedRev.wclone(Database) as ModifiedRev;
                }
                if (objSrc.TabName != null)
                {
                    TabName = objSrc.TabName.wclone(Database) as Name;
                    if (TabName != null)
                    {
                        TabName.UID = "ID_RBTS_NM_" + CuiRandom.GetRandom(5, true);
                    }
                }
                // When the source has aliases, the copy gets an empty alias container, so no alias
                // is carried over.
                if (objSrc.mAliass != null)
                {
                    mAliass = new CuiObjectContainer();
                }
                if (objSrc.mRibbonPanelSourceReferences != null)
                {
                    mRibbonPanelSourceReferences = new CuiObjectContainer();
                    foreach (CuiObject subEle in objSrc.mRibbonPanelSourceReferences)
                    {
                        if (subEle != null)
                        {
                            mRibbonPanelSourceReferences.@add(subEle.wclone(Database));
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Index -1, or any index at or past the end, appends; a smaller index inserts before the
        /// reference currently at that position. Example: with three references, 1 makes the new
        /// one second and 5 appends it. A null object, an index below -1, or an object that is not
        /// a panel reference is ignored without notice.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            if (subElement == null || nIndex < -1) return;

            if (!(subElement is RibbonPanelSourceReference)) return;
            if (mRibbonPanelSourceReferences == null)
            {
                mRibbonPanelSourceReferences = new CuiObjectContainer();
            }
            if (nIndex >= mRibbonPanelSourceReferences.ChildCount || nIndex == -1)
            {
                mRibbonPanelSourceReferences.@add(subElement);
            }
            else
            {
                mRibbonPanelSourceReferences.insertBefore(mRibbonPanelSourceReferences[nIndex], subElement);
            }
        }

        /// <summary>
        /// Returns true only when the object was in the container and has been removed.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            if (removeObj != null && mRibbonPanelSourceReferences != null && mRibbonPanelSourceReferences.contains(removeObj))
            {
                mRibbonPanelSourceReferences.@remove(removeObj);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decides by the object name set in each class's constructor, so only panel references and
        /// panels are accepted.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null) return false;
            if (obj.Name == "RibbonPanelSourceReference" || obj.Name == "RibbonPanelSource") return true;
            return false;
        }

        /// <summary>
        /// Builds the object to insert in one of three ways. It then places that object before or
        /// after objRef according to bForward, or appends it when objRef is not one of this tab's
        /// references.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mRibbonPanelSourceReferences == null)
                mRibbonPanelSourceReferences = new CuiObjectContainer();
            CuiObject obj2Insert = null;
            // A panel is never inserted itself; a new reference to it is made instead. A panel
            // owned by another Database is first wcloned into this Database and appended to its
            // panel collection, so the reference points at a local panel.
            if (obj is RibbonPanelSource)
            {
                RibbonPanelSource panel = obj as RibbonPanelSource;
                bool bNeedCloneToLocal = false;
                if (this.Database != null && obj.Database != null && this.Database != obj.Database)
                {
                    bNeedCloneToLocal = true;
                }
                if (bNeedCloneToLocal)
                {
                    panel = obj.wclone(this.Database) as RibbonPanelSource;
                    if (this.Database == null) return false;
                    if (this.Database.RibbonRoot == null) return false;
                    if (this.Database.RibbonRoot.RibbonPanelSourceCollection == null) return false;
                    this.Database.RibbonRoot.RibbonPanelSourceCollection.AddSubElement(panel, -1);
                }

                RibbonPanelSourceReference pRef = new RibbonPanelSourceReference(Database);
                pRef.init();
                pRef.PanelId = panel.UID;
                obj2Insert = pRef;
            }
            else if (bClone)
            {
                // Copy case: a wclone with fresh UIDs, with ChangeModifiedRev(true) applied to it
                // and to its sub nodes.
                obj2Insert = obj.wclone(Database);
                obj2Insert.ChangeModifiedRev(true);
                obj2Insert.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                // Move case: the object is taken out of this tab first, so reordering does not
                // leave it listed twice. If it was not here and the operation is a drop, it is
                // copied as in the clone case instead.
                bool bOK = mRibbonPanelSourceReferences.@remove(obj);
                obj2Insert = obj;
                if (!bOK && menuCmdOp == CuiMenuCmdOp.kDropOp)
                {
                    obj2Insert = obj.wclone(Database);
                    obj2Insert.ChangeModifiedRev(true);
                    obj2Insert.ChangeSubNodesModifiedRev(true);
                }
            }
            if (mRibbonPanelSourceReferences.contains(objRef))
            {
                if (bForward)
                {
                    mRibbonPanelSourceReferences.insertBefore(objRef, obj2Insert);
                }
                else
                {
                    mRibbonPanelSourceReferences.insertAfter(objRef, obj2Insert);
                }
            }
            else
            {
                mRibbonPanelSourceReferences.@add(obj2Insert);
            }
            // Every path that reaches this point marks the tab modified and reports success.
            ChangeModifiedRev(true);
            return true;
        }

        public override bool removeCuiObject(CuiObject obj)
        {
            // The tab is marked modified only when something was actually removed.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // Only a delete command is offered on the context menu.
            DeleteMenuCmd delCmd = new DeleteMenuCmd(this);
            cmds.Add(delCmd);
        }

        public override bool isBrother(CuiObject dragObj)
        {
            // Only another tab counts as a sibling.
            if (dragObj is RibbonTabSource)
            {
                return true;
            }
            return false;
        }
    }
}
