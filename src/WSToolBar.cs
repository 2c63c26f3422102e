/*
 * Workspace tree leaf describing a toolbar: its menu group, Display flag, UID, orientation text,
 * default x/y location, row count and dock row and column. These are saved as attributes of a
 * WSToolbar XML element that has a ModifiedRev child. The lowercase properties hold raw values and
 * are hidden from the property grid. The Att properties expose parsed or clamped views of them
 * under localised resource keys. init supplies defaults, read and write carry the fields through
 * the filer, and copyFrom and wcopyFrom duplicate them, the latter with a fresh UID.
 */
using System;
using System.Collections.Generic;

namespace RaltaRen
{
	public class WSToolBar : CuiObject, ICuiWSTreeNode, ICuiTreeNode, ICuiData
	{
		public WSToolBar(Database db) : base(db) { mName = "WSToolbar"; }

		#region / Property /
		
		protected string mMenuGroup;
        protected string mpUID;
        protected string mDisplay;
        protected double mxval;
        protected double myval;
        protected int mrows;
        protected int mdockrow;
        protected int mdockcolumn;
		protected bool mbFromExternal;

		/// <summary>
		/// Starts as "floating", so an object that has not gone through init or read still has an
		/// orientation; the ToolbarOrient property keeps it non-empty afterwards.
		/// </summary>
		protected string mToolbarOrient = "floating";

		/// <summary>
		/// Enum view of ToolbarOrient. The getter parses case-insensitively, so stored "floating"
		/// and "Floating" both give Floating, and unparsable text also falls back to Floating. The
		/// setter stores the enum member name. Enum.GetName returns null for a value outside the
		/// enum, and the ToolbarOrient setter turns that into "floating".
		/// </summary>
		[CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
		[CuiPropertyDisplayName("RaltaRen_PropDirection_DisplayName")]
		[CuiPropertyDescription("RaltaRen_Toolbar_PropToolbarOrient_Description")]
		public eToolbarOrient AttToolbarOrient
		{
			get
			{
				eToolbarOrient toolbarOrient = eToolbarOrient.Floating;
				if (!Enum.TryParse(ToolbarOrient, true, out toolbarOrient))
				{
					toolbarOrient = eToolbarOrient.Floating;
				}

				return toolbarOrient;
			}

			set
			{
				ToolbarOrient = Enum.GetName(typeof(eToolbarOrient), value);
			}
		}


		/// <summary>
		/// Read-only grid view of xval. Reading it clamps a negative value to 0 in the field
		/// itself: a loaded xval of -5 becomes 0 and is saved as 0 afterwards.
		/// </summary>
		[CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
		[CuiPropertyDisplayName("RaltaRen_PropDefaultXLocation_DisplayName")]
		[CuiPropertyDescription("RaltaRen_Toolbar_PropDefaultXLocation_Description")]
		public double AttXval { get { if (xval < 0) { xval = 0; } return xval; } }
		
		/// <summary>
		/// Same clamp as AttXval, applied to yval.
		/// </summary>
		[CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
		[CuiPropertyDisplayName("RaltaRen_PropDefaultYLocation_DisplayName")]
		[CuiPropertyDescription("RaltaRen_Toolbar_PropDefaultYLocation_Description")]
		public double AttYval { get { if (yval < 0) { yval = 0; } return yval; } }


		/// <summary>
		/// Clamps a negative rows value to 0 in the field when read; for example, rows -2 from a
		/// file shows as 0 and stays 0 once this getter has run.
		/// </summary>
		[CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
		[CuiPropertyDisplayName("RaltaRen_Propyrows_DisplayName")]
		[CuiPropertyDescription("RaltaRen_Toolbar_PropRows_Description")]
		public int AttRows { get { if (rows < 0) { rows = 0; } return rows; } }

		#endregion

		#region / ICuiWSTreeNode Member /
		
		/// <summary>
		/// Reports no children, so the tree treats a toolbar as a leaf; SubNodeList returns null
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
		[System.ComponentModel.Browsable(false)]
		public string MenuGroup { get { return this.mMenuGroup; } set { this.mMenuGroup = value; } }

		[System.ComponentModel.Browsable(false)]
		public string pUID { get { return this.mpUID; } set { this.mpUID = value; } }
		[System.ComponentModel.Browsable(false)]
		public string Display { get { return this.mDisplay; } set { this.mDisplay = value; } }

		/// <summary>
		/// Never yields null or empty, because both the getter and the setter substitute
		/// "floating".
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string ToolbarOrient { get { if (string.IsNullOrEmpty(mToolbarOrient)) { return "floating"; } return this.mToolbarOrient; } set { if (string.IsNullOrEmpty(value)) { this.mToolbarOrient = "floating"; } else { this.mToolbarOrient = value; } } }

		/// <summary>
		/// Raw location with no range check; only AttXval clamps it.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public double xval { get { return this.mxval; } set { this.mxval = value; } }

		[System.ComponentModel.Browsable(false)]
        public double yval { get { return this.myval; } set { this.myval = value; } }


		[System.ComponentModel.Browsable(false)]
		public int rows { get { return this.mrows; } set { this.mrows = value; } }


		[System.ComponentModel.Browsable(false)]
        public int dockrow { get { return this.mdockrow; } set { this.mdockrow = value; } }


		[System.ComponentModel.Browsable(false)]
        public int dockcolumn { get { return this.mdockcolumn; } set { this.mdockcolumn = value; } }

		[System.ComponentModel.Browsable(false)]
		public override bool IsSupportWSCustom { get { return true; } }

		[System.ComponentModel.Browsable(false)]
		public override bool IsSupportRenameCmd { get { return false; } }


		[System.ComponentModel.Browsable(false)]
		public bool fromExternal { get { return this.mbFromExternal; } set { this.mbFromExternal = value; } }
		#endregion

		#region / Function /

		/// <summary>
		/// Defaults for a new toolbar: floating, x 200, y 1, one row, and dock row and column 1.
		/// pUID is set to empty, so it is written as an empty attribute. The UID gets the ID_WSTB_
		/// prefix, and ModifiedRev is a fresh initialised instance.
		/// </summary>
		public void init()
		{
			MenuGroup = Database.MenuGroup.MenuGroupName;
			pUID = string.Empty;
			Display = "1";
			ToolbarOrient = "floating";

			xval = 200;
			yval = 1;
			rows = 1;
			dockrow = 1;
			dockcolumn = 1;

			UID = "ID_WSTB_" + CuiRandom.GetRandom(5, true);

			ModifiedRev = new ModifiedRev(Database);
			ModifiedRev.init();
		}



		public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
		{
			FilerStatus status = FilerStatus.kOk;
			if ((status = base.read(filer, cc)) != FilerStatus.kOk)
			{ return status; }

			this.MenuGroup = filer.CurrentNode.getAttribute("MenuGroup", null);
			this.pUID = filer.CurrentNode.getAttribute("pUID", null);
			this.Display = filer.CurrentNode.getAttribute("Display", null);

			// An absent or empty value still ends up as "floating" through the ToolbarOrient
			// setter.
			this.ToolbarOrient = filer.CurrentNode.getAttribute("ToolbarOrient", "floating");
			// Location values go through DataConvert.safeParseDouble with 0 passed alongside;
			// negative results are kept until an Att getter clamps them.
			this.xval = DataConvert.safeParseDouble(filer.CurrentNode.getAttribute("xval", null), 0);
			this.yval = DataConvert.safeParseDouble(filer.CurrentNode.getAttribute("yval", null), 0);

			// If any of the three integer parses throws, all three are reset to 0, including ones
			// already assigned, so after a failure they never mix loaded and reset values.
			try
			{
				this.rows = DataConvert.safeParseInt32(filer.CurrentNode.getAttribute("rows", null), 0);
				this.dockrow = DataConvert.safeParseInt32(filer.CurrentNode.getAttribute("dockrow", null), 0);
				this.dockcolumn = DataConvert.safeParseInt32(filer.CurrentNode.getAttribute("dockcolumn", null), 0);
			}
			catch
			{
				rows = 0;
				dockrow = 0;
				dockcolumn = 0;
			}

			UID = filer.CurrentNode.getAttribute("UID", null);
																
			// Only ModifiedRev children are read, and a later one replaces an earlier one. With no
			// children, the filer status is returned without calling seekOwner.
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

			filer.seekOwner();
			return FilerStatus.kOk;
		}

		/// <summary>
		/// Numeric fields are always written using each value's ToString(), while strings are
		/// written only when non-null.
		/// </summary>
		public override FilerStatus write(CuiWriteFiler filer)
		{
			ZwXML.Node node = filer.createAndAddNode("WSToolbar", false);

			if (this.MenuGroup != null) { node.setAttribute("MenuGroup", null, this.MenuGroup.ToString()); }
			if (this.pUID != null) { node.setAttribute("pUID", null, this.pUID.ToString()); }
			if (this.Display != null) { node.setAttribute("Display", null, this.Display.ToString()); }

			if (this.ToolbarOrient != null) { node.setAttribute("ToolbarOrient", null, this.ToolbarOrient.ToString()); }
			node.setAttribute("xval", null, this.xval.ToString());
			node.setAttribute("yval", null, this.yval.ToString());

			node.setAttribute("rows", null, this.rows.ToString());
			node.setAttribute("dockrow", null, this.dockrow.ToString());
			node.setAttribute("dockcolumn", null, this.dockcolumn.ToString());

			if (this.UID != null) { node.setAttribute("UID", null, this.UID.ToString()); }
	
			// The node must be current before the revision is written, so that its element lands
			// inside WSToolbar; seekOwner then returns to the caller's level.
			filer.CurrentNode = node;

			// An absent revision is replaced by a new, uninitialised one, so a ModifiedRev element
			// is still written.
			if (ModifiedRev == null) { mModifiedRev = new ModifiedRev(this.Database); }
			if (mModifiedRev != null) { mModifiedRev.write(filer); }

			filer.seekOwner();
			return FilerStatus.kOk;
		}

		public override CuiObject clone(Database db)
		{
			// A null database gives null; otherwise the result is a full copy that includes the
			// source UID.
			if (db == null)
			{ return null; }
			WSToolBar cuiNew = new WSToolBar(db);
			cuiNew.copyFrom(this);
			return cuiNew;
		}
		public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
		{
			if (!base.copyFrom(cuiObjSrc)) { return false; }

			// Precondition: the source must be a WSToolBar, since a failed as-cast leaves cuiSrc
			// null and the reads below would throw.
			WSToolBar cuiSrc = cuiObjSrc as WSToolBar;
			this.MenuGroup = cuiSrc.MenuGroup;
			this.pUID = cuiSrc.pUID;
			this.Display = cuiSrc.Display;

			this.ToolbarOrient = cuiSrc.ToolbarOrient;
			this.xval = cuiSrc.xval;
			this.yval = cuiSrc.yval;

			this.rows = cuiSrc.rows;
			this.dockrow = cuiSrc.dockrow;
			this.dockcolumn = cuiSrc.dockcolumn;

			// Keeping the source UID gives the copy the same identity, unlike wcopyFrom.
			this.UID = cuiSrc.UID;
			this.fromExternal = cuiSrc.fromExternal;

			// The revision is cloned into this object's database, not shared.
			if (cuiSrc.ModifiedRev != null) { this.ModifiedRev = cuiSrc.ModifiedRev.clone(this.Database) as ModifiedRev; }
			return true;
		}

		public override CuiObject wclone(Database db)
		{
			if (db == null)
			{ return null; }
			WSToolBar cuiNew = new WSToolBar(db);
			cuiNew.wcopyFrom(this);
			return cuiNew;
		}
		public override bool wcopyFrom(CuiObject cuiObjSrc)
		{
			if (!base.wcopyFrom(cuiObjSrc)) { return false; }

			WSToolBar cuiSrc = cuiObjSrc as WSToolBar;
			this.MenuGroup = cuiSrc.MenuGroup;
			this.pUID = cuiSrc.pUID;
			this.Display = cuiSrc.Display;

			this.ToolbarOrient = cuiSrc.ToolbarOrient;
			this.xval = cuiSrc.xval;
			this.yval = cuiSrc.yval;

			this.rows = cuiSrc.rows;
			this.dockrow = cuiSrc.dockrow;
			this.dockcolumn = cuiSrc.dockcolumn;

			// Layout and strings are copied, but the UID is regenerated with the ID_WSTB_ prefix,
			// and fromExternal is not copied, so it stays false.
			this.UID = "ID_WSTB_" + CuiRandom.GetRandom(5, true);

			// Uses ModifiedRev.wclone, matching the wclone path of this object.
			if (cuiSrc.ModifiedRev != null) { this.ModifiedRev = cuiSrc.ModifiedRev.wclone(this.Database) as ModifiedRev; }
			return true;
		}

		#endregion
	}
}
