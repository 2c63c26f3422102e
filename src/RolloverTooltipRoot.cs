/*
 * Represents the rollover tooltip root node, holding an ordered container of QuickObjectType
 * children plus two XML namespace declarations. read rewinds the filer to this element and reads
 * the base data and attributes. It then requires the first child element to be a QuickObjectType
 * and reads every following sibling as one. write emits a RolloverTooltipRoot node with its
 * children. The container stays null until read, copyFrom, AddSubElement or insertCuiObject
 * creates it.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ZwXML;
namespace RaltaRen
{
  public class RolloverTooltipRoot : CuiObject, ICuiTreeNode, ICuiData
  {
    public RolloverTooltipRoot(Database db)
      : base(db)
    {
      mName = "RolloverTooltipRoot";
      // No container is created here, so QuickObjectTypes is null until read, copyFrom or an add
      // or insert creates one.
      setData(DbResourceUtil.GetString("ID_MENU0056"));
    }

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

    protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";
    protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";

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
    public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
    {
      // Rewinds to this element and keeps that node; its namespace attributes are read after the
      // base data.
      Node pNode = filer.rewind();

      if (pNode == null)
      {
        return filer.Status;
      }

      FilerStatus status = FilerStatus.kOk;
      if ((status = base.read(filer, cc)) != FilerStatus.kOk)
      {
        return status;
      }

      mXmlnsXsd = pNode.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
      mXmlnsXsi = pNode.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

      pNode = filer.seekChild(NodeType.NODE_ELEMENT);

      if (pNode == null)
      {
        return filer.Status;
      }
      // Only the first child's name is checked: a different first element fails with
      // kWrongObjectType, while later siblings are all read as QuickObjectType. New children are
      // appended to any already held.
      if (pNode.Name != "QuickObjectType")
      {
        return FilerStatus.kWrongObjectType;
      }
      if (mQuickObjectTypes == null)
      {
        mQuickObjectTypes = new CuiObjectContainer();
      }

      QuickObjectType pQuickObject = new QuickObjectType(Database);

      if ((status = pQuickObject.read(filer, cc)) != FilerStatus.kOk)
      {
        return status;
      }
      mQuickObjectTypes.add(pQuickObject);

      // Reads each later sibling in turn. The first failure returns its status and leaves the
      // children already read in the container.
      while ((pNode = filer.nextNode()) != null)
      {
        pQuickObject = new QuickObjectType(Database);
        if ((status = pQuickObject.read(filer, cc)) != FilerStatus.kOk)
        {
          return status;
        }
        mQuickObjectTypes.add(pQuickObject);
      }
      // Returns to this element so the caller's filer position is restored.
      filer.seekOwner();
      return filer.Status;
    }

    public override FilerStatus write(CuiWriteFiler filer)
    {
      Node newNode = filer.createAndAddNode("RolloverTooltipRoot", true);
      // The new node is made current before anything is added, so each child's write places its
      // element beneath it.
      filer.CurrentNode = newNode;

      if (newNode != null)
      {
        // Namespace declarations belong to the reserved xmlns namespace, and null values are not
        // written.
        const string XMLNS_URI = "http://www.w3.org/2000/xmlns/";

        if (mXmlnsXsd != null)
        {
          newNode.setAttribute("xmlns:xsd", XMLNS_URI, mXmlnsXsd);
        }
        if (mXmlnsXsi != null)
        {
          newNode.setAttribute("xmlns:xsi", XMLNS_URI, mXmlnsXsi);
        }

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
      }
      // Reports the filer's status rather than a fixed kOk, so errors raised while writing
      // children show up here.
      return filer.Status;
    }

    public override CuiObject clone(Database db)
    {
      if (db == null)
      {
        return null;
      }
      RolloverTooltipRoot pQuickObject = new RolloverTooltipRoot(db);
      pQuickObject.copyFrom(this, true);
      return pQuickObject;
    }

    public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
    {
      if (!base.copyFrom(cuiObjSrc))
      {
        return false;
      }

      RolloverTooltipRoot pQuickObject = cuiObjSrc as RolloverTooltipRoot;
      XmlnsXsi = pQuickObject.XmlnsXsi;
      XmlnsXsd = pQuickObject.XmlnsXsd;

      if ((pQuickObject.mQuickObjectTypes != null) && bCopySubNode)
      {
        // A fresh container replaces the old one. Clones are made in this object's Database, and
        // null entries or failed clones are dropped. With bCopySubNode false, the current children
        // are kept.
        mQuickObjectTypes = new CuiObjectContainer();
        foreach (CuiObject origObj in pQuickObject.mQuickObjectTypes)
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
      // child at that index: for example, with 2 children, nIndex 0 makes the new one first.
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

    public override bool canInsertCuiObject(CuiObject obj, bool bClone)
    {
      // Answers false for every object and clone flag. AddSubElement and insertCuiObject do not
      // consult this check.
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

      if (bClone)
      {
        pInsertObject = obj.clone(Database);
      }
      else
      {
        // A move takes obj out first so it ends up only in its new place. A clone leaves the
        // source where it was.
        mQuickObjectTypes.remove(obj);
        pInsertObject = obj;
      }

      // If objRef is not a child, the object is appended. Otherwise bForward puts it before
      // objRef, and false puts it after.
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
      // The modified mark is set only when a child was actually removed.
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
