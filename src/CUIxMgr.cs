/*
 * Orders the properties an object shows in a property grid, and holds two small static helpers.
 * PropertySorter reads each property's CuiPropertyOrderAttribute, wraps name and order in a
 * PropertyOrderPair, sorts the pairs and hands the resulting name list back to the descriptor
 * collection. CuiRandom returns short random numeric strings. DbResourceUtil keeps one shared
 * resource library and a product-name string in static fields; the library is loaded only by
 * constructing an instance, and until that succeeds GetString returns an empty string.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

namespace RaltaRen
{
	/// <summary>
	///  menu node and child nodes properties sorting.
	/// </summary>
	public class PropertySorter:ExpandableObjectConverter  
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Properties without CuiPropertyOrderAttribute get order 0. So with A at order 2, B
		/// unmarked and C at order 1, the grid shows B, C, A.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
			object value,
			Attribute[] attributes)
		{
			PropertyDescriptorCollection pds=TypeDescriptor.GetProperties(value, attributes);
			if(pds==null)
				return null;
			ArrayList orderedProperties=new ArrayList();
			foreach(PropertyDescriptor pd in pds)
			{
				if(pd==null)
					continue;

				Attribute att=pd.Attributes[typeof(CuiPropertyOrderAttribute)];
				if(att!=null)
				{
					CuiPropertyOrderAttribute porderAttribute=(CuiPropertyOrderAttribute)att;
					orderedProperties.Add(new PropertyOrderPair(pd.Name,porderAttribute.Order));
				}
				else
				{
					orderedProperties.Add(new PropertyOrderPair(pd.Name,0));
				}
			}
			// Sorting uses PropertyOrderPair.CompareTo, so lower order values come first and equal
			// orders fall back to name order.
			orderedProperties.Sort();
			ArrayList orderedNames= new ArrayList();
			foreach(PropertyOrderPair pop in orderedProperties)
			{
				orderedNames.Add(pop.Name);
			}
			// The names list every property once, so the returned collection follows that order
			// exactly.
			return pds.Sort((string[])orderedNames.ToArray(typeof(string)));
		}
	}

	/// <summary>
	/// Integrated orderly management of child nodes properties.
	/// </summary>

	[AttributeUsage(AttributeTargets.Property)]
	public class CuiPropertyOrderAttribute:System.Attribute
	{
		public CuiPropertyOrderAttribute(int order)
		{
			_order=order;
		}
		private int _order;
		public int Order
		{
			get{return _order;}
		}

	}

	/// <summary>
	/// PropertyOrderPair.
	/// </summary>
	public class PropertyOrderPair : IComparable
	{
		private int _order;
		private string _name;
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Name.
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">Pair name.</param>
		/// <param name="order">Pair order.</param>
		public PropertyOrderPair(string name,int order)
		{
			_order = order;
			_name = name;
		}
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// CompareTo.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <returns>compareResult.</returns>
		public int CompareTo(object obj)
		{
			// The argument is cast directly, so comparing against anything but a PropertyOrderPair
			// throws InvalidCastException. Equal orders are compared by string.Compare on the
			// names, which is culture-sensitive.
			int re = ((PropertyOrderPair) obj)._order;
			if (re == _order)
			{
				// 整理顺序号时,同sequence的节点按字典序整理
				string strDest = ((PropertyOrderPair) obj)._name;
				return string.Compare(_name, strDest);
			}
			else
			{
				if(re>_order)
					return -1;
				else
					return 1;
			}

		}

	}

	/// <summary>
	/// CuiRandom.
	/// </summary>
	public class CuiRandom
	{
		//////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Random.
		/// </summary>
		private static Random sRandom				= new Random();
		//////////////////////////////////////////////////////////////////////////

		public static string GetRandom( int nCount = 5, bool bHex = true)
		{
			// Counts above 5 are clamped to 5, which keeps 16 to the power of the count within int
			// range.
			if ( nCount > 5 )
			{
				nCount = 5;
			}
			string nRand						= string.Empty;
			if (bHex)
			{
				// For a count of 5 the bound is 1048575, and Next returns 0 to 1048574. The "X5"
				// format pads with zeros to five upper-case hex digits, for example "0A3F2".
				int intMax						=(int)Math.Pow(16, nCount ) - 1;
				nRand							= sRandom.Next(intMax).ToString("X" + nCount.ToString());
			}
			else
			{
				int intMax						=(int)Math.Pow(10, nCount ) - 1;
				// Decimal results are not padded, so their length varies from one digit up to the
				// count.
				nRand							= sRandom.Next(intMax).ToString();
			}
		
			return nRand;
		}
	}


	/// <summary>
	/// Resource util class.
	/// </summary>
	public class DbResourceUtil
	{
		/// <summary>
		/// CuiObject resource dll util object. 
		/// </summary>
		protected static ZwRibbonBase.IResource mDbResDll				= null;
		protected static string mStrOemProductName						= string.Empty;


		/// <summary>
		/// This instance constructor sets the static library that every GetString call uses. Any
		/// exception during loading leaves the library null instead of propagating.
		/// </summary>
		public DbResourceUtil(string sLang)
		{
			try
			{
				ZwRibbonBase.ZwWpfHelp.m_ResCenter.SetResourceFilesDirectory(sLang);
				mDbResDll = ZwRibbonBase.ZwWpfHelp.m_ResCenter.CreateResourceLibrary("ZwCuixDatabaseRes.dll", true, "ZwCuixDatabaseRes");
			}
			catch (Exception)
			{
				mDbResDll = null;
			}
		}

		/// <summary>
		/// Get string resourece from Resource dll using Resource ID.
		/// </summary>
		/// <param name="sResId">Resource id.</param>
		/// <returns>Resource's string.</returns>
		public static string GetString( string sResId )
		{
			if( mDbResDll == null )
			{
				return "";
			}
			return mDbResDll.getResourceString( sResId );
		}

		public static void SetOemProductName(string strOemProductName)
		{
			// Null or empty names are ignored, so the previous name, empty by default, is kept.
			if(false == string.IsNullOrEmpty(strOemProductName))
			{
				mStrOemProductName = strOemProductName;
			}
		}

		public static string GetOemProductName()
		{
			return mStrOemProductName;
		}
	}
}
