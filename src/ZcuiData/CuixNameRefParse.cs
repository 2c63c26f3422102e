/*
 * Reduces a menu NameRef string to a bare control name. A reference starting with "$" is first cut
 * to the text after its "~" or "!." marker, and past any ")" that follows it. Then any "(…)" group
 * is removed from whatever remains. Null input gives null.
 */
using System;
using System.Windows.Forms;

namespace RaltaRen
{
    public static class CuixNameRefParse
    {
        //菜单Cuix中的NameRef的格式
        //#10206!PANEL1.EdBox_1~ID_PANEL_EDBOX_3
        //~ID_PANEL_EDBOX_3
        //(dlg_1)dlg_1_control_1
        public static string ParseNameRef(string sNameRef)
        {
            // 参数检查
            if (sNameRef == null) return null;

            string sTmpRef = null;
            // !.Dlg_1~Dlg_1_Control_1

            if (sNameRef.IndexOf("$") == 0)
            {
                // ~Dlg_1_Control_1
                if (sNameRef.Contains("~"))
                {
                    int i = sNameRef.IndexOf("~");
                    string sTemp = sNameRef.Substring(i + 1, sNameRef.Length - i - 1);
                    int j = sTemp.IndexOf(")");

                    sTmpRef = sNameRef.Substring(i + 1 + (j + 1), sNameRef.Length - (i + 1 + (j + 1)));
                }
                else if (sNameRef.Contains("!."))
                {
                    // ".Dlg_1~"
                    int i = sNameRef.IndexOf("!.");
                    string sTemp = sNameRef.Substring(i + 1 + 1, sNameRef.Length - (i + 1 + 1));
                    // "Dlg_1~"
                    int j = sTemp.IndexOf(")");

                    sTmpRef = sNameRef.Substring(i + 1 + 1 + (j + 1), sNameRef.Length - (i + 1 + 1 + (j + 1)));
                }
                else
                {
                    sTmpRef = sNameRef;
                }
            }
            else
            {
                sTmpRef = sNameRef;
            }

            // Removes the text from the first "(" through the first ")": "(dlg_1)dlg_1_control_1"
            // has k = 0 and m = 6, giving "dlg_1_control_1"; with no ")" the string comes back
            // unchanged.
            int k = sTmpRef.IndexOf("(");
            if (k >= 0)
            {
                string sTemp = sTmpRef.Substring(0, k);
                int m = sTmpRef.IndexOf(")");
                if (m >= 0)
                {
                    string sTemp1 = sTmpRef.Substring(m + 1, sTmpRef.Length - (m + 1));
                    return sTemp + sTemp1;
                }
            }
            return sTmpRef;
        }
    }
}
