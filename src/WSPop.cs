/*
 * Workspace tree leaf holding a menu group name, a pUID string, a Display flag and a UID, which it
 * moves between memory and an XML filer. init fills defaults for a new node. read and write map
 * the fields to attributes of a WSPop element that has a ModifiedRev child. clone and wclone build
 * copies through copyFrom and wcopyFrom; the first keeps the source UID, and the second draws a
 * new one.
 */
using System.Collections.Generic;

namespace RaltaRen
{
	public class WSPop : CuiObject, ICuiWSTreeNode, ICuiTreeNode, ICuiData
	{

		public WSPop(Database db) : base(db) { mName = "WSPop"; }

		#region / ICuiWSTreeNode Member /
		
		/// <summary>
		/// Reports no children, so the tree treats this node as a leaf; SubNodeList returns null
		/// rather than an empty list.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool HasSubNode { get { return false; } }

		[System.ComponentModel.Browsable(false)]
		public int SubNodeCount { get { return 0; } }

		[System.ComponentModel.Browsable(false)]
		public List<ICuiTreeNode> SubNodeList { get { return null; } }

		[System.ComponentModel.Browsable(false)]
		public bool PropertyGridVisible { get { return true; } }
		#endregion

		#region / ICuiWSTreeNode Member /
		protected string mMenuGroup;
        protected string mpUID;
        protected string mDisplay;
		[System.ComponentModel.Browsable(false)]
		public string MenuGroup { get { return this.mMenuGroup; } set { this.mMenuGroup = value; } }
		[System.ComponentModel.Browsable(false)]
		public string pUID { get { return this.mpUID; } set { this.mpUID = value; } }
		[System.ComponentModel.Browsable(false)]
		public string Display { get { return this.mDisplay; } set { this.mDisplay = value; } }


		[System.ComponentModel.Browsable(false)]
		public override bool IsSupportWSCustom { get { return true; } }

		[System.ComponentModel.Browsable(false)]
		public override bool IsSupportRenameCmd { get { return false; } }


		protected bool mbFromExternal;
		[System.ComponentModel.Browsable(false)]
		public bool fromExternal { get { return this.mbFromExternal; } set { this.mbFromExternal = value; } }
		#endregion


		
		/// <summary>
		/// Sets defaults for a new node: the database's current menu group, Display "1", a UID made
		/// of the ID_WSP_ prefix plus a random suffix, and a fresh initialised ModifiedRev. pUID
		/// stays null, so write emits no pUID attribute until one is set.
		/// </summary>
		public void init()
		{
			MenuGroup = Database.MenuGroup.MenuGroupName;
			Display = "1";
			
			UID = "ID_WSP_" + CuiRandom.GetRandom(5, true);

			ModifiedRev = new ModifiedRev(Database);
			ModifiedRev.init();
		}

		public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
		{
			FilerStatus status = FilerStatus.kOk;
			// The base class reads its part first, and any status other than kOk is passed up
			// unchanged before this node's attributes are read.
			if ((status = base.read(filer, cc)) != FilerStatus.kOk)
			{ return status; }

			this.MenuGroup = filer.CurrentNode.getAttribute("MenuGroup", null);
			this.pUID = filer.CurrentNode.getAttribute("pUID", null);
			this.Display = filer.CurrentNode.getAttribute("Display", null);

			UID = filer.CurrentNode.getAttribute("UID", null);

			// Only children named ModifiedRev are used, and each replaces the previous one, so the
			// last one wins. With no children, the filer status is returned directly and seekOwner
			// is not called.
			ZwXML.Node node = filer.seekChild(1);
			if (node == null) { return filer.Status; }
			do
			{
				if (node.Name == "ModifiedRev")
				{
					mModifiedRev = new ModifiedRev(this.Database);
					if ((status = mModifiedRev.read(filer, cc)) != FilerStatus.kOk) { return status; }
				}
			} while ((node = filer.nextNode()) != null);

			// Moves the filer back up after the child loop, so the caller continues at this node's
			// level.
			filer.seekOwner();
			return FilerStatus.kOk;
		}

		public override FilerStatus write(CuiWriteFiler filer)
		{
			// Attributes are written only for non-null values, so a null field is saved as a
			// missing attribute.
			ZwXML.Node node = filer.createAndAddNode("WSPop", false);

			if (this.MenuGroup != null) { node.setAttribute("MenuGroup", null, this.MenuGroup.ToString()); }
			if (this.pUID != null) { node.setAttribute("pUID", null, this.pUID.ToString()); }
			if (this.Display != null) { node.setAttribute("Display", null, this.Display.ToString()); }

			if (this.UID != null) { node.setAttribute("UID", null, this.UID.ToString()); }
			// The new node must be current so that ModifiedRev.write adds its element under it;
			// seekOwner afterwards restores the caller's position.
			filer.CurrentNode = node;

			// A missing revision is replaced by a new, uninitialised one, so a ModifiedRev element
			// is still written.
			if (ModifiedRev == null) { mModifiedRev = new ModifiedRev(this.Database); }
			if (mModifiedRev != null) { mModifiedRev.write(filer); }

			filer.seekOwner();
			return FilerStatus.kOk;
		}

		public override CuiObject clone(Database db)
		{
			// Returns null for a null target database; the result of copyFrom is not checked.
			if (db == null)
			{ return null; }
			WSPop cuiNew = new WSPop(db);
			cuiNew.copyFrom(this);
			return cuiNew;
		}
		public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
		{
			if (!base.copyFrom(cuiObjSrc)) { return false; }

			// Precondition: the source must be a WSPop, since a failed as-cast gives null and the
			// member reads below would throw.
			WSPop cuiSrc = cuiObjSrc as WSPop;
			this.MenuGroup = cuiSrc.MenuGroup;
			this.pUID = cuiSrc.pUID;
			this.Display = cuiSrc.Display;

			this.UID = cuiSrc.UID;
			this.fromExternal = cuiSrc.fromExternal;


			// The revision is cloned into this object's database rather than shared with the
			// source.
			if (cuiSrc.ModifiedRev != null) { this.ModifiedRev = cuiSrc.ModifiedRev.clone(this.Database) as ModifiedRev; }
			return true;
		}

		public override CuiObject wclone(Database db)
		{
			if (db == null)
			{ return null; }
			WSPop cuiNew = new WSPop(db);
			cuiNew.wcopyFrom(this);
			return cuiNew;
		}
		public override bool wcopyFrom(CuiObject cuiObjSrc)
		{
			if (!base.wcopyFrom(cuiObjSrc)) { return false; }

			WSPop cuiSrc = cuiObjSrc as WSPop;
			this.MenuGroup = cuiSrc.MenuGroup;
			this.pUID = cuiSrc.pUID;
			this.Display = cuiSrc.Display;

			// Unlike copyFrom, this generates a fresh ID_WSP_ UID, and fromExternal is not copied,
			// so it stays false on the new object.
			this.UID = "ID_WSP_" + CuiRandom.GetRandom(5, true);

			if (cuiSrc.ModifiedRev != null) { this.ModifiedRev = cuiSrc.ModifiedRev.wclone(this.Database) as ModifiedRev; }
			return true;
		}
	}
}
