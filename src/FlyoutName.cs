using System;
using ZwXML;

namespace RaltaRen
{
    /// <summary>
    /// UI File Element [FlyoutName].
    /// <comment> FlyoutName is UI File Element.</comment>
    /// </summary>
    public class FlyoutName : CuiObject
    {
        /// <summary>
        ///  This specifies whether the name should be translated. This attribute is optional.    
        /// </summary>
        public bool xlate
        {
            get { return mxlate; }
            set { mxlate = value; }
        }

        /// <summary>
        /// the Flyout's name of Text     
        /// </summary>
        public string AbcText 
        {
            get { return Value; }
            set { Value = value; }
        }

        protected bool mxlate = true;

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="db">Database by FlyoutName to be owner.</param>
        public FlyoutName(Database db) : base(db)
        {
            mName = "FlyoutName";
        }

        /// <summary>
        /// Gives a fresh UID with the "ID_TBFLYOUT_NM_" prefix and a random suffix, turns
        /// translation on and clears the text.
        /// </summary>
        public void init()
        {
            mxlate = true;
            mUID = "ID_TBFLYOUT_NM_" + CuiRandom.GetRandom(5, true);
            Value = null;
        }
        /// <summary>
        /// Read the element of Flyout name Data From XML Node in the Folder file .
        /// <param name="filer">Folder file.</param>
        /// <param name="cc">Folder ConvertContext.</param>
        /// <returns>FilerStatus of read.</returns> 
        /// </summary>    
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            // save status
            FilerStatus ret = FilerStatus.kOk;
            // save base info
            ret = base.read(filer, cc);
            if (ret != FilerStatus.kOk)
            {
                return ret;
            }
            Node xNode = filer.CurrentNode;
            if (xNode == null)
            {
                return filer.Status;
            }
            // A missing attribute counts as "true". Text that bool.TryParse rejects leaves mxlate
            // false, so xlate="yes" reads as false.
            bool.TryParse(xNode.getAttribute("xlate", "true"), out mxlate);
            // UID is null when the attribute is absent.
            UID = xNode.getAttribute("UID", null);
            // The element's text content is the flyout name, stored in the same field that Value
            // and AbcText expose.
            mValue = xNode.Content;
            return filer.Status;
        }

        /// <summary>
        /// write the element of Flyout name Data to XML Node in the Folder file .
        /// <param name="filer">Folder file.</param>
        /// <returns>FilerStatus of write.</returns> 
        /// </summary>
        public override FilerStatus write(CuiWriteFiler filer)
        {
            Node xNode = filer.createAndAddNode("FlyoutName");
            filer.CurrentNode = xNode;
            if (xNode != null)
            {
                string strNamespace = null;
                // xlate is always written. bool.ToString gives "True" or "False", and ToLower
                // turns that into "true" or "false".
                xNode.setAttribute("xlate", strNamespace, xlate.ToString().ToLower());
                if (UID != null)
                {
                    xNode.setAttribute("UID", strNamespace, UID);
                }
                if (Value != null)
                {
                    xNode.Content = Value;
                }
            }
            // Return to the owner so the next sibling is not nested inside this element.
            filer.seekOwner();
            return filer.Status;
        }

        /// <summary>
        /// Clone a new Flyout Name from another database
        /// <param name="db">the Database of owner.</param>
        /// <returns>FlyoutName object's Reference.</returns> 
        /// </summary>
        public override CuiObject clone(Database db)
        {
            // With no target database no copy is made and null is returned.
            if (db == null)
            {
                return null;
            }
            FlyoutName pFlyoutName = new FlyoutName(db);
            pFlyoutName.copyFrom(this);
            return pFlyoutName;
        }

        /// <summary>
        /// Copy new Flyout Name from another database
        /// <param name="cuiObjSrc">the source Flyout name.</param>
        /// <param name="bCopySubNode">whether to copy child suited Node.</param>
        /// <returns>True,copy success. other,copy fail.</returns> 
        /// </summary>
        public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
        {
            if (!base.copyFrom(cuiObjSrc))
            {
                return false;
            }
            FlyoutName pFlyoutName = cuiObjSrc as FlyoutName;
            // copyFrom keeps the source UID, so the copy has the same identifier. wcopyFrom mints
            // a new one.
            xlate = pFlyoutName.xlate;
            UID = pFlyoutName.UID;
            return true;
        }

        /// <summary>
        /// Clone a new Flyout Name with a new UID into another database
        /// <param name="db">the Database of owner.</param>
        /// <returns>FlyoutName object's Reference.</returns> 
        /// </summary>
        public override CuiObject wclone(Database db)
        {
            if (db == null)
            {
                return null;
            }
            FlyoutName pFlyoutName = new FlyoutName(db);
            pFlyoutName.wcopyFrom(this);
            return pFlyoutName;
        }

        /// <summary>
        /// Copy new Flyout Name from another database
        /// <param name="cuiObjSrc">the source Flyout name.</param>
        /// <returns>True,copy success. other,copy fail.</returns> 
        /// </summary>
        public override bool wcopyFrom(CuiObject cuiObjSrc)
        {
            if (!base.wcopyFrom(cuiObjSrc))
            {
                return false;
            }           
            FlyoutName pFlyoutName = cuiObjSrc as FlyoutName;
            xlate = pFlyoutName.xlate;
            // The copy gets a new random UID so it can sit next to its source without an
            // identifier clash.
            UID = "ID_TBFLYOUT_NM_" + CuiRandom.GetRandom(5, true);
            return true;
        }
    }
}
