/*
 * Models a keyboard accelerator in the CUI object tree. KeyCombo holds the key text, an
 * accelerator character, a virtual-key character and a flag that chooses which of the two
 * characters applies. Accelerator pairs one KeyCombo with one MenuItem. Both read from and write
 * to XML nodes through the CUI filers, and on read each value is also mirrored into the base
 * attribute table. clone and copyFrom duplicate the objects into a given Database, and wclone and
 * wcopyFrom do the same through the base w-variants; an Accelerator's merge is decided by its
 * KeyCombo alone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace RaltaRen
{
    #region 单个accelerator

    /// <summary>
    /// Leaf node of an accelerator: it holds only strings and a flag, with no child objects.
    /// </summary>
    public class KeyCombo : CommonCuiObject
    {
        public string accKeys
        {
            get{return maccKeys;}
            set{maccKeys=value;}
        }


        public string AccelChar
        {
            get{return mAccelChar;}
            set{mAccelChar=value;}
        }

        public string VirtualChar
        {
            get{return mVirtualChar;}
            set{mVirtualChar=value;}
        }

        public bool bUseVirtual
        {
            get{return mbUseVirtual;}
            set{mbUseVirtual=value;}
        }

        public KeyCombo(Database db)
            : base(db)
        {
            mName = "KeyCombo";
        }

        /// <summary>
        /// Sets defaults for a new key combo: no keys ("NONE"), an empty accelerator character and
        /// the non-virtual mode; VirtualChar is not set here, so on a fresh object it stays null.
        /// </summary>
        public void init()
        {
            accKeys = "NONE";
            AccelChar = string.Empty;
            bUseVirtual = false;
        }

        /// <summary>
        /// Runs the base read first and returns its status if it fails. The filer must already be
        /// positioned on this KeyCombo node; each value goes both into its field and, through
        /// setAttributeValue, into the base attribute table.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus ret = FilerStatus.kOk;
            if ((ret = base.read(filer, cc)) != FilerStatus.kOk)
                return ret;

            ZwXML.Node node = filer.CurrentNode;
            if (node == null)
                return FilerStatus.kNullObjPtr;
            maccKeys = node.getAttribute("accKeys",null);
            base.setAttributeValue("accKeys", maccKeys);
            mAccelChar = node.getAttribute("AccelChar",null);
            base.setAttributeValue("AccelChar", mAccelChar);
            mVirtualChar = node.getAttribute("VirtualChar",null);
            base.setAttributeValue("VirtualChar", mVirtualChar);
            // A missing bUseVirtual attribute defaults to "false"; Boolean.Parse accepts "true" or
            // "false" in any letter case and throws a FormatException on any other text.
            string bTmp = node.getAttribute("bUseVirtual","false");
            mbUseVirtual = Boolean.Parse(bTmp);
            base.setAttributeValue("bUseVirtual", bTmp);
        
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Writes only the character that is in use: with bUseVirtual true the VirtualChar
        /// attribute is emitted and AccelChar is left out, otherwise the reverse. The flag is
        /// written in lower case, e.g. "true", which read parses back.
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node node = filer.createAndAddNode("KeyCombo", false);
            node.setAttribute("accKeys",null, accKeys);
            if (bUseVirtual)
                node.setAttribute("VirtualChar",null, VirtualChar);
            else
                node.setAttribute("AccelChar",null, AccelChar);
            node.setAttribute("bUseVirtual",null,this.bUseVirtual.ToString().ToLower());
            return FilerStatus.kOk;
        }

        /// <summary>
        /// Equal only when the base comparison passes, the source is a KeyCombo and all four values
        /// match; string comparison is ordinal, so "Ctrl" and "CTRL" differ.
        /// </summary>
        public override bool compare(CuiObject cuiObjSrc)
        {
            if (!base.compare(cuiObjSrc)) return false;

            KeyCombo kycombo = cuiObjSrc as KeyCombo;
            if (kycombo==null) return false; 

            if (this.accKeys != kycombo.accKeys) return false;
            if (this.VirtualChar != kycombo.VirtualChar) return false;
            if (this.AccelChar != kycombo.AccelChar) return false;
            if(this.bUseVirtual != kycombo.bUseVirtual) return false;

            return true;
        }

        public override CuiObject clone(Database db)
        {
            KeyCombo newKeycombo = new KeyCombo(db);
            newKeycombo.copyFrom(this); 
            return newKeycombo;
        }

        /// <summary>
        /// Copies the four values only after the base copy succeeds; bCopySubNode changes nothing
        /// here because a KeyCombo has no children.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                KeyCombo kyfrom = cuiObjSrc as KeyCombo;

                this.accKeys = kyfrom.accKeys;
                this.VirtualChar = kyfrom.VirtualChar;
                this.AccelChar = kyfrom.AccelChar;
                this.bUseVirtual = kyfrom.bUseVirtual;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Same pattern as clone, but routed through wcopyFrom and the base wcopyFrom.
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            KeyCombo kycombo = new KeyCombo(db);
            kycombo.wcopyFrom(this);
            return kycombo;
        }

        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                KeyCombo kyfrom = cuiObjSrc as KeyCombo;

                this.accKeys = kyfrom.accKeys;
                this.VirtualChar = kyfrom.VirtualChar;
                this.AccelChar = kyfrom.AccelChar;
                this.bUseVirtual = kyfrom.bUseVirtual;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Two key combos merge only when all four values are identical, and the result is then
        /// kOverrided. Any difference, or a source whose Name is not "KeyCombo", yields
        /// kNotSupportMerge.
        /// </summary>
        public override eMergeResult merge(CuiObject cuiObj, MergeContext mctx)
        {
            eMergeResult ret = eMergeResult.kNotSupportMerge;
            if (cuiObj.Name == "KeyCombo")
            {
                KeyCombo kycombo = cuiObj as KeyCombo;
                if ( kycombo.accKeys==this.accKeys && kycombo.AccelChar == this.AccelChar && kycombo.VirtualChar == this.VirtualChar && kycombo.bUseVirtual==this.bUseVirtual)
                {
                    ret =  eMergeResult.kOverrided;
                }
            }

            return ret;
        }
        protected string maccKeys;
        protected string mAccelChar;
        protected string mVirtualChar;
        protected bool mbUseVirtual;
    }

    #endregion

    /// <summary>
    /// Binds one KeyCombo to the MenuItem it triggers; either child may be null, and write, compare
    /// and the copy methods all allow for that.
    /// </summary>
    public class Accelerator : CuiObject
    {
        protected KeyCombo mKeyCombo;
        protected MenuItem mMenuItem;

        public KeyCombo KeyCombo
        {
            get { return mKeyCombo; }
            set { mKeyCombo = value; }
        }

        public MenuItem MenuItem
        {
            get { return mMenuItem; }
            set { mMenuItem = value; }
        }

        /// <summary>
        /// Browsable(false) hides these flags from a PropertyGrid; both report that the rename and
        /// copy commands apply to an accelerator.
        /// </summary>
        [Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get
            {
                return true;
            }
        }

        public Accelerator(Database db)
            : base(db)
        {
            mName = "Accelerator";
        }

        /// <summary>
        /// Creates fresh children in this object's Database and initialises them; a newly built
        /// accelerator needs this call because the constructor leaves both children null.
        /// </summary>
        public void init()
        {
            KeyCombo = new KeyCombo(Database);
            KeyCombo.init();

            MenuItem = new MenuItem(Database);
            MenuItem.init();
        }

        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus ret = FilerStatus.kOk;

            if ((ret = base.read(filer, cc)) != FilerStatus.kOk)
                return ret;

            // seekChild(1) moves the filer down to this node's children, and with no children the
            // filer's status is returned as is. Each child is read while the filer points at it,
            // and nextNode advances until the list ends.
            ZwXML.Node node = filer.seekChild(1);
            if (node == null)
                return filer.Status;
            while (node != null)
            {
                // Child nodes with other names are skipped; a second KeyCombo or MenuItem replaces
                // the one read before it.
                if (node.Name == "KeyCombo")
                {
                    mKeyCombo = new KeyCombo(Database);
                    if ((ret = mKeyCombo.read(filer, cc)) != FilerStatus.kOk)
                        return ret;
                }
                else if (node.Name == "MenuItem")
                {
                    mMenuItem = new MenuItem(Database);
                    if ((ret = mMenuItem.read(filer, cc)) != FilerStatus.kOk)
                        return ret;
                }

                node = filer.nextNode();
            }

            // Moves the filer back up to the Accelerator node so the caller continues among its
            // siblings.
            filer.seekOwner();
            return FilerStatus.kOk;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            ZwXML.Node node = filer.createAndAddNode("Accelerator", false);

            // Making the new node current nests the children's nodes under it. seekOwner then
            // restores the parent so that later siblings are not written inside this accelerator.
            filer.CurrentNode = node;
            if (mKeyCombo != null) mKeyCombo.write(filer);
            if (mMenuItem != null) mMenuItem.write(filer);
            filer.seekOwner();

            return FilerStatus.kOk;
        }

        /// <summary>
        /// Children are compared in pairs: two nulls count as equal, a null here against a non-null
        /// child fails, and a non-null child here delegates to its own compare.
        /// </summary>
        public override bool compare(CuiObject cuiObjSrc)
        {
            if (cuiObjSrc == null) return false;

            if (this.mName != cuiObjSrc.Name)
                return false;

            Accelerator aCc = cuiObjSrc as Accelerator;
            if (aCc == null) return false;

            if (((this.KeyCombo != null) && !this.KeyCombo.compare(aCc.KeyCombo)) || ((this.KeyCombo == null) && (aCc.KeyCombo != null)))
                return false;

            if (((this.MenuItem != null) && !this.MenuItem.compare(aCc.MenuItem)) || ((this.MenuItem == null) && (aCc.MenuItem != null)))
                return false;

            return true;
        }

        public override CuiObject clone(Database db)
        {
            Accelerator newCc = new Accelerator(db);
            newCc.copyFrom(this,true);//拷贝内容，true
            return newCc;
        }

        /// <summary>
        /// Children are deep-copied with clone into this object's Database rather than shared; a
        /// null child on the source leaves this object's current child in place.
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode=true)
        {
            if (base.copyFrom(cuiObjSrc))
            {
                Accelerator aCc = cuiObjSrc as Accelerator;
                if (aCc.KeyCombo != null)
                    this.KeyCombo = aCc.KeyCombo.clone(this.Database) as KeyCombo;

                if (aCc.MenuItem != null)
                    this.MenuItem = aCc.MenuItem.clone(this.Database) as MenuItem;
                return true;
            }

            return false;
        }

        public override CuiObject wclone(Database db)
        {
            Accelerator accl = new Accelerator(db);
            accl.wcopyFrom(this);
            return accl;
        }

        /// <summary>
        /// Mirrors copyFrom, but the children are duplicated with wclone.
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (base.wcopyFrom(cuiObjSrc))
            {
                Accelerator src = cuiObjSrc as Accelerator;
                if(src.KeyCombo!=null)
                {
                    this.KeyCombo = src.KeyCombo.wclone(this.Database) as KeyCombo;
                }
                if(src.MenuItem!=null)
                {
                    this.MenuItem = src.MenuItem.wclone(this.Database) as MenuItem;
                }

                return true;
            }

            return false;
        }
        /// <summary>
        /// Only the KeyCombos are weighed, so two accelerators with the same keys merge as
        /// kOverrided whatever their menu items are; if either KeyCombo is null the result is
        /// kNotSupportMerge.
        /// </summary>
        public override eMergeResult merge(CuiObject cuiObj, MergeContext mctx)
        {
            eMergeResult ret = eMergeResult.kNotSupportMerge;
            if (cuiObj.Name == "Accelerator")
            {
                Accelerator aCc = cuiObj as Accelerator;
                if (this.KeyCombo != null && aCc.KeyCombo != null)
                    ret = this.KeyCombo.merge(aCc.KeyCombo, mctx);
            }
            return ret;
        }

        /// <summary>
        /// The only context command offered for an accelerator is delete.
        /// </summary>
        public override void getMenuCommands(System.Collections.Generic.List<CuiObjectMenuCommand> cmds)
        {
            DeleteMenuCmd delcmd = new DeleteMenuCmd(this);
            cmds.Add(delcmd);
        }
    }
}
