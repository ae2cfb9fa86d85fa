/*
 * Formats numbers for display in the current culture, either as a whole number with group
 * separators or shortened to one decimal plus a suffix label fetched through Loca.Get.
 */
using System.Globalization;

using UnityEngine;


public static class NumberToString
{
    static string[] sufffix = "number/thousand,number/million,number/billion,number/trillion,number/quadrillion,number/quintillion,s,S,O,N,D,aa,bb,cc,dd,ee,ff,gg,hh,ii,jj,kk,ll,mm,nn,oo,pp,qq,rr,ss,tt,uu,vv,ww,xx,yy,zz".Split(',');


    public static string FormatAndShorten(double value)
    {
        string ret = string.Empty;

        //hassle free localization this way
        for (var i = sufffix.Length - 1; i >= 0; i--)
        {
            // Scans from the largest suffix down, so the first match is the biggest power of 1000
            // the value reaches; for example, 2,500,000 first reaches 1000^2 at index 1 and gives
            // 2.5 plus the label for number/million.
            if (value >= Mathf.Pow(1000, i + 1))
            {
                CultureInfo cul = CultureInfo.CurrentCulture;
                string label = Loca.Get(sufffix[i]);
                ret = string.Format(cul, "{0:n1}", (value / Mathf.Pow(1000, i + 1))) + label;
                return ret;
            }
            // Only the value from the last pass survives, so numbers below 1000 and negatives come
            // back as whole numbers with no suffix.
            ret = value.ToString("F0");
        }

        return ret;
    }

     
    /// <summary>
    /// Rounds to a whole number with group separators; for example, 1234567 becomes 1,234,567 in an
    /// English culture.
    /// </summary>
    public static string Format(double value)
    {
        CultureInfo cul = CultureInfo.CurrentCulture;
        return string.Format(cul, "{0:n0}", value);
    }
}
