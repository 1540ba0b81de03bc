/*
 * Static helpers for scene data. They split delimited strings into integers, spell 0–99 as Chinese
 * numerals, and format a count of seconds as a clock string. The class also holds the shared
 * sentinel vector that marks an unset position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneTool
{
    /// <summary>
    /// This is the sentinel that SceneTableData.PlayerSpawn starts with; compare against it to
    /// detect a position that was never assigned.
    /// </summary>
    public static Vector3 nullVector3 = new Vector3(-100,-100,-100);

    /// <summary>
    /// 分割字符串转数组
    /// </summary>
    /// <param name="src"></param>
    /// <param name="sign"></param>
    /// <returns></returns>
    public static int[] splitStringToIntArray(string src, char sign = '+')
    {
        if (!string.IsNullOrEmpty(src))
        {
            char[] arr = new char[] { sign };
            string[] sarr = src.Split(arr);
            // Every piece must parse as an int, or int.Parse throws. For example, "1+2+3" gives
            // [1,2,3], but "1++3" or a trailing "+" produces an empty piece and fails. Null or
            // empty input returns null instead.
            int[] diaArry = System.Array.ConvertAll<string, int>(sarr, delegate(string s) { return int.Parse(s); });
            return diaArry;
        }
        return null;
    }

    /// <summary>
    /// 分割字符串转list
    /// </summary>
    /// <param name="src"></param>
    /// <param name="sign"></param>
    /// <returns></returns>
    public static List<int> splitStringToIntList(string src, char sign = '+')
    {
        int[] arry = splitStringToIntArray(src, sign);
        if (arry != null)
        {
            return new List<int>(arry);
        }
        return null;
    }
    public static string[] s_num = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
    /// <summary>
    /// 阿拉伯数转中文
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string AlabToZh(int num)
    {
        // Values 0 to 10 come straight from s_num. 11 to 19 get "十" plus the ones digit, so 15
        // gives "十五". Negative numbers and 100 or more return an empty string.
        if (num >= 0 && num <= 10)
        {
            return s_num[num];
        }
        else
        {
            if (num > 10 && num < 20)
            {
                int shi = num % 10;
                return "十" + s_num[shi];
            }
            else if (num >= 20 && num < 100)
            {
                //两位
                int shi = num % 10;
                // Here shi holds num % 10 and ge holds num / 10. For 35 the result is "三十五"; for
                // 40 the zero ones digit is dropped, giving "四十".
                int ge = num / 10;
                if (0 == shi)
                    //20除外
                    return s_num[ge] + "十";
                else
                    //shi位为0情况去除
                    return s_num[ge] + "十" + s_num[shi];
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// 秒数转时间字符串
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string NumToTime(int num)
    {
        // Worked example: 3725 seconds gives hour 1, minute 2 and second 5, printed as "01:02:05".
        // With no full hour, 125 prints as "02:05", since hours appear only when above zero.
        int hour = num / 3600;
        int minute = (num % 3600) / 60;
        int second = (num % 3600) % 60;
        if (hour > 0)
        {
            return hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
        }
        else
        {
            return minute.ToString("D2") + ":" + second.ToString("D2");
        }
    }
}
