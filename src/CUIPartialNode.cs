/*
 * A container node in the customization tree. It keeps its children in its own list and labels
 * itself with a localized resource string. It also builds an information panel text from several
 * resource strings and the OEM product name. Children are added and removed with AddSubNode and
 * RemoveSubNode, and the tree reads them back through HasSubNode, SubNodeCount and SubNodeList.
 */
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using ZwXML;

using System.Resources;
using System.Windows;

namespace RaltaRen
{
    /// <summary>
    /// 局部节点的类
    /// </summary>
    public class CUIPartialNode : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation
    {
        public CUIPartialNode(Database dataBase = null)
            : base(dataBase)
        {
            mName = "CUIPartialNode";
            // The label comes from the same resource key that InfoTitle returns, so the tree label
            // and the information title always match.
            setData(DbResourceUtil.GetString("ID_INFO3587"));
        }

        #region ICuiTreeNode 成员

        //是否为容器
        [Browsable(false)]
        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }

        //是否支持复制命令
        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get
            {
                return false;
            }
        }
        
        //是否支持重命名命令
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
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

        public void AddSubNode(ICuiTreeNode treeNode)
        {
            // Appends without checking for duplicates, so adding the same node twice lists it
            // twice.
            mSubNodeList.Add(treeNode);
        }

        public void RemoveSubNode(ICuiTreeNode treeNode)
        {
            // List.Remove drops only the first matching entry and does nothing when the node is
            // absent.
            mSubNodeList.Remove(treeNode);
        }

        protected List<ICuiTreeNode> mSubNodeList = new List<ICuiTreeNode>();

        #endregion

        #region ICuiTreeNode 成员


        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                if (mSubNodeList.Count > 0)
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
                return mSubNodeList.Count;
            }
        }

        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                // Returns the live list rather than a copy, so a caller that edits it changes this
                // node's children directly.
                return mSubNodeList;
            }
        }

        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                // Keeps this node and its children out of the property grid, unlike the root node,
                // which returns true.
                return false;
            }
        }

        #endregion

        #region ICuiInformation 成员

        public string Information
        {
            get
            {
                string strDescription = DbResourceUtil.GetString("ID_INFO3675");
                
                string strIntroduce = DbResourceUtil.GetString("ID_INFO3720");

                string strOemName = DbResourceUtil.GetOemProductName();
                string strResource = DbResourceUtil.GetString("ID_INFO3721");
                // The version resource is a format string whose placeholder receives the OEM
                // product name.
                string strVersionInfo = string.Format(strResource, strOemName);
                string strName = "";
                if (!string.IsNullOrEmpty(strVersionInfo))
                {
                    strName = strVersionInfo;
                }

                // Parts are joined by blank lines even when the version text is empty, so
                // description "A", introduction "B" and an empty version give "A\n\nB\n\n".
                string strAllInfo = strDescription + "\n\n" + strIntroduce + "\n\n" + strName;
                return strAllInfo;
                
            }
        }

        public string InfoTitle
        {
            get 
            {
                return DbResourceUtil.GetString("ID_INFO3587");
            }
        }

        #endregion
    }
}
