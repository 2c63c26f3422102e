/*
 * Represents a ribbon tab's link to a ribbon panel. The link is held as the panel's UID in
 * PanelId, along with a resize style kept as a string that falls back to "Default" and is mirrored
 * as an enum for the property grid. read and write move the UID, PanelId and ResizeStyle
 * attributes and a ModifiedRev child between XML nodes through the filers. copyFrom makes a
 * duplicate with the same UID. wcopyFrom gives the copy a new UID, and when the target Database
 * has no panel with the referenced id, it clones that panel from the source Database into the
 * target's panel collection and points PanelId at the clone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

using ZwXML;

/////////////////////////////////////////////////////////////////////////
//RibbonPanelSourceReference
///////////////////////////////////////////////////////////////////////
///<summary>
///RibbonPanelSourceReference Class
///</summary>

namespace RaltaRen
{
    public class RibbonPanelSourceReference : CuiObject, ICuiTreeNode, ICuiData, ICuiPanelPreview
    {
        // "ResizeStyle":string
        /// <summary>
        /// controls the mechanism by which the ribbon panel is resized
        /// </summary>
        /// Range: {Default, Item, Custom, Flow, ResizeMenuButtons}
        /// Default: "Default"
        [Browsable(false)]
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropResizeStyle_DisplayName")]
        [CuiPropertyDescription("RaltaRen_RibbonPanelSourceReference_PropResizeStyleProperty_Description")]
        public eResizeStyle AttResizeStyle
        {
            get
            {
                // Parsing ignores case, so stored text that differs from a member name only in
                // letter case still parses; text that matches no member yields Default rather than
                // throwing.
                eResizeStyle rs = eResizeStyle.Default;
                bool bConverted = System.Enum.TryParse(ResizeStyle, true, out rs);
                if (bConverted == true)
                {
                    return rs;
                }
                else
                {
                    return eResizeStyle.Default;
                }
            }
            // The enum's member name is stored, so after a set the string always holds the enum's
            // own spelling.
            set { ResizeStyle = System.Enum.GetName(typeof(eResizeStyle), value); }
        }

        [Browsable(false)]
        public bool HasSubNode
        {
            // A leaf node: it reports no children, and SubNodeList below returns null rather than
            // an empty list, so callers should test HasSubNode before using it.
            get { return false; }
        }

        [Browsable(false)]
        public int SubNodeCount
        {
            get { return 0; }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get { return null; }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get { return true; }
        }

        [Browsable(false)]
        public IEnumerable PanelSourceReference
        {
            get { return null; }
        }

        /// <summary>
        /// use UID
        /// </summary>
        [Browsable(false)]
        public String PanelId
        {
            get { return mPanelId; }
            set { mPanelId = value; }
        }

        /// <summary>
        /// controls the mechanism by which the ribbon panel is resized
        /// </summary>
        /// Range: {Default, Item, Custom, Flow, ResizeMenuButtons}
        /// Default: "Default"
        [Browsable(false)]
        public String ResizeStyle
        {
            get {
                // Null or empty is replaced by "Default" on both get and set, so this property
                // never returns null and the null test in write always passes.
                if (String.IsNullOrEmpty(mResizeStyle)) return "Default";
                return mResizeStyle; 
            }
            set {
                if (String.IsNullOrEmpty(value)) { mResizeStyle = "Default"; }
                else { mResizeStyle = value; }
            }
        }

        ///////////////////////////////////////////////////////////
        // attributes   
        ///////////////////////////////////////////////////////////
        protected String mPanelId;

        // attributes default value
        protected String mResizeStyle = "Default";


        /// <summary>
        /// The constructor only sets the object name. Call init for a new reference so it gets a
        /// UID, an empty PanelId and a fresh ModifiedRev, or call read to fill it from a file.
        /// </summary>
        public RibbonPanelSourceReference(Database db) : base(db)
        {
            mName = "RibbonPanelSourceReference";
        }

        public void init()
        {
            // The UID is the "ID_RBPSREF_" prefix followed by the text from CuiRandom.GetRandom(5,
            // true); wcopyFrom builds new UIDs the same way.
            mUID = "ID_RBPSREF_" + CuiRandom.GetRandom(5, true);
            mPanelId = string.Empty;
            mResizeStyle = "Default";
            mModifiedRev = new ModifiedRev(Database);
            if (mModifiedRev != null)
            {
                mModifiedRev.init();
            }
        }

        /// <summary>
        /// The base class reads first, and any non-kOk status is returned before this node's own
        /// attributes are touched.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk) return status;
            Node curNode = filer.CurrentNode;


            // A missing UID or PanelId attribute becomes null; a missing ResizeStyle becomes
            // "Default".
            UID = curNode.getAttribute("UID", null);//string
            PanelId = curNode.getAttribute("PanelId", null);//string
            ResizeStyle = curNode.getAttribute("ResizeStyle", "Default");//string

            // Only the first child node is looked at, and it is read only when it is named
            // ModifiedRev; any other child is ignored.
            curNode = filer.seekChild(1);
            if (curNode == null) return filer.Status;

            String name = curNode.Name;
            if (name == "ModifiedRev")
            {
                ModifiedRev modified = new ModifiedRev(Database);
                modified.read(filer, cc);
                ModifiedRev = modified;
            }

            // Returns the filer to this element so the caller can continue with the next sibling.
            filer.seekOwner();
            return filer.Status;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Creates this element under the filer's current node; attributes that are null are
            // left out.
            Node curNode = filer.createAndAddNode("RibbonPanelSourceReference");

            if (UID != null) { curNode.setAttribute("UID", null, UID); }//string
            if (PanelId != null) { curNode.setAttribute("PanelId", null, PanelId); }//string
            if (ResizeStyle != null) { curNode.setAttribute("ResizeStyle", null, ResizeStyle); }//string

            // Makes the new element current so the ModifiedRev child below is written inside it.
            filer.CurrentNode = curNode;

            // A missing ModifiedRev is replaced by a new one, so every written reference carries a
            // ModifiedRev child.
            if (ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(Database);
            }
            if (ModifiedRev != null)
            {
                ModifiedRev.write(filer);
            }
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            RibbonPanelSourceReference cuiObj = new RibbonPanelSourceReference(db);
            cuiObj.copyFrom(this);
            return cuiObj;
        }

        /// <summary>
        /// The copy keeps the source UID, so it stands for the same reference. ModifiedRev is
        /// cloned into this object's Database, and when the source has none the current one is left
        /// in place.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if ((base.copyFrom(cuiObjSrc)))
            {
                RibbonPanelSourceReference objSrc = cuiObjSrc as RibbonPanelSourceReference;

                UID = objSrc.UID;//string
                PanelId = objSrc.PanelId;//string
                ResizeStyle = objSrc.ResizeStyle;//string

                if (objSrc.ModifiedRev != null)
                {
                    ModifiedRev = objSrc.ModifiedRev.clone(Database) as ModifiedRev;
                }

                return true;

            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            RibbonPanelSourceReference cuiObj = new RibbonPanelSourceReference(db);
            cuiObj.wcopyFrom(this);
            return cuiObj;
        }

        /// <summary>
        /// The copy gets a new UID and a wcloned ModifiedRev, then the code makes sure the
        /// referenced panel exists in this Database. Example: if the source PanelId is not found
        /// here, the panel is looked up in the source Database, wcloned into this Database and
        /// appended to its RibbonPanelSourceCollection, and PanelId is switched to the clone's UID.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if ((base.wcopyFrom(cuiObjSrc)))
            {

                RibbonPanelSourceReference objSrc = cuiObjSrc as RibbonPanelSourceReference;
                UID = "ID_RBPSREF_" + CuiRandom.GetRandom(5, true);
                PanelId = objSrc.PanelId;//string
                ResizeStyle = objSrc.ResizeStyle;//string

                if (objSrc.ModifiedRev != null)
                {
                    ModifiedRev = objSrc.ModifiedRev.wclone(Database) as ModifiedRev;
                }
                // If a panel with this id already exists in this Database, nothing is cloned and
                // PanelId stays as copied.
                RibbonPanelSource panel = Database.GetRibbonPanelSource(objSrc.PanelId);
                if (panel == null)
                {
                    Database dbSrc = objSrc.Database;
                    if (dbSrc != null)
                    {
                        RibbonPanelSource panelSrc = dbSrc.GetRibbonPanelSource(objSrc.PanelId);
                        if (panelSrc != null)
                        {
                            RibbonPanelSource panel2 = panelSrc.wclone(Database) as RibbonPanelSource;
                            if (panel2 != null && Database.RibbonRoot != null)
                            {
                                RibbonPanelSourceCollection panelSrcColl = Database.RibbonRoot.RibbonPanelSourceCollection;
                                if (panelSrcColl != null && panelSrcColl.RibbonPanelSources != null)
                                {
                                    // Index -1 appends the cloned panel at the end of the
                                    // collection.
                                    panelSrcColl.AddSubElement(panel2, -1);
                                }
                                PanelId = panel2.UID;
                            }
                        }
                    }
                }

                return true;

            }
            return false;
        }

        /// <summary>
        /// Set context menu command
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            // Only a delete command is offered; rename and copy are switched off by the two
            // properties below.
            DeleteMenuCmd delCmd = new DeleteMenuCmd(this);
            cmds.Add(delCmd);
        }

        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }

        public override bool IsSupportCopyCmd
        {
            get{ return false; }
        }

        public override bool isBrother(CuiObject dragObj)
        {
            // Any other panel reference counts as a sibling; no other object type does.
            if (dragObj is RibbonPanelSourceReference)
            {
                return true;
            }
            return false;
        }
    }
}
