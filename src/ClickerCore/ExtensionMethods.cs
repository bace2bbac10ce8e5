/*
 * Formats a long as a short display string: the value is divided down by the largest threshold it
 * reaches, from K up to Q, and that suffix is appended. The two methods differ only in showing one
 * or two decimals. Smaller values, including all negatives, print in full.
 */
namespace ClickerCore
{
    public static class ExtensionMethods
    {
        public static string ToShortString(this long value)
        {
            // Checks run from the largest threshold to the smallest, so the first match wins;
            // 1234567 skips Q, T and B and is shown as 1.234567 formatted to "1.2 M".
            if (value >= 1000000000000000)
                return ((float)(value/1000000000000000.0)).ToString("F1") + " Q";
            if (value >= 1000000000000)
                return ((float)(value/1000000000000.0)).ToString("F1") + " T";
            if (value >= 1000000000)
                return ((float)(value/1000000000.0)).ToString("F1") + " B";
            if (value >= 1000000)
                return ((float)(value/1000000.0)).ToString("F1") + " M";
            if (value >= 1000)
                return ((float)(value/1000.0)).ToString("F1") + " K";
            return value.ToString();
        }

        public static string ToShortString2F(this long value)
        {
            if (value >= 1000000000000000)
                return ((float)(value / 1000000000000000.0)).ToString("F2") + " Q";
            if (value >= 1000000000000)
                return ((float)(value / 1000000000000.0)).ToString("F2") + " T";
            if (value >= 1000000000)
                return ((float)(value / 1000000000.0)).ToString("F2") + " B";
            if (value >= 1000000)
                return ((float)(value / 1000000.0)).ToString("F2") + " M";
            if (value >= 1000)
                return ((float)(value / 1000.0)).ToString("F2") + " K";
            return value.ToString();
        }
    }
}
