using System;
using System.Drawing.Design;
using System.Windows.Forms;

namespace RaltaRen
{
	/// <summary>
	/// new a PopMenu(右键快键菜单) command TreeView's ContextMenu.
	/// </summary>
	public class NewPopMenuMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">database object.</param>
		public NewPopMenuMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			// The header text comes from the resource library, so it is empty until a
			// DbResourceUtil instance has loaded that library.
			this.Header = DbResourceUtil.GetString("ID_MENU0020"); 
		}
		
		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns>it is always return true.</returns>
		public override bool CanExecute( object parameter )
		{
			// Always enabled; Execute does the filtering and returns false when the parameter is
			// not a PopMenuRoot.
			return true;
		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			if( parameter is PopMenuRoot )
			{
				PopMenuRoot root = parameter as PopMenuRoot;
				PopMenu popMenu = new PopMenu( DbObj.Database );
				popMenu.init();
				return root.insertCuiObject( null, popMenu, false, true, CuiMenuCmdOp.kNewOp );
			}
			return false;
		}

	}

	/// <summary>
	/// New SubMenuItem's command. let it be the ContextMenu sub menu item of PopMenu node,PopMenu node's subnode's node menu.
	/// </summary>
	public class NewSubMenuItemMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">Object.</param>
		public NewSubMenuItemMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			this.Header = DbResourceUtil.GetString("ID_MENU0021"); 
		}

		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns>it is always return true.</returns>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			return true;
		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			// When the clicked node is a reference, the new submenu goes into the menu it points
			// to, found by UID under the pop menu root. A missing UID, database, root or target
			// ends the command with false before anything is created.
			if( DbObj is PopMenuRef )
			{
				PopMenuRef popMenuRef		= DbObj as PopMenuRef;
				string referenceUid			= popMenuRef.pUID;
				if( referenceUid == null )
				{
					return false;
				}
				Database database = DbObj.Database;
				if( database == null )
				{
					return false;
				}
				PopMenuRoot popMenuRoot		= database.PopMenuRoot;
				if( popMenuRoot == null )
				{
					return false;
				}
				PopMenu refParentPopMenu	= popMenuRoot.GetPopMenuByUID( referenceUid );
				if( refParentPopMenu == null )
				{
					return false;
				}
				// From here on the referenced menu stands in for the parameter, so the type check
				// below accepts it.
				parameter = refParentPopMenu;
			}
			if( parameter is PopMenu )
			{
				PopMenu popMenu = parameter as PopMenu;
				PopMenu subMenu = new PopMenu( DbObj.Database );
				subMenu.init();
												
				//make sure the new submenu name based on the  cui.
				PopMenuRoot popMenuRoot = DbObj.Database.PopMenuRoot;
				// The root is needed both for naming and as the owner of the new submenu.
				if (popMenuRoot == null)
				{
					return false;
				}
				// The name is made unique among the menus already under the root, starting from a
				// resource base text. If it comes back null or empty, the name set by init is
				// kept.
				string strNewName = CuiObject.genNewName(popMenuRoot.PopMenus, DbResourceUtil.GetString("ID_INFO3540"));
				if (!string.IsNullOrEmpty(strNewName))
				{
					if(subMenu.PopMenuName != null)
					{
						subMenu.PopMenuName.AbcText = strNewName;
					}
				}

				//add the sumenu to the Popmenu node
				popMenuRoot.AddSubElement( subMenu, -1 );
				
				//new PopMenuRef and Add the PopMenuRef with UID equals submenu UID.
				PopMenuRef popMenuRef = new PopMenuRef( DbObj.Database );
				
				popMenuRef.init();
				// The submenu itself is owned by the root, added just above. The parent holds only
				// this reference, and its link back is this UID, which GetPopMenuByUID resolves
				// when the reference is clicked later.
				popMenuRef.pUID = subMenu.UID;
				
				// A container node gets the reference with a null first argument. Any other node
				// is passed in as the first argument and the fourth flag is cleared. Either way
				// the submenu has already been added under the root before this insert runs.
				if( DbObj.IsContainer == true )
				{
					return popMenu.insertCuiObject( null, popMenuRef, false, true, CuiMenuCmdOp.kNewOp );
				}
				else
				{
					return popMenu.insertCuiObject( DbObj, popMenuRef, false, false, CuiMenuCmdOp.kNewOp  );
				}

			}
			return false;
		}
	}

	/// <summary>
	/// New quick PopMenu return contrext menu.
	/// </summary>
	public class NewQuickPopMenuMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">database object.</param>
		public NewQuickPopMenuMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			this.Header = DbResourceUtil.GetString("ID_MENU0022"); 
		}
		
		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <returns>it is always return true.</returns>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			return true;
		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			// The parameter is ignored. The target is always the pop menu root of the command
			// object's database, and the insert uses the quick-pop-menu operation instead of the
			// plain new one.
			PopMenuRoot root = DbObj.Database.PopMenuRoot;
			PopMenu popMenu = new PopMenu( DbObj.Database );
			popMenu.init();
			return root.insertCuiObject( null, popMenu, false, true, CuiMenuCmdOp.kNewQuickPopMenuOp );
		}
	}


	/// <summary>
	/// New override menu comand.
	/// </summary>
	public class NewOverrideMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">database object.</param>
		public NewOverrideMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			this.Header = DbResourceUtil.GetString("ID_MENU0023"); 
		}


		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <returns>it is always return true.</returns>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			return true;
		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			if( parameter is OverrideRoot )
			{
				OverrideRoot root = parameter as OverrideRoot;
				Override overrideObj = new Override( DbObj.Database );
				overrideObj.init();
				return root.insertCuiObject( null, overrideObj, false, true, CuiMenuCmdOp.kNewOp );
			}
			return false;

		}
	}


	/// <summary>
	/// New double click menu command.
	/// </summary>
	public class NewDoubleClickMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">database object.</param>
		public NewDoubleClickMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			this.Header = DbResourceUtil.GetString("ID_MENU0024"); 
		}

		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <returns>it is always return true.</returns>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			return true;
		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			if( parameter is DoubleClickRoot )
			{
				DoubleClickRoot root = parameter as DoubleClickRoot;
				DoubleClickAction doubleClickAction = new DoubleClickAction( DbObj.Database );
				doubleClickAction.init();
				return root.insertCuiObject( null, doubleClickAction, false, true, CuiMenuCmdOp.kNewOp );
			}
			return false;
		}
	}


	/// <summary>
	/// New mouse button menu command.
	/// </summary>
	public class NewMouseButtonMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">database object.</param>
		public NewMouseButtonMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			this.Header = DbResourceUtil.GetString("ID_MENU0025"); 
		}

		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <returns>it is always return true.</returns>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			return true;
		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			// A null parameter or command object ends the command before any type check.
			if( parameter == null || DbObj == null )
			{
				return false;
			}
			if( parameter is ButtonGroup )
			{
				ButtonGroup bottonGrp		= parameter as ButtonGroup;
				ButtonItem mouseButton		= new ButtonItem( DbObj.Database );
				mouseButton.init();
				return bottonGrp.insertCuiObject( null, mouseButton, false, true, CuiMenuCmdOp.kNewOp );
			}

			return false;
		}
	}

	/// <summary>
	/// clear mouse button menu command.
	/// </summary>
	public class ClearMouseButtonItemMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">database object.</param>
		public ClearMouseButtonItemMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			this.Header = DbResourceUtil.GetString("ID_MENU0026"); 
		}

		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <returns>it is always return true.</returns>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			return true;

		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			if( parameter == null || DbObj == null )
			{
				return false;
			}
			if( parameter is ButtonGroup )
			{
				// The parameter only has to be a button group. The item cleared is the command
				// object itself, which must be a ButtonItem.
				ButtonItem mouseButton	= DbObj as ButtonItem;
				if( mouseButton != null )
				{
					// The item stays in the group; it is only turned into a blank line and loses
					// its menu item.
					mouseButton.BlankLine = true;
					mouseButton.MenuItem = null;
					return true;
				}
			}

			return false;
		}
	}
	/// <summary>
	/// Load lisp file menu command.
	/// </summary>
	public class LoadLispFileMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">database object.</param>
		public LoadLispFileMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			this.Header = DbResourceUtil.GetString("ID_MENU0027"); 
		}

		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <returns>it is always return true.</returns>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			return true;
		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			if( parameter is LSPFiles )
			{
				// Checked before the dialog opens, so no file is picked for a command that has no
				// database to store it in.
				if( DbObj.Database == null )
				{
					return false;
				}

				using( System.Windows.Forms.OpenFileDialog openDialog = new System.Windows.Forms.OpenFileDialog())
				{
					openDialog.Filter = DbResourceUtil.GetString("ID_MENU0050");
					openDialog.DefaultExt = "lsp";
					openDialog.AutoUpgradeEnabled = true;
					openDialog.Multiselect = false;
					openDialog.AddExtension = true;
			
					if( openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK	)
					{
						string fileNmaes = openDialog.FileName;
						// Cancelling, an empty name, or a path that does not exist all end with
						// false and no change to the tree.
						if( string.IsNullOrEmpty( fileNmaes ) || ( System.IO.File.Exists( fileNmaes ) == false ) )
						{
							return false;
						}
						LSPFiles lispRoot	= parameter as LSPFiles;
						Database database	= DbObj.Database;
						CuiObject oldLisp	= database["LSPFiles"];
						// On the first load the database has no LSPFiles node yet, so the
						// parameter root is appended under that key and read back.
						if( ( oldLisp == null ) && ( lispRoot != null ) ) // 初始添加LSPFiles节点
						{
							if( database.appendObj( "LSPFiles", lispRoot ) == true )
							{
								oldLisp = database["LSPFiles"];
							}
						}

						// The && chain runs in order and stops at the first failure: node present,
						// then the relationship, then the part data for the same part name. Any
						// failure skips the file and returns false, but an LSPFiles node appended
						// above stays in the database.
						if( ( oldLisp != null ) && ( database.addRelationship( "/" + "LSPFiles.cui" ) == true )
							&& ( database.addPartData( "/" + "LSPFiles.cui" ) == true ) )
						{
							// A path already listed is reported in a message box and not added
							// again.
							if( lispRoot.isLSPFileExist( fileNmaes, true ) == true )
							{
								// The message is the resource text followed by the path in double
								// quotes.
								string info		= string.Format( DbResourceUtil.GetString("ID_MENU0049") + "\"{0}\"", fileNmaes );
								MessageBox.Show( info );
								return false;
							}
							LSPFile lspfile = null;
							// Entries are matched by file name without folder. Picking a
							// same-named file from another folder therefore repoints the existing
							// entry to the new path instead of adding a second one.
							lspfile = lispRoot.getLSPFileByName( System.IO.Path.GetFileName( fileNmaes ) );
							if( lspfile != null )
							{
								lspfile.LSPFilePath = fileNmaes;
							}
							else
							{
								lspfile	= new LSPFile( database );
								lspfile.LSPFilePath = fileNmaes;
								lispRoot.AddSubElement( lspfile, -1 );
							}
						
							return true;
						}
					}
				}
			}
			return false;

		}
	}
	/// <summary>
	/// UnLoad lisp file menu command.
	/// </summary>
	public class UnLoadLispFileMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">database object.</param>
		public UnLoadLispFileMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			this.Header = DbResourceUtil.GetString("ID_MENU0028"); 
		}

		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <returns>it is always return true.</returns>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			return true;

		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			if( parameter is LSPFiles )
			{
				LSPFiles lispRoot	= parameter as LSPFiles;
				if( DbObj != null )
				{
					// The result is whatever removeCuiObject reports; a null command object gives
					// false.
					return lispRoot.removeCuiObject( DbObj );
				}
			}		
			return false;
		}
	}

	/// <summary>
	/// New image tiled menu command.
	/// </summary>
	public class NewImageTiledMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">database object.</param>
		public NewImageTiledMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			this.Header = DbResourceUtil.GetString("ID_MENU0029"); 
		}

		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <returns>it is always return true.</returns>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			return true;

		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			if( parameter == null || DbObj == null )
			{
				return false;
			}
			if( parameter is ImageMenuRoot )
			{
				ImageMenuRoot imageMenuRoot		= parameter as ImageMenuRoot;
				ImageMenu imageMenu				= new ImageMenu( DbObj.Database );
				imageMenu.init();
				return imageMenuRoot.insertCuiObject( null, imageMenu, false, true, CuiMenuCmdOp.kNewOp );
			}

			return false;
		}
	}

	/// <summary>
	/// New pop POPMENU PART CUI object.
	/// </summary>
	public class NewPopMenuPartCUIMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">database object.</param>
		public NewPopMenuPartCUIMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			// Shares its header resource with NewPopMenuMenuCmd and, like it, adds a plain pop
			// menu under the pop menu root. Here the root is reached through the database of the
			// CUI root node passed in.
			this.Header = DbResourceUtil.GetString("ID_MENU0020"); 
		}

		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <returns>it is always return true.</returns>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			return true;
		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			if( parameter == null || DbObj == null )
			{
				return false;
			}
			if( parameter is CUIRootNode )
			{
				CUIRootNode cuiRoot		= parameter as CUIRootNode;
				if( cuiRoot == null )
				{
					return false;
				}
				Database database		= cuiRoot.Database;
				if( database == null )
				{
					return false;
				}
				PopMenuRoot popMenuRoot = database.PopMenuRoot;
				if( popMenuRoot != null )
				{
					PopMenu popMenu				= new PopMenu( DbObj.Database );
					popMenu.init();
					return popMenuRoot.insertCuiObject( null, popMenu, false, true, CuiMenuCmdOp.kNewOp );
				}
			}
			return false;
		}
	}

	/// <summary>
	/// New TOOLBAR PART Cui Object.
	/// </summary>
	public class NewToolbarPartCUIMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">database object.</param>
		public NewToolbarPartCUIMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			// Same pattern as the pop menu part command, aimed at the toolbar root; a database
			// without one gives false.
			this.Header = DbResourceUtil.GetString("ID_MENU0017"); 
		}

		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <returns>it is always return true.</returns>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			return true;
		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			if( parameter == null || DbObj == null )
			{
				return false;
			}
			if( parameter is CUIRootNode )
			{
				CUIRootNode cuiRoot = parameter as CUIRootNode;
				if( cuiRoot == null )
				{
					return false;
				}
				Database database						= cuiRoot.Database;
				if( database == null )
				{
					return false;
				}
				ToolbarRoot toolbarRoot					= database.ToolbarRoot;
				if( toolbarRoot != null )
				{
					Toolbar toolbar	= new Toolbar( DbObj.Database );
					toolbar.init();
					return toolbarRoot.insertCuiObject( null, toolbar, false, true, CuiMenuCmdOp.kNewOp );
				}

			}
			return false;
		}
	}


	/// <summary>
	/// New ACCELERATOR MENU PART Cui Object.
	/// </summary>
	public class NewAcceleratorMenuPartCUIMenuCmd : ObjMenuCmdBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dbObj">database object.</param>
		public NewAcceleratorMenuPartCUIMenuCmd( CuiObject dbObj ):base( dbObj )
		{
			// Uses the same header resource as NewQuickPopMenuMenuCmd and the same quick-pop-menu
			// operation. Unlike that command, it reaches the pop menu root through the CUI root
			// node passed in.
			this.Header = DbResourceUtil.GetString("ID_MENU0022"); 
		}

		/// <summary>
		/// Determines whether the menu command can be executed.
		/// </summary>
		/// <returns>it is always return true.</returns>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			return true;
		}

		/// <summary>
		/// Execute the menu command.
		/// </summary>
		/// <param name="paramater"></param>
		/// <returns></returns>
		public override bool Execute( object parameter )
		{
			if( parameter == null || DbObj == null )
			{
				return false;
			}
			if( parameter is CUIRootNode )
			{
				CUIRootNode cuiRoot		= parameter as CUIRootNode;
				if( cuiRoot == null )
				{
					return false;
				}

				Database database		= cuiRoot.Database;
				if( database == null )
				{
					return false;
				}
				PopMenuRoot popMenuRoot	= database.PopMenuRoot;
				if( popMenuRoot != null )
				{
					PopMenu quickPopMenu	= new PopMenu( DbObj.Database );
					quickPopMenu.init();
					return popMenuRoot.insertCuiObject( null, quickPopMenu, false, true, CuiMenuCmdOp.kNewQuickPopMenuOp );
				}
			}
			return false;
		}
	}
}
