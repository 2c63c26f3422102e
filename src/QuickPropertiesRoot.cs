/*
 * Represents the root node of the quick properties section. It owns an ordered container of
 * QuickObjectType children and carries the two XML namespace declarations of its element. read and
 * write map it to and from a QuickPropertiesRoot XML node, descending into the children and then
 * moving the filer back to the owner node. clone and copyFrom build deep copies whose children are
 * cloned into the target database. The insert and remove overrides let callers reorder or drop
 * children, and they mark the object modified.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ZwXML;
namespace RaltaRen
{
  public class QuickPropertiesRoot : CuiObject, ICuiTreeNode, ICuiData
  {
    public QuickPropertiesRoot(Database db)
      : base(db)
    {
      mName = "QuickPropertiesRoot";
      setData(DbResourceUtil.GetString("ID_MENU0034"));
      mQuickObjectTypes = new CuiObjectContainer();
    }

    /// <summary>
    /// These report no sub nodes through the tree interface and are hidden from the property grid;
    /// the children are reached through QuickObjectTypes instead.
    /// </summary>
    [Browsable(false)]
    public bool HasSubNode => false;
    [Browsable(false)]
    public int SubNodeCount => 0;
    [Browsable(false)]
    public List<ICuiTreeNode> SubNodeList => null;
    [Browsable(false)]
    public bool PropertyGridVisible => false;
    public IEnumerable QuickObjectTypes => mQuickObjectTypes;
    protected CuiObjectContainer mQuickObjectTypes;
    protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";
    protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";

    public string XmlnsXsi
    {
      get
      {
        return mXmlnsXsi;
      }
      set
      {
        mXmlnsXsi = value;
      }
    }
    public string XmlnsXsd
    {
      get
      {
        return mXmlnsXsd;
      }
      set
      {
        mXmlnsXsd = value;
      }
    }
    /// <summary>
    /// Adopts the given container by reference after clearing the current one. A null argument
    /// leaves the children as they were.
    /// </summary>
    public void SetElements(CuiObjectContainer cuiObjects)
    {
      if (cuiObjects == null)
      {
        return;
      }
      mQuickObjectTypes.clear();
      mQuickObjectTypes = cuiObjects;
    }

    public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
    {
      FilerStatus status = FilerStatus.kOk;
      // Base data is read first, and any failure returns before the attributes or children are
      // touched.
      if ((status = base.read(filer, cc)) != FilerStatus.kOk)
      {
        return status;
      }

      // 获取属性值
      mXmlnsXsi = filer.CurrentNode.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
      mXmlnsXsd = filer.CurrentNode.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

      // 读取子节点
      mQuickObjectTypes.clear();
      // Walks the element's children in order. Siblings not named QuickObjectType are skipped, and
      // the first child that fails to read aborts the whole read with its status.
      Node node = filer.seekChild(NodeType.NODE_ELEMENT);
      if (node == null)
      {
        return filer.Status;
      }
      for (; node != null; node = filer.nextNode())
      {
        if (node.Name == "QuickObjectType")
        {
          QuickObjectType pQuickObject = new QuickObjectType(Database);
          if ((status = pQuickObject.read(filer, cc)) != FilerStatus.kOk)
          {
            return status;
          }
          mQuickObjectTypes.add(pQuickObject);
        }
      }

      // Moves the filer back up to this root's element so the caller continues from the right
      // position.
      filer.seekOwner();
      return FilerStatus.kOk;
    }

    public override FilerStatus write(CuiWriteFiler filer)
    {
      // 创建节点
      Node node = filer.createAndAddNode("QuickPropertiesRoot", true);

      // 设置属性值
      if (mXmlnsXsi != null)
      {
        // Namespace declarations are written in the reserved xmlns namespace. A null value omits
        // the attribute.
        node.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
      }
      if (mXmlnsXsd != null)
      {
        node.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
      }

      // The node is made current before the loop so each child writes beneath it; seekOwner then
      // returns to the parent.
      filer.CurrentNode = node;

      // 写入子节点
      if (mQuickObjectTypes != null)
      {
        foreach (CuiObject origObj in mQuickObjectTypes)
        {
          if (origObj != null)
          {
            origObj.write(filer);
          }
        }
      }

      filer.seekOwner();
      return FilerStatus.kOk;
    }

    public override CuiObject clone(Database db)
    {
      if (db == null)
      {
        return null;
      }
      QuickPropertiesRoot pQuickPropertiesRoot = new QuickPropertiesRoot(db);
      // Deep copy: the children are cloned into the new database rather than shared.
      pQuickPropertiesRoot.copyFrom(this, true);
      return pQuickPropertiesRoot;
    }

    public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
    {
      if (!base.copyFrom(cuiObjSrc))
      {
        return false;
      }

      QuickPropertiesRoot pQuickPropertiesRoot = cuiObjSrc as QuickPropertiesRoot;
      XmlnsXsi = pQuickPropertiesRoot.XmlnsXsi;
      XmlnsXsd = pQuickPropertiesRoot.XmlnsXsd;

      // With bCopySubNode false, the existing children stay as they are. Otherwise they are
      // replaced by clones made in this object's Database, and null entries and failed clones are
      // skipped.
      if ((pQuickPropertiesRoot.mQuickObjectTypes != null) && bCopySubNode)
      {
        mQuickObjectTypes.clear();
        foreach (CuiObject origObj in pQuickPropertiesRoot.mQuickObjectTypes)
        {
          CuiObject pSubObject = null;
          if (origObj != null)
          {
            pSubObject = origObj.clone(Database);
            if (pSubObject != null)
            {
              mQuickObjectTypes.add(pSubObject);
            }
          }
        }
      }
      return true;
    }

    public override void AddSubElement(CuiObject subElement, int nIndex = -1)
    {
      if (subElement == null || nIndex < -1)
      {
        return;
      }
      if (!(subElement is QuickObjectType))
      {
        return;
      }
      if (mQuickObjectTypes == null)
        mQuickObjectTypes = new CuiObjectContainer();
      // An index of -1, or one at or past the end, appends. A smaller index inserts before the
      // current item, so the new item lands at nIndex. For example, with 3 children, nIndex 1
      // makes it second and nIndex 5 appends. Anything other than a QuickObjectType, or an nIndex
      // below -1, is ignored.
      if (nIndex >= mQuickObjectTypes.ChildCount || nIndex == -1)
        mQuickObjectTypes.add(subElement);
      else
        mQuickObjectTypes.insertBefore(mQuickObjectTypes[nIndex], subElement);
    }

    public override bool RemoveSubElement(CuiObject removeObj)
    {
      if (removeObj == null || mQuickObjectTypes == null)
      {
        return false;
      }
      if (mQuickObjectTypes.contains(removeObj))
      {
        mQuickObjectTypes.remove(removeObj);
        return true;
      }
      return false;
    }

    public override bool IsContainer => true;

    public override bool IsSupportRenameCmd => false;

    public override bool IsSupportCopyCmd => false;

    public override bool canInsertCuiObject(CuiObject obj, bool bClone)
    {
      // Accepts an object by its Name, not by its runtime type.
      if (obj != null && obj.Name == "QuickObjectType")
      {
        return true;
      }
      return false;
    }

    public override bool insertCuiObject(
      CuiObject objRef,
      CuiObject obj,
      bool bClone,
      bool bForward = true,
      CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
    {
      if (mQuickObjectTypes == null)
      {
        mQuickObjectTypes = new CuiObjectContainer();
      }

      CuiObject pInsertObject = null;

      // Cloning leaves obj where it is. A move removes obj first so it is not held twice when
      // reordering within this container.
      if (bClone)
      {
        pInsertObject = obj.clone(Database);
      }
      else
      {
        mQuickObjectTypes.remove(obj);
        pInsertObject = obj;
      }

      // A reference that is not a child sends the object to the end. Otherwise bForward chooses
      // before or after objRef.
      if (mQuickObjectTypes.contains(objRef))
      {
        if (bForward)
        {
          mQuickObjectTypes.insertBefore(objRef, pInsertObject);
        }
        else
        {
          mQuickObjectTypes.insertAfter(objRef, pInsertObject);
        }
      }
      else
      {
        mQuickObjectTypes.add(pInsertObject);
      }

      ChangeModifiedRev(true);
      return true;
    }

    public override bool removeCuiObject(CuiObject obj)
    {
      // Marks the object modified only when obj was actually a child.
      if (RemoveSubElement(obj))
      {
        ChangeModifiedRev(true);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Offers no context-menu commands for this node.
    /// </summary>
    public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
    {
    }
  }
}
