/*
 * A leaf node in the workspace tree that points to a quick access toolbar by menu group name and
 * toolbar id, and holds an orientation string that falls back to "Above". init fills in defaults
 * for a new reference. write and read move the MenuGroup, ToolbarId, Orientation and UID
 * attributes and a ModifiedRev child between this object and an XML node through the filer.
 * clone/copyFrom keep the source's toolbar id and UID. wclone/wcopyFrom clear the toolbar id and
 * generate a new UID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// 工作空间中的自定义快捷栏引用
    /// </summary>
    public class WSQuickAccessToolbarReference : CuiObject, ICuiWSTreeNode
    {
        /// <summary>
        /// 菜单名称
        /// </summary>
        protected string mMenuGroup;

        /// <summary>
        /// 自定义快捷栏ID
        /// </summary>
        protected string mToolbarId;

        /// <summary>
        /// 方向
        /// </summary>
        protected string mOrientation = "Above";

        /// <summary>
        /// 获取或设置 自定义快捷栏的位置
        /// </summary>
        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDirection_DisplayName")]
        [CuiPropertyDescription("RaltaRen_WSQuickAccessToolbarRoot_PropOrientation_Description")]
        public eOrientation AttOrientation
        {
            get
            {
                eOrientation ori = eOrientation.Above;
                // The parse ignores case, so a stored "above" still maps to the Above member; any
                // string that matches no member gives Above.
                if(Enum.TryParse<eOrientation>(Orientation, true, out ori))
                {
                    return ori;
                }
                                                   
                return eOrientation.Above;
            }
        }


        /// <summary>
        /// 获取 是否有子节点列表
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 获取 子节点的个数 
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取 子节点列表
        /// </summary>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                // Returns null rather than an empty list, so tree code has to check HasSubNode or
                // null before enumerating.
                return null;
            }
        }

        /// <summary>
        /// 是否打开属性表
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// 获取或设置 菜单名称
        /// </summary>
        [Browsable(false)]
        public string MenuGroup
        {
            get { return mMenuGroup; }
            set { mMenuGroup = value; }
        }

        /// <summary>
        /// 获取或设置 自定义快捷栏ID
        /// </summary>
        [Browsable(false)]
        public string ToolbarId
        {
            get { return mToolbarId; }
            set { mToolbarId = value; }
        }

        /// <summary>
        /// 获取或设置 自定义快捷栏的方向
        /// </summary>
        [Browsable(false)]
        public string Orientation
        {
            get
            {
                // Because null or empty becomes "Above" here, the null check in write always
                // passes and every written node carries an Orientation attribute.
                if(String.IsNullOrEmpty(mOrientation))
                {
                    return "Above";
                }
                return mOrientation;
            }
            set
            {
                // Null or empty input is stored as "Above", so a node read with an empty
                // Orientation attribute also ends up as Above.
                if(String.IsNullOrEmpty(value))
                {
                    mOrientation = "Above";
                }
                else
                {
                    mOrientation = value;
                }

            }
        }

        /// <summary>
        /// 获取 是否支持工作空间的树自定义 
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// 重命名
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return false;
            }
        }

        public WSQuickAccessToolbarReference(Database db)
            : base(db)
        {
            // This is the same string write uses as the XML element name.
            mName = "WSQuickAccessToolbarReference";
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void init()
        {
            // Needs Database and its MenuGroup to be non-null, because both are dereferenced to
            // take the owning group's name.
            mMenuGroup = Database.MenuGroup.MenuGroupName;
            mToolbarId = null;
            mOrientation = "Above";
            // The UID is the fixed prefix plus a random suffix from CuiRandom, so separately
            // initialised references get distinct ids.
            mUID = "ID_WSQATREF_" + CuiRandom.GetRandom(5, true);
            mModifiedRev = new ModifiedRev(Database);
            if(mModifiedRev != null)
            {
                mModifiedRev.init();
            }
        }

        /// <summary>
        /// 写
        /// </summary> 
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Each attribute below is written only when it is non-null. A null ToolbarId is left
            // out, and read restores it as null through its null default.
            Node node = filer.createAndAddNode("WSQuickAccessToolbarReference", false); //<WSQuickAccessToolbarReference>
            if(MenuGroup != null)
            {
                node.setAttribute("MenuGroup", null, MenuGroup.ToString());
            }

            if(ToolbarId != null)
            {
                node.setAttribute("ToolbarId", null, ToolbarId.ToString());
            }

            if(Orientation != null)
            {
                node.setAttribute("Orientation", null, Orientation.ToString());
            }

            if(UID != null)
            {
                node.setAttribute("UID", null, UID.ToString());
            }
            // Making the new node current makes ModifiedRev write itself as a child of this
            // element.
            filer.CurrentNode = node;
            // A missing ModifiedRev is created first, so every written reference has a ModifiedRev
            // child.
            if(ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(Database); //<ModifiedRev>
            }
            if(mModifiedRev != null)
            {
                mModifiedRev.write(filer);
            }
            // Steps back to the parent node so that the caller's next sibling is written at the
            // right level.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        /// <summary>
        /// 读
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus fs = FilerStatus.kOk;
            // The base class reads its own state first; any non-kOk status stops the read and is
            // passed on unchanged.
            if((fs = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return fs;
            }
            MenuGroup = filer.CurrentNode.getAttribute("MenuGroup", null);
            ToolbarId = filer.CurrentNode.getAttribute("ToolbarId", null);
            // A missing attribute yields "Above", which the Orientation setter also keeps.
            Orientation = filer.CurrentNode.getAttribute("Orientation", "Above");
            UID = filer.CurrentNode.getAttribute("UID", null);

            // Moves into the first child node. When there are no children, the current status is
            // returned at once and ModifiedRev keeps its earlier value.
            Node child = filer.seekChild(1); //<ModifiedRev>
            if(child == null)
            {
                return filer.Status;
            }

            while(child != null)
            {
                // Only ModifiedRev children are used; children with any other name are stepped
                // over.
                if(child.Name == "ModifiedRev")
                {
                    mModifiedRev = new ModifiedRev(Database); //<ModifiedRev>
                    if((fs = mModifiedRev.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return fs;
                    }
                }
                child = filer.nextNode();
            }

            // Returns the filer from the children to this node's parent after the loop.
            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// 克隆Cui对象
        /// </summary>
        /// <param name="db">拥有的数据库对象</param>
        /// <returns>克隆后的Cui对象</returns>
        public override CuiObject clone(Database db)
        {
            // Without a target database there is nothing to own the copy, so null is returned.
            if(db == null)
            {
                return null;
            }

            WSQuickAccessToolbarReference cuiObj = new WSQuickAccessToolbarReference(db);

            cuiObj.copyFrom(this, true);

            return cuiObj;
        }

        /// <summary>
        /// 拷贝cuiObjSrc到当前对象
        /// </summary>
        /// <param name="cuiObjSrc">被拷贝的Cui对象</param>
        /// <returns>是否成功</returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // The base copy must succeed before any field here is touched.
            if(!base.copyFrom(cuiObjSrc, true))
            {
                return false;
            }

            WSQuickAccessToolbarReference objSrc = cuiObjSrc as WSQuickAccessToolbarReference;

            MenuGroup = objSrc.MenuGroup;
            ToolbarId = objSrc.ToolbarId;
            Orientation = objSrc.Orientation;
            UID = objSrc.UID;
            if(objSrc.ModifiedRev != null)
            {
                // ModifiedRev is cloned into this object's Database rather than shared. When the
                // source has none, this object keeps its current ModifiedRev.
                ModifiedRev = objSrc.ModifiedRev.clone(Database) as ModifiedRev;
            }

            return true;
        }

        /// <summary>
        /// 克隆Cui对象
        /// </summary>
        /// <param name="db">拥有的数据库对象</param>
        /// <returns>克隆后的Cui对象</returns>
        public override CuiObject wclone(Database db)
        {
            if(db == null)
            {
                return null;
            }

            WSQuickAccessToolbarReference cuiObj = new WSQuickAccessToolbarReference(db);

            cuiObj.wcopyFrom(this);

            return cuiObj;
        }

        /// <summary>
        /// 拷贝cuiObjSrc到当前对象
        /// </summary>
        /// <param name="cuiObjSrc">被拷贝的Cui对象</param>
        /// <returns>是否成功</returns>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if(!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }

            WSQuickAccessToolbarReference objSrc = cuiObjSrc as WSQuickAccessToolbarReference;

            MenuGroup = objSrc.MenuGroup;
            // The toolbar id is cleared and a new UID is made, so the copy carries no id of the
            // source while keeping its menu group and orientation.
            ToolbarId = null;
            Orientation = objSrc.Orientation;
            UID = "ID_WSQATREF_" + CuiRandom.GetRandom(5, true);

            if(objSrc.ModifiedRev != null)
            {
                ModifiedRev = objSrc.ModifiedRev.wclone(Database) as ModifiedRev;
            }

            return true;
        }
    }
}
