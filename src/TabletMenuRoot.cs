/*
 * Root of tablet menu data: a "TabletMenuRoot" XML element that carries xmlns:xsi and xmlns:xsd
 * attributes and has one TabletMenu child per menu. read records the two namespace attributes,
 * falling back to the standard XML Schema instance and XML Schema namespaces, and then reads the
 * TabletMenu children. write puts the attributes back and writes each menu in list order. Copy and
 * rename commands are reported as unsupported, and the Browsable(false) attributes hide these
 * members from property grids. The editing methods follow the same container protocol as the other
 * list types, but insertion handles cloning and moving differently.
 */
namespace RaltaRen
{
  using System.Collections.Generic;
  using ZwXML;

  class TabletMenuRoot : CuiObject
  {
    protected CuiObjectContainer mTabletMenus;
    /// <summary>
    /// Both defaults are the standard XML Schema namespace values; each is written back as an
    /// attribute unless it has been set to null.
    /// </summary>
    protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";
    protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";

    [System.ComponentModel.Browsable(false)]
    public System.Collections.IEnumerable TabletMenus
    {
      get { return mTabletMenus; }
    }
    [System.ComponentModel.Browsable(false)]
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
    [System.ComponentModel.Browsable(false)]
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

    [System.ComponentModel.Browsable(false)]
    public override bool IsContainer
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Editors query these flags, and this root cannot be copied or renamed.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override bool IsSupportCopyCmd
    {
      get
      {
        return false;
      }
    }

    [System.ComponentModel.Browsable(false)]
    public override bool IsSupportRenameCmd
    {
      get
      {
        return false;
      }
    }

    public TabletMenuRoot(Database db)
      : base(db)
    {
      mName = "TabletMenuRoot";
    }

    public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
    {
      FilerStatus status = FilerStatus.kOk;
      if ((status = base.read(filer, cc)) != FilerStatus.kOk)
        return status;
      Node node = filer.CurrentNode;
      if (node == null)
        return status;
      if (node.Name != "TabletMenuRoot")
        return FilerStatus.kWrongObjectType;

      // A missing attribute falls back to the same default as the field initialiser.
      mXmlnsXsi = node.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
      mXmlnsXsd = node.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

      // With no children, the menu list is left as it was and the filer's status is returned.
      node = filer.seekChild(1);
      if (node == null)
        return filer.Status;


      // Any menus from an earlier read are discarded.
      mTabletMenus = new CuiObjectContainer();

      TabletMenu tabletMenu = new TabletMenu(Database);
      // The first child is read only when it is named TabletMenu.
      if (node.Name == "TabletMenu")
        status = tabletMenu.read(filer, cc);

      if (status != FilerStatus.kOk)
      {
        return status;
      }
      mTabletMenus.add(tabletMenu);

      // Later siblings are read without a name check. The first failure stops reading, and the
      // menus read before it are kept.
      while ((node = filer.nextNode()) != null)
      {
        tabletMenu = new TabletMenu(Database);
        status = tabletMenu.read(filer, cc);
        if (status != FilerStatus.kOk)
          break;
        mTabletMenus.add(tabletMenu);
      }


      return status;
    }


    public override FilerStatus write(CuiWriteFiler filer)
    {
      FilerStatus status = FilerStatus.kOk;
      Node node = filer.createAndAddNode("TabletMenuRoot",true);
      if (mXmlnsXsi != null)
      {
        // The attributes are placed in the reserved XML namespace for namespace declarations, so
        // they come out as ordinary xmlns prefixes.
        node.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);
      }
      if (mXmlnsXsd != null)
      {
        node.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
      }

      // The node is made current only after its attributes are set, so each menu is written as a
      // child of it.
      filer.CurrentNode = node;

      if (mTabletMenus != null)
      {
        foreach (CuiObject obj in mTabletMenus)
        {
          if (obj != null)
            status = obj.write(filer);
        }
      }

      return filer.Status;
    }

    public override CuiObject clone(Database db)
    {
      TabletMenuRoot tabletRoot = new TabletMenuRoot(db);
      if (tabletRoot == null)
        return null;
      tabletRoot.copyFrom(this);
      return tabletRoot;
    }

    public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
    {

      if (!base.copyFrom(cuiObjSrc))
        return false;
      // The namespace values are copied even when bCopySubNode is false; only the menu list
      // depends on that flag.
      TabletMenuRoot tabletMenuRoot = cuiObjSrc as TabletMenuRoot;
      if (tabletMenuRoot.mTabletMenus != null && bCopySubNode)
      {
        mTabletMenus = new CuiObjectContainer();
        foreach (CuiObject obj in tabletMenuRoot.mTabletMenus)
        {
          if (obj != null)
          {
            CuiObject obj2 = obj.clone(this.Database);
            if (obj2 != null)
              mTabletMenus.add(obj2);
          }
        }
      }

      XmlnsXsi = tabletMenuRoot.XmlnsXsi;
      XmlnsXsd = tabletMenuRoot.XmlnsXsd;
      return true;
    }
    public override void AddSubElement(CuiObject subElement, int nIndex = -1)
    {
      if (subElement == null || nIndex < -1)
        return;
      // Only TabletMenu objects are accepted. An index of -1, or one at or past the end, appends;
      // for example, with two menus, nIndex 1 inserts before the second.
      if (!(subElement is TabletMenu))
        return;
      if (this.mTabletMenus == null)
        this.mTabletMenus = new CuiObjectContainer();
      if (nIndex >= this.mTabletMenus.ChildCount || nIndex == -1)
        this.mTabletMenus.add(subElement);
      else
        this.mTabletMenus.insertBefore(this.mTabletMenus[nIndex], subElement);
    }
    public override bool RemoveSubElement(CuiObject removeObj)
    {
      if (removeObj == null || this.mTabletMenus == null || !this.mTabletMenus.contains(removeObj))
        return false;
      this.mTabletMenus.remove(removeObj);
      return true;
    }
    public override bool canInsertCuiObject(CuiObject obj, bool bClone)
    {
      // Acceptance is decided by the Name property alone.
      if (obj == null)
        return false;
      if (obj.Name == "TabletMenu")
        return true;
      return false;
    }

    public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
    {
      if (this.mTabletMenus == null)
        this.mTabletMenus = new CuiObjectContainer();
      CuiObject obj2 = null;
      // Unlike the other containers, cloning here uses wclone and does not mark the copy or its
      // sub nodes modified.
      if (bClone)
      {
        obj2 = obj.wclone(this.Database);
      }
      else
      {
        // Without cloning, the object is always removed first and then reinserted, whether or not
        // it was in the list.
        this.mTabletMenus.remove(obj);
        obj2 = obj;
      }
      // The menu goes before or after objRef depending on bForward; if objRef is not in the list,
      // it is appended.
      if (this.mTabletMenus.contains(objRef))
      {
        if (bForward)
          this.mTabletMenus.insertBefore(objRef, obj2);
        else
          this.mTabletMenus.insertAfter(objRef, obj2);
      }
      else
      {
        this.mTabletMenus.add(obj2);
      }
      this.ChangeModifiedRev(true);
      return true;
    }
    public override bool removeCuiObject(CuiObject obj)
    {
      // Modification is recorded only when a menu was actually removed.
      if (this.RemoveSubElement(obj))
      {
        this.ChangeModifiedRev(true);
        return true;
      }
      return false;
    }
    public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
    {

    }
  }
}
