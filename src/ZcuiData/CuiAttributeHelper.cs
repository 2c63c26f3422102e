/*
 * Validates text typed into customization dialogs and moves alias, label and image values between
 * display strings and the object model's containers and database. Each validator shows a warning
 * box and returns false on bad input, so callers can simply stop when it fails. The range and
 * multiple checks call IntPostiveCheck first, so a non-number or negative value gets its warning
 * before any bound is tested. Aliases and labels are cleared and rebuilt from delimited strings by
 * the setters, and the getters and equality helpers rejoin them with ", ". Image names go through
 * extension checks and a duplicate lookup, and are recorded in the database's path-to-name map.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace RaltaRen
{
    public class CuiAttributeHelper
    {
        /// <summary>
        /// Relies on Convert.ToInt32 throwing on empty, non-numeric or out-of-int-range text; a
        /// null string converts to 0 and passes. The dialog title is the product name from
        /// resources, or a fixed fallback when that is empty.
        /// </summary>
        public static bool IntCheck(string sCheck)
        {
            try
            {
                Convert.ToInt32(sCheck);
            }
            catch (Exception ex)
            {
                string sWarningCaption = DbResourceUtil.GetString("ID_DLG0015");
                string sMsg = DbResourceUtil.GetOemProductName();
                if (string.IsNullOrEmpty(sMsg)) sMsg = "ZWCAD";
                MessageBox.Show(sWarningCaption, sMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Zero passes, because only values below 0 are rejected; a parse failure and a negative
        /// value show different resource messages.
        /// </summary>
        public static bool IntPostiveCheck(string sCheck)
        {
            int nVal = -1;
            try
            {
                nVal = Convert.ToInt32(sCheck);
            }
            catch (Exception ex)
            {
                string sWarningCaption = DbResourceUtil.GetString("ID_DLG0015");
                string sMsg = DbResourceUtil.GetOemProductName();
                if (string.IsNullOrEmpty(sMsg)) sMsg = "ZWCAD";
                MessageBox.Show(sWarningCaption, sMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (nVal < 0)
            {
                string sWarningCaption = DbResourceUtil.GetString("ID_DLG0016");
                string sMsg = DbResourceUtil.GetOemProductName();
                if (string.IsNullOrEmpty(sMsg)) sMsg = "ZWCAD";
                MessageBox.Show(sWarningCaption, sMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// The entered count times nOther must not exceed nMaxResult; e.g. nOther 4, text "10",
        /// nMaxResult 32 gives 40 &gt; 32, so it warns and returns false. A value smaller than nOld
        /// is not rejected outright: the user gets OK/Cancel, and only OK lets it return true.
        /// </summary>
        public static bool IntMultiCheck(int nOther, int nOld, int nMaxResult, string sCheck)
        {
            if (!IntPostiveCheck(sCheck))
            {
                return false;
            }
            // Safe to parse again without a try block, because IntPostiveCheck above has already
            // proven the text converts.
            int nSize = Convert.ToInt32(sCheck);
            if (nMaxResult < (nSize * nOther))
            {
                string sMsg1 = DbResourceUtil.GetString("ID_DLG0017");
                // The limit itself is appended to the resource text so the warning shows the
                // allowed maximum.
                sMsg1 += Convert.ToString((int)nMaxResult);

                string sMsg = DbResourceUtil.GetOemProductName();
                if (string.IsNullOrEmpty(sMsg)) sMsg = "ZWCAD";
                MessageBox.Show(sMsg1, sMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (nSize < nOld)
            {
                string sMsg1 = DbResourceUtil.GetString("ID_DLG0018");
                sMsg1 += Convert.ToString((int)nMaxResult);
                string sMsg = DbResourceUtil.GetOemProductName();
                if (string.IsNullOrEmpty(sMsg)) sMsg = "ZWCAD";
                if (DialogResult.OK != MessageBox.Show(sMsg1, sMsg, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Both bounds are inclusive: with nMin 1 and nMax 10, "10" passes and "0" or "11" fail.
        /// Negative input is stopped earlier by IntPostiveCheck, so a negative nMin never widens
        /// the accepted range.
        /// </summary>
        public static bool IntRangeCheck(int nMin, int nMax, string sCheck)
        {
            if (!IntPostiveCheck(sCheck))
            {
                return false;
            }
            int nSize = -1;
            nSize = Convert.ToInt32(sCheck);
            if (nSize < nMin || nSize > nMax)
            {
                // Each resource string is a format pattern taking one bound; the two halves are
                // joined into a single message.
                string sWarningCaption1 = string.Format(DbResourceUtil.GetString("ID_DLG0019"), Convert.ToString(nMin));
                string sWarningCaption2 = string.Format(DbResourceUtil.GetString("ID_DLG0020"), Convert.ToString(nMax));
                string sWarningCaption = sWarningCaption1 + sWarningCaption2;
                string sMsg = DbResourceUtil.GetOemProductName();
				if (string.IsNullOrEmpty(sMsg)) sMsg = "ZWCAD";
                MessageBox.Show(sWarningCaption, sMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// sMsgSrc is a resource key, not message text; it lets each caller choose which warning an
        /// empty name shows.
        /// </summary>
        public static bool StringCheck(string sCheck, string sMsgSrc)
        {
            if (string.IsNullOrEmpty(sCheck))
            {
                //失败！名字不可以为空字符串，请重新输入
                string sWarningCaption = DbResourceUtil.GetString(sMsgSrc);
                string sMsg = DbResourceUtil.GetOemProductName();
                if (string.IsNullOrEmpty(sMsg)) sMsg = "ZWCAD";
                MessageBox.Show(sWarningCaption, sMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        public static bool WorkSpaceStringCheck(string sCheck)
        {
            if (string.IsNullOrEmpty(sCheck))
            {
                // Unlike the other checks, the title here comes from a resource string rather than
                // the product name.
                string sMessage = DbResourceUtil.GetString("ID_INFO3773");
                string sCaption = DbResourceUtil.GetString("ID_INFO3772");
                MessageBox.Show(sMessage, sCaption);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns null when the container is null or holds no Alias, otherwise the alias names
        /// joined by ", ", in the form that SetAlias splits apart again.
        /// </summary>
        public static string GetAlias(CuiObjectContainer aliass)
        {
            if (aliass == null)
                return null;
            string alias = null;
            foreach (CuiObject obj in aliass)
            {
                if (obj != null && obj is Alias)
                {
                    // With exactly one child the name is taken without a separator; ChildCount
                    // counts every child, not only aliases.
                    if (aliass.ChildCount == 1)
                    {
                        alias += (obj as Alias).NameText;
                        break;
                    }                   
                    // Each alias is prefixed with ", ", leaving one extra separator at the start
                    // that is trimmed below.
                    alias += ", ";
                    alias += (obj as Alias).NameText;
                }
            }
            // Removes that leading ", ": for aliases A and B the loop builds ", A, B" and this
            // returns "A, B".
            if (alias != null && alias.Length >= ", ".Length && aliass.ChildCount >1)
            {
                //去掉开始的",", 如"Menu1" or ", Menu1"
                return alias.Substring(", ".Length);
            }
            return alias;
        }
        /// <summary>
        /// Splits only on the exact sequence ", ", and entries are not trimmed: "A , B" gives "A "
        /// and "B", while "A,B" stays a single alias. The container is cleared only after every
        /// argument has passed the null checks.
        /// </summary>
        public static void SetAlias(string sAlias, CuiObjectContainer aliass, Database db)
        {
            if (sAlias == null || db == null || aliass == null)
                return;

            string[] delimStr = new string[] { ", " };
            //将字符串拆分为多个字符串
            string[] aliasStr = sAlias.Split(delimStr, StringSplitOptions.RemoveEmptyEntries);
            if (aliasStr == null)
                return;

            // Clearing before adding makes this a full replacement, so a string that splits into
            // nothing leaves the container empty.
            aliass.clear();
            foreach (string myAlias in aliasStr)
            {
                if (!string.IsNullOrEmpty(myAlias))
                {
                    Alias myAliasObj = new Alias(db);
                    myAliasObj.NameText = myAlias;
                    aliass.add(myAliasObj);
                }
            }
        }
        /// <summary>
        /// Compares against the GetAlias form using ordinal, case-sensitive ==; null and empty
        /// count as equal to each other.
        /// </summary>
        public static bool AliasEquals(string sFirstAliass, CuiObjectContainer secondAliass)
        {
            if (secondAliass == null)
                return false;
            string secondAliasStr = GetAlias(secondAliass);
            if (string.IsNullOrEmpty(sFirstAliass) && string.IsNullOrEmpty(secondAliasStr))
                return true;
            if (!string.IsNullOrEmpty(sFirstAliass) && !string.IsNullOrEmpty(secondAliasStr) && sFirstAliass == secondAliasStr)
                return true;
            return false;
        }
        /// <summary>
        /// Compares every alias of the first container with every alias of the second, ignoring
        /// case under the current culture; returns false when either container is null or empty.
        /// </summary>
        public static bool HasSameAlias(CuiObjectContainer firstAliassCon, CuiObjectContainer secondAliassCon)
        {
            //判断两个list中是否有重复的项
            if(firstAliassCon != null && firstAliassCon.ChildCount > 0 && secondAliassCon != null && secondAliassCon.ChildCount > 0)
            {
                foreach (CuiObject firstAlias in firstAliassCon)
                {
                    if(firstAlias != null && firstAlias is Alias)
                    {
                        Alias tmpAlias = firstAlias as Alias;
                        if (tmpAlias != null)
                        {
                            foreach (CuiObject seconAlias in secondAliassCon)
                            {
                                if (seconAlias != null && seconAlias is Alias)
                                {
                                    Alias tmpAlias1 = seconAlias as Alias;
                                    if (tmpAlias1 != null && tmpAlias.NameText != null && tmpAlias1.NameText != null &&
                                        tmpAlias.NameText.Equals(tmpAlias1.NameText, StringComparison.CurrentCultureIgnoreCase))
                                        return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Follows the object's element ID to its menu macro in the database and returns that
        /// macro's tag container, or null if any link along the way is missing.
        /// </summary>
        public static CuiObjectContainer GetLabels(CuiObject cuiObj)
        {
            if (cuiObj != null && cuiObj.Database != null)
            {
                string sEleId = cuiObj.PropElementID;
                var db = cuiObj.Database;
                if(sEleId != null)
                {
                    MenuMacro menu = db.GetMenuMarco(sEleId);
                    if (menu != null)
                    {
                        Macro macro = menu.Macro;
                        if (macro != null && macro.Tagss != null)
                            return macro.Tagss as CuiObjectContainer;                      
                    }                    
                }
            }
            return null;
        }
        /// <summary>
        /// Splits on single commas and trims each part, so "A, ,B" yields labels A and B. The
        /// container is cleared before the empty check, so an empty or null sLabel removes all
        /// existing labels.
        /// </summary>
        public static void SetLabels(string sLabel, CuiObjectContainer toObjLabel, Database db)
        {
            if (toObjLabel != null && db != null)
            {
                toObjLabel.clear();
                if (string.IsNullOrEmpty(sLabel))
                    return;
                char[] delimiters = { ',' };
                //将字符串拆分为多个字符串
                string[] labels = sLabel.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                string tmpStr;
                for (int i = 0; i < labels.Length; i++)
                {
                    tmpStr = labels.ElementAt(i);
                    if (tmpStr != null)
                    {
                        tmpStr = tmpStr.Trim();
                        if (!string.IsNullOrEmpty(tmpStr))
                        {
                            Tags label = new Tags(db);
                            label.NameText = tmpStr;
                            toObjLabel.add(label);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds a ", "-joined string from the Tags children and compares it to sFirstLabel with
        /// case-sensitive ==; tags X and Y give "X, Y".
        /// </summary>
        public static bool LabelEquals(string sFirstLabel, CuiObjectContainer secondLabel)
        {
            if (secondLabel == null)
                return false;
            int iCount = 0;
            string tags = string.Empty;
            foreach (CuiObject obj in secondLabel)
            {
                if (obj != null && obj is Tags)
                {
                    tags += (obj as Tags).NameText;
                    // iCount counts only Tags, while ChildCount counts all children; the separator
                    // is left out only when the two meet at the last position.
                    if (iCount != secondLabel.ChildCount - 1)
                    {
                        tags += ", ";
                    }
                    iCount++;
                }
            }
            // Null and empty are treated as equal, so a null input matches a container with no
            // tags.
            if (string.IsNullOrEmpty(sFirstLabel) && string.IsNullOrEmpty(tags))
                return true;
            if (!string.IsNullOrEmpty(sFirstLabel) && !string.IsNullOrEmpty(tags) && sFirstLabel == tags)
                return true;
            return false;
        }
        public static bool KeyHintsCheck(string sValue)
        {
            //设置键盘提示缩写字符串为空时返回true
            if (string.IsNullOrEmpty(sValue))
            {
                return true;
            }
            // A hint of one to three characters is accepted; "ABCD" returns false. No warning is
            // shown here, so the caller reports the failure.
            if (sValue.Length <= 3)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Changes the read-only flag by writing the private isReadOnly field of the
        /// ReadOnlyAttribute instance found on the property's descriptor. It returns silently at
        /// any missing step, for example when no property has that name.
        /// </summary>
        public static void SetPropertyReadOnly(CuiObject cuiObj, string propertyName, bool bReadOnly)
        {
            if (cuiObj == null || string.IsNullOrEmpty(propertyName))
                return;
            Type type = typeof(ReadOnlyAttribute);
            if (type == null)
                return;
            //得到目标对象的属性集合
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(cuiObj);
            if (props == null)
                return;
            //得到指定属性的属性描述
            PropertyDescriptor property = props[propertyName];
            if(property == null)
                return;
            //得到属性描述的属性集合
            AttributeCollection attrs = property.Attributes;
            if (attrs == null)
                return;
            //反射ReadOnlyAttribute类的isReadOnly字段
            FieldInfo fldReadOnly = type.GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.CreateInstance);
            if (fldReadOnly == null)
                return;
            //得到指定属性的ReadOnlyAttribute属性描述
            ReadOnlyAttribute attrReadOnly = (ReadOnlyAttribute)attrs[type];
            if (attrReadOnly == null)
                return;
            //设置属性描述的ReadOnlyAttribute属性的类型的字段isReadOnly的值为bReadOnly
            fldReadOnly.SetValue(attrReadOnly, bReadOnly);
        }
        /// <summary>
        /// Returns the image file name to store on the command, or null when the image is rejected.
        /// Names without a dot are returned as they are, without any extension or file check.
        /// </summary>
        public static string setCmdImage(CuiObject dbObj, string strImagePath)
        {
            if (string.IsNullOrEmpty(strImagePath) || dbObj == null)
                return null;

            string strImageName = System.IO.Path.GetFileName(strImagePath);
            if (string.IsNullOrEmpty(strImageName))
                return null;

            //没有文件后缀名则默认只保存文件名
            if (!strImageName.Contains("."))
            {
                return strImageName;
            }

            // GetExtension can throw on invalid path characters; on failure the bare name is kept
            // rather than rejected.
            string strFileEx = string.Empty;
            try
            {
                strFileEx = System.IO.Path.GetExtension(strImageName);
                if (string.IsNullOrEmpty(strFileEx))
                {
                    return strImageName;
                }
            }
            catch
            {
                return strImageName;
            }

            if (string.IsNullOrEmpty(strFileEx))
            {
                return strImageName;
            }
            // Only .bmp, .png and .ico are allowed, ignoring case, so "Save.PNG" passes and
            // "Save.jpg" returns null.
            if ((string.Compare(strFileEx, ".bmp", true, System.Globalization.CultureInfo.InvariantCulture) != 0) &&
                (string.Compare(strFileEx, ".png", true, System.Globalization.CultureInfo.InvariantCulture) != 0) &&
                (string.Compare(strFileEx, ".ico", true, System.Globalization.CultureInfo.InvariantCulture) != 0))
            {
                return null;
            }
            var db = dbObj.Database;
            if (db == null)
                return null;
            // An image already in the temp folder or in the map is reused by name, and no new
            // entry is added.
            if (hasSameImage(db, strImageName))
            {
                return strImageName;
            }
            // The full source path is recorded as the map key with the file name as its value, and
            // the object is marked as having a custom image. This happens only when the file
            // exists and the object is a command.
            if (System.IO.File.Exists(strImagePath) && dbObj is ICuiCommand)
            {
                if (!db.DictImagePathMap.ContainsKey(strImagePath))
                {
                    db.DictImagePathMap.Add(strImagePath, strImageName);
                }
                dbObj.IsCustomImage = true;
                return strImageName;
            }
            return null;
        }
        /// <summary>
        /// Looks for the image in the same folder as the menu file; nothing is added unless both
        /// the menu file and the image beside it exist.
        /// </summary>
        public static void addImageToDb(Database db, string strImageName, string strMnuFilePath)
        {
            if (db == null)
                return;
            if (string.IsNullOrEmpty(strImageName) || string.IsNullOrEmpty(strMnuFilePath)) return;

            // Lowercasing happens before the duplicate check, so the lookup and the stored map
            // value both use the lowercase name.
            strImageName = strImageName.ToLower();
            if (hasSameImage(db, strImageName))
            {
                return;
            }
            if (System.IO.File.Exists(strMnuFilePath))
            {
                if (!strImageName.Contains(".")) return;
                string strFileName = string.Empty;
                string strFileEx = string.Empty;

                try
                {
                    strFileEx = System.IO.Path.GetExtension(strImageName);
                    if (string.IsNullOrEmpty(strFileEx))
                    {
                        return;
                    }
                }
                catch
                {
                    return;
                }

                if (string.IsNullOrEmpty(strFileEx))
                {
                    return;
                }
                if ((string.Compare(strFileEx, ".bmp", true, System.Globalization.CultureInfo.InvariantCulture) != 0) &&
                    (string.Compare(strFileEx, ".png", true, System.Globalization.CultureInfo.InvariantCulture) != 0) &&
                    (string.Compare(strFileEx, ".ico", true, System.Globalization.CultureInfo.InvariantCulture) != 0))
                {
                    return;
                }
                string strMnuPath = System.IO.Path.GetDirectoryName(strMnuFilePath);
                // The image path is built from the menu file's directory and the lowercased name
                // with a backslash separator.
                strFileName = strMnuPath + "\\" + strImageName;
                if (System.IO.File.Exists(strFileName))
                {
                    if (!db.DictImagePathMap.ContainsKey(strFileName))
                    {
                        db.DictImagePathMap.Add(strFileName, strImageName);
                    }
                }
            }
       }
        /// <summary>
        /// True when the name is already a file in the database's temp folder or already a value in
        /// the path-to-name map. The map lookup uses the map's default comparison on values, so it
        /// is case-sensitive.
        /// </summary>
        private static bool hasSameImage(Database db, string strImageName)
        {
            if (db == null)
                return false;

            if (string.IsNullOrEmpty(strImageName)) return false;
            string strTempPath = db.CuixTempPath;
            // 比较指定的图片文件是否已经在临时目录下
            if (System.IO.Directory.Exists(strTempPath))
            {
                string strFileName = strTempPath + "\\" + strImageName;
                if (System.IO.File.Exists(strFileName))
                {
                    return true;
                }
            }

            // 比较指定的图片文件是否已经在Dict里
            if (db.DictImagePathMap != null && db.DictImagePathMap.Values != null && db.DictImagePathMap.Values.Contains(strImageName))
            {
                return true;
            }
            return false;
        }
    }
}
