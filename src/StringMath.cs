/*
 * Arithmetic on numbers held as strings, returning strings so callers never convert values
 * themselves. Each method parses with decimal or Int32 TryParse and, when parsing fails, usually
 * hands back the first argument rather than throwing. The integer-style methods switch to the
 * decimal money versions as soon as either operand contains a dot, so one decimal operand makes
 * the result a two-place decimal string. The list helpers build on that by folding elements into a
 * running string total that starts at "0".
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DB
{
    public static class StringMath
    {
        /// <summary>
        /// On success the sum always gets exactly two decimals, e.g. "2.5" and "1" give "3.50"; if
        /// either side fails to parse, s1 comes back unchanged.
        /// </summary>
        public static String AddMoneyStrings(String s1, String s2)
        {
            decimal m1 = 0; decimal m2 = 0;
            if (decimal.TryParse(s1, out m1))
            {
                if (decimal.TryParse(s2, out m2))
                {
                    return (m1 + m2).ToString("0.00", CultureInfo.InvariantCulture);
                }
                else
                {
                    return s1;
                }
            }
            else
            {
                return s1;
            }
        }
        public static String MultiplyMoneyStrings(String s1, String s2)
        {
            decimal m1 = 0; decimal m2 = 0;
            if (decimal.TryParse(s1, out m1))
            {
                if (decimal.TryParse(s2, out m2))
                {
                    return (m1 * m2).ToString("0.00", CultureInfo.InvariantCulture);
                }
                else
                {
                    return s1;
                }
            }
            else
            {
                return s1;
            }
        }

        /// <summary>
        /// A zero divisor returns "0.00" instead of dividing; otherwise the "0.##" format drops
        /// trailing zeros, so "10" and "4" give "2.5" and "8" and "4" give "2".
        /// </summary>
        public static String DivideMoneyStrings(String s1, String s2)
        {
            decimal m1 = 0; decimal m2 = 0;
            if (decimal.TryParse(s1, out m1))
            {
                if (decimal.TryParse(s2, out m2))
                {
                    if (m2 == 0)
                    {
                        return "0.00";
                    }
                    return (m1 / m2).ToString("0.##");
                }
                else
                {
                    return s1;
                }
            }
            else
            {
                return s1;
            }
        }

        /// <summary>
        /// Pads to two decimals by text alone, with no parsing: "5" becomes "$5.00" and "5.5"
        /// becomes "$5.50" (dot index 1 plus 3 exceeds length 3), while "5.55" is left as "$5.55".
        /// </summary>
        public static String ToMoney(String s)
        {
            String dollar = "$";
            if (s.IndexOf(".") == -1)
            {
                return dollar + s + ".00";
            }
            else
            {
                if (s.IndexOf(".") + 3 > s.Length)
                {
                    return dollar + s + "0";
                }
                else
                {
                    return dollar + s;
                }
            }
        }

        public static String AddNumberStrings(String s1, String s2)
        {
            // A dot in either operand routes to decimal addition, so "2" plus "1.5" yields "3.50"
            // while "2" plus "3" stays integral as "5".
            if ((s1.IndexOf(".") > -1) || (s2.IndexOf(".") > -1))
            {
                return AddMoneyStrings(s1, s2);
            }
            int i1 = 0; int i2 = 0;
            if (Int32.TryParse(s1, out i1))
            {
                if (Int32.TryParse(s2, out i2))
                {
                    return (i1 + i2).ToString();
                }
                else
                {
                    return s1;
                }
            }
            else
            {
                return s1;
            }
        }

        /// <summary>
        /// A failed TryParse leaves its value at 0, so an unparsable string compares as zero; on a
        /// tie s2 is returned.
        /// </summary>
        public static String HighNumber(String s1, String s2)
        {
            Decimal i1 = 0; Decimal i2 = 0;
            decimal.TryParse(s1, out i1);
            decimal.TryParse(s2, out i2);

            if (i1 > i2)
            {
                return s1;
            }
            else
            {
                return s2;
            }
        }

        /// <summary>
        /// Same zero rule as HighNumber; ties also return s2.
        /// </summary>
        public static String LowNumber(String s1, String s2)
        {
            Decimal i1 = 0; Decimal i2 = 0;
            decimal.TryParse(s1, out i1);
            decimal.TryParse(s2, out i2);

            if (i1 < i2)
            {
                return s1;
            }
            else
            {
                return s2;
            }
            
        }
        /// <summary>
        /// Unlike the other money methods, a parse failure returns m1 reformatted, which is "0"
        /// when s1 itself is unparsable, and "5" for inputs "5" and "x".
        /// </summary>
        public static String SubtractMoneyStrings(String s1, String s2)
        {
            decimal m1 = 0; decimal m2 = 0;
            if (decimal.TryParse(s1, out m1))
            {
                if (decimal.TryParse(s2, out m2))
                {
                    return (m1 - m2).ToString("0.##");
                }
                else
                {
                    return m1.ToString("0.##");
                }
            }
            else
            {
                return m1.ToString("0.##");
            }
        }
        
        public static String SubtractNumberStrings(String s1, String s2)
        {
            if ((s1.IndexOf(".") > -1) || (s2.IndexOf(".") > -1))
            {
                return SubtractMoneyStrings(s1, s2);
            }
            int i1 = 0; int i2 = 0;
            if (Int32.TryParse(s1, out i1))
            {
                if (Int32.TryParse(s2, out i2))
                {
                    return (i1 - i2).ToString();
                }
                else
                {
                    return s1;
                }
            }
            else
            {
                return s1;
            }
        }

        /// <summary>
        /// Folding "1", "2.5", "3" gives "1", then "3.50", and then "6.50", because once the total
        /// holds a dot every later step goes through decimal addition.
        /// </summary>
        public static String AddList(List<String> s)
        {
            String ret = "0";
            for (int i = 0; i < s.Count; i++)
            {
                if (s[i].IndexOf(".") > -1)
                {
                    ret = AddMoneyStrings(ret, s[i]);
                }
                else
                {
                    ret = AddNumberStrings(ret, s[i]);
                }
            }
            return ret;
        }

        /// <summary>
        /// The sum is divided by the element count, so an empty list throws DivideByZeroException.
        /// </summary>
        public static String AverageList(List<String> s)
        {
            String ret = "0";
            for (int i = 0; i < s.Count; i++)
            {
                ret = AddNumberStrings(ret, s[i]);
            }
            decimal sum; decimal.TryParse(ret, out sum);
            decimal average = sum / s.Count;
            return average.ToString("0.##");
        }

        public static String PercentMoneyDiscount(String s1, String s2)
        {
            decimal m1 = 0; decimal m2 = 0;
            if (decimal.TryParse(s1, out m1))
            {
                if (decimal.TryParse(s2, out m2))
                {
                    // s2 is a percentage off: "200" with "15" gives 200 × 85 / 100 = "170.00".
                    return (m1 * (100 - m2) / 100).ToString("0.00", CultureInfo.InvariantCulture);
                }
                else
                {
                    return s1;
                }
            }
            else
            {
                return s1;
            }
        }

            /// <summary>
            /// Returns s2 percent of s1, e.g. "80" and "25" give "20.00"; unlike the other methods,
            /// any parse failure yields "0.00" rather than s1.
            /// </summary>
            public static String MultiplyMoneyPercent(String s1, String s2)
        {
            decimal m1 = 0; decimal m2 = 0;
            if (decimal.TryParse(s1, out m1))
            {
                if (decimal.TryParse(s2, out m2))
                {
                    
                    return ((m2 / 100) * m1).ToString("0.00", CultureInfo.InvariantCulture);
                }
                else
                {
                    return "0.00";
                }
            }
            else
            {
                return "0.00";
            }
        }
    }
}
