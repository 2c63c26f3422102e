/*
 * A Relationship is one catalog entry, with a type, a target path and an Id, read from and written
 * to the attributes of a Relationship element. Catalog keeps an ordered list of these entries
 * under a Relationships root element that carries an xmlns attribute. init fills the list with one
 * entry for each default target path, while read replaces it with the entries found in the XML.
 * Cloning, copying, the sub-element helpers and the insert and remove helpers all edit that list,
 * and isRelationshipExist and addRelationship look up and append entries by target.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using RaltaRen;
using ZwXML;

namespace RaltaRen
{
    /// <summary>  
    /// 关系  
    /// </summary>
    public class Relationship : CommonCuiObject
    {
        /// <summary>
        /// Only kCUI is ever assigned by init or read, and write emits a Type attribute only for
        /// kCUI.
        /// </summary>
        protected CuiCatalogItemType mType;
        public CuiCatalogItemType Type { get { return mType; } set { mType = value; } }

        protected string mTargetFile = string.Empty;
        public string Target { get { return mTargetFile; } set { mTargetFile = value; } }

        /// <summary>
        /// Target and Id start empty, but init sets Target to null and Id to a random value, and
        /// read may set either to null.
        /// </summary>
        protected string mId = string.Empty;
        public string Id { get { return mId; } set { mId = value; } }

        #region 构造/析构函数
        public Relationship(Database db)
            : base(db)
        {
            mName = "Relationship";
        }
        #endregion

        #region 初始化
        /// <summary>
        /// Sets the type to kCUI, clears Target to null and draws a random Id from CuiRandom. Until
        /// a target is assigned, write omits the Target attribute.
        /// </summary>
        public void init()
        {
            mType = CuiCatalogItemType.kCUI;
            mTargetFile = null;
            mId = CuiRandom.GetRandom(17, true);
        }
        #endregion

        #region  存储文档接口

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="filer">file类</param>
        /// <param name="cc">转换器</param>
        /// <returns>状态</returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus status = FilerStatus.kOk;
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }

            // Attributes come directly from the current node, and missing ones become null. Type
            // is set to kCUI only when the attribute is exactly "CUI"; any other value leaves
            // mType as it was.
            Node node = filer.CurrentNode;
            string type = node.getAttribute("Type", null);
            string target = node.getAttribute("Target", null);
            mId = node.getAttribute("Id", null);
            if (type == "CUI")
            {
                mType = CuiCatalogItemType.kCUI;
            }

            mTargetFile = target;
            // The raw strings are also recorded with setAttributeValue, including nulls for
            // missing attributes.
            setAttributeValue("Type", type);
            setAttributeValue("Target", mTargetFile);
            setAttributeValue("Id", mId);

            return status;
        }

        /// <summary>
        /// 写入
        /// </summary>
        /// <param name="filer">file类</param>
        /// <returns>状态</returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Writes only its own element, with no children. Each attribute is emitted only when
            // it is set, and Type only when it is kCUI.
            Node node = filer.createAndAddNode("Relationship", false);
            if (Type == CuiCatalogItemType.kCUI)
            {
                node.setAttribute("Type", null, "CUI");
            }

            if (Target != null)
            {
                node.setAttribute("Target", null, Target);
            }

            if (Id != null)
            {
                node.setAttribute("Id", null, Id);
            }


            return FilerStatus.kOk;
        }

        #endregion


        /// <summary>
        /// 拷贝成员
        /// </summary>
        /// <param name="db">存储文件Database指针</param>
        /// <returns>生成的指针</returns>
        public override CuiObject clone(Database db)
        {
            // Returns null for a null database. Otherwise the copy takes the same type, target and
            // Id, so the clone shares the source's Id rather than getting a new one.
            if (db == null)
            {
                return null;
            }

            Relationship relation = new Relationship(db);
            // 拷贝关系数据
            relation.copyFrom(this);
            return relation;
        }


        /// <summary>
        /// 拷贝成员变量
        /// </summary>
        /// <param name="cuiObjSrc">原来的指针</param>
        /// <returns>成功否</returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }

            // Runs after the base copy succeeds and treats the source as a Relationship.
            // bCopySubNode plays no part, because entries have no children.
            Relationship relation = cuiObjSrc as Relationship;
            Type = relation.Type;
            Target = relation.Target;
            Id = relation.Id;

            return true;
        }
    }		//Relationship

    /// <summary>
    /// 目录对象类，用于存放RelationShip
    /// </summary>
    public class Catalog : CuiObject
    {
        #region 成员变量
        /// <summary> Relationship元素 </summary>
        protected CuiObjectContainer mRelationships = null;
        #endregion

        /// <summary> Relationship元素 </summary>
        public IEnumerable Relationships
        {
            // Returns the live container, which is null before init, read, a copy or an insert
            // creates it.
            get { return mRelationships; }
        }

        /// <summary> 命名空间 </summary>
        protected string mXmlns = "http://schemas.openxmlformats.org/package/2006/relationships";

        /// <summary>
        /// read takes this value from the root's xmlns attribute, falling back to the package
        /// relationships namespace, and write always emits it.
        /// </summary>
        public string Xmlns
        {
            get { return mXmlns; }
            set { mXmlns = value; }
        }
        /// <summary>
        /// 是容器
        /// </summary>
        public override bool IsContainer
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// The 19 default target paths. init turns them into one Relationship each, in this order.
        /// </summary>
        protected string[] catalogInitValue =
        {
            "/Header.cui", "/WorkspaceRoot.cui", "/MenuGroup.cui", "/AcceleratorRoot.cui",
            "/OverrideRoot.cui", "/MouseButtonRoot.cui", "/PopMenuRoot.cui", "/ToolbarRoot.cui",
            "/DoubleClickRoot.cui", "/QuickPropertiesRoot.cui", "/RolloverTooltipRoot.cui", "/RibbonRoot.cui",
            "/QuickAccessToolbarRoot.cui", "/ScreenMenuRoot.cui", "/ImageMenuRoot.cui", "/TabletMenuRoot.cui",
            "/DigitizerButtonRoot.cui", "/LSPFiles.cui", "/PopMenuRoot_Documentless.cui"
        };


        #region 构造函数
        /// <summary>
        /// The container is not created here. mName matches the element name that write uses.
        /// </summary>
        public Catalog(Database db)
            :base(db)
        {
            mName = "Relationships";
        }

        #endregion

        #region 初始化
        /// <summary>
        /// Fills the list only when none exists, so init after read or a copy leaves those entries
        /// alone. Each default path gets a newly initialized kCUI entry with its own random Id.
        /// </summary>
        public void init()
        {
            if (mRelationships == null)
            {
                mRelationships = new CuiObjectContainer();
                if (catalogInitValue == null)
                {
                    return;
                }

                foreach (string file in catalogInitValue)
                {
                    Relationship relat = new Relationship(this.Database);
                    relat.init();
                    relat.Target = file;
                    mRelationships.add(relat);
                }
            }
        }
        #endregion

        /// <summary>
        /// Enumerates the live container, so it requires the container to exist: call init, read or
        /// a copy first.
        /// </summary>
        public IEnumerator  GetEnumerator()
        {
            return mRelationships.GetEnumerator();
        }
        #region  存储文档接口

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="filer">file类</param>
        /// <param name="cc">转换器</param>
        /// <returns>状态</returns>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // 定位到节点开始
            FilerStatus status = FilerStatus.kOk;
            // rewind returns the root node. Its xmlns is read only after the base read succeeds,
            // and a missing attribute falls back to the package relationships namespace.
            Node nodeTop = filer.rewind();
            if ((status = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return status;
            }

            mXmlns = nodeTop.getAttribute("xmlns", "http://schemas.openxmlformats.org/package/2006/relationships");
            // Existing entries are discarded before the children are read. With no child element
            // the catalog ends up empty and the filer status is returned.
            mRelationships = new CuiObjectContainer();
            Node element = filer.seekChild(1);
            if (element == null)
            {
                return filer.Status;
            }

            // If the first entry fails to read, its status is returned with the list empty. A
            // later failure stops the loop, keeps the entries already read and returns the failing
            // status.
            Relationship relat = new Relationship(this.Database);
            status = relat.read(filer, cc);
            if (status != FilerStatus.kOk)
            {
                return status;
            }

            mRelationships.add(relat);
            while ((element = filer.nextNode()) != null)
            {
                relat = new Relationship(this.Database);
                status = relat.read(filer, cc);
                if (status != FilerStatus.kOk)
                {
                    break;
                }

                mRelationships.add(relat);
            }

            return status;
        }

        /// <summary>
        /// 写入
        /// </summary>
        /// <param name="filer">file类</param>
        /// <returns>状态</returns>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node node = filer.createAndAddNode("Relationships", true);
            // xmlns is written in the xmlns namespace, and then the root is made current so that
            // each entry's write adds its element under it.
            node.setAttribute("xmlns", "http://www.w3.org/2000/xmlns/", mXmlns);

            filer.CurrentNode = node;

            if (mRelationships != null)
            {
                foreach (CuiObject cuiObj in mRelationships)
                {
                    // 有可能数据为Null
                    if (cuiObj == null)
                    {
                        continue;
                    }

                    cuiObj.write(filer);
                }
            }

            // Returns kOk whatever the entries' write calls returned.
            return FilerStatus.kOk;
        }

        #endregion


        /// <summary>
        /// 拷贝成员
        /// </summary>
        /// <param name="db">存储文件Database指针</param>
        /// <returns>生成的指针</returns>
        public override CuiObject clone(Database db)
        {
            // Returns null for a null database, as Relationship.clone does.
            if (db == null)
            {
                return null;
            }

            Catalog catalog = new Catalog(db);
            // 拷贝关系数据
            catalog.copyFrom(this);
            return catalog;
        }


        /// <summary>
        /// 拷贝成员变量
        /// </summary>
        /// <param name="cuiObjSrc">原来的指针</param>
        /// <returns>成功否</returns>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            // Copies the namespace, and then rebuilds the list from clones when the source has
            // entries and bCopySubNode is set. Null entries, and entries whose clone is null, are
            // skipped, so the copy can hold fewer entries than the source.
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }

            Catalog catalog = cuiObjSrc as Catalog;
            Xmlns = catalog.Xmlns;

            // 拷贝Relationship信息
            if (catalog.mRelationships != null & bCopySubNode)
            {
                mRelationships = new CuiObjectContainer();
                foreach (CuiObject cuiObj in catalog.mRelationships)
                {
                    CuiObject cloneObj = null;
                    if (cuiObj == null)
                    {
                        continue;
                    }

                    if ((cloneObj = cuiObj.clone(this.Database)) == null)
                    {
                        continue;
                    }
                    mRelationships.add(cloneObj);
                }
            }

            return true;
        }


        /// <summary>
        /// 添加子元素
        /// </summary>
        /// <param name="subElement">Cui对象指针</param>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // Rejects null elements and indexes below -1, and ignores non-Relationship objects. An
            // index of -1, or any index at or past the end, appends; otherwise the element goes
            // before the one at nIndex. For example, with 19 entries, index 0 puts it first.
            if (subElement == null || nIndex < -1)
            {
                return;
            }

            if (!(subElement is Relationship))
            {
                return;
            }

            if (mRelationships == null)
            {
                mRelationships = new CuiObjectContainer();
            }

            if (nIndex >= mRelationships.ChildCount || nIndex == -1)
            {
                mRelationships.add(subElement);

                return;
            }

            mRelationships.insertBefore(mRelationships[nIndex], subElement);

        }


        /// <summary>
        /// 删除子元素
        /// </summary>
        /// <param name="removeObj">待删除的子元素</param>
        /// <returns>是否成功</returns>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Returns false and changes nothing for a null object, a missing list or an object
            // that is not in the list.
            if (removeObj == null || mRelationships == null ||
                    !mRelationships.contains(removeObj))
            {
                return false;
            }

            mRelationships.remove(removeObj);

            return true;
        }

        /// <summary>
        /// Accepts only objects whose Name is "Relationship"; bClone plays no part.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            if (obj != null)
            {
                if (obj.Name == "Relationship")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When bClone is set, a clone made for this database is inserted. Otherwise obj is first
        /// removed from this list, so moving an entry within the catalog leaves a single entry. The
        /// position follows objRef, before or after it, and the entry is appended when objRef is
        /// not found. Unlike AcceleratorRoot, nothing is marked modified.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            if (mRelationships == null)
            {
                mRelationships = new CuiObjectContainer();
            }

            CuiObject pNewObj = null;
            if (bClone)
            {
                pNewObj = obj.clone(this.Database);
            }
            else
            {
                mRelationships.remove(obj);
                pNewObj = obj;
            }

            if (mRelationships.contains(objRef))
            {
                if (bForward)
                {
                    mRelationships.insertBefore(objRef, pNewObj);
                }
                else
                {
                    mRelationships.insertAfter(objRef, pNewObj);
                }
            }
            else
            {
                mRelationships.add(pNewObj);
            }
            return true;
        }

        /// <summary>
        /// Delegates directly, without marking anything modified.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            return RemoveSubElement(obj);
        }


        /// <summary>
        /// Compares targets case-insensitively under the current culture, so "/menugroup.cui"
        /// matches "/MenuGroup.cui". Entries with an empty Target or an empty Id never match, and
        /// each entry is cast to Relationship by the foreach.
        /// </summary>
        public bool isRelationshipExist(string strTarget)
        {
            if (string.IsNullOrEmpty(strTarget) || mRelationships == null)
            {
                return false;
            }

            foreach (Relationship relat in mRelationships)
            {
                if (relat == null)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(relat.Target) || string.IsNullOrEmpty(relat.Id))
                {
                    continue;
                }
                if (relat.Target.Equals(strTarget, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Requires an existing list and a non-empty target. The new entry is initialized, so it
        /// gets a random Id, and then takes the given type and target before being appended.
        /// isRelationshipExist is not consulted, so adding one target twice yields two entries.
        /// </summary>
        public bool addRelationship(string strTarget, CuiCatalogItemType itemType = CuiCatalogItemType.kCUI)
        {
            if (string.IsNullOrEmpty(strTarget) || mRelationships == null)
            {
                return false;
            }

            Relationship relat = new Relationship(this.Database);
            relat.init();
            relat.Type = itemType;
            relat.Target = strTarget;
            AddSubElement(relat, -1);

            return true;
        }

        #region virtual interface of CuiObject
        /// <summary>
        /// Leaves cmds unchanged.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {

        }

        #endregion

    }		// Catalog
} // namespace RaltaRen
