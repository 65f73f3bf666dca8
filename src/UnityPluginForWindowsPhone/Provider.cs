/*
 * Keeps one shared static number format that convertfloat uses to parse strings. setprovider(1)
 * clears it, after which convertfloat returns 0 for any input. Any other value installs a format
 * with '.' as the decimal separator and ',' as the group separator.
 */
using System.Globalization;

namespace UnityPluginForWindowsPhone
{
    public class Provider
    {
        public static bool isset;

        public static NumberFormatInfo pd = null;

        public static void setprovider(int i)
        {
            if (i == 1)
            {
                Provider.pd = null;
                Provider.isset = false;
            }
            else
            {
                Provider.pd = new NumberFormatInfo();
                Provider.pd.NumberDecimalSeparator = ".";
                Provider.pd.NumberGroupSeparator = ",";
                Provider.pd.NumberGroupSizes = new int[]
                {
                    3
                };
                Provider.isset = true;
            }
        }

        public static float convertfloat(string s)
        {
            if (Provider.pd != null)
            {
                // NumberStyles.Float does not allow group separators, so "2.5" parses to 2.5 but
                // "1,000" throws a FormatException. A null string throws as well.
                return float.Parse(s, NumberStyles.Float, Provider.pd);
            }
            return 0f;
        }
    }
}
