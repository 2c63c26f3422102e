/*
 * Parses text into a Double or an Int32 and falls back to the caller's default when the text is
 * null, empty or not parseable, so callers get a value instead of an exception.
 */
using System;

namespace RaltaRen
{
    public class DataConvert
    {
        public static Double safeParseDouble(String strVal, Double rDefault)
        {
            if (String.IsNullOrEmpty(strVal))
            {
                return rDefault;
            }
            Double rVal = 0.0;
            // TryParse reads the text with the current culture, so whether "1,5" parses depends on
            // locale. Out-of-range text such as "3000000000" for Int32 also yields the default.
            if (!Double.TryParse(strVal, out rVal))
            {
                return rDefault;
            }
            return rVal;
        }

        public static Int32 safeParseInt32(String strVal, Int32 iDefault)
        {
            if (String.IsNullOrEmpty(strVal))
            {
                return iDefault;
            }
            Int32 iVal = 0;
            if (!Int32.TryParse(strVal, out iVal))
            {
                return iDefault;
            }
            return iVal;
        }
    }
}
