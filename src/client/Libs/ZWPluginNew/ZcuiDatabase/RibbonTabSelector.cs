/*
 * Models a ribbon tab selector element in a CUI database. It stores a rule string and a
 * semicolon-separated list of tab IDs, and exposes the tabs as tree child nodes by looking each ID
 * up in the owning Database. It reads and writes itself as an XML node with an optional
 * ModifiedRev child. The constructor sets only the name, so UID and ModifiedRev come from init,
 * read or a copy method. clone keeps the UID while wclone issues a fresh one, rename and copy
 * commands are turned off, and the context menu offers only delete.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq.Expressions;

using ZwXML;
using RaltaRen;

namespace RaltaRen
{
    /// <summary>
    /// UI组件_模块_功能区主面板
    /// </summary>
    public class RibbonTabSelector:CuiObject, ICuiTreeNode,ICuiData
    {
        /// <summary>
        /// Kept only as the "Rule" attribute; it is read, written and copied but not interpreted
        /// here.
        /// </summary>
        protected string mRule;
		/// <summary>
		/// Tab IDs separated by ';'; every property that splits it drops empty entries, so "A;;B"
		/// counts as two tabs.
		/// </summary>
		protected string mTabs;

        [Browsable(false)]
        public bool HasSubNode
        {
            get 
	        {
                // True only when splitting leaves at least one non-empty entry, so "" or ";;"
                // means no sub-nodes, just as SubNodeCount then gives 0.
                if (mTabs == null) return false;
                List<ICuiTreeNode> Nodelist = new List<ICuiTreeNode>();                
                string[] tabList = mTabs.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);                
                if (tabList.Length > 0) return true;
                return false;
	        }
        }
        [Browsable(false)]
        public int SubNodeCount
        {
            get 
	        {
                if (mTabs == null) return 0;
                List<ICuiTreeNode> Nodelist = new List<ICuiTreeNode>();
                string[] tabList = mTabs.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if(tabList.Length > 0)return tabList.Length;
                return 0;
	        }
        }
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList 
        { 
            get
            { 
                // Returns null when Tabs is null, has no entries, or the object has no Database;
                // otherwise each ID is resolved through GetRibbonTabSource and the lookup result
                // is added in Tabs order.
                if (mTabs == null) return null;
                List<ICuiTreeNode> Nodelist = new List<ICuiTreeNode>();
                string[] tabList = mTabs.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (tabList != null && tabList.Length > 0)
                {
                    Database db = this.Database;
                    if (db == null) return null;
                    foreach (string nodeId in tabList)
                    {
                        if (nodeId != null)
                        {
                            RibbonTabSource node = db.GetRibbonTabSource(nodeId);
                            if (node != null && node.TabName != null)
                            {
                                // Copies the tab's TabName text into the node's data before the
                                // node is listed.
                                node.setData(node.TabName.AbcText);
                            }
                            Nodelist.Add(node);
                        }
                    }
                }
                else
                    return null;
                return Nodelist;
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

        [Browsable(false)]
        public string Rule
        {
            get { return mRule; }
            set { mRule = value; }
        }

        [Browsable(false)]
        public string Tabs
        {
            get { return mTabs; }
            set { mTabs = value; }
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

        public RibbonTabSelector(Database db)
            : base(db)
        {
            mName = "RibbonTabSelector";
        }

        public void init()
        {
            mUID = "ID_RTSLCTR_" + CuiRandom.GetRandom(5, true);
            mModifiedRev = new ModifiedRev(Database);
        }

        // 重写读入方法
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            //先调用基类的方法  
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }
            Node RTSNode = filer.CurrentNode;
            Rule = RTSNode.getAttribute("Rule");
            UID = RTSNode.getAttribute("UID");
            Tabs = RTSNode.getAttribute("Tabs");

            // Only the first child is examined, and it is read only when named ModifiedRev;
            // seekOwner then moves the filer back from that child to this node's level.
            RTSNode = filer.seekChild();
            if (RTSNode == null)
                return filer.Status;
            else if(RTSNode.Name == "ModifiedRev")
            {
                ModifiedRev mr = new ModifiedRev(Database);
                mr.read(filer, cc);
                ModifiedRev = mr;
            }
            filer.seekOwner();
            return filer.Status;
        }

        // 重写写出方法
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node RTSNode = filer.createAndAddNode("RibbonTabSelector", false);
            // Each attribute is written only when non-null, so a null Rule, UID or Tabs is absent
            // from the output rather than written empty.
            if (Rule != null) RTSNode.setAttribute("Rule", null, Rule);
            if (UID != null) RTSNode.setAttribute("UID", null, UID);
            if (Tabs != null) RTSNode.setAttribute("Tabs", null, Tabs);
            // Making the new node current lets ModifiedRev.write add its node as a child of this
            // one; the seekOwner afterwards steps back up to the parent.
            filer.CurrentNode = RTSNode;
            // A missing ModifiedRev is created before writing, so the written node gets a
            // ModifiedRev child even when none was read.
            if (ModifiedRev == null) mModifiedRev = new ModifiedRev(Database);
            if (ModifiedRev != null) ModifiedRev.write(filer);

            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override CuiObject clone(Database db)
        {
            RibbonTabSelector obj = new RibbonTabSelector(db);

            obj.copyFrom(this);
            return obj;
        }

        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            //先调用父类函数  
            if (base.copyFrom(cuiObjSrc) == true)
            {
                RibbonTabSelector obj = cuiObjSrc as RibbonTabSelector;
                // UID is copied as is, and ModifiedRev is cloned into this object's Database
                // instead of being shared with the source.
                Rule = obj.Rule;
                UID = obj.UID;
                Tabs = obj.Tabs;
                if (obj.ModifiedRev != null)
                {
                    ModifiedRev = obj.ModifiedRev.clone(Database) as ModifiedRev;
                }
                return true;
            }
            return false;
        }

        public override CuiObject wclone(Database db)
        {
            RibbonTabSelector obj = new RibbonTabSelector(db);
            obj.wcopyFrom(this);
            return obj;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                RibbonTabSelector obj = cuiObjSrc as RibbonTabSelector;
                Rule = obj.Rule;
                // Unlike copyFrom, the UID is not copied; a new one is built the same way as in
                // init, with the ID_RTSLCTR_ prefix and a random suffix.
                UID = "ID_RTSLCTR_" + CuiRandom.GetRandom(5, true);
                Tabs = obj.Tabs;
                if (obj.ModifiedRev != null) ModifiedRev = obj.ModifiedRev.wclone(Database) as ModifiedRev;
                return true;
            }
            return false;
        }
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            DeleteMenuCmd delMc = new DeleteMenuCmd(this);
            cmds.Add(delMc);
        }
    }
}
