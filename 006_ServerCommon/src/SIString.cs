/*
 * Null and DBNull become an empty string. TryInt parses decimal text in the current culture and
 * truncates toward zero, so "12.9" gives 12 and "abc" gives 0.
 */
using System;

namespace Server.Common
{
    /// <summary>
    /// 宽松的类型转换: 失败时给默认值
    /// </summary>
    public class SIString
    {
        public static string TryStr(object obj)
        {
            return obj == null || obj == DBNull.Value ? string.Empty : obj.ToString();
        }

        public static int TryInt(object obj)
        {
            decimal value;
            return decimal.TryParse(TryStr(obj), out value) ? (int)value : 0;
        }
    }
}
