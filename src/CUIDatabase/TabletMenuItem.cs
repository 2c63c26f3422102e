/*
 * Represents one tablet menu entry in the CUI data, which is either a blank line or a line
 * wrapping a MenuItem, and moves it to and from XML. read and write share one layout: a
 * TabletMenuItem element with BlankLine and UID attributes, a ModifiedRev first child, then a
 * MenuItem child. clone and copyFrom make a deep copy that keeps the UID. wclone and wcopyFrom
 * copy the children through their wclone and give the copy a newly generated UID. As a tree node
 * it is always a leaf.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RaltaRen
{
    /// <summary>
    /// 数字化仪菜单项类
    /// </summary>
    class TabletMenuItem: CuiObject, ICuiTreeNode, ICuiData
    {
        #region ---------param-------------
        /// <summary>
        /// 是否为空行
        /// </summary>
        protected bool mbBlankLine = true;

        /// <summary>
        /// 菜单项
        /// </summary>
        protected MenuItem mMenuItem;
        #endregion
        #region ------overrideitreenode-------

        /// <summary>
        /// 是否有子节点
        /// </summary>
        [Browsable(false)]
        public bool HasSubNode { get { return false; } }

        /// <summary>
        /// 获取子节点数目
        /// </summary>
        [Browsable(false)]
        public int SubNodeCount { get { return 0; } }

        /// <summary>
        /// 子节点列表
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            // A leaf gets null here rather than an empty list, matching HasSubNode false and
            // SubNodeCount 0.
            get
            { return null; }
        }

        /// <summary>
        /// 获取或设置是否可以在属性列表中显示
        /// </summary>
        [Browsable(false)]
        public bool PropertyGridVisible
        {
            get { return true; }

        }
        #endregion

        #region ------overridecuiobject-------
        /// <summary>
        /// 获取或设置是否为空行
        /// </summary>
        [Browsable(false)]
        public bool BlankLine
        {
            get { return mbBlankLine; }
            set { mbBlankLine = value; }
        }

        /// <summary>
        /// 获取或设置数字化仪菜单项
        /// </summary>
        [Browsable(false)]
        public MenuItem MenuItem
        {
            get { return mMenuItem; }
            set { mMenuItem = value; }
        }

        /// <summary>
        /// 支持复制
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            // Copy and rename commands are not offered for this item.
            get { return false; }
        }

        /// <summary>
        /// 是否支持重命名操作
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }
        #endregion
        public TabletMenuItem(Database db)
            : base(db)
        {
            mName = "TabletMenuItem";
        }

        #region ---------virtualfunction---------

        /// <summary>
        /// 从文件中读取该对象数据
        /// </summary>
        /// <param name="filer"></param>
        /// <returns></returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus ret = FilerStatus.kOk;

            // The base class reads its own data first, and any status other than kOk stops reading
            // here.
            if ((ret = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return ret;
            }

            ZwXML.Node xmlnode = filer.CurrentNode;
            if (xmlnode == null)
            {
                return ret;
            }

            // A missing BlankLine attribute defaults to "true". A value bool.TryParse cannot parse
            // leaves mbBlankLine false, so "yes" makes the entry a non-blank line.
            bool.TryParse(xmlnode.getAttribute("BlankLine", "true"), out mbBlankLine);
            // A missing UID attribute leaves UID null, and write then omits it, so the round trip
            // holds.
            UID = xmlnode.getAttribute("UID", null);


            // The filer steps down to the first child element, and a ModifiedRev is read only when
            // that child has that name.
            xmlnode = filer.seekChild();     //seek a ModifiedRev_Element
            if (xmlnode == null)
            {
                return filer.Status;
            }

            if (xmlnode.Name == "ModifiedRev")
            {
                mModifiedRev = new ModifiedRev(Database);
                ret = mModifiedRev.read(filer, cc);
            }

            if (ret != FilerStatus.kOk)
            {
                return ret;
            }

            // The MenuItem sibling after the first child is looked for only when BlankLine is
            // false. For a blank entry, mMenuItem keeps whatever value it already had.
            if (!BlankLine)
            {
                xmlnode = filer.nextNode();     //seek a menuItem element.
                if (xmlnode == null)
                {
                    return filer.Status;
                }
                if (xmlnode.Name == "MenuItem")
                {
                    mMenuItem = new MenuItem(Database);
                    ret = mMenuItem.read(filer, cc);
                }
            }

            // Moves the filer back up to the owning element so the caller can continue with the
            // next sibling.
            filer.seekOwner();
            return ret;
        }


        /// <summary>
        /// 产出xml数据
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node xmlNode = filer.createAndAddNode("TabletMenuItem", false);
            filer.CurrentNode = xmlNode;
          
            // Written in lower case as "true" or "false", the form read parses back.
            xmlNode.setAttribute("BlankLine", null, BlankLine.ToString().ToLower());

            if (UID != null)
            {
                xmlNode.setAttribute("UID", null, UID);
            }
            FilerStatus ret = FilerStatus.kOk;

            // Every written entry gets a ModifiedRev element, which is created here when none is
            // present.
            if (ModifiedRev == null)
            {
                mModifiedRev = new ModifiedRev(Database);
            }
            if (mModifiedRev != null)
            {
                ret = mModifiedRev.write(filer);
            }

            // Children are written as ModifiedRev then MenuItem, the order read expects. The
            // returned status is that of the last child written. The MenuItem is written whenever
            // it is set, whatever BlankLine is.
            if (mMenuItem != null)
            {
                ret = mMenuItem.write(filer);
            }

            filer.seekOwner();
            return ret;
        }


        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override CuiObject clone(Database db)
        {
            TabletMenuItem obj = new TabletMenuItem(db);
            if (obj == null)
            {
                return null;
            }
            obj.copyFrom(this, true);
            return obj;
        }

        /// <summary>
        /// 复制函数
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc) == false)
            {
                return false;
            }

            // The flag and the UID are copied as they are. ModifiedRev and MenuItem are cloned
            // into this object's Database, and when the source has no such child, the existing one
            // here is left unchanged.
            TabletMenuItem smenu = cuiObjSrc as TabletMenuItem;
            mbBlankLine = smenu.mbBlankLine;
            mUID = smenu.mUID;
            if (smenu.mModifiedRev != null)
            {
                mModifiedRev = smenu.mModifiedRev.clone(Database) as ModifiedRev;
            }
            if (smenu.mMenuItem != null)
            {
                mMenuItem = smenu.mMenuItem.clone(Database) as MenuItem;
            }
            return true;
        }
        /// <summary>
        /// 克隆（绝对唯一对象，其中的 UID 的值是通过系统随机生成的）
        /// </summary>
        /// <returns></returns>
        public override CuiObject wclone(Database db)
        {
            TabletMenuItem obj = new TabletMenuItem(db);
            if (obj == null)
            {
                return null;
            }
            // Works like clone, except that the copy gets a new UID and its children are copied
            // with wclone.
            obj.wcopyFrom(this);
            return obj;
        }

        /// <summary>
        /// 绝对唯一复制函数
        /// </summary>
        /// <param name="cuiObjSrc"></param>
        /// <returns></returns>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc) == false)
            {
                return false;
            }
            TabletMenuItem smenu = cuiObjSrc as TabletMenuItem;
            mbBlankLine = smenu.mbBlankLine;
            // The new UID joins "TMIU_", the integer values of ObjectType.kTabletMenuItem and
            // ObjectType.kTabletMenu written back to back, an underscore, and the string from
            // CuiRandom.GetRandom(5, true).
            mUID = "TMIU_" + ((int)ObjectType.kTabletMenuItem).ToString() + (int)ObjectType.kTabletMenu + "_" + CuiRandom.GetRandom(5,true);
            if (smenu.mModifiedRev != null)
            {
                mModifiedRev = smenu.mModifiedRev.wclone(Database) as ModifiedRev;
            }
            if (smenu.mMenuItem != null)
            {
                mMenuItem = smenu.mMenuItem.wclone(Database) as MenuItem;
            }
            return true;
        }
        #endregion
    }
}
