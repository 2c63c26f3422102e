/*
 * Provides modal property-grid editors for file paths, accelerator keys, aliases, long strings and
 * labels, along with the ribbon root node and the panel-source collection node of a customization
 * database tree. Each editor returns the incoming value unchanged unless its dialog is accepted.
 * The alias and label editors also write the accepted text into the edited object's container and
 * mark its Database as modified. RibbonRoot owns the tab-source, panel-source and tab-selector
 * collections, creates them when the tree asks for its sub-nodes, and passes read, write, clone
 * and merge calls down to them through the shared filer and Database. RibbonPanelSourceCollection
 * keeps RibbonPanelSource objects in a CuiObjectContainer and persists the xmlns attributes. When
 * a panel is removed, it strips references to that panel from every tab source reachable through
 * Database.RibbonRoot.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using ZwXML;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Data;
namespace RaltaRen
{
    /// <summary>
    /// Property-grid editor that lets the user pick a file with a standard open-file dialog; the
    /// chosen path replaces the property value.
    /// </summary>
    internal class CuiProertyImageEditAttribute : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The Modal style makes the property grid show an ellipsis button, and clicking it
            // calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a descriptor context or a service provider there is no grid host to show UI,
            // so the value goes back unchanged; every editor in this file starts with the same two
            // guards.
            if (context == null)
            {
                return value;
            }

            if (provider == null)
            {
                return value;
            }

            // Here the editor service is only checked for presence; the file dialog itself is
            // opened with its own ShowDialog, not through the service.
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (editorService != null)
            {
                OpenFileDialog pOpenFileDlg = new OpenFileDialog();
                pOpenFileDlg.Filter = DbResourceUtil.GetString("ID_DLG0022");
                pOpenFileDlg.Title = DbResourceUtil.GetString("ID_DLG0005");
                // Seeds the dialog with the current path; a value that is not a string becomes
                // null through the as cast.
                pOpenFileDlg.FileName = value as string;
                pOpenFileDlg.AddExtension = false;
                // Only an OK result changes the value; Cancel falls through and returns the
                // original.
                if (pOpenFileDlg.ShowDialog().Equals(DialogResult.OK))
                {
                    if (pOpenFileDlg.FileName == null)
                    {
                        return value;
                    }
                    return pOpenFileDlg.FileName;
                }
            }

            return value;
        }

    }

    /// <summary>
    /// Editor for accelerator-key strings; it gives the edit dialog the current text, the
    /// accelerator type and the key list of the edited object's parent.
    /// </summary>
    internal class CuiAcceleratorEditAttribute : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null)
            {
                return value;
            }

            if (provider == null)
            {
                return value;
            }

            // context.Instance is the object whose property is being edited in the grid.
            object obj = context.Instance;

            List<ICuiAccelerator> aliasList = null;
            ICuiAccelerator cuiAccelerator = null;
            // When the instance is not an ICuiAccelerator, aliasList stays null and typeProp keeps
            // its AcceleratorKey default, so the dialog opens with no key list.
            if (obj != null && obj is ICuiAccelerator)
            {
                cuiAccelerator = obj as ICuiAccelerator;

                if (cuiAccelerator == null)
                {
                    return value;
                }

                // An accelerator without a parent returns before any dialog is shown, because its
                // key list cannot be reached.
                if (cuiAccelerator.ParentObject == null)
                {
                    return value;
                }

                if (aliasList == null)
                {
                    aliasList = new List<ICuiAccelerator>();
                }

                // The empty list created just above is replaced by the parent's own AccelerateKeys
                // list, so the dialog works on that same list object.
                aliasList = cuiAccelerator.ParentObject.AccelerateKeys;
            }

            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (editorService != null)
            {
                string sAccelerator = "";

                if (value != null)
                {
                    sAccelerator = value as string;
                }

                eAcceleratorType typeProp = eAcceleratorType.AcceleratorKey;

                if (cuiAccelerator != null)
                {
                    typeProp = cuiAccelerator.TypeProp;
                }

                ZwFrmAcceleratorEdit fAliasEdit = new ZwFrmAcceleratorEdit(sAccelerator, typeProp, aliasList);

                // The accelerator dialog signals acceptance with DialogResult.Yes, not OK; any
                // other result keeps the old value.
                if ((System.Windows.Forms.DialogResult.Yes == editorService.ShowDialog(fAliasEdit)))
                {
                    return fAliasEdit.m_sAccelerator;
                }
            }

            return value;
        }
    }

    /// <summary>
    /// Editor for alias text; on acceptance it also stores the alias in the edited object's alias
    /// container and flags the database as modified.
    /// </summary>
    internal class CuiAliasEditAttribute : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null)
            {
                return value;
            }

            if (provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (editorService != null)
            {
                string sAlias = "";

                if (value != null)
                {
                    sAlias = value as string;
                }

                ZwFrmAliasEdit fAliasEdit = new ZwFrmAliasEdit(sAlias);

                if ((System.Windows.Forms.DialogResult.Yes == editorService.ShowDialog(fAliasEdit)))
                {
                    // The container update runs only for CuiObject instances that belong to a
                    // Database; for any other instance, only the returned string changes.
                    object obj = context.Instance;
                    if (obj != null && obj is CuiObject)
                    {
                        CuiObject cuiObj = obj as CuiObject;

                        if (cuiObj != null && cuiObj.Database != null)
                        {
                            CuiObjectContainer con = cuiObj.Aliass as CuiObjectContainer;
                            // AliasEquals skips the write when the dialog text matches what the
                            // container already holds, so accepting an unchanged alias does not
                            // set Modified.
                            if (con != null && !CuiAttributeHelper.AliasEquals(fAliasEdit.m_sAlias, con))
                            {
                                // The property named PropAliasName is switched to editable before
                                // SetAlias writes the new text into the container.
                                CuiAttributeHelper.SetPropertyReadOnly(cuiObj, "PropAliasName", false);
                                CuiAttributeHelper.SetAlias(fAliasEdit.m_sAlias, con, cuiObj.Database);
                                // Marks the owning database as changed so the edit counts as
                                // unsaved.
                                cuiObj.Database.Modified = true;
                            }
                        }
                    }

                    // The dialog's alias is returned even when the container write was skipped, so
                    // the grid still shows the accepted text.
                    return fAliasEdit.m_sAlias;
                }
            }

            return value;
        }
    }

    /// <summary>
    /// Editor that opens a multi-line text dialog and returns its text on a Yes result.
    /// </summary>
    internal class CuiLongStringEditAttribute : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null)
            {
                return value;
            }

            if (provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (editorService != null)
            {
                string sLongString = "";

                if (value != null)
                {
                    sLongString = value as string;
                }

                ZwFrmLongStringEdit ls = new ZwFrmLongStringEdit(sLongString);

                if ((System.Windows.Forms.DialogResult.Yes == editorService.ShowDialog(ls)))
                {
                    return ls.m_sLongString;
                }
            }

            return value;
        }
    }

    /// <summary>
    /// Editor for label text; for an ICuiCommand the dialog also shows the command's local name,
    /// and on acceptance the object's label container is updated.
    /// </summary>
    internal class CuiLabelEditAttribute : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null)
            {
                return value;
            }

            if (provider == null)
            {
                return value;
            }

            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (editorService != null)
            {
                string sLabel = "";
                // sName stays empty for objects that are not commands, so the dialog then opens
                // with a blank name.
                string sName = "";

                if (value != null)
                {
                    sLabel = value as string;
                }

                object obj = context.Instance;
                if (obj != null && obj is ICuiCommand)
                {
                    ICuiCommand cmd = obj as ICuiCommand;
                    if (cmd != null)
                    {
                        sName = cmd.CommandLocalName;
                    }
                }

                ZwFrmLabelEdit fLableEdit = new ZwFrmLabelEdit(sName, sLabel);

                if ((System.Windows.Forms.DialogResult.Yes == editorService.ShowDialog(fLableEdit)))
                {
                    if (obj != null && obj is CuiObject)
                    {
                        CuiObject cuiObj = obj as CuiObject;
                        // The write below needs four things: a Database on the object, a label
                        // container from GetLabels, and a new label that differs from the stored
                        // one; cuiObj itself is already non-null because of the is-test.
                        CuiObjectContainer con = CuiAttributeHelper.GetLabels(cuiObj);
                        if (cuiObj != null && cuiObj.Database != null && con != null && !CuiAttributeHelper.LabelEquals(fLableEdit.m_sLabel, con))
                        {
                            // Makes PropLabel editable before SetLabels writes the new text and
                            // the database is flagged as modified.
                            CuiAttributeHelper.SetPropertyReadOnly(cuiObj, "PropLabel", false);
                            CuiAttributeHelper.SetLabels(fLableEdit.m_sLabel, con, cuiObj.Database);
                            cuiObj.Database.Modified = true;
                        }
                    }

                    return fLableEdit.m_sLabel;
                }
            }

            return value;
        }
    }
    #region ---------RibbonRoot----------
    /// <summary>
    /// Root node of the ribbon branch in the customization tree; it owns the tab-source,
    /// panel-source and tab-selector collections and passes persistence, cloning and merging down
    /// to them.
    /// </summary>
    public class RibbonRoot : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        /// <summary>
        /// List returned by SubNodeList; the same instance is cleared and refilled on every get.
        /// </summary>
        protected List<ICuiTreeNode> m_SubNodes;
        protected RibbonPanelSourceCollection mRibbonPanelSourceCollection = null;

        protected RibbonTabSourceCollection mRibbonTabSourceCollection = null;

        protected RibbonTabSelectors mRibbonTabSelectors = null;


        #region Browsable false

        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // The root always claims children, because SubNodeList creates all three
                // collections on demand.
                return true;
            }
        }

        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                // Fixed at three, matching the three collections that SubNodeList always adds.
                return 3;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                // This getter has side effects: each missing collection is created against this
                // object's Database, so after the first call all three collection properties are
                // non-null.
                if (m_SubNodes == null)
                {
                    m_SubNodes = new List<ICuiTreeNode>();
                }
                // Because the list is cleared and reused, a caller holding an earlier result sees
                // it change on the next get.
                m_SubNodes.Clear();

                if (RibbonTabSourceCollection == null)
                {
                    RibbonTabSourceCollection = new RibbonTabSourceCollection(this.Database);
                }

                if (RibbonPanelSourceCollection == null)
                {
                    RibbonPanelSourceCollection = new RibbonPanelSourceCollection(this.Database);
                }

                if (RibbonTabSelectors == null)
                {
                    RibbonTabSelectors = new RibbonTabSelectors(this.Database);
                }

                // The add order sets the tree order: tab sources, then panel sources, then tab
                // selectors.
                if (RibbonTabSourceCollection != null)
                {
                    m_SubNodes.Add(RibbonTabSourceCollection);
                }

                if (RibbonPanelSourceCollection != null)
                {
                    m_SubNodes.Add(RibbonPanelSourceCollection);
                }

                if (RibbonTabSelectors != null)
                {
                    m_SubNodes.Add(RibbonTabSelectors);
                }

                return m_SubNodes;
            }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                // The root node never shows its properties in the property grid.
                return false;
            }
        }

        #endregion

        #region ICuiInformation

        public string Information
        {
            get
            {
                // The information panel text is two resource strings separated by a blank line.
                string sCommandInfo = DbResourceUtil.GetString("ID_INFO3644");
                string sUsageInfo = DbResourceUtil.GetString("ID_INFO3645");
                string info = sCommandInfo + "\n\n" + sUsageInfo;
                return info;
            }
        }

        public string InfoTitle
        {
            get
            {
                return DbResourceUtil.GetString("ID_INFO3015");
            }
        }

        #endregion

        [Browsable(false)]
        public RibbonPanelSourceCollection RibbonPanelSourceCollection
        {
            get
            {
                return mRibbonPanelSourceCollection;
            }
            set 
            {
                mRibbonPanelSourceCollection = value;
            }
        }

        [Browsable(false)]
        public RibbonTabSourceCollection RibbonTabSourceCollection
        {
            get
            {
                return mRibbonTabSourceCollection;
            }
            set
            {
                mRibbonTabSourceCollection = value;
            }
        }

        [Browsable(false)]
        public RibbonTabSelectors RibbonTabSelectors
        {
            get
            {
                return mRibbonTabSelectors;
            }

            set
            {
                mRibbonTabSelectors = value;
            }
        }

        /// <summary>
        /// IsSupportWSCustom reports true for the root, while the rename and copy commands below
        /// are turned off.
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

        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get
            {
                return false;
            }
        }

        #region 构造、析构函数

        /// <summary>
        /// The node name is fixed to RibbonRoot, the same element name that write emits; the
        /// display text comes from a resource string.
        /// </summary>
        public RibbonRoot(Database db) : base(db)
        {
            this.mName = "RibbonRoot";

            this.setData(DbResourceUtil.GetString("ID_INFO3015"));
        }

        #endregion

        #region IO--------
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // If the filer has no current node, the filer's status is returned without reading
            // anything.
            Node curNode = filer.rewind();
            if (curNode == null)
            {
                return filer.Status;
            }

            FilerStatus fRet = FilerStatus.kOk;
            // The common CuiObject data is read first; any failure status from it stops the read
            // before the children are scanned.
            if ((fRet = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fRet;
            }

            // Moves into the first child element; a root with no children returns here with the
            // filer's status.
            curNode = filer.seekChild(1);
            if (curNode == null)
            {
                return filer.Status;
            }

            // Each recognised child element replaces the matching collection with a fresh one read
            // from the filer. Unknown element names are skipped, and a repeated element name
            // overwrites the collection read earlier.
            while (curNode != null)
            {
                if (curNode.Name == "RibbonPanelSourceCollection")
                {
                    mRibbonPanelSourceCollection = new RibbonPanelSourceCollection(this.Database);
                    mRibbonPanelSourceCollection.read(filer, cc);
                }
                else if (curNode.Name == "RibbonTabSourceCollection")
                {
                    mRibbonTabSourceCollection = new RibbonTabSourceCollection(this.Database);
                    mRibbonTabSourceCollection.read(filer, cc);
                }
                else if (curNode.Name == "RibbonTabSelectors")
                {
                    mRibbonTabSelectors = new RibbonTabSelectors(this.Database);
                    mRibbonTabSelectors.read(filer, cc);
                }

                curNode = filer.nextNode();
            }

            // Steps the filer back to the parent level so the caller continues reading its own
            // siblings.
            filer.seekOwner();

            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Creates the RibbonRoot element and makes it current, so the collections are written
            // as its children in the order panels, tabs, selectors; read accepts them in any
            // order.
            Node curNode = filer.createAndAddNode("RibbonRoot", true);
            filer.CurrentNode = curNode;

            if (mRibbonPanelSourceCollection != null)
            {
                mRibbonPanelSourceCollection.write(filer);
            }

            if (mRibbonTabSourceCollection != null)
            {
                mRibbonTabSourceCollection.write(filer);
            }

            if (mRibbonTabSelectors != null)
            {
                mRibbonTabSelectors.write(filer);
            }

            // Reports kOk whatever the child writes returned.
            return FilerStatus.kOk;
        }

        #endregion

        #region 克隆函数

        /// <summary>
        /// Builds a root bound to the target database and copies this root's contents, including
        /// its collections, into it.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            RibbonRoot rRet = new RibbonRoot(db);
            rRet.copyFrom(this, true);

            return rRet;
        }

        /// <summary>
        /// The bCopySubNode argument is not consulted: the base copy always gets true, and each
        /// non-null collection of the source is cloned into this.Database. A collection that is
        /// null in the source leaves this object's own collection as it was.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc, true))
            {
                RibbonRoot rbSrc = cuiObjSrc as RibbonRoot;
                if (rbSrc.mRibbonPanelSourceCollection != null)
                {
                    mRibbonPanelSourceCollection = rbSrc.mRibbonPanelSourceCollection.clone(this.Database) as RibbonPanelSourceCollection;
                }

                if (rbSrc.mRibbonTabSourceCollection != null)
                {
                    mRibbonTabSourceCollection = rbSrc.mRibbonTabSourceCollection.clone(this.Database) as RibbonTabSourceCollection;
                }

                if (rbSrc.mRibbonTabSelectors != null)
                {
                    mRibbonTabSelectors = rbSrc.mRibbonTabSelectors.clone(this.Database) as RibbonTabSelectors;
                }

                return true;
            }

            return false;
        }

        #endregion

        #region merge操作--------

        /// <summary>
        /// Returns kNotSupportMerge only when the merge context is missing. For a RibbonRoot
        /// source, only the tab-source and panel-source collections are merged and the tab
        /// selectors are left as they are. The result is kAllRight even when cuiObj is not a
        /// RibbonRoot.
        /// </summary>
        public override eMergeResult merge(CuiObject cuiObj, MergeContext mctx)
        {
            if (mctx == null)
            {
                return eMergeResult.kNotSupportMerge;
            }

            if (cuiObj != null && cuiObj is RibbonRoot)
            {
                RibbonRoot rbObj = cuiObj as RibbonRoot;

                // The targets are created first, so the other root's tabs and panels always have a
                // collection to merge into.
                if (RibbonTabSourceCollection == null)
                {
                    RibbonTabSourceCollection = new RibbonTabSourceCollection(this.Database);
                }

                if (RibbonPanelSourceCollection == null)
                {
                    RibbonPanelSourceCollection = new RibbonPanelSourceCollection(this.Database);
                }

                if (rbObj.RibbonTabSourceCollection != null)
                {
                    RibbonTabSourceCollection.merge(rbObj.RibbonTabSourceCollection, mctx);
                }

                if (rbObj.RibbonPanelSourceCollection != null)
                {
                    RibbonPanelSourceCollection.merge(rbObj.RibbonPanelSourceCollection, mctx);
                }
            }

            return eMergeResult.kAllRight;
        }

        #endregion

        #region RibbonSource集合操作


        public IEnumerable RibbonPanelSources
        {
            get
            {
                return null;
            }
        }

        public IEnumerable RibbonTabSources
        {
            get
            {
                return null;
            }
        }

        public IEnumerable RibbonTabSels
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Scans the tab sources in order and returns the first one whose UID matches. If either
        /// the given tag or the source's tag is null, a UID match is enough; otherwise the two tags
        /// must also be Equal. Example: tabId "T1" with tag "A" returns the first T1 source whose
        /// tag is null, even if a later T1 source carries tag "A".
        /// </summary>
        public RibbonTabSource GetTabSourceById(string tabId, object tag = null)
        {
            if (this.RibbonTabSourceCollection == null)
            {
                return null;
            }

            if (RibbonTabSourceCollection.RibbonTabSources == null)
            {
                return null;
            }

            foreach (RibbonTabSource rtb in RibbonTabSourceCollection.RibbonTabSources)
            {
                if (rtb == null)
                {
                    continue;
                }

                if (rtb.UID == tabId)
                {
                    if (tag == null || rtb.getTag() == null)
                    {
                        return rtb;
                    }
                    else
                    {
                        if (tag.Equals(rtb.getTag()))
                        {
                            return rtb;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same rules as GetTabSourceById, applied to the panel sources: the first UID match wins
        /// when either tag is null, and otherwise the tags must be Equal.
        /// </summary>
        public RibbonPanelSource GetPanelSourceById(string panelId, object tag = null)
        {
            if (this.RibbonPanelSourceCollection == null)
            {
                return null;
            }

            if (RibbonPanelSourceCollection.RibbonPanelSources != null)
            {
                foreach (RibbonPanelSource rps in RibbonPanelSourceCollection.RibbonPanelSources)
                {
                    if (rps == null)
                    {
                        continue;
                    }

                    if (rps.UID == panelId)
                    {
                        if (tag == null || rps.getTag() == null)
                        {
                            return rps;
                        }
                        else
                        {
                            if (tag.Equals(rps.getTag()))
                            {
                                return rps;
                            }
                        }
                    }
                }
            }
            return null;
        }
        #endregion
    }
    #endregion
    #region ---RibbonPanelSourceCollection---
    /// <summary>
    /// Tree node holding all RibbonPanelSource definitions; tab sources refer to these panels by
    /// UID, and removal keeps those references in step.
    /// </summary>
    public class RibbonPanelSourceCollection : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        protected List<ICuiTreeNode> m_SubNodes;

        /// <summary>
        /// Namespace values written as the xmlns:xsi and xmlns:xsd attributes; read replaces them
        /// with the file's values, or with the same standard URIs when an attribute is absent.
        /// </summary>
        protected string mXmlnsXsi = @"http://www.w3.org/2001/XMLSchema-instance";
        protected string mXmlnsXsd = @"http://www.w3.org/2001/XMLSchema";
        /// <summary>
        /// Created only when needed: it stays null until a panel is read, added, inserted, merged
        /// or copied in.
        /// </summary>
        protected CuiObjectContainer mRibbonPanelSources;

        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                // True only when the container exists and holds at least one child.
                CuiObjectContainer con = RibbonPanelSources as CuiObjectContainer;
                if (con != null && con.ChildCount > 0)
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
                CuiObjectContainer con = RibbonPanelSources as CuiObjectContainer;
                if (con != null)
                {
                    return con.ChildCount;
                }
                return 0;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                // Returns null rather than an empty list when no container exists yet.
                CuiObjectContainer con = RibbonPanelSources as CuiObjectContainer;
                if (con == null)
                {
                    return null;
                }
                if (m_SubNodes == null)
                {
                    m_SubNodes = new List<ICuiTreeNode>();
                }
                m_SubNodes.Clear();
                // Before each panel is added, its display data is refreshed from
                // PanelName.AbcText, so the tree shows the current panel name; children that are
                // not RibbonPanelSource objects are left out.
                foreach (CuiObject cuiObj in con)
                {
                    if (cuiObj != null && cuiObj is RibbonPanelSource)
                    {
                        RibbonPanelSource rps = cuiObj as RibbonPanelSource;
                        Name name = rps.PanelName;
                        if (name != null)
                        {
                            rps.setData(name.AbcText);
                        }
                        m_SubNodes.Add(rps);
                    }
                }
                return m_SubNodes;
            }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return false;
            }
        }

        #region ICuiInformation

        public string Information
        {
            get
            {
                string sCommandInfo = DbResourceUtil.GetString("ID_INFO3649");
                string sNameInfo = DbResourceUtil.GetString("ID_INFO3708");
                string sRefCountInfo = DbResourceUtil.GetString("ID_INFO3709");
                // The information text joins three resource strings with blank lines between them.
                string info = sCommandInfo + "\n\n" + sNameInfo + "\n\n" + sRefCountInfo;
                return info;
            }
        }

        public string InfoTitle
        {
            get
            {
                return DbResourceUtil.GetString("ID_INFO3723");
            }
        }

        #endregion

        [Browsable(false)]
        public IEnumerable RibbonPanelSources
        {
            get { return mRibbonPanelSources; }
        }

        [Browsable(false)]
        public string XmlnsXsi
        {
            get { return mXmlnsXsi; }
            set { mXmlnsXsi = value; }
        }

        [Browsable(false)]
        public string XmlnsXsd
        {
            get { return mXmlnsXsd; }
            set { mXmlnsXsd = value; }
        }

        /// <summary>
        /// Marks this node as a container of other CUI objects.
        /// </summary>
        public override bool IsContainer
        {
            get { return true; }
        }

        #region 构造、析构函数
        public RibbonPanelSourceCollection(Database db) : base(db)
        {
            this.mName = "RibbonPanelSourceCollection";
            // The node name must stay RibbonPanelSourceCollection, because merge recognises the
            // source by this Name.
            setData(DbResourceUtil.GetString("ID_MENU0052"));
        }
        #endregion

        #region IO
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus s = FilerStatus.kOk;
            if ((s = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return s;
            }

            Node node = filer.CurrentNode;
            // Missing attributes fall back to the standard XML Schema namespace URIs.
            mXmlnsXsd = node.getAttribute("xmlns:xsd", @"http://www.w3.org/2001/XMLSchema");
            mXmlnsXsi = node.getAttribute("xmlns:xsi", @"http://www.w3.org/2001/XMLSchema-instance");

            // A collection element with no children returns here, leaving any existing panel
            // container untouched.
            Node child = filer.seekChild(1);
            if (child == null)
            {
                return filer.Status;
            }

            while (child != null)
            {
                // Only RibbonPanelSource elements become children, appended in file order; the
                // status of each panel read is not checked, and other element names are skipped.
                if (child.Name == "RibbonPanelSource")
                {
                    RibbonPanelSource rp = new RibbonPanelSource(this.Database);
                    rp.read(filer, cc);
                    if (mRibbonPanelSources == null)
                    {
                        mRibbonPanelSources = new CuiObjectContainer();
                    }
                    mRibbonPanelSources.add(rp);
                }
 
                child = filer.nextNode();
            }

            filer.seekOwner();
            return filer.Status;
        }
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node ele = filer.createAndAddNode("RibbonPanelSourceCollection", false);
            if (mXmlnsXsi != null)
            {
                // The namespace declarations are written as attributes in the xmlns namespace, and
                // only when their values are non-null.
                ele.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
            }

            if (mXmlnsXsd != null)
            {
                ele.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            }

            // Making the new element current means each panel writes itself as its child;
            // seekOwner afterwards returns the filer to the parent.
            filer.CurrentNode = ele;

            if (mRibbonPanelSources != null)
            {
                foreach (CuiObject cuiObj in mRibbonPanelSources)
                {
                    if (cuiObj != null)
                    {
                        cuiObj.write(filer);
                    }
                }
            }

            filer.seekOwner();

            return FilerStatus.kOk;
        }
        #endregion

        #region 克隆函数
        public override CuiObject clone(Database db)
        {
            RibbonPanelSourceCollection tRet = new RibbonPanelSourceCollection(db);
            // Produces a full copy bound to the target database, with each panel cloned.
            tRet.copyFrom(this, true);

            return tRet;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc, true))
            {
                RibbonPanelSourceCollection tSrc = cuiObjSrc as RibbonPanelSourceCollection;
                // The namespace values are always copied; the panels are copied only when
                // bCopySubNode is true.
                XmlnsXsd = tSrc.XmlnsXsd;
                XmlnsXsi = tSrc.XmlnsXsi;
                if (tSrc.RibbonPanelSources != null & bCopySubNode)
                {
                    // A fresh container is built from clones in this.Database, so the copy shares
                    // no panel objects with the source. When sub-nodes are not copied, the
                    // existing container is kept.
                    mRibbonPanelSources = new CuiObjectContainer();
                    foreach (CuiObject cuiObj in tSrc.RibbonPanelSources)
                    {
                        if (cuiObj != null)
                        {
                            mRibbonPanelSources.add(cuiObj.clone(this.Database));
                        }
                    }                 
                }

                return true;
            }

            return false;
        }
        #endregion

        #region merge操作
        public override eMergeResult merge(CuiObject cuiObj, MergeContext mctx)
        {
            if (mctx == null)
            {
                return eMergeResult.kNotSupportMerge;
            }

            // The source is recognised by its Name string rather than by its type.
            if (cuiObj.Name == "RibbonPanelSourceCollection")
            {
                RibbonPanelSourceCollection rPSCon = cuiObj as RibbonPanelSourceCollection;
                if (rPSCon.RibbonPanelSources != null)
                {
                    if (mRibbonPanelSources == null)
                    {
                        mRibbonPanelSources = new CuiObjectContainer();
                    }
                    // Every panel of the other collection is cloned and appended at the end; no
                    // check by UID or name is made, so merging the same source twice adds each
                    // panel twice.
                    foreach (CuiObject cuiPanel in rPSCon.RibbonPanelSources)
                    {
                        if (cuiPanel != null)
                        {
                            mRibbonPanelSources.add(cuiPanel.clone(this.Database));
                        }
                    }
                }
                
            }
            return eMergeResult.kAllRight;
        }
        #endregion

        #region Operations

        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // Rejects a null element, an index below -1, and any element that is not a
            // RibbonPanelSource.
            if (subElement == null || nIndex < -1)
            {
                return;
            }

            if (!(subElement is RibbonPanelSource))
            {
                return;
            }

            if (mRibbonPanelSources == null)
            {
                mRibbonPanelSources = new CuiObjectContainer();
            }

            // An index of -1 or any index at or past the end appends; otherwise the element goes
            // before the one at nIndex. Example: with three panels, nIndex 1 puts the new panel at
            // position 1 and shifts the old panels 1 and 2 down, while nIndex 5 appends it.
            if (nIndex >= mRibbonPanelSources.ChildCount || nIndex == -1)
            {
                mRibbonPanelSources.add(subElement);
            }
            else
            {
                mRibbonPanelSources.insertBefore(mRibbonPanelSources[nIndex], subElement);
            }
        }

        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Acts only when the object is actually in this container; otherwise it returns false
            // and nothing changes.
            if (removeObj != null && mRibbonPanelSources != null && mRibbonPanelSources.contains(removeObj))
            {
                // 移除Panel时，要检查Tab对它的引用
                RibbonPanelSource rpSource = removeObj as RibbonPanelSource;
                Database db = this.Database;
                // Removal is refused, returning false, when the database, its ribbon root or the
                // root's tab collection is missing, because the tab references could not be
                // cleaned up.
                if (db == null)
                {
                    return false;
                }
                RibbonRoot rootObj = db.RibbonRoot;
                if (rootObj == null)
                {
                    return false;
                }

                RibbonTabSourceCollection rtsource = rootObj.RibbonTabSourceCollection;
                if (rtsource == null)
                {
                    return false;
                }

                if (rtsource.RibbonTabSources != null)
                {
                    foreach (RibbonTabSource rtSource in rtsource.RibbonTabSources)
                    {
                        if (rtSource != null)
                        {
                            // Each tab source looks up its reference to this panel's UID and
                            // removes it, so no tab keeps pointing at the deleted panel.
                            RibbonPanelSourceReference rpsRef = rtSource.GetPanelSourceReferenceByPanelId(rpSource.UID);
                            rtSource.removeCuiObject(rpsRef);
                        }
                    }
                }

                // The panel itself is removed only after all tab references are gone.
                mRibbonPanelSources.remove(removeObj);
                return true;
            }
            return false;
        }

        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj == null)
            {
                return false;
            }

            // Only objects named RibbonPanelSource can be inserted here; bClone does not affect
            // the answer.
            if (obj.Name == "RibbonPanelSource")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 插入CuiObject对象
        /// </summary>
        /// <param name="objRef">参考插入对象</param>
        /// <param name="obj">插入对象</param>
        /// <param name="bClone">是否克隆</param>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true,
            CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mRibbonPanelSources == null)
            {
                mRibbonPanelSources = new CuiObjectContainer();
            }

            CuiObject newObj = null;
            bool fromOtherGroup = false;
            // The clone path copies the object into this database and marks the copy and all of
            // its sub-nodes as modified.
            if (bClone)
            {
                // 若克隆
                newObj = obj.wclone(this.Database);
                newObj.ChangeModifiedRev(true);
                newObj.ChangeSubNodesModifiedRev(true);
            }
            else
            {
                //移动也有可能是复制并移动
                bool bRemove = mRibbonPanelSources.remove(obj);
                newObj = obj;
                if (!bRemove && menuCmdOp == CuiMenuCmdOp.kDropOp)
                {
                    newObj = obj.wclone(this.Database);
                    newObj.ChangeModifiedRev(true);
                    newObj.ChangeSubNodesModifiedRev(true);
                }
            }

            RibbonPanelSource rpSource = newObj as RibbonPanelSource;
            // For a new panel, genNewName derives a name from the resource base name that no panel
            // in this container already uses; PanelName and Text are both set so the tree and the
            // saved name agree.
            if (menuCmdOp == CuiMenuCmdOp.kNewOp) //新建
            {
                //以“面板”为基础，得到当前列表项下没有重名面板名
                string nameBase = CuiObject.genNewName(mRibbonPanelSources, DbResourceUtil.GetString("IDS_PANEL"));
                if (!string.IsNullOrEmpty(nameBase) && rpSource.PanelName != null)
                {
                    rpSource.PanelName.AbcText = nameBase;
                    rpSource.Text = nameBase;
                }
            }
            else if (menuCmdOp == CuiMenuCmdOp.kPasteOp) //粘贴
            {
                // For a paste, genPasteName turns the pasted panel's name into one that does not
                // clash with the existing panels.
                string tempNewName = CuiObject.genPasteName(mRibbonPanelSources, rpSource.PanelName.AbcText);
                if (!string.IsNullOrEmpty(tempNewName) && rpSource.PanelName != null)
                {
                    rpSource.PanelName.AbcText = tempNewName;
                    rpSource.Text = tempNewName;
                }
            }

            // When objRef is in this container, bForward picks between placing the object before
            // it or after it; otherwise the object is appended at the end.
            if (mRibbonPanelSources.contains(objRef))
            {
                if (bForward)
                {
                    mRibbonPanelSources.insertBefore(objRef, newObj);
                }
                else
                {
                    mRibbonPanelSources.insertAfter(objRef, newObj);
                }
            }
            else
            {
                mRibbonPanelSources.add(newObj);
            }

            // Marks the collection as modified after any insertion.
            ChangeModifiedRev(true);

            return true;
        }

        /// <summary>
        /// 删除cui对象
        /// </summary>
        /// <param name="obj">删除对象</param>
        /// <returns>成功返回true，反之则为false</returns>
        public override bool removeCuiObject(CuiObject obj)
        {
            // Delegates to RemoveSubElement, so tab references are cleaned up too, and marks the
            // collection as modified only when the removal succeeded.
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }
            return false;
        }

        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // The context menu of this collection offers only the command for creating a new
            // panel.
            NewPanelMenuCmd newPanelMenuCmd = new NewPanelMenuCmd(this);
            cmds.Add(newPanelMenuCmd);
        }
        #endregion

        #region 右键菜单常用属性支持

        /// <summary>
        /// The collection node itself cannot be renamed or copied from the context menu.
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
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
                return false;
            }
        }

        #endregion

    }
    #endregion
}
