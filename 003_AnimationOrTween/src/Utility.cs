/*
 * Builds a string with the decimal text of type placed before each character of str.
 */
using System.Text;
using UnityEngine;

public class Utility : MonoBehaviour
{
    /// <summary>
    /// Example: "ab" with 3 gives "3a3b"; an empty string gives an empty result.
    /// </summary>
    public static string ComputeFont(string str, int type)
    {
        StringBuilder sb = new StringBuilder();
        
        for (int i = 0, len = str.Length; i < len; ++i )
        {
            sb.Append(type);
            sb.Append(str[i]);
        }

        return sb.ToString();
    }
}
