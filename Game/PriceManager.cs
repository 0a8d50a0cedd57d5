/*
 * Formats prices. Awake registers the last PriceManager woken as the shared Instance, and that
 * instance's IsChinesePrice flag decides whether GetChinesePrice turns a numeric price string into
 * Chinese numerals. After two exact decimal special cases, the conversion handles one- or
 * two-digit amounts, with or without a trailing 元.
 */
using UnityEngine;

public class PriceManager : MonoBehaviour
{
    public static PriceManager Instance;
    public bool IsChinesePrice = false;


    void Awake()
    {
        // Each Awake overwrites Instance, so with several PriceManagers the last one woken decides
        // the format.
        Instance = this;
    }

    /// <summary>
    /// Conversion is skipped only when an instance exists with IsChinesePrice off. With no
    /// instance, the Chinese form is returned. Examples: "12" gives "十二", "10" gives "十", "7" gives
    /// "七"; a price of more than two digits ("128", "0.5") is returned as it is.
    /// </summary>
    public static string GetChinesePrice(string numPrice)
    {
        if (Instance != null && !Instance.IsChinesePrice)
        {
            return numPrice;
        }
        // These decimal cases match the exact strings only; "0.10" falls through and, being longer
        // than two characters without a third 元, is returned unchanged.
        if (numPrice == "0.1")
        {
            return "一角钱";
        }
        if (numPrice == "0.01")
        {
            return "一分钱";
        }
        if (numPrice.Length == 0)
        {
            return "";
        }
        string str;
        char[] a;
        if (numPrice.Length > 2)
        {
            // Three characters are converted only when the third is 元, and the 元 is dropped: "12元"
            // gives "十二".
            if (numPrice.Length > 3 || numPrice[2] != '元') return numPrice;
            a = numPrice.Substring(0, 2).ToCharArray();
        }
        else
        {
            // A trailing 元 on a shorter string is stripped: "5元" gives "五".
            if (numPrice.ToCharArray()[numPrice.Length - 1] == '元')
            {
                a = numPrice.Substring(0, numPrice.Length - 1).ToCharArray();
            }
            else
            {
                a = numPrice.ToCharArray();
            }

        }
        if (a.Length > 1)
        {
            if (a[0] == '1')
            {
                str = "十";
            }
            else
            {
                str = GetChineseNum(a[0]) + "十";
            }

            // A zero units digit adds nothing: "20" gives "二十".
            if (a[1] == '0')
            {
                ;
            }
            else
            {
                str += GetChineseNum(a[1]); ;
            }
        }
        else
        {
            str = GetChineseNum(a[0]);
        }

        return str;
    }
    /// <summary>
    /// The digits 1 to 9 map to numerals; '0' and other characters give null.
    /// </summary>
    static private string GetChineseNum(char num)
    {
        switch (num)
        {
            case '1':
                return "一";
            case '2':
                return "二";
            case '3':
                return "三";
            case '4':
                return "四";
            case '5':
                return "五";
            case '6':
                return "六";
            case '7':
                return "七";
            case '8':
                return "八";
            case '9':
                return "九";
            default:
                return null;
        }
    }
}
