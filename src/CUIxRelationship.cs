/*
 * Defines small tree elements that are read from and written to XML nodes, plus a plain six-string
 * record, ConvertData. Each element's read first runs the base read and then takes its own
 * attributes or text from the filer's current node. Each write creates a child node, fills it,
 * makes it current and then calls seekOwner so the filer returns to the parent for the next
 * sibling. clone and copyFrom keep the source's identifiers. wclone and wcopyFrom build copies for
 * another context: Name and Description get a fresh random UID, and MacroRef clones the macro it
 * points at into its own database's menu group and points at the clone.
 */
using System;
using ZwXML;


namespace RaltaRen
{
	/// <summary>
	/// Convert Data.
	/// </summary>
	public struct ConvertData
	{
		public string			mAcadUID;
		public string			mAcadSmallImage;
		public string			mAcadLargeImage;
		public string			mZcadUID;
		public string			mZcadSmallImage;
		public string			mZcadLargeImage;

		/// <summary>
		/// The three strCyvovel parameters fill the three mZcad fields. The other three fill the
		/// mAcad fields in the same order.
		/// </summary>
		public ConvertData(string strAcadUID, string strAcadSmallImage, string strAcadLargeImage, string strCyvovelUID, string strCyvovelSmallImage, string strCyvovelLargeImage)
		{
			mAcadUID				= strAcadUID;
			mAcadSmallImage		= strAcadSmallImage;
			mAcadLargeImage		= strAcadLargeImage;
			mZcadUID				= strCyvovelUID;
			mZcadSmallImage		= strCyvovelSmallImage;
			mZcadLargeImage		= strCyvovelLargeImage;
		}
	}

	/// <summary>
	/// Modified Revision class.
	/// </summary>
	public class ModifiedRev : CuiObject
	{
		//////////////////////////////////////////////////////////////////////////
		protected int						mMajorVersion;
		protected int						mMinorVersion;
		protected int						mUserVersion;
		//////////////////////////////////////////////////////////////////////////
		public int MajorVersion
		{
			get { return mMajorVersion; }
			set { mMajorVersion = value; }
		}


		public int MinorVersion
		{
			get { return mMinorVersion; }
			set { mMinorVersion = value; }
		}

		public int UserVersion
		{
			get { return mUserVersion; }
			set { mUserVersion = value; }
		}

		public ModifiedRev( Database db ):base( db )
		{
		}

		/// <summary>
		/// MajorVersion and MinorVersion come from the database's MainVersion, or 0 when the
		/// database or MainVersion is null. UserVersion always starts at 1.
		/// </summary>
		public void init()
		{
			mMajorVersion = this.Database==null || this.Database.MainVersion == null ? 0 : this.Database.MainVersion.Major;
			mMinorVersion = this.Database == null || this.Database.MainVersion == null ? 0 : this.Database.MainVersion.Minor;
			mUserVersion = 1;
		}

		public override FilerStatus read( CuiReadFiler filer, ConvertContext cc )
		{
			FilerStatus st					= FilerStatus.kOk;
			if((st=base.read(filer,cc))!=FilerStatus.kOk)
			{
				return st;
			}
			Node node						= filer.CurrentNode;
			if( node == null )
			{
				return filer.Status;
			}
			// Missing attributes default to 18, 1 and 1. Text that does not parse makes TryParse
			// write 0 into the field, so a garbled value reads as 0, not as the default.
			int.TryParse(node.getAttribute("MajorVersion", Convert.ToString(18)),out mMajorVersion );
			int.TryParse(node.getAttribute("MinorVersion", Convert.ToString(1)), out mMinorVersion );
			int.TryParse(node.getAttribute("UserVersion", Convert.ToString(1)), out mUserVersion );
			return filer.Status;
		}

		public override FilerStatus write( CuiWriteFiler filer )
		{
			// All three version attributes are always written, even when they are 0.
			Node node						= filer.createAndAddNode( "ModifiedRev", false );

			node.setAttribute("MajorVersion", null, mMajorVersion.ToString());
			node.setAttribute("MinorVersion", null, mMinorVersion.ToString());
			node.setAttribute("UserVersion", null, mUserVersion.ToString());

			filer.CurrentNode				= node;
			filer.seekOwner();
			return FilerStatus.kOk;
		}

		public override CuiObject clone(Database db)
		{
			ModifiedRev pValue				= new ModifiedRev( db );
			pValue.copyFrom( this );
			return pValue;
		}

		/// <summary>
		/// The source is cast with as after base.copyFrom accepts it. The copy also takes over its
		/// three version numbers.
		/// </summary>
		public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
		{
			if( base.copyFrom( cuiObjSrc ) )
			{
				ModifiedRev pValue				= cuiObjSrc as ModifiedRev;
				MajorVersion					= pValue.MajorVersion;
				MinorVersion					= pValue.MinorVersion;
				UserVersion						= pValue.UserVersion;
				return true;
			}
			return false;
		}

		public override CuiObject wclone(Database db)
		{
			ModifiedRev pValue				= new ModifiedRev( db );
			pValue.wcopyFrom( this );
			return pValue;
		}

		public override bool wcopyFrom(CuiObject cuiObjSrc)
		{
			if( base.wcopyFrom( cuiObjSrc ) )
			{
				ModifiedRev pValue				= cuiObjSrc as ModifiedRev;
				MajorVersion					= pValue.MajorVersion;
				MinorVersion					= pValue.MinorVersion;
				UserVersion						= pValue.UserVersion;
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Alias class.
	/// </summary>
	public class Alias : CuiObject
	{
		/// <summary>
		/// The alias text lives in the inherited mValue. It is read from the node's text content
		/// and written back only when non-null.
		/// </summary>
		public string NameText 
		{
			get { return mValue; }
			set { mValue = value; }
		}

		public Alias( Database db ) : base( db )
		{
		}

		public override FilerStatus read( CuiReadFiler filer, ConvertContext cc )
		{
			FilerStatus st					= FilerStatus.kOk;
			if((st=base.read(filer,cc))!=FilerStatus.kOk)
			{
				return st;
			}			
			Node node						= filer.CurrentNode;
			if( node == null )
			{
				return filer.Status;
			}
			NameText						= node.Content;
			return filer.Status;
		}

		public override FilerStatus write( CuiWriteFiler filer )
		{
			Node node						= filer.createAndAddNode( "Alias", false );
			if( this.NameText != null )
			{
				node.Content = this.NameText;
			}
			filer.CurrentNode = node;
			filer.seekOwner();
			return FilerStatus.kOk;
		}

		public override CuiObject clone(Database db)
		{
			Alias pValue				= new Alias(db);
			pValue.copyFrom(this);
			return pValue;
		}

		/// <summary>
		/// No state of its own is copied, so the result depends only on base.copyFrom.
		/// </summary>
		public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
		{
			if( base.copyFrom( cuiObjSrc ) )
			{
				return true;
			}
			return false;
		}

		public override CuiObject wclone(Database db)
		{
			Alias pValue				= new Alias(db);
			pValue.wcopyFrom(this);
			return pValue;
		}

		public override bool wcopyFrom(CuiObject cuiObjSrc)
		{
			if( base.wcopyFrom( cuiObjSrc ) )
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Name class.
	/// </summary>
	public class Name : CuiObject
	{
		protected bool mxlate;
		public bool xlate
		{
			get{return mxlate;}
			set{mxlate = value;}
		}

		/// <summary>
		/// Nmae.
		/// </summary>
		public string AbcText
		{
			set{ mValue=value;}
			get{return mValue;}
		}
		/// <summary>
		/// Prepended to a random five-digit hex string whenever this class makes a UID, giving
		/// values like "XLS_0A3F2".
		/// </summary>
		private string mUIDPrefix="XLS_";

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="db">Database</param>
		public Name( Database db ) : base( db )
		{
		}
		/// <summary>
		/// set uidprefix.
		/// </summary>
		/// <param name="strPrefix">uidPrefix.</param>
		public void setUIDPrefix(string strPrefix)
		{
			// A null prefix is ignored. The prefix only affects UIDs made afterwards, so set it
			// before init or wcopyFrom.
			if(strPrefix==null)
				return;
			mUIDPrefix=strPrefix;
		}

		/// <summary>
		/// Initialization operation.
		/// </summary>
		public void init()
		{
			// A fresh Name starts translatable, with a new random UID and no text.
			mxlate					= true;
			mUID					= mUIDPrefix+CuiRandom.GetRandom( 5, true );
			mValue					= null;
		}

		/// <summary>
		/// read.
		/// </summary>
		/// <param name="filer">Filer.</param>
		/// <param name="cc">Converter.</param>
		/// <returns></returns>
		public override FilerStatus read( CuiReadFiler filer, ConvertContext cc )
		{
			FilerStatus st					= FilerStatus.kOk;
			if((st=base.read(filer,cc))!=FilerStatus.kOk)
			{
				return st;
			}
			Node node						= filer.CurrentNode;
			if( node == null )
			{
				return filer.Status;
			}
			// A missing or unparsable xlate attribute gives false, because TryParse writes false
			// on failure. A missing UID attribute leaves UID null.
			bool.TryParse(node.getAttribute("xlate", "false"), out mxlate );
			UID								= node.getAttribute( "UID", null );
			mValue							= node.Content;
			return filer.Status;
		}

		/// <summary>
		/// write.
		/// </summary>
		/// <param name="filer">Filer.</param>
		/// <returns></returns>
		public override FilerStatus write( CuiWriteFiler filer )
		{
			Node node						= filer.createAndAddNode( "Name", false );
			// Written in lower case, as "true" or "false", which read parses back.
			node.setAttribute( "xlate", null, xlate.ToString().ToLower() );
			// The UID attribute is left out when UID is null, and read then restores null.
			if( UID != null )
			{
				node.setAttribute( "UID", null,  UID );
			}

			if( this.Value != null )
			{
				node.Content = this.Value;
			}
			filer.CurrentNode = node;
			filer.seekOwner();
			return FilerStatus.kOk;
		}

		/// <summary>
		/// After the base check, two Names match only if both xlate and UID are equal. The text is
		/// not compared here.
		/// </summary>
		public override bool compare(CuiObject cuiObjSrc)
		{
			if(! base.compare( cuiObjSrc ) )
			{
				return false;
			}

			Name pName					= cuiObjSrc as Name;
			if( pName == null )
			{
				return false;
			}

			if( xlate != pName.xlate )
			{
				return false;
			}

			if( UID != pName.UID )
			{
				return false;
			}

			return true;

		}

		public override CuiObject clone(Database db)
		{
			Name newName				= new Name(db);
			newName.copyFrom(this);
			return newName;
		}

		/// <summary>
		/// A plain copy keeps the source UID, so the copy and the original compare equal by UID.
		/// </summary>
		public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
		{
			if( base.copyFrom( cuiObjSrc ) )
			{
				Name pName					= cuiObjSrc as Name;
				xlate						= pName.xlate;
				UID							= pName.UID;
				return true;
			}
			return false;
		}

		public override CuiObject wclone(Database db)
		{
			Name newName				= new Name(db);
			newName.wcopyFrom(this);
			return newName;
		}

		/// <summary>
		/// Keeps xlate but gives the copy a new random UID with this object's prefix. Uniqueness is
		/// not checked against other UIDs.
		/// </summary>
		public override bool wcopyFrom(CuiObject cuiObjSrc)
		{
			if( base.wcopyFrom( cuiObjSrc ) )
			{
				Name pName					= cuiObjSrc as Name;
				xlate						= pName.xlate;
				UID							= mUIDPrefix+CuiRandom.GetRandom( 5, true );
				return true;
			}
			return false;
		}
	}


	/// <summary>
	/// Description Class.
	/// </summary>
	public class Description : CuiObject
	{
		/// <summary>
		/// Description mirrors Name in its fields, init, write, compare and copying. The difference
		/// is in read.
		/// </summary>
		protected bool mbXlate;
		public bool xlate
		{
			get{return mbXlate;}
			set{mbXlate = value;}
		}
		
		/// <summary>
		/// Description text.
		/// </summary>
		public string AbcText
		{
			set{ mValue=value;}
			get{return mValue;}
		}
		private string mUIDPrefix="XLS_";

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="db">Database</param>
		public Description( Database db ) : base( db )
		{
		}
		/// <summary>
		/// set uidprefix.
		/// </summary>
		/// <param name="strPrefix">uidPrefix.</param>
		public void setUIDPrefix(string strPrefix)
		{
			if(strPrefix==null)
				return;
			mUIDPrefix=strPrefix;
		}

		/// <summary>
		/// Initialization operation.
		/// </summary>
		public void init()
		{
			mbXlate					= true;
			mUID					= mUIDPrefix+CuiRandom.GetRandom( 5, true );
			mValue					= null;
		}

		/// <summary>
		/// read.
		/// </summary>
		/// <param name="filer">Filer.</param>
		/// <param name="cc">Converter.</param>
		/// <returns></returns>
		public override FilerStatus read( CuiReadFiler filer, ConvertContext cc )
		{
			FilerStatus st					= FilerStatus.kOk;
			if((st=base.read(filer,cc))!=FilerStatus.kOk)
			{
				return st;
			}
			Node node						= filer.CurrentNode;
			if( node == null )
			{
				return filer.Status;
			}
			// Unlike Name, this uses Boolean.Parse. A present xlate attribute that is not "true"
			// or "false" (in any case) throws FormatException instead of reading as false.
			xlate							= Boolean.Parse( node.getAttribute("xlate", "false") );
			UID								= node.getAttribute( "UID", null );
			mValue							= node.Content;
			return filer.Status;
		}

		/// <summary>
		/// write.
		/// </summary>
		/// <param name="filer">Filer.</param>
		/// <returns></returns>
		public override FilerStatus write( CuiWriteFiler filer )
		{
			Node node						= filer.createAndAddNode( "Description", false );
			node.setAttribute( "xlate", null, xlate.ToString().ToLower() );
			if( UID != null )
			{
				node.setAttribute( "UID", null,  UID );
			}

			if( this.Value != null )
			{
				node.Content = this.Value;
			}
			filer.CurrentNode = node;
			filer.seekOwner();
			return FilerStatus.kOk;
		}

		public override bool compare(CuiObject cuiObjSrc)
		{
			if(! base.compare( cuiObjSrc ) )
			{
				return false;
			}

			Description pDes			= cuiObjSrc as Description;
			if( pDes == null )
			{
				return false;
			}

			if( xlate != pDes.xlate )
			{
				return false;
			}

			if( UID != pDes.UID )
			{
				return false;
			}

			return true;

		}

		public override CuiObject clone(Database db)
		{
			Description newDes			= new Description(db);
			newDes.copyFrom(this);
			return newDes;
		}

		public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
		{
			if( base.copyFrom( cuiObjSrc ) )
			{
				Description pSrc				= cuiObjSrc as Description;
				xlate						= pSrc.xlate;
				UID							= pSrc.UID;
				return true;
			}
			return false;
		}

		public override CuiObject wclone(Database db)
		{
			Description newDes			= new Description(db);
			newDes.wcopyFrom(this);
			return newDes;
		}

		/// <summary>
		/// As in Name, the copy gets a new random UID rather than the source's.
		/// </summary>
		public override bool wcopyFrom(CuiObject cuiObjSrc)
		{
			if( base.wcopyFrom( cuiObjSrc ) )
			{
				Description pSrc			= cuiObjSrc as Description;
				xlate						= pSrc.xlate;
				UID							= mUIDPrefix+CuiRandom.GetRandom( 5, true );
				return true;
			}
			return false;
		}
	}


	/// <summary>
	/// Macro Reference class.
	/// </summary>
	public class MacroRef : CuiObject
	{
		/// <summary>
		/// Holds the UID of a macro in the database's menu group, stored in the inherited mValue.
		/// </summary>
		public string MenuMacroID
		{
			get { return mValue; }
			set { mValue = value; }
		}

		public MacroRef( Database db ) : base( db )
		{
		}

		public override FilerStatus read( CuiReadFiler filer, ConvertContext cc )
		{
			FilerStatus st					= FilerStatus.kOk;
			if((st=base.read(filer,cc))!=FilerStatus.kOk)
			{
				return st;
			}
			Node node						= filer.CurrentNode;
			// The attribute is null when absent. This method returns kOk rather than the filer's
			// status.
			MenuMacroID						= node.getAttribute( "MenuMacroID", null );
			return FilerStatus.kOk;
		}

		public override FilerStatus write( CuiWriteFiler filer )
		{
			Node node						= filer.createAndAddNode( "MacroRef", false );
			if( MenuMacroID != null )
			{
				node.setAttribute( "MenuMacroID", null, MenuMacroID );
			}
			filer.CurrentNode				= node;
			filer.seekOwner();
			return FilerStatus.kOk;
		}

		public override CuiObject clone(Database db)
		{
			MacroRef pValue					= new MacroRef( db );
			pValue.copyFrom( this );
			return pValue;
		}

		public override bool copyFrom(CuiObject cuiObjSrc, bool bCopySubNode = true)
		{
			if( base.copyFrom(cuiObjSrc) )
			{
				return true;
			}
			return false;
		}

		public override CuiObject wclone(Database db)
		{
			MacroRef pValue					= new MacroRef( db );
			pValue.wcopyFrom( this );
			return pValue;
		}

		/// <summary>
		/// This copy does not share the source's macro. After the source database and its MenuGroup
		/// are checked, the referenced macro is cloned into this object's MenuGroup, and the copy
		/// points at the clone's UID. Any missing piece, or a null clone, returns false.
		/// </summary>
		public override bool wcopyFrom(CuiObject cuiObjSrc)
		{
			if( false == base.wcopyFrom( cuiObjSrc ) )
			{
				return false;
			}
			MacroRef aValue					= cuiObjSrc as MacroRef;
			if( aValue == null )
			{
				return false;
			}
			string referenceMacroID			= aValue.MenuMacroID;
			if( aValue.Database == null )
			{
				return false;
			}
			if( aValue.Database.MenuGroup == null )
			{
				return false;
			}
			MenuMacro copyMenuMacro			= this.Database.MenuGroup.CloneInsertedMenuMacro( referenceMacroID, aValue.Database );
			if( copyMenuMacro == null )
			{
				return false;
			}
			MenuMacroID						= copyMenuMacro.UID;
			return true;

		}

		/// <summary>
		/// Get Menu Macro object.
		/// </summary>
		/// <returns></returns>
		public MenuMacro getMenuMacro()
		{
			// Looks up the macro by MenuMacroID in this object's own database, not in the one it
			// was copied from.
			MenuMacro aValue=this.Database.MenuGroup.GetmMenuMarcoByMacroId(MenuMacroID);
			return aValue;
		}

	}
}
