/*
 * Maps three small CUI XML elements to objects. Key holds a Code attribute, OverrideItem holds a
 * KeyState attribute plus one nested MenuItem, and NameRef holds a UID, an xlate flag and text
 * content. Each type is built with a Database, gets its defaults from init(), and is filled from
 * the filer's current node by read() once base.read succeeds. write() adds the element under the
 * filer's current node and then calls seekOwner. clone() creates a fresh instance and delegates to
 * copyFrom(). NameRef's wclone()/wcopyFrom() copy the same data but generate a new UID.
 */
using System;
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// Key
    /// </summary>
    public class Key : CuiObject
    {
        /// <summary>
        /// Code is stored in the inherited mValue field, so Code and any base member using mValue
        /// see the same string.
        /// </summary>
        public string Code
        {
            get { return mValue; }
            set { mValue = value; }
        }
        public Key(Database db) : base(db)
        {
            mName = "Key";
        }
        /// <summary>
        /// The constructor only sets the element name, so Code gets its empty-string default here
        /// rather than at construction.
        /// </summary>
        public void init()
        {
            this.Code = string.Empty;
        }
        // Read/Write Functions
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // The base read runs first, and any status other than kOk is returned at once before
            // this object's fields are touched.
            FilerStatus retVal = FilerStatus.kOk;
            if ((retVal = base.read(filer, cc)) != FilerStatus.kOk)
                return retVal;
            // Key
            Node current = filer.CurrentNode;
            // A missing Code attribute yields the default passed here, null, and write() then
            // omits the attribute.
            this.Code = current.getAttribute("Code", null);
            
            // Return the Status.
            return filer.Status;
        }
        /// <summary>
        /// Adds a Key element, makes it current, then calls seekOwner so the filer is back at the
        /// parent before the caller writes the next sibling.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Create and Add node
            Node node = filer.createAndAddNode("Key", false);

            // Add Attribute
            if (Code != null)
                node.setAttribute("Code", null, Code);
            
            // Change current node
            filer.CurrentNode = node;

            // seekOwner
            filer.seekOwner();

            // Return OK
            return FilerStatus.kOk;
        }
        public override CuiObject clone(Database db)
        {
            Key clone = new Key(db);
            clone.copyFrom(this, true);
            return clone;
        }
        /// <summary>
        /// Everything copied here comes from base.copyFrom; the result just mirrors whether it
        /// succeeded.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Treats another Key with the same Code as an override of this one. For example, this.Code
        /// "K1" against a Key whose Code is "K1" gives kOverrided, while "K2" or any object not
        /// named "Key" gives kNotSupportMerge. The == comparison is ordinal and case-sensitive, so
        /// "k1" does not match "K1".
        /// </summary>
        public override eMergeResult merge(CuiObject cuiObj, MergeContext mctx)
        {
            eMergeResult result = eMergeResult.kNotSupportMerge;
            
            // Key
            if (cuiObj.Name == "Key" && this.Code == (cuiObj as Key).Code)
            {
                result = eMergeResult.kOverrided;
            }

            return result;
        }

    } // End class Key


    /// <summary>
    /// OverrideItem
    /// </summary>
    public class OverrideItem : CuiObject
    {
        protected string mKeyState;
        protected MenuItem mMenuItem;
        public string KeyState
        {
            get { return mKeyState; }
            set { mKeyState = value; }
        }
        public MenuItem MenuItem
        {
            get { return mMenuItem; }
            set { mMenuItem = value; }
        }
        public OverrideItem(Database db) : base(db)
        {
            mName = "OverrideItem";
        }
        /// <summary>
        /// Creates and initialises a fresh MenuItem so a new OverrideItem has a child to write;
        /// KeyState stays null until it is set.
        /// </summary>
        public void init()
        {
            this.MenuItem = new MenuItem(this.Database);
            this.MenuItem.init();
        }
        // Read/Write Functions
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus retVal = FilerStatus.kOk;
            if ((retVal = base.read(filer, cc)) != FilerStatus.kOk)
                return retVal;
            // OverrideItem
            Node current = filer.CurrentNode;
            // KeyState is null when the attribute is absent, which makes write() skip it.
            this.KeyState = current.getAttribute("KeyState", null);
            
            // MenuItem
            Node child = filer.seekChild(1);
            while (child == null)
                return filer.Status;

            // A first child with any other name is ignored, and MenuItem keeps its current value,
            // which is null unless init() ran.
            if (child.Name == "MenuItem")
            {
                MenuItem menuitem = new MenuItem(this.Database);
                menuitem.read(filer, cc);

                this.MenuItem = menuitem;
            }
            // Seek Owner
            filer.seekOwner();
            // Return the Status.
            return filer.Status;
        }
        /// <summary>
        /// Writes KeyState first, then makes the new node current so MenuItem.write nests its
        /// element inside it, and only then returns to the owner.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Create and Add node
            Node node = filer.createAndAddNode("OverrideItem", false);

            // Add Attribute
            if (KeyState != null)
                node.setAttribute("KeyState", null, KeyState);

            // Change current node
            filer.CurrentNode = node;

            // MenuItem
            if (MenuItem != null)
                MenuItem.write(filer);


            // seekOwner
            filer.seekOwner();

            // Return OK
            return FilerStatus.kOk;
        }
        public override CuiObject clone(Database db)
        {
            OverrideItem clone = new OverrideItem(db);
            clone.copyFrom(this, true);
            return clone;
        }
        /// <summary>
        /// After a successful base copy, takes KeyState and a deep clone of MenuItem built in this
        /// object's Database. A null source MenuItem leaves this MenuItem unchanged rather than
        /// clearing it.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                OverrideItem src = cuiObjSrc as OverrideItem;
                // KeyState
                // MenuItem
                this.KeyState = src.KeyState;
                if (src.MenuItem != null)
                    this.MenuItem = src.MenuItem.clone(Database) as MenuItem;

                return true;
            }


            return false;
        }

    } // End class OverrideItem

    /// <summary>
    /// NameRef
    /// </summary>
    public class NameRef : CuiObject
    {
        /// <summary>
        /// Starts as true; init() sets true again, and read() also falls back to true when the
        /// attribute is missing.
        /// </summary>
        protected bool mbXlate = true;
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
        public NameRef(Database db) : base(db)
        {
            mName = "NameRef";
        }
        /// <summary>
        /// Generates a UID with prefix "ID_PMI_NMREF_" from CuiRandom and clears the text.
        /// </summary>
        public void init()
        {
            mUID = "ID_PMI_NMREF_" + CuiRandom.GetRandom(5, true);
            mbXlate = true;
            mValue = null;
        }
        // Read/Write Functions
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus retVal = FilerStatus.kOk;
            if ((retVal = base.read(filer, cc)) != FilerStatus.kOk)
                return retVal;

            // NameRef
            Node current = filer.CurrentNode;
            this.UID = current.getAttribute("UID", null);
            // bool.Parse accepts "true" or "false" in any letter case and throws FormatException
            // on anything else, such as "1". A missing attribute parses the default "true".
            this.xlate = bool.Parse(current.getAttribute("xlate", "true"));
            this.mValue = current.Content;

            // Return the Status.
            return filer.Status;
        }
        public override FilerStatus write(CuiWriteFiler filer)
        {   // Create and Add node
            Node node = filer.createAndAddNode("NameRef", false);

            // Add Attribute
            if (UID != null)
                node.setAttribute("UID", null, UID);
            // Written in lowercase, e.g. "false", which read() parses back through bool.Parse.
            node.setAttribute("xlate", null, xlate.ToString().ToLower());
            node.Content = this.Value;
            
            // Change current node
            filer.CurrentNode = node;

            // seekOwner
            filer.seekOwner();

            // Return OK
            return FilerStatus.kOk;
        }
        /// <summary>
        /// Equal only when the base comparison passes, the source is a NameRef, and both UID and
        /// xlate match.
        /// </summary>
        public override bool compare(CuiObject cuiObjSrc)
        {
            if (!base.compare(cuiObjSrc))
                return false;

            // check the src point
            NameRef src = cuiObjSrc as NameRef;
            if (src == null)
                return false;

            // NameRef
            if (this.UID != src.UID)
                return false;
            if (this.xlate != src.xlate)
                return false;

            // It is equal
            return true;
        }
        public override CuiObject clone(Database db)
        {
            NameRef clone = new NameRef(db);
            clone.copyFrom(this, true);
            return clone;
        }
        /// <summary>
        /// Copies UID unchanged, so a clone keeps the same identity as its source; wcopyFrom below
        /// differs on this point.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                NameRef src = cuiObjSrc as NameRef;
                // NameRef
                this.UID = src.UID;
                this.xlate = src.xlate;

                return true;
            }
            return false;
        }
        public override CuiObject wclone(Database db)
        {
            NameRef wclone = new NameRef(db);
            wclone.wcopyFrom(this);
            return wclone;
        }
        /// <summary>
        /// Copies xlate like copyFrom but generates a new "ID_PMI_NMREF_" UID, so a wclone can sit
        /// beside its source without sharing an ID.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                NameRef src = cuiObjSrc as NameRef;
                // NameRef
                this.UID = "ID_PMI_NMREF_" + CuiRandom.GetRandom(5, true);
                this.xlate = src.xlate;

                return true;
            }
            return false;
        }
    } // End class NameRef

}
