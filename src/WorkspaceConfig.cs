/*
 * Builds three nodes of a customization tree, each resolving its content from a Database on every
 * access rather than caching child lists. AccessKeyRoot groups the database's accelerator and
 * override roots under one node and merges their keys. WorkspaceConfig keeps a workspace entry's
 * name, flags, UID and ModifiedRev itself, and finds the matching Workspace by name (cached in
 * mpWorspace) to read and write every other setting as strings. WSQuickAccessToolbarRoot holds one
 * reference to a quick access toolbar and resolves that toolbar through the database set. Each
 * type reads and writes its own filer node and supports plain copies (clone/copyFrom) and
 * duplicating copies (wclone/wcopyFrom) that also create the referenced workspace or toolbar in
 * the target database.
 */
using System;
using System.Collections.Generic;
using ZwXML;

namespace RaltaRen
{

	/// <summary>
	/// Container node with no stored children: on each access its child list and keys are rebuilt
	/// from the owning Database's AcceleratorRoot and OverrideRoot.
	/// </summary>
	public class AccessKeyRoot : CuiObject, ICuiTreeNode, ICuiData, ICuiInformation, ICuiAcceleratorCollection
    {
        #region 属性

        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool IsContainer
        {
            get { return true; }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportCopyCmd
        {
            get { return false; }
        }

        /// <summary>
        /// True when at least one of the two roots exists; with no Database it reports false,
        /// consistent with SubNodeCount returning 0.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool HasSubNode
        {
            get
            {
                Database _db = this.Database;
                if (_db == null)
                {
                    return false;
                }

                if (_db.AcceleratorRoot != null ||
                    _db.OverrideRoot != null)
                {
                    return true;
                }
                
                return false;
            }
        }

        /// <summary>
        /// Counts present roots, so the result is 0, 1 or 2; for example only an AcceleratorRoot
        /// present gives 1.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                Database _db = this.Database;
                if (_db == null)
                {
                    return 0;
                }

                int rnt = 0;

                if (_db.AcceleratorRoot != null)
                {
                    rnt++;
                }

                if (_db.OverrideRoot != null)
                {
                    rnt++;
                }

                return rnt;
            }
        }

        /// <summary>
        /// Returns a new list on every call, AcceleratorRoot first and OverrideRoot second. With no
        /// Database it returns null; with a Database but neither root it returns an empty list.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            get
            {
                Database _db = this.Database;
                if (_db == null)
                {
                    return null;
                }
                
                List<ICuiTreeNode> rnt = new List<ICuiTreeNode>();

                AcceleratorRoot _acceleratorRoot = _db.AcceleratorRoot;
                if (_acceleratorRoot != null)
                {
                    rnt.Add(_acceleratorRoot);
                }

                if (_db.OverrideRoot != null)
                {
                    rnt.Add(_db.OverrideRoot);
                }
                
                return rnt;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool PropertyGridVisible
        {
            get { return false; }
        }

		/// <summary>
		/// Concatenates the accelerator keys and then the override keys, without removing
		/// duplicates. Unlike SubNodeList, a missing Database yields an empty list rather than
		/// null.
		/// </summary>
		public List<ICuiAccelerator> AccelerateKeys
		{
			get 
			{
				var rnt = new List<ICuiAccelerator>();

				Database _db = this.Database;
				if (_db == null) return rnt;

				AcceleratorRoot _acceleratorRoot = _db.AcceleratorRoot;
				if(_acceleratorRoot != null)
				{
					rnt.AddRange(_acceleratorRoot.AccelerateKeys);
				}

				OverrideRoot _overrideRoot = _db.OverrideRoot;
				if (_overrideRoot != null)
				{
					rnt.AddRange(_overrideRoot.AccelerateKeys);
				}

				return rnt;
			}
		}

		/// <summary>
		/// Reports AllKeys because the list above merges both key sources.
		/// </summary>
		public eAcceleratorType TypeProp
		{
			get { return eAcceleratorType.AllKeys; }
		}

		/// <summary>
		/// Joins three resource strings with a blank line between each pair.
		/// </summary>
		public string Information
		{
			get
			{
				string strTitle = DbResourceUtil.GetString("ID_INFO3664");
                string strInfo1 = DbResourceUtil.GetString("ID_INFO3717");
				string strInfo2 = DbResourceUtil.GetString("ID_INFO3718");

				string rnt = strTitle + "\n\n" + strInfo1 + "\n\n" + strInfo2;
				return rnt;
			}
		}

		public string InfoTitle
		{
			get 
			{
				return DbResourceUtil.GetString("ID_INFO3663");
			}
		}
		#endregion

		#region functions

		/// <summary>
		/// The node label comes from the same resource string that InfoTitle returns.
		/// </summary>
		public AccessKeyRoot(Database dataBase) : base(dataBase)
		{
			mName = "AccessKeyRoot";
            setData(DbResourceUtil.GetString("ID_INFO3663"));
        }

		/// <summary>
		/// Adds nothing, so this node contributes no context menu commands.
		/// </summary>
		public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
		{
			
		}

        #endregion
    }

	/// <summary>
	/// Workspace entry node: the name, display flags, UID and ModifiedRev are stored here, while
	/// description, start-on and bar settings live on the Workspace that GetWorkSpace finds by this
	/// entry's name.
	/// </summary>
	public class WorkspaceConfig : CuiObject, ICuiWorkspaceContentRoot, ICuiTreeNode, ICuiData
	{
		/// <summary>
		/// Cached Workspace, filled lazily by GetWorkSpace. Once it is non-null it is not looked up
		/// again, so a later name change does not re-resolve it.
		/// </summary>
		protected Workspace mpWorspace = null;

		#region mapbase

		protected bool mbDisplay = true;
		protected bool mbmyWorkspace = false;
		/// <summary>
		/// Name whose text is the key used to find the Workspace; init creates it with the
		/// ID_WSCFG_NM_ UID prefix.
		/// </summary>
		protected Name mWsName = null;
		
		#endregion

		#region 属性
		[System.ComponentModel.Browsable(true)]
		[CuiPropertyCategroy("IDPC_COMMON_NAME")]
		[CuiPropertyDisplayName("RaltaRen_PropName_DisplayName")]
		[CuiPropertyDescription("RaltaRen_WorkspaceConfig_PropName_Description")]
		public override string PropName
		{
			// Returns the stored name text, or null when no Name exists yet.
			get
			{
				var _wsname = WorkspaceName;
				if (_wsname == null)
				{
					return null;
				}

				return _wsname.AbcText;
			}
			// An existing name is changed only when CuiAttributeHelper.WorkSpaceStringCheck
			// accepts the value; when no Name exists, a new one is created and set without that
			// check.
			set
			{
				var _wsname = WorkspaceName;
				if (_wsname != null)
				{
					if (CuiAttributeHelper.WorkSpaceStringCheck(value))
					{
						_wsname.AbcText = value;
					}
				}
				else
				{
					_wsname = new Name(this.Database);
					_wsname.init();
					_wsname.AbcText = value;
					WorkspaceName = _wsname;
				}

				// The Workspace name is updated only when the new text was actually stored, so a
				// value rejected by the check leaves both names unchanged. It uses mpWorspace as
				// currently cached, without calling GetWorkSpace first.
				if (mpWorspace != null && _wsname.AbcText == value)
				{
					if (mpWorspace.WorkspaceName != null)
					{
						mpWorspace.WorkspaceName.AbcText = value;
					}
					else
					{
						// Creates the Workspace's Name on demand so both names stay equal.
						mpWorspace.WorkspaceName = new Name(this.Database);
						mpWorspace.WorkspaceName.init();
						mpWorspace.WorkspaceName.AbcText = value;
					}
				}
			}
		}

		[CuiPropertyCategroy("IDPC_COMMON_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDescription_DisplayName")]
		[CuiPropertyDescription("RaltaRen_WorkspaceConfig_PropDescription_Description")]
		public String PropDescription
		{
			// Resolves the Workspace first; returns null when it cannot be found or has no
			// Description.
			get
			{
				GetWorkSpace();
				if (mpWorspace == null)
				{
					return null;
				}

				if (mpWorspace.Description != null)
				{
					return mpWorspace.Description.AbcText;
				}

				return null;
			}
			// Silently ignored when no Workspace is found; otherwise creates and initialises a
			// Description on demand before setting its text.
			set
			{
				GetWorkSpace();
				if (mpWorspace == null)
				{
					return;
				}

				if (mpWorspace.Description != null)
				{
					mpWorspace.Description.AbcText = value;
				}
				else
				{
					mpWorspace.Description = new Description(this.Database);
					mpWorspace.Description.init();
					mpWorspace.Description.AbcText = value;
				}
			}
		}

        [System.ComponentModel.Browsable(false)]
		[CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
		[CuiPropertyDisplayName("RaltaRen_PropStartOn_DisplayName")]
		[CuiPropertyDescription("RaltaRen_WorkspaceConfig_PropStartOn_Description")]
		public eStartOn StartOn
		{
			// The Workspace stores this as a string. It is parsed case-insensitively, and a
			// missing or unparseable value falls back to Ignore, as does a missing Workspace.
			get
			{
				GetWorkSpace();
				if (mpWorspace == null)
				{
					return eStartOn.Ignore;
				}

				eStartOn _startOn = eStartOn.Ignore;
				if (Enum.TryParse(mpWorspace.StartOn, true, out _startOn))
				{
					return _startOn;
				}

				return eStartOn.Ignore;
			}
			// Stores the enum member name as text, the form the getter parses back.
			set 
			{
				GetWorkSpace();
				if(mpWorspace == null)
				{
					return;
				}
				mpWorspace.StartOn = Enum.GetName(typeof(eStartOn), value);
			}
		}

        [System.ComponentModel.Browsable(false)]
		[CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
		[CuiPropertyDisplayName("RaltaRen_PropMenuBar_DisplayName")]
		[CuiPropertyDescription("RaltaRen_WorkspaceConfig_PropMenuBar_Description")]
		public eMenuBar MenuBar
		{
			// Same string round trip as StartOn, with Off as the fallback for a missing Workspace
			// or a value that does not parse.
			get
			{
				GetWorkSpace();
				if (mpWorspace == null)
				{
					return eMenuBar.Off;
				}

				eMenuBar _menuBar = eMenuBar.Off;
				if (Enum.TryParse(mpWorspace.MenuBar, true, out _menuBar))
				{
					return _menuBar;
				}

				return eMenuBar.Off;
			}
			set 
			{
				GetWorkSpace();
				if(mpWorspace == null)
				{
					return;
				}
				mpWorspace.MenuBar = Enum.GetName(typeof(eMenuBar), value);
			}
		}

        [System.ComponentModel.Browsable(false)]
        [CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
		[CuiPropertyDisplayName("RaltaRen_PropStatusBar_DisplayName")]
		[CuiPropertyDescription("RaltaRen_WorkspaceConfig_PropStatusBar_Description")]
		public eStatusBar StatusBar
		{
			// Same string round trip, with ApplicationOnly as the fallback.
			get
			{
				GetWorkSpace();
				if (mpWorspace == null)
				{
					return eStatusBar.ApplicationOnly;
				}

				eStatusBar _statusBar = eStatusBar.ApplicationOnly;
				if (Enum.TryParse(mpWorspace.StatusBar, true, out _statusBar))
				{
					return _statusBar;
				}

				return eStatusBar.ApplicationOnly;
			}
			set 
			{
				GetWorkSpace();
				if(mpWorspace == null)
				{
					return;
				}
				mpWorspace.StatusBar = Enum.GetName(typeof(eStatusBar), value);
			}
		}

        [System.ComponentModel.Browsable(false)]
		[CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
		[CuiPropertyDisplayName("RaltaRen_PropNavigationBar_DisplayName")]
		[CuiPropertyDescription("RaltaRen_WorkspaceConfig_PropNavigationBar_Description")]
		public eOnOffIgnore NavigationBar
		{
			// Same string round trip, with Ignore as the fallback.
			get
			{
				GetWorkSpace();
				if (mpWorspace == null)
				{
					return eOnOffIgnore.Ignore;
				}

				eOnOffIgnore _navigationBar = eOnOffIgnore.Ignore;
				if (Enum.TryParse(mpWorspace.NavigationBar, true, out _navigationBar))
				{
					return _navigationBar;
				}

				return eOnOffIgnore.Ignore;
			}
			set 
			{
				GetWorkSpace();
				if(mpWorspace == null)
				{
					return;
				}
				mpWorspace.NavigationBar = Enum.GetName(typeof(eOnOffIgnore), value);
			}
		}

        [System.ComponentModel.Browsable(false)]
		[CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
		[CuiPropertyDisplayName("RaltaRen_PropLayoutModelTabs_DisplayName")]
		[CuiPropertyDescription("RaltaRen_WorkspaceConfig_PropLayoutModelTabs_Description")]
		public eOnOffIgnore LayoutModelTabs
		{
			get
			{
				GetWorkSpace();
				if (mpWorspace == null)
				{
					return eOnOffIgnore.Ignore;
				}

				// TryParse overwrites the out value on failure, so the explicit Ignore return
				// below supplies the fallback.
				eOnOffIgnore _layoutModelTable;
				if (Enum.TryParse(mpWorspace.LayoutModelTabs, true, out _layoutModelTable))
				{
					return _layoutModelTable;
				}

				return eOnOffIgnore.Ignore;
			}
			set 
			{
				GetWorkSpace();
				if(mpWorspace == null)
				{
					return;
				}
				mpWorspace.LayoutModelTabs = Enum.GetName(typeof(eOnOffIgnore), value);
			}
		}

        [System.ComponentModel.Browsable(false)]
        [CuiPropertyCategroy("IDPC_DISPLAY_NAME")]
		[CuiPropertyDisplayName("RaltaRen_PropScrollBars_DisplayName")]
		[CuiPropertyDescription("RaltaRen_WorkspaceConfig_PropScrollBars_Description")]
		public eOnOffIgnore ScrollBars
		{
			// Same string round trip, with Ignore as the fallback.
			get
			{
				GetWorkSpace();
				if (mpWorspace == null)
				{
					return eOnOffIgnore.Ignore;
				}

				eOnOffIgnore _scrollBars = eOnOffIgnore.Ignore;
				if (Enum.TryParse(mpWorspace.ScrollBars, true, out _scrollBars))
				{
					return _scrollBars;
				}

				return eOnOffIgnore.Ignore;
			}
			set 
			{
				GetWorkSpace();
				if(mpWorspace == null)
				{
					return;
				}
				mpWorspace.ScrollBars = Enum.GetName(typeof(eOnOffIgnore), value);
			}
		}

        [System.ComponentModel.Browsable(false)]
        public String DefaultWorkspace
		{
			// Passed through as a raw string with no parsing; null when no Workspace is found.
			get
			{
				GetWorkSpace();
				if (mpWorspace == null)
				{
					return null;
				}

				return mpWorspace.DefaultWorkspace;
			}
			set 
			{
				GetWorkSpace();
				if(mpWorspace == null)
				{
					return;
				}
				mpWorspace.DefaultWorkspace = value;
			}
		}

		/// <summary>
		/// Looks the Workspace up by PropName only while the cache is empty. A failed lookup leaves
		/// it null, so the lookup is retried on the next call.
		/// </summary>
		private void GetWorkSpace()
		{
			if (mpWorspace == null)
			{
				Database _db = this.Database;
				if (_db != null)
				{
					mpWorspace = _db.GetWorkspace(this.PropName);
				}
			}
		}

		/// <summary>
		/// True when the Workspace has any of its five sub-roots; false when no Workspace resolves.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool HasSubNode
		{
			get
			{
				GetWorkSpace();

				return ((mpWorspace != null) && (mpWorspace.WSQuickAccessToolbarRoot != null
							|| mpWorspace.WSToolBarRoot != null
							|| mpWorspace.WSPopRoot != null
							|| mpWorspace.WSESWRoot != null
							|| mpWorspace.RibbonRoot != null));
			}
		}

		[System.ComponentModel.Browsable(false)]
		public int SubNodeCount
		{
			// Fixed at 0, independent of the roots that SubNodeList returns.
			get
			{
				return 0;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public List<ICuiTreeNode> SubNodeList
		{
			// Builds the list in a fixed order: quick access toolbar, toolbar, pop, ESW, ribbon.
			// Each root found is relabelled from a resource string on every call, so building the
			// list also changes the roots' display data. Returns null when no Workspace resolves.
			get 
			{
				GetWorkSpace();
				if (mpWorspace == null)
				{
					return null;
				}

				List<ICuiTreeNode> rnt = new List<ICuiTreeNode>();

				rnt.Clear();

				WSQuickAccessToolbarRoot _wsQAToolbarRoot = mpWorspace.WSQuickAccessToolbarRoot;
				if (_wsQAToolbarRoot != null)
				{
					_wsQAToolbarRoot.setData(DbResourceUtil.GetString("ID_INFO3006"));
					rnt.Add(_wsQAToolbarRoot);
				}
				
				WSToolBarRoot _wsToolbarRoot = mpWorspace.WSToolBarRoot;
				if (_wsToolbarRoot != null)
				{
					_wsToolbarRoot.setData(DbResourceUtil.GetString("ID_INFO3729"));
					rnt.Add(_wsToolbarRoot);
				}

				WSPopRoot _wsPopRoot = mpWorspace.WSPopRoot;
				if(_wsPopRoot != null)
				{
					_wsPopRoot.setData(DbResourceUtil.GetString("ID_INFO3540"));
					rnt.Add(_wsPopRoot);
				}

				WSESWRoot _wsESWRoot = mpWorspace.WSESWRoot;
				if(_wsESWRoot != null)
				{
					_wsESWRoot.setData(DbResourceUtil.GetString("ID_WSNode4"));
					rnt.Add(_wsESWRoot);
				}

                WSRibbonRoot _wsRibbonRoot = mpWorspace.RibbonRoot;
                if (_wsRibbonRoot != null)
                {
                    _wsRibbonRoot.setData(DbResourceUtil.GetString("ID_INFO3722")); 
                    rnt.Add(_wsRibbonRoot);
                }

				return rnt;
                
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public bool PropertyGridVisible
		{
			get { return true; }
		}

		/// <summary>
		/// Kept on this node and written as the Display attribute; it is not forwarded to the
		/// Workspace.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool Display
		{
			get { return mbDisplay; }
			set { mbDisplay = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public bool myWorkspace
		{
			get { return mbmyWorkspace; }
			set { mbmyWorkspace = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public Name WorkspaceName
		{
			get { return mWsName; }
			set { mWsName = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override bool IsSupportWSCustom
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region functions

		/// <summary>
		/// Creates neither a Name nor a ModifiedRev; call init for a new entry, or read to load
		/// one.
		/// </summary>
		public WorkspaceConfig(Database db)
			: base(db)
		{
			mName = "WorkspaceConfig";
		}

		/// <summary>
		/// Resets both flags and assigns a new UID made of ID_WSCFG_ plus a CuiRandom.GetRandom(5,
		/// true) suffix. It also creates and initialises a fresh ModifiedRev and a Name with its
		/// own UID prefix.
		/// </summary>
		public void init()
		{
			mbDisplay = true;
			mbmyWorkspace = false;
			mUID = "ID_WSCFG_" + CuiRandom.GetRandom(5, true);
			mModifiedRev = new ModifiedRev(this.Database);
			if (mModifiedRev != null)
			{
				mModifiedRev.init();
			}
			mWsName = new Name(this.Database);
			if (mWsName != null)
			{
				mWsName.setUIDPrefix("ID_WSCFG_NM_");
				mWsName.init();
			}
		}

		/// <summary>
		/// Reads the base state first, and any non-OK status aborts at once.
		/// </summary>
		public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
		{
			FilerStatus rnt = FilerStatus.kOk;

			#region base
			if ((rnt = base.read(filer, cc)) != FilerStatus.kOk)
			{
				return rnt;
			}

			#region attributes
			// Missing attributes take the given defaults. bool.TryParse yields false on bad text,
			// so Display="yes" gives false, not the default true.
			bool.TryParse(filer.CurrentNode.getAttribute("Display", "true"), out mbDisplay);
			bool.TryParse(filer.CurrentNode.getAttribute("myWorkspace", "false"), out mbmyWorkspace);
			// UID is null when the attribute is absent, matching write, which omits it when null.
			UID = filer.CurrentNode.getAttribute("UID", null);
			#endregion

			// With no child nodes it returns the filer status straight away and does not call
			// seekOwner.
			Node _chNode = filer.seekChild(1);
			if (_chNode == null)
			{
				return filer.Status;
			}

			// Only ModifiedRev and Name children are read and others are skipped; a repeated child
			// replaces the one read before it.
			for (; _chNode != null; _chNode = filer.nextNode())
			{
				if (_chNode.Name == "ModifiedRev")
				{
					mModifiedRev = new ModifiedRev(this.Database);
					if ((rnt = mModifiedRev.read(filer, cc)) != FilerStatus.kOk)
					{
						return rnt;
					}
				}
				else if (_chNode.Name == "Name")
				{
					mWsName = new Name(this.Database);
					if ((rnt = mWsName.read(filer, cc)) != FilerStatus.kOk)
					{
						return rnt;
					}
				}
			}

			// Moves the filer back to the owning node after the child walk, as write does after
			// writing its children.
			filer.seekOwner();
			#endregion

			return FilerStatus.kOk;
		}

		/// <summary>
		/// Writes the flags as lowercase true/false, which bool.TryParse in read accepts, then
		/// writes the children under the new node and moves the filer back to its owner.
		/// </summary>
		public override FilerStatus write(CuiWriteFiler filer)
		{
			Node _writeNode = filer.createAndAddNode("WorkspaceConfig", false);
			_writeNode.setAttribute("Display", null, Display.ToString().ToLower());
			_writeNode.setAttribute("myWorkspace", null, myWorkspace.ToString().ToLower());
			if (UID != null)
			{
				_writeNode.setAttribute("UID", null, UID.ToString());
			}
			filer.CurrentNode = _writeNode;

			// When ModifiedRev is null, a new, uninitialised one is created in mModifiedRev so
			// that one is written.
			if (this.ModifiedRev == null)
			{
				mModifiedRev = new ModifiedRev(this.Database);
			}
			
			if (mModifiedRev != null)
			{
				mModifiedRev.write(filer);
			}

			if (mWsName != null)
			{
				mWsName.write(filer);
			}

			filer.seekOwner();

			return FilerStatus.kOk;
		}

		/// <summary>
		/// Marks the resolved Workspace and its sub nodes as modified, always passing true whatever
		/// userRev is.
		/// </summary>
		public override void ChangeSubNodesModifiedRev(bool userRev)
		{
			GetWorkSpace();

			if (mpWorspace != null)
			{
				mpWorspace.ChangeModifiedRev(true);
				mpWorspace.ChangeSubNodesModifiedRev(true);
			}
		}

		/// <summary>
		/// Returns null for a null target Database; the result of copyFrom is not checked.
		/// </summary>
		public override CuiObject clone(Database db)
		{
			if (db == null)
			{
				return null;
			}

			WorkspaceConfig rnt = new WorkspaceConfig(db);
			rnt.copyFrom(this);

			return rnt;
		}

		/// <summary>
		/// Copies the flags and the UID unchanged and clones ModifiedRev and Name into this node's
		/// Database. mpWorspace is not copied, so the copy resolves its Workspace by name on first
		/// use.
		/// </summary>
		public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
		{
			if (!base.copyFrom(cuiObjSrc))
			{
				return false;
			}

			WorkspaceConfig _src = cuiObjSrc as WorkspaceConfig;
			Display = _src.Display;
			myWorkspace = _src.myWorkspace;
			UID = _src.UID;

			// When the source has no ModifiedRev, the one already on this node is kept; the same
			// holds for WorkspaceName below.
			if (_src.ModifiedRev != null)
			{
				ModifiedRev = _src.ModifiedRev.clone(this.Database) as ModifiedRev;
			}

			if (_src.WorkspaceName != null)
			{
				WorkspaceName = _src.WorkspaceName.clone(this.Database) as Name;
			}

			return true;
		}

		public override CuiObject wclone(Database db)
		{
			if(db == null)
			{
				return null;
			}

			WorkspaceConfig rnt = new WorkspaceConfig(db);
			rnt.wcopyFrom(this);

			return rnt;
		}

		/// <summary>
		/// Makes an independent duplicate: it clears myWorkspace, assigns a new UID, duplicates the
		/// source Workspace into this Database under a new paste name, and adds it to
		/// WorkspaceRoot. Every failed lookup returns false, leaving the fields assigned before it
		/// in place.
		/// </summary>
		public override bool wcopyFrom(CuiObject cuiObjSrc)
		{
			if (!base.wcopyFrom(cuiObjSrc))
			{
				return false;
			}

			WorkspaceConfig _src = cuiObjSrc as WorkspaceConfig;
			Display = _src.Display;
			myWorkspace = false;
			UID = "ID_WSCFG_" + CuiRandom.GetRandom(5, true);

			if (_src.ModifiedRev != null)
			{
				this.ModifiedRev = _src.ModifiedRev.wclone(this.Database) as ModifiedRev;
			}

			if(_src.WorkspaceName == null)
			{
				return false;
			}
			string _strName = _src.WorkspaceName.AbcText;

			if(string.IsNullOrEmpty(_strName) || _src.Database == null)
			{
				return false;
			}
			// The source Workspace is found in the source Database by the source entry's name, not
			// in this node's Database.
			Workspace _srcWorspace = _src.Database.GetWorkspace(_strName);

			if(_srcWorspace == null)
			{
				return false;
			}
			Workspace _destWorspace = _srcWorspace.wclone(this.Database) as Workspace;
			if(_destWorspace == null)
			{
				return false;
			}

			if (this.Database == null || this.Database.WorkspaceRoot == null || this.Database.WorkspaceRoot.WorkspaceConfigRoot == null)
			{
				return false;
			}

			var _values = this.Database.WorkspaceRoot.WorkspaceConfigRoot.WorkspaceConfigs;
			// The paste name is generated against the existing workspace configs; a null or empty
			// result aborts before anything is added.
			string _newName = genPasteName(_values, _strName, 1);
			if (string.IsNullOrEmpty(_newName))
			{
				return false;
			}

			// The new workspace and this entry get the same name, so GetWorkSpace on the copy
			// finds the duplicated Workspace rather than the original.
			if (_destWorspace.WorkspaceName != null)
			{
				_destWorspace.WorkspaceName.AbcText = _newName;
			}
			
			WorkspaceName = _src.WorkspaceName.wclone(this.Database) as Name;
			if(WorkspaceName != null)
			{
				// A new Name UID keeps the duplicate's Name distinct from the source's.
				WorkspaceName.UID = "ID_WSCFG_NM_" + CuiRandom.GetRandom(5, true);
				WorkspaceName.AbcText = _newName;
			}
			// The duplicated Workspace is added only after every check has passed.
			this.Database.WorkspaceRoot.AddSubElement(_destWorspace);

			return true;
		}

		/// <summary>
		/// Adds the set-default, set-current and delete commands in that order; a null list is
		/// ignored.
		/// </summary>
		public override void getMenuCommands(List<CuiObjectMenuCommand> cmds)
		{
			 
			if (cmds != null) 
		    {  
                SetDefaultWorkSpaceMenuCmd _setDfWS = new SetDefaultWorkSpaceMenuCmd(this);
                if(_setDfWS != null)
                {
                    cmds.Add(_setDfWS);
                }

                SetCurrentWorkSpaceMenuCmd _setCWS = new SetCurrentWorkSpaceMenuCmd(this);
                if(_setCWS != null)
                {
                    cmds.Add(_setCWS);
                }

                DeleteMenuCmd _delete = new DeleteMenuCmd(this);
                if(_delete != null)
                {
                    cmds.Add(_delete);
                }
		    }
		}

		/// <summary>
		/// Any WorkspaceConfig counts as a sibling for dragging; every other type does not.
		/// </summary>
		public override bool isBrother(CuiObject dragObj)
		{
			if (dragObj as WorkspaceConfig != null) { return true; }
			
			return false;
		}
		#endregion
	}

    /// <summary>
    /// Workspace node for the quick access toolbar: holds at most one reference, which names a
    /// toolbar by ToolbarId within the database chosen by the reference's MenuGroup.
    /// </summary>
    public class WSQuickAccessToolbarRoot : CuiObject, ICuiWSTreeNode, ICuiTreeNode, ICuiData
    {
				
				#region mapBase

        protected WSQuickAccessToolbarReference mWSQuickAccessToolbarReference = null;
				
				#endregion
        #region 属性

        [CuiPropertyCategroy("IDPC_APPEARANCE_NAME")]
        [CuiPropertyDisplayName("RaltaRen_PropDirection_DisplayName")]
        [CuiPropertyDescription("RaltaRen_WSQuickAccessToolbarRoot_PropOrientation_Description")]
        public eOrientation AttOrientation
        {
            get
            {
                if(mWSQuickAccessToolbarReference == null)
                {
                    return eOrientation.Above;
                }

                eOrientation rnt = eOrientation.Above;
                if (Enum.TryParse(mWSQuickAccessToolbarReference.Orientation, true, out rnt))
                {
                    return rnt;
                }

                return eOrientation.Above;

            }
        }

        /// <summary>
        /// Delegates to SubNodeCount, so it runs the same database and toolbar lookups.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool HasSubNode
        {
            get 
            {
                if (mWSQuickAccessToolbarReference == null)
                {
                    return false;
                }

                if (SubNodeCount > 0)
                {
                    return true;
                }
                
                return false;
            }
        }

        /// <summary>
        /// Resolves the database set, then the database named by MenuGroup, then the toolbar by
        /// ToolbarId, and returns that toolbar's own SubNodeCount. Any missing step gives 0.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int SubNodeCount
        {
            get
            {
                if (mWSQuickAccessToolbarReference == null)
                {
                    return 0;
                }

                string strQuickAccessToolbarId = mWSQuickAccessToolbarReference.ToolbarId;
                if (string.IsNullOrEmpty(strQuickAccessToolbarId))
                {
                    return 0;
                }

                Database _db = this.Database;
                if (_db != null)
                {
					IDatabaseSet _parent = _db.DatabaseSetContext;
					if(_parent == null)
					{
						return 0;
					}
					Database groupDb = _parent.getDatabaseByName(mWSQuickAccessToolbarReference.MenuGroup);
					if(groupDb != null)
					{
						QuickAccessToolbarRoot _quickAccessToolbarRoot = groupDb.QuickAccessToolbarRoot;
						if (_quickAccessToolbarRoot != null)
						{
							var _qat = _quickAccessToolbarRoot.GetQuickAccessToolbarById(strQuickAccessToolbarId);
							if (_qat != null)
							{
								return _qat.SubNodeCount;
							}
						}
					}
                }

                return 0;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public List<ICuiTreeNode> SubNodeList
        {
            // Uses the same lookup chain but returns at most one entry, the reference itself,
            // labelled with the toolbar's name. It returns null when any step fails or the toolbar
            // has no name.
            get 
            {
                if (mWSQuickAccessToolbarReference == null)
                {
                    return null;
                }

                string strQuickAccessToolbarId = mWSQuickAccessToolbarReference.ToolbarId;
                if (string.IsNullOrEmpty(strQuickAccessToolbarId))
                {
                    return null;
                }

				Database _db = this.Database;
				List<ICuiTreeNode> rnt = null;
				if(_db != null)
				{
					IDatabaseSet _parent = _db.DatabaseSetContext;
					if (_parent == null)
					{
						return null;
					}
					Database groupDb = _parent.getDatabaseByName(mWSQuickAccessToolbarReference.MenuGroup);
					if (groupDb != null)
					{
						QuickAccessToolbarRoot _quickAccessToolbarRoot = groupDb.QuickAccessToolbarRoot;
						if (_quickAccessToolbarRoot != null)
						{
							QuickAccessToolbar _qat = _quickAccessToolbarRoot.GetQuickAccessToolbarById(strQuickAccessToolbarId);
							if (_qat != null)
							{
								Name _tbName = _qat.ToolbarName;
								if (_tbName != null)
								{
									// Relabels the reference on every call with the toolbar's
									// current name.
									mWSQuickAccessToolbarReference.setData(_tbName.AbcText);
									if (rnt == null)
									{
										rnt = new List<ICuiTreeNode>();
									}

									rnt.Add(mWSQuickAccessToolbarReference);
								}
							}
						}
					}
				}

                return rnt;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool PropertyGridVisible
        {
            get { return true; }
        }

        [System.ComponentModel.Browsable(false)]
        public WSQuickAccessToolbarReference WSQuickAccessToolbarReference
        {
            get { return mWSQuickAccessToolbarReference; }
            set { mWSQuickAccessToolbarReference = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportWSCustom
        {
            get
            {
                return true;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool IsSupportRenameCmd
        {
            get { return false; }
        }
				#endregion
				
				#region functions

        public WSQuickAccessToolbarRoot(Database db)
            : base(db)
        {
            mName = "WSQuickAccessToolbarRoot";
            // The label comes from the same resource string that WorkspaceConfig.SubNodeList
            // assigns to this root.
            setData(DbResourceUtil.GetString("ID_INFO3006"));
        }

        /// <summary>
        /// Reads the base first and then only WSQuickAccessToolbarReference children; a later
        /// reference replaces an earlier one. With no children it returns without seekOwner.
        /// </summary>
        public override FilerStatus read(CuiReadFiler filer, ConvertContext cc)
        {
            FilerStatus rnt = FilerStatus.kOk;

            #region base
            if ((rnt = base.read(filer, cc)) != FilerStatus.kOk)
            {
                return rnt;
            }

            Node _chNode = filer.seekChild(1);
            if (_chNode == null)
            {
                return filer.Status;
            }

            for (; _chNode != null; _chNode = filer.nextNode())
            {
                if (_chNode.Name == "WSQuickAccessToolbarReference")
                {
                    mWSQuickAccessToolbarReference = new WSQuickAccessToolbarReference(this.Database);
                    if ((rnt = mWSQuickAccessToolbarReference.read(filer, cc)) != FilerStatus.kOk)
                    {
                        return rnt;
                    }
                }
            }

            filer.seekOwner();
            #endregion

            return FilerStatus.kOk;
        }

        public override FilerStatus write(CuiWriteFiler filer)
        {
            // Writes an element with no attributes of its own, and the reference only when one is
            // set.
            Node _writeNode = filer.createAndAddNode("WSQuickAccessToolbarRoot", false);
            filer.CurrentNode = _writeNode;

            if(mWSQuickAccessToolbarReference != null)
            {
                mWSQuickAccessToolbarReference.write(filer);
            }

            filer.seekOwner();

            return FilerStatus.kOk;
        }

		/// <summary>
		/// Marks the reference and its sub nodes as modified, passing true whatever userRev is.
		/// </summary>
		public override void ChangeSubNodesModifiedRev(bool userRev)
		{
			if (mWSQuickAccessToolbarReference != null)
			{
				mWSQuickAccessToolbarReference.ChangeModifiedRev(true);
				mWSQuickAccessToolbarReference.ChangeSubNodesModifiedRev(true);
			}
		}
		
        public override CuiObject clone(Database db)
		{
            if(db == null)
            {
                return null;
            }

            WSQuickAccessToolbarRoot rnt = new WSQuickAccessToolbarRoot(db);
			rnt.copyFrom(this);

			return rnt; 
		}

		/// <summary>
		/// Clones the reference into this node's Database; when the source has none, the current
		/// reference is kept.
		/// </summary>
		public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
		{ 
			if(!base.copyFrom(cuiObjSrc))
            {
                return false;
            }

			WSQuickAccessToolbarRoot _src = cuiObjSrc as WSQuickAccessToolbarRoot;

            if (_src.WSQuickAccessToolbarReference != null)
            {
                WSQuickAccessToolbarReference = _src.WSQuickAccessToolbarReference.clone(this.Database) as WSQuickAccessToolbarReference;
            }

			return true;
		}  

		public override CuiObject wclone(Database db)
		{
			if(db == null)
			{
				return null;
			}

			WSQuickAccessToolbarRoot rnt = new WSQuickAccessToolbarRoot(db);
			rnt.wcopyFrom(this);

			return rnt;
		}

		/// <summary>
		/// Duplicates the referenced toolbar as well. It finds the toolbar in the source Database's
		/// own QuickAccessToolbarRoot, not through MenuGroup, clones it into this Database under a
		/// paste name, and adds it. A source without a reference returns true and copies nothing.
		/// </summary>
		public override bool wcopyFrom(CuiObject cuiObjSrc)
		{
			if (!base.wcopyFrom(cuiObjSrc))
			{
				return false;
			}

			WSQuickAccessToolbarRoot _src = cuiObjSrc as WSQuickAccessToolbarRoot;
			if (_src.WSQuickAccessToolbarReference != null)
			{
				string strQuickAccessToolbarUID = _src.WSQuickAccessToolbarReference.ToolbarId;
				if( string.IsNullOrEmpty(strQuickAccessToolbarUID))
				{
					return false;
				}

				if( _src.Database == null || _src.Database.QuickAccessToolbarRoot == null)
				{
					return false;
				}

				QuickAccessToolbar _qat = _src.Database.QuickAccessToolbarRoot.GetQuickAccessToolbarById(strQuickAccessToolbarUID);
				if(_qat == null)
				{
					return false;
				}

				QuickAccessToolbar _destQat = _qat.wclone(this.Database) as QuickAccessToolbar;

				if(_destQat == null)
				{
					return false;
				}

				if (this.Database == null || this.Database.QuickAccessToolbarRoot == null)
				{
					return false;
				}

				//将复制后的工具栏名字添加数字
				if (_destQat.ToolbarName != null && _qat.ToolbarName != null)
				{
					var _values = this.Database.QuickAccessToolbarRoot.QuickAccessToolbars;
					// The new name is generated against the toolbars already in this Database,
					// starting from the source toolbar's name.
					_destQat.ToolbarName.AbcText = genPasteName(_values, _qat.ToolbarName.AbcText, 0);
				}

				this.Database.QuickAccessToolbarRoot.AddSubElement(_destQat);

				WSQuickAccessToolbarReference = _src.WSQuickAccessToolbarReference.wclone(this.Database) as WSQuickAccessToolbarReference;

				// Points the cloned reference at the duplicated toolbar's UID, so the copy no
				// longer refers to the original toolbar.
				WSQuickAccessToolbarReference.ToolbarId = _destQat.UID;
			}

			return true;
		}

        /// <summary>
        /// Returns the current reference when it already points at this toolbar's UID. Otherwise it
        /// replaces the stored reference with a new initialised one: a reference to toolbar A,
        /// called with toolbar B, is dropped and a reference to B is stored. A null toolbar or an
        /// empty UID returns null and changes nothing.
        /// </summary>
        public WSQuickAccessToolbarReference findWSQATRefByQAToolbar(QuickAccessToolbar QAToolbar)
        {
            if (QAToolbar == null || string.IsNullOrEmpty(QAToolbar.UID))
            {
                return null;
            }

            if (mWSQuickAccessToolbarReference == null || 
                mWSQuickAccessToolbarReference.ToolbarId != QAToolbar.UID)
            {
                mWSQuickAccessToolbarReference = new WSQuickAccessToolbarReference(this.Database);
                mWSQuickAccessToolbarReference.init(); 
                mWSQuickAccessToolbarReference.ToolbarId = QAToolbar.UID;
            }

            return mWSQuickAccessToolbarReference;
        }

        /// <summary>
        /// Clears the reference only when obj is that same instance and returns true only then; any
        /// other object leaves it unchanged and returns false.
        /// </summary>
        public override bool removeCuiObject(CuiObject obj)
        {
            if (obj != null && obj as WSQuickAccessToolbarReference != null)
            {
                WSQuickAccessToolbarReference _wsQAToolbarRef = obj as WSQuickAccessToolbarReference;
                if (_wsQAToolbarRef != null)
                {
                    if (_wsQAToolbarRef == this.WSQuickAccessToolbarReference)
                    {
                        this.WSQuickAccessToolbarReference = null;
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion
	}
}
