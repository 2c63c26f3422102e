/*
 * Turns enum-typed property values of CuiObject instances into display strings and back, for a
 * property grid's drop-down list. One dictionary maps each enum value to its text. LoadDic fills
 * it by reading the instance from the descriptor context and calling GetEnumValueDesDic. ConvertTo
 * and ConvertFrom load it only when it is empty, while GetStandardValues rebuilds it whenever the
 * context carries a CuiObject, so the choices follow the current instance. The standard values are
 * exclusive, so only listed entries can be picked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace RaltaRen
{
  [ComVisible(true)]
  internal class CuiEnumTypeConverter : TypeConverter
  {
    /// <summary>
    /// Cache from enum value to display text. GetEnumValueDesDic adds into this same instance and
    /// returns it, so the cache must be emptied before a reload, or Add would meet duplicate keys.
    /// </summary>
    protected Dictionary<object, string> mConvertDict;

    public CuiEnumTypeConverter()
    {
      mConvertDict = new Dictionary<object, string>();
    }
    void LoadDic(ITypeDescriptorContext context)
    {
      // Leaves the cache untouched when there is no property or CuiObject instance to take the
      // enum type and filter rules from.
      if (context == null || context.PropertyDescriptor == null)
      {
        return;
      }
      object oCon = context.Instance;
      if (oCon == null)
      {
        return;
      }
      CuiObject pECObj = oCon as CuiObject;
      if (pECObj == null)
      {
        return;
      }
      mConvertDict = GetEnumValueDesDic(pECObj, context.PropertyDescriptor.PropertyType);
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
      {
        return true;
      }
      return base.CanConvertFrom(context, sourceType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value is string && context.PropertyDescriptor.PropertyType.IsEnum)
      {
        if (mConvertDict.Count <= 0)
        {
          LoadDic(context);
        }
        // Reverse lookup that returns the first enum value whose display text equals the typed
        // string. Text that matches nothing falls through to the base converter.
        if (mConvertDict.Values.Contains(value.ToString()))
        {
          foreach (object type in mConvertDict.Keys)
          {
            if (type != null)
            {
              if (mConvertDict[type] == value.ToString())
              {
                return type;
              }
            }
          }
        }
      }
      return base.ConvertFrom(context, culture, value);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return true;
    }

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      // Rebuilds on each call that has a CuiObject instance, because the kept entries depend on
      // that instance. For example, for a WSESW whose CommandName is TOOLPALETTES, the
      // eESWOrientation list omits top and bottom.
      if (mConvertDict == null || mConvertDict.Count <= 0 || (context != null && context.PropertyDescriptor != null && context.Instance is CuiObject))
      {
        mConvertDict.Clear();
        LoadDic(context);
      }
      // The keys are enum values, and each is shown through ConvertTo as its description.
      StandardValuesCollection pValues = new StandardValuesCollection(mConvertDict.Keys);
      return pValues;
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (mConvertDict.Count <= 0)
      {
        LoadDic(context);
      }
      foreach (object type in mConvertDict.Keys)
      {
        if (type != null)
        {
          // Matches either the enum name or an existing description, so an enum value and its
          // already converted text give the same result. For example, value left returns the text
          // found under IDS_left, or "left" itself if that resource is missing.
          if (type.ToString() == value.ToString() || mConvertDict[type] == value.ToString())
          {
            return mConvertDict[type].ToString();
          }
        }
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    protected string enumObjectResourceName(string enumName)
    {
      // Builds a resource id from an enum member name: "left" becomes "IDS_left".
      return "IDS_" + enumName;
    }

    public Dictionary<object, string> GetEnumValueDesDic(CuiObject cuiObj, Type enumType)
    {
      if (cuiObj == null)
      {
        return null;
      }
      // These flags pick which eESWOrientation members to hide. At most one of the three command
      // flags is set, and names are compared case-insensitively with the invariant culture.
      bool isWSESW = false;
      bool isWSESWTOOLPALETTES = false;
      bool isWSESWCOMMANDLINE = false;
      bool isWSESWPROPERTIES = false;
      if (cuiObj is WSESW)
      {
        isWSESW = true;
      }
      if (isWSESW)
      {
        WSESW pWsesw = cuiObj as WSESW;
        if (pWsesw != null)
        {
          if (string.Compare(pWsesw.CommandName, "TOOLPALETTES", true, CultureInfo.InvariantCulture) == 0)
            isWSESWTOOLPALETTES = true;
          else if (string.Compare(pWsesw.CommandName, "COMMANDLINE", true, CultureInfo.InvariantCulture) == 0)
            isWSESWCOMMANDLINE = true;
          else if (string.Compare(pWsesw.CommandName, "PROPERTIES", true, CultureInfo.InvariantCulture) == 0)
            isWSESWPROPERTIES = true;
        }
      }

      FieldInfo[] finfo = enumType.GetFields();
      if (finfo == null)
      {
        return mConvertDict;
      }

      foreach (FieldInfo finfoTemp in finfo)
      {
        if (finfoTemp != null)
        {
          // GetFields on an enum also returns the instance field that holds the underlying value,
          // and its type is not the enum. This check keeps only the named constants.
          if (finfoTemp.FieldType.IsEnum)
          {
            if (isWSESWTOOLPALETTES)
            {
              if (string.Compare(finfoTemp.FieldType.Name, "eESWOrientation", true, CultureInfo.InvariantCulture) == 0)
              {
                if (string.Compare(finfoTemp.Name, "top", true, CultureInfo.InvariantCulture) == 0)
                {
                  continue;
                }
                if (string.Compare(finfoTemp.Name, "bottom", true, CultureInfo.InvariantCulture) == 0)
                {
                  continue;
                }
              }
            }
            else if (isWSESWCOMMANDLINE)
            {
              if (string.Compare(finfoTemp.FieldType.Name, "eESWOrientation", true, CultureInfo.InvariantCulture) == 0)
              {
                if (string.Compare(finfoTemp.Name, "left", true, CultureInfo.InvariantCulture) == 0)
                {
                  continue;
                }
                if (string.Compare(finfoTemp.Name, "right", true, CultureInfo.InvariantCulture) == 0)
                {
                  continue;
                }
              }
            }
            else if (isWSESWPROPERTIES)
            {
              if (string.Compare(finfoTemp.FieldType.Name, "eESWOrientation", true, CultureInfo.InvariantCulture) == 0)
              {
                if (string.Compare(finfoTemp.Name, "top", true, CultureInfo.InvariantCulture) == 0 || string.Compare(finfoTemp.Name, "bottom", true, CultureInfo.InvariantCulture) == 0)
                {
                  continue;
                }
              }
            }
            // A missing resource string falls back to the raw member name, so every kept member
            // still gets an entry.
            string descriptionStr = loadResourceString(enumObjectResourceName(finfoTemp.Name));
            if (descriptionStr == null)
            {
              descriptionStr = finfoTemp.Name;
            }
            mConvertDict.Add(Enum.Parse(enumType, finfoTemp.Name), descriptionStr);
          }
        }
      }

      return mConvertDict;
    }

    protected string loadResourceString(string id)
    {
      return DbResourceUtil.GetString(id);
    }
  }

}
