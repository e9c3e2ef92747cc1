/*
 * Converts raw values read from the database into nullable CLR types. Each converter treats both
 * null and DBNull.Value as missing and returns null. Otherwise it turns the value into text with
 * ToString and parses that text with the target type's TryParse, so boxed numbers and numeric
 * strings both work, and anything that fails to parse also yields null. GetBinary and GetString
 * are the exceptions: the first casts directly, and the second returns "" instead of null.
 */
using System;
using System.Data.Common;

namespace Server.DAL
{
    /// <summary>
    /// 数据库操作辅助类
    /// </summary>
    public class DALHelper
    {
        /// <summary>
        /// 获取可空短整型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.Int16? GetInt16(object obj)
        {
            // Values outside the short range fail TryParse, so 70000 returns null rather than
            // wrapping around.
            if (obj != null && obj != DBNull.Value)
            {
                if (Int16.TryParse(obj.ToString(), out short value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // A C# null and a SQL NULL give the same result, so callers cannot tell an absent
                // value from a NULL column.
                return null;
            }
        }

        /// <summary>
        /// 获取可空无符号短整型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.UInt16? GetUInt16(object obj)
        {
            // Negative text fails the unsigned parse, so -1 returns null.
            if (obj != null && obj != DBNull.Value)
            {
                if (UInt16.TryParse(obj.ToString(), out ushort value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取可空整型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.Int32? GetInt(object obj)
        {
            // Going through text means a fractional value is not truncated: a boxed decimal 3.5
            // becomes "3.5", which Int32.TryParse rejects, so null is returned.
            if (obj != null && obj != DBNull.Value)
            {
                if (Int32.TryParse(obj.ToString(), out int value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取可空无符号整型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.UInt32? GetUInt(object obj)
        {
            if (obj != null && obj != DBNull.Value)
            {
                if (UInt32.TryParse(obj.ToString(), out uint value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取可空无符号长整型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.UInt64? GetULong(object obj)
        {
            // Negative text fails the unsigned parse and returns null.
            if (obj != null && obj != DBNull.Value)
            {
                if (UInt64.TryParse(obj.ToString(), out ulong value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取可空字节
        /// </summary>
        /// <param name="obj">字节</param>
        /// <returns></returns>
        public static System.Byte? GetByte(object obj)
        {
            // Accepts only 0 to 255; for example, -1 or 256 gives null.
            if (obj != null && obj != DBNull.Value)
            {
                if (Byte.TryParse(obj.ToString(), out byte value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取可空字节型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.SByte? GetSByte(object obj)
        {
            // Accepts only -128 to 127, so 200 gives null here although GetByte accepts it.
            if (obj != null && obj != DBNull.Value)
            {
                if (SByte.TryParse(obj.ToString(), out sbyte value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取可空长整型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.Int64? GetLong(object obj)
        {
            // Covers the full signed 64-bit range; text beyond it, such as a 20-digit number,
            // returns null.
            if (obj != null && obj != DBNull.Value)
            {
                if (Int64.TryParse(obj.ToString(), out long value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取可空decimal型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.Decimal? GetDecimal(object obj)
        {
            // ToString and TryParse both use the current culture, so the decimal separator
            // round-trips within one culture.
            if (obj != null && obj != DBNull.Value)
            {
                if (Decimal.TryParse(obj.ToString(), out decimal value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取可空单精度浮点型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.Single? GetFloat(object obj)
        {
            // Parsed from culture-formatted text as in GetDecimal, so a double column's value is
            // rounded to float precision.
            if (obj != null && obj != DBNull.Value)
            {
                if (Single.TryParse(obj.ToString(), out float value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取可空双精度浮点型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.Double? GetDouble(object obj)
        {
            // Uses the same culture-bound round trip as GetDecimal; a decimal source becomes the
            // nearest double.
            if (obj != null && obj != DBNull.Value)
            {
                if (Double.TryParse(obj.ToString(), out double value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取可空GUID类型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.Guid? GetGuid(object obj)
        {
            // The Guid constructor throws on text it cannot read, and the catch turns that into
            // null, so a non-null value never makes GetGuid throw.
            if (obj != null && obj != DBNull.Value)
            {
                try
                {
                    Guid guid = new Guid(obj.ToString());
                    return guid;
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取可空时间类型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.DateTime? GetDateTime(object obj)
        {
            if (obj != null && obj != DBNull.Value)
            {
                // Boxed DateTime values and date text both go through the current culture's
                // formatting and parsing.
                if (DateTime.TryParse(obj.ToString(), out DateTime value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取可空布尔型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static System.Boolean? GetBool(object obj)
        {
            if (obj != null && obj != DBNull.Value)
            {
                // A bit column arrives as a bool, whose text "True" parses. The strings "1" or "0"
                // are rejected and give null.
                if (Boolean.TryParse(obj.ToString(), out bool value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取二进制类型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static byte[] GetBinary(object obj)
        {
            if (obj != null && obj != DBNull.Value)
            {

                // Cast, not parsed: a non-null value must already be a byte array, or an
                // InvalidCastException is thrown.
                return (byte[])obj;

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取不可空字符串类型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetString(object obj)
        {
            // Never returns null: missing values become "", so callers cannot tell NULL from an
            // empty string.
            if (obj != null && obj != DBNull.Value)
            {
                return obj.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 数据库操作对象
        /// </summary>
        public static DBHelper DbHelper = new DBHelper();

    }
}
