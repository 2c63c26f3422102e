/*
 * Models several ribbon and menu CUI elements. RibbonList and RibbonListButton are abstract bases
 * that hold list state: grouping, the current selection, drop-down sizes and synchronisation
 * settings. Subclasses inherit this state through copyFrom, and RibbonList also deep-clones its
 * child items into the target Database. RibbonCombo, RibbonSubPanelSource, GroupName and
 * TooltipTitle use a constructor that only sets the element name and an init() that assigns a
 * prefixed UID and defaults. GroupName and TooltipTitle read and write xlate, UID and text,
 * keeping the UID on clone and replacing it on wclone. ImageMenuRoot reads, writes and edits a
 * list of ImageMenu children, marking itself modified after each edit.
 */
using System;
using System.Collections.Generic;
using ZwXML;
using System.ComponentModel;

namespace RaltaRen
{
    /// <summary>
    /// RibbonButtonList
    /// </summary>
    public abstract class RibbonList : ItemCuiObject
    {
        /// <summary>
        /// Created with the field, so Items starts non-null. When a container is already present,
        /// copyFrom clears and refills it rather than replacing it.
        /// </summary>
        protected CuiObjectContainer mItems = new CuiObjectContainer();
        /// <summary>
        /// Typed as object and assigned directly in copyFrom, so a copy refers to the same Current
        /// instance as its source.
        /// </summary>
        protected object mCurrent = null;   // Current

        protected bool mbIsGrouping = false;    // IsGrouping
        /// <summary>
        /// NaN is the starting value for both sizes. Because NaN never equals itself, test for it
        /// with double.IsNaN rather than ==.
        /// </summary>
        protected double mfDropDownWidth = double.NaN;  // DropDownWidth
        protected double mfMaxDropDownHeight = double.NaN;  // MaxDropDownHeight

        // Constructor
        public RibbonList(Database db) : base(db)
        {
        }

        [Browsable(false)]
        public bool IsGrouping
        {
            get { return mbIsGrouping; }
            set { mbIsGrouping = value; }
        }
        [Browsable(false)]
        public object Current 
        {
            get { return mCurrent; }
            set { mCurrent = value; }
        }
        [Browsable(false)]
        public double DropDownWidth
        {
            get { return mfDropDownWidth; }
            set { mfDropDownWidth = value; }
        }
        [Browsable(false)]
        public double MaxDropDownHeight
        {
            get { return mfMaxDropDownHeight; }
            set { mfMaxDropDownHeight = value; }
        }
        [Browsable(false)]
        public CuiObjectContainer Items
        {
            get
            {   // mItems Can't be null
                return mItems;
            }
        }

        /// <summary>
        /// After base.copyFrom succeeds, copies UID, Current, both drop-down sizes, IsGrouping and
        /// a cloned ModifiedRev. When the source is not a RibbonList, the base copy alone counts as
        /// success and returns true.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                RibbonList src = cuiObjSrc as RibbonList;
                if (src == null)
                    return true;

                // RibbonList
                this.UID = src.UID;
                this.Current = src.Current;
                this.mfDropDownWidth = src.mfDropDownWidth;
                this.mfMaxDropDownHeight = src.mfMaxDropDownHeight;
                this.IsGrouping = src.IsGrouping;

                // ModifiedRev
                if (src.ModifiedRev != null)
                    this.ModifiedRev = src.ModifiedRev.clone(Database) as ModifiedRev;
                
                // Items
                if (src.mItems != null & bCopySubNode)
                {
                    // Runs only when bCopySubNode is true. Existing items are cleared and each
                    // non-null source item is cloned into this Database, so the two lists end up
                    // holding separate objects. With bCopySubNode false, the current items are
                    // left as they are. The single & evaluates both plain bool operands and gives
                    // the same result as &&.
                    if (this.mItems == null)
                        this.mItems = new CuiObjectContainer();
                    else
                        this.mItems.clear();

                    foreach (CuiObject obj in src.mItems)
                    {
                        if (obj != null)
                            this.mItems.add(obj.clone(this.Database));
                    }
                }

                return true;
            }
            return false;
        }

    } // End class RibbonList
    
    /// <summary>
    /// RibbonListButton
    /// </summary>
    public abstract class RibbonListButton : CommandItemCuiObject
    {
        protected bool mbIsGrouping = false;    // IsGrouping
        protected bool mbIsSplit = false;       // IsSplit

        protected bool mbAllowOrientation = false;      // AllowOrientation
        protected object mCurrent = null;     // Current

        protected bool mbIsSynchronizedWithCurrentItem = true;  // IsSynchronizedWithCurrentItem
        /// <summary>
        /// Starts at 3; the setter and copyFrom pass the value through unchanged.
        /// </summary>
        protected int mSynchronizeOption = 3; // SynchronizeOption
        
        // Constructor
        public RibbonListButton(Database db) : base(db)
        {
        }

        [Browsable(false)]
        public bool AllowOrientation
        {
            get { return mbAllowOrientation; }
            set { mbAllowOrientation = value; }
        }
        [Browsable(false)]
        public object Current
        {
            get { return mCurrent; }
            set { mCurrent = value; }
        }
        [Browsable(false)]
        public bool IsGrouping
        {
            get { return mbIsGrouping; }
            set { mbIsGrouping = value; }
        }
        [Browsable(false)]
        public bool IsSplit
        {
            get { return mbIsSplit; }
            set { mbIsSplit = value; }
        }
        [Browsable(false)]
        public bool IsSynchronizedWithCurrentItem
        {
            get { return mbIsSynchronizedWithCurrentItem; }
            set { mbIsSynchronizedWithCurrentItem = value; }
        }
        [Browsable(false)]
        public int SynchronizeOption
        {
            get { return mSynchronizeOption; }
            set { mSynchronizeOption = value; }
        }

        /// <summary>
        /// Returns false for a null source before asking the base class. Otherwise it layers six
        /// values on top of what CommandItemCuiObject.copyFrom copies: AllowOrientation, Current
        /// (shared by reference), IsGrouping, IsSplit, IsSynchronizedWithCurrentItem and
        /// SynchronizeOption.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (cuiObjSrc == null)
                return false;

            if (base.copyFrom(cuiObjSrc))
            {
                RibbonListButton src = cuiObjSrc as RibbonListButton;

                // RibbonListButton        // CommandItemCuiObject         
                this.AllowOrientation = src.AllowOrientation;
                this.Current = src.Current;
                this.IsGrouping = src.IsGrouping;
                this.IsSplit = src.IsSplit;
                this.IsSynchronizedWithCurrentItem = src.IsSynchronizedWithCurrentItem;
                this.SynchronizeOption = src.SynchronizeOption;

                return true;
            }

            return false;
        }


    } // End class RibbonListButton


    /// <summary>
    /// RibbonCombo
    /// </summary>
    public class RibbonCombo : RibbonList
    {
        protected string mId;          // Id
        protected string msEditableText = string.Empty; // EditableText
        protected bool mbIsEditable = false;    // IsEditable
        
        /// <summary>
        /// Null after construction until init() or a copyFrom with sub nodes creates it, so
        /// MenuItems returns null for a combo that was only constructed.
        /// </summary>
        protected CuiObjectContainer mMenuItems = null;  // MenuItems

        // Constructor
        public RibbonCombo(Database db) : base(db)
        {
            mName = "RibbonCombo";
        }
        /// <summary>
        /// Generates a UID with prefix "ID_RCOMBO_", sets Id to "ZwRibbonCombo", and creates an
        /// initialised ModifiedRev and an empty MenuItems container.
        /// </summary>
        public void init()
        {
            mUID = "ID_RCOMBO_" + CuiRandom.GetRandom(5, true);
            mId = "ZwRibbonCombo";
            mModifiedRev = new ModifiedRev(this.Database);

            if (mModifiedRev != null)
                mModifiedRev.init();

            mMenuItems = new CuiObjectContainer();
        }

        [Browsable(false)]
        public string Id
        {
            get { return mId; }
            set { mId = value; }
        }
        [Browsable(false)]
        public string EditableTex
        {
            get { return msEditableText; }
            set { msEditableText = value; }
        }
        [Browsable(false)]
        public bool IsEditable
        {
            get { return mbIsEditable; }
            set { mbIsEditable = value; }
        }
        [Browsable(false)]
        public CuiObjectContainer MenuItems
        {
            get
            {   // mMenuItems can't be null
                return mMenuItems;
            }
        }

        /// <summary>
        /// Through copyFrom, the clone keeps the source UID and deep-copies both Items (via
        /// RibbonList.copyFrom) and MenuItems into the given Database.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            RibbonCombo clone = new RibbonCombo(db);
            clone.copyFrom(this, true);
            return clone;
        }
        /// <summary>
        /// RibbonList.copyFrom has already copied UID and ModifiedRev for a RibbonList source. They
        /// are assigned again here, together with Id, EditableTex and IsEditable.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                RibbonCombo src = cuiObjSrc as RibbonCombo;
                if (src == null)
                    return true;

                // RibbonCombo
                this.UID = src.UID;
                this.Id = src.Id;
                this.EditableTex = src.EditableTex;
                this.IsEditable = src.IsEditable;
                if (src.ModifiedRev != null)
                    this.ModifiedRev = src.ModifiedRev.clone(Database) as ModifiedRev;

                // MenuItems
                if (src.mMenuItems != null & bCopySubNode)
                {
                    // Same clear-and-refill as Items: existing menu items are dropped and every
                    // non-null source entry is cloned into this Database.
                    if (this.mMenuItems == null)
                        this.mMenuItems = new CuiObjectContainer();
                    else
                        this.mMenuItems.clear();

                    foreach (CuiObject obj in src.mMenuItems)
                    {
                        if (obj != null)
                            this.mMenuItems.add(obj.clone(this.Database));
                    }
                }

                return true;
            }
            
            return false;
        }

    } // End class RibbonCombo



    /// <summary>
    /// RibbonSubPanelSource
    /// </summary>
    public class RibbonSubPanelSource : CuiObject
    {
        protected string msId = string.Empty;                               // Id
        /// <summary>
        /// Has no initializer, so it stays null until init() runs.
        /// </summary>
        protected CuiObjectContainer mRibbonSubPanelSourceSubElements;      // RibbonSubPanelSourceSubElements(RibbonRow, ...)

        // Constructor
        public RibbonSubPanelSource(Database db) : base(db)
        {
            mName = "RibbonPanelSource";
        }
        /// <summary>
        /// Generates an "ID_RBSPS_" UID and creates an initialised ModifiedRev. The sub-element
        /// container is created only if none exists, so calling init() again keeps existing
        /// children.
        /// </summary>
        public void init()
        {
            mUID = "ID_RBSPS_" + CuiRandom.GetRandom(5, true);
            mModifiedRev = new ModifiedRev(this.Database);
            // init()
            if (mModifiedRev != null)
                mModifiedRev.init();

            if (mRibbonSubPanelSourceSubElements == null)
                mRibbonSubPanelSourceSubElements = new CuiObjectContainer();
        }

        [Browsable(false)]
        public string Id
        {
            get { return msId; }
            set { msId = value; }
        }
        /// <summary>
        /// Exposed only as IEnumerable, so callers can iterate the sub-elements but cannot add or
        /// remove them through this property.
        /// </summary>
        [Browsable(false)]
        public System.Collections.IEnumerable RibbonSubPanelSourceSubElements
        {
            get
            {   // RibbonSubPanelSourceSubElements can't be null here.
                return mRibbonSubPanelSourceSubElements;
            }
        }
    } // End class RibbonSubPanelSource




    /// <summary>
    /// GroupName
    /// </summary>
    public class GroupName : CuiObject
    {
        protected bool mbXlate;
        public bool xlate
        {
            get { return mbXlate; }
            set { mbXlate = value; }
        }
        public string AbcText
        {
            get { return mValue; }
            set { mValue = value; }
        }

        // Constructor
        public GroupName(Database db) : base(db)
        {
            mName = "GroupName";
        }
        /// <summary>
        /// Defaults xlate to false and assigns a UID with prefix "ID_RBGN_"; the text is left as it
        /// was.
        /// </summary>
        public void init()
        {
            // Init
            mbXlate = false;
            mUID = "ID_RBGN_" + CuiRandom.GetRandom(5, true);
        }

        // Read/Write Functions
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus retVal = FilerStatus.kOk;
            if ((retVal = base.read(filer, cc)) != FilerStatus.kOk)
                return retVal;
            // GroupName
            Node current = filer.CurrentNode;
            // A missing xlate attribute falls back to "false" here, whereas TooltipTitle and
            // NameRef fall back to true. bool.Parse throws on any value other than true or false.
            this.xlate = bool.Parse(current.getAttribute("xlate", false.ToString().ToLower()));
            this.UID = current.getAttribute("UID", null);
            this.mValue = current.Content;

            // Return the Status.
            return filer.Status;
        }
        /// <summary>
        /// xlate is always written, in lowercase; UID and text are written only when non-null.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Create the Node
            Node node = filer.createAndAddNode("GroupName", false);

            // Add Attribute
            node.setAttribute("xlate", null, xlate.ToString().ToLower());
            if (UID != null)
                node.setAttribute("UID", null, UID);
            if (Value != null)
                node.Content = Value;
            
            // Change current node
            filer.CurrentNode = node;

            // seek Owner
            filer.seekOwner();

            // Write out
            return FilerStatus.kOk;
        }
        public override CuiObject clone(Database db)
        {
            GroupName clone = new GroupName(db);
            clone.copyFrom(this, true);
            return clone;
        }
        /// <summary>
        /// After the base copy, takes xlate and keeps the source UID, so clone() yields an object
        /// with the same identity.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                GroupName src = cuiObjSrc as GroupName;

                this.xlate = src.xlate;
                this.UID = src.UID;
                return true;
            }
            

            return false;
        }
        public override CuiObject wclone(Database db)
        {
            GroupName wclone = new GroupName(db);
            wclone.wcopyFrom(this);
            return wclone;
        }
        /// <summary>
        /// Takes xlate but issues a fresh "ID_RBGN_" UID, which is what separates wclone() from
        /// clone() for this type.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                GroupName src = cuiObjSrc as GroupName;

                this.xlate = src.xlate;
                this.UID = "ID_RBGN_" + CuiRandom.GetRandom(5, true);
                return true;
            }
            return false;
        }

    } // End class GroupName

    /// <summary>
    /// TooltipTitle
    /// </summary>
    public class TooltipTitle : CuiObject
    {
        protected bool mbXlate;
        public bool xlate
        {
            get { return mbXlate; }
            set { mbXlate = value; }
        }
        public string AbcText
        {
            get { return mValue; }
            set { mValue = value; }
        }

        // Constructor
        public TooltipTitle(Database db) : base(db)
        {
            mName = "TooltipTitle";
        }
        /// <summary>
        /// Sets xlate to true, generates a new "ID_RBTT_" UID and clears the text through AbcText.
        /// </summary>
        public void init()
        {
            // Init
            xlate = true;
            UID = "ID_RBTT_" + CuiRandom.GetRandom(5, true);
            AbcText = null;
        }

        // Read / Write Functions
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // As in GroupName, base.read must succeed first. Here a missing xlate attribute parses
            // as true, matching init().
            FilerStatus retVal = FilerStatus.kOk;
            if ((retVal = base.read(filer, cc)) != FilerStatus.kOk)
                return retVal;
            // TooltipTitle
            Node current = filer.CurrentNode;
            // Get Attribute
            this.xlate = bool.Parse(current.getAttribute("xlate", true.ToString().ToLower()));
            this.UID = current.getAttribute("UID", null);
            this.mValue = current.Content;
            
            // Return the Status.
            return filer.Status;
        }
        /// <summary>
        /// Same layout as GroupName: xlate always written, UID and text only when non-null, then
        /// back to the owner.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Create the Node
            Node node = filer.createAndAddNode("TooltipTitle", false);
            // Add Attribute
            node.setAttribute("xlate", null, xlate.ToString().ToLower());
            if (UID != null)
                node.setAttribute("UID", null, UID);
            if (Value != null)
                node.Content = Value;
            
            // Change current node
            filer.CurrentNode = node;

            // seek Owner
            filer.seekOwner();

            // Write out
            return FilerStatus.kOk;
        }
        public override CuiObject clone(Database db)
        {
            TooltipTitle clone = new TooltipTitle(db);
            clone.copyFrom(this, true);
            return clone;
        }
        /// <summary>
        /// Keeps the source UID; use wclone() when the copy needs its own ID.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                TooltipTitle src = cuiObjSrc as TooltipTitle;
                this.xlate = src.xlate;
                this.UID = src.UID;
                return true;
            }
            return false;
        }
        public override CuiObject wclone(Database db)
        {
            TooltipTitle wclone = new TooltipTitle(db);
            wclone.wcopyFrom(this);
            return wclone;
        }
        /// <summary>
        /// Copies xlate but generates a new "ID_RBTT_" UID, so the duplicate does not share the
        /// source's ID.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                TooltipTitle src = cuiObjSrc as TooltipTitle;
                xlate = src.xlate;
                UID = "ID_RBTT_" + CuiRandom.GetRandom(5, true);
                return true;
            }
            return false;
        }

    } // End class TooltipTitle



    /// <summary>
    /// ImageMenuRoot
    /// </summary>
    public class ImageMenuRoot : CuiObject
    {
        /// <summary>
        /// Null until init(), read() or a copyFrom with sub nodes assigns it; AddSubElement and
        /// insertCuiObject create it on demand.
        /// </summary>
        protected CuiObjectContainer mImageMenus = null;   // ImageMenus
        [Browsable(false)]
        public System.Collections.IEnumerable ImageMenus
        {
            get
            {   // mImageMenus can't be null here
                return mImageMenus;
            }
        }
        /// <summary>
        /// Default namespace strings. read() replaces them with the attribute values, or these same
        /// defaults when absent, and write() emits them when non-null.
        /// </summary>
        protected string mXmlnsXsi = "http://www.w3.org/2001/XMLSchema-instance";
        protected string mXmlnsXsd = "http://www.w3.org/2001/XMLSchema";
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
        /// Reports the root as a container for which copy and rename are not supported.
        /// </summary>
        [Browsable(false)]
        public override bool IsContainer
        {
            get { return true; }
        }
        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get { return false; }
        }
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }
        
        // Constructor
        public ImageMenuRoot(Database db) : base(db)
        {
            mName = "ImageMenuRoot";
        }
        public void init()
        {
            // Root is empty
            mImageMenus = new CuiObjectContainer();
        }

        // Read/Write Functions
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus retVal = FilerStatus.kOk;
            if ((retVal = base.read(filer, cc)) != FilerStatus.kOk)
                return retVal;
            // ImageMenuRoot
            mXmlnsXsi = filer.CurrentNode.getAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            mXmlnsXsd = filer.CurrentNode.getAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

            // Sub-elements
            mImageMenus = new CuiObjectContainer();

            // The container was just replaced, so reading into an existing root discards its
            // previous menus. With no child element, the method returns filer.Status without
            // calling seekOwner.
            Node child = filer.seekChild(1);
            if (child == null)
                return filer.Status;

            // Walks sibling nodes via nextNode, skipping elements not named ImageMenu. The first
            // ImageMenu whose read fails ends the whole read with that status, and menus read
            // before it stay in the container.
            while (child != null)
            {
                if (child.Name == "ImageMenu")
                {
                    ImageMenu imagemenu = new ImageMenu(this.Database);
                    if ((retVal = imagemenu.read(filer, cc)) != FilerStatus.kOk)
                        return retVal;
                    mImageMenus.add(imagemenu);
                }
                // Move on next node
                child = filer.nextNode();
            }
            // Seek Owner
            filer.seekOwner();
            // Return OK
            return FilerStatus.kOk;
        }
        /// <summary>
        /// The xmlns:xsi and xmlns:xsd attributes are set under the reserved XML namespace for
        /// namespace declarations, as XML namespace rules require for xmlns-prefixed attributes.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Create Node
            Node node = filer.createAndAddNode("ImageMenuRoot", true);

            // Add Attribute
            if (mXmlnsXsi != null)
                node.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", mXmlnsXsi);

            if (mXmlnsXsd != null)
                node.setAttribute("xmlns:xsd", "http://www.w3.org/2000/xmlns/", mXmlnsXsd);
            // ChangeSubNode's Current Node
            filer.CurrentNode = node;

            // write out sub elements
            if (mImageMenus != null)
                foreach (CuiObject obj in mImageMenus)
                {
                    // Null entries are skipped; each child writes its own element under this node.
                    if (obj != null)
                        obj.write(filer);
                }

            // Seek Owner
            filer.seekOwner();
            // Sucess
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Returns null when no target Database is given, instead of creating a root.
        /// </summary>
        public override CuiObject clone(Database db)
        {
            if (db == null)
                return null;

            ImageMenuRoot clone = new ImageMenuRoot(db);
            clone.copyFrom(this, true);
            return clone;
        }
        /// <summary>
        /// With bCopySubNode true, assigns a new container rather than clearing the old one, and
        /// adds only clones that come back non-null. With bCopySubNode false, the existing menus
        /// are kept.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
                return false;

            ImageMenuRoot src = cuiObjSrc as ImageMenuRoot;

            // ImageMenuRoot
            this.XmlnsXsi = src.XmlnsXsi;
            this.XmlnsXsd = src.XmlnsXsd;

            // Sub elements
            if (src.mImageMenus != null & bCopySubNode)
            {
                mImageMenus = new CuiObjectContainer();

                foreach (CuiObject s in src.mImageMenus)
                {
                    CuiObject temp = null;
                    if (s != null)
                    {
                        if ((temp = s.clone(this.Database)) != null)
                            mImageMenus.add(temp);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Ignores null, non-ImageMenu objects and indexes below -1. For example, with three menus,
        /// nIndex 1 inserts before the current mImageMenus[1], so the new menu lands at position 1.
        /// nIndex -1 or 5 appends, and -2 does nothing.
        /// </summary>
        public override void AddSubElement(CuiObject subElement, int nIndex = -1)
        {
            // Param check
            if (subElement == null || nIndex < -1)
                return;

            if (!(subElement is ImageMenu))
                return;

            if (mImageMenus == null)
                mImageMenus = new CuiObjectContainer();

            // Add to mImageMenus
            if (nIndex >= mImageMenus.ChildCount || nIndex == -1)
                mImageMenus.add(subElement);
            else
                mImageMenus.insertBefore(mImageMenus[nIndex], subElement);
        }
        /// <summary>
        /// Removes only an object already in the list; otherwise returns false and changes nothing.
        /// </summary>
        public override bool RemoveSubElement(CuiObject removeObj)
        {
            // Param check
            if (removeObj != null && mImageMenus != null && mImageMenus.contains(removeObj))
            {
                mImageMenus.remove(removeObj
                    );
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts only objects named "ImageMenu", whether or not they are to be cloned.
        /// </summary>
        public override bool canInsertCuiObject(CuiObject obj, bool bClone)
        {
            // ImageMenuRoot
            if (obj != null && obj.Name == "ImageMenu")
                return true;

            return false;
        }
        /// <summary>
        /// Places obj, or a duplicate of it, next to objRef, then marks the root modified.
        /// </summary>
        public override bool insertCuiObject(CuiObject objRef, CuiObject obj, bool bClone, bool bForward = true, CuiMenuCmdOp menuCmdOp = CuiMenuCmdOp.kNewOp)
        {
            // Create list if needed
            if (mImageMenus == null)
                mImageMenus = new CuiObjectContainer();

            CuiObject cuiObj = null;

            // Duplicate the object if needed
            if (bClone)
            {
                // Cloning uses wclone, then refreshes ModifiedRev on the copy and all its sub
                // nodes so it is recorded as new.
                cuiObj = obj.wclone(this.Database);
                // Change ModifiedRev
                cuiObj.ChangeModifiedRev(true);
                cuiObj.ChangeSubNodesModifiedRev(true);

            }
            else
            {
                // Remove the object from its original location
                bool bOrg = mImageMenus.remove(obj);

                cuiObj = obj;
                // Removing first turns a move inside this root into a reorder. An object that was
                // not in this root is used as is, except that a drop operation gets a wclone with
                // refreshed ModifiedRev instead.
                if (!bOrg)
                {
                    if (menuCmdOp == CuiMenuCmdOp.kDropOp)
                    {
                        cuiObj = obj.wclone(this.Database);
                        // Change ModifiedRev
                        cuiObj.ChangeModifiedRev(true);
                        cuiObj.ChangeSubNodesModifiedRev(true);
                    }
                }

            }

            // Found the iterator where to insert the object
            if (mImageMenus.contains(objRef))
            {
                // If objRef is not in the list, the object is appended. For example, in [A,B,C],
                // moving B with objRef B removes B first, so B is no longer found and the result
                // is [A,C,B].
                if (bForward)
                    mImageMenus.insertBefore(objRef, cuiObj);
                else
                    mImageMenus.insertAfter(objRef, cuiObj);
            }
            else
                mImageMenus.add(cuiObj);

            // Every successful insert marks the root itself as modified.
            ChangeModifiedRev(true);
            return true;
        }
        /// <summary>
        /// Marks the root modified only when RemoveSubElement actually removed the object.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            // Remove the object from all the lists
            if (RemoveSubElement(obj))
            {
                ChangeModifiedRev(true);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Adds a NewImageTiledMenuCmd bound to this root; a null list is ignored.
        /// </summary>
        public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
        {
            if (cmds == null)
                return;

            NewImageTiledMenuCmd someCmd = new NewImageTiledMenuCmd(this);
            if (someCmd != null)
                cmds.Add(someCmd);
            
        }
    } // End class ImageMenuRoot
}
