/*
 * Static helpers for the server console: a per-day text log guarded by a lock, wrappers over the
 * shared DALHelper.DbHelper connection, reading and writing system parameters through
 * GlobalVar.bLLSysParm, lenient parsing, and product setup scripts. ExcuteSetUpSql gets script
 * names from GetIniSqlArray, then ExcuteSqlFile decrypts each script line by line and sends it to
 * the database in GO-separated batches. Most methods catch their own exceptions and report them in
 * a message box or the log, so callers see failure only through return values or defaults.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using Server.Common;
using Server.DAL;


namespace Server
{
    public class Gfunc
    {

        #region API

        [DllImport("Kernel32.dll")]
        public static extern bool SetLocalTime(ref SystemTime sysTime);

        /// <summary>
        /// Sequential layout keeps the eight 16-bit fields in declared order so the struct marshals
        /// as the Win32 SYSTEMTIME block; reordering a field would shift every value after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SystemTime
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMiliseconds;
        }

        [DllImport("zlibwapi.dll")]
        public static extern int compress(ref Byte dest, ref ulong destLen, ref Byte source, ulong sourceLen);
   
        #endregion

        /// <summary>
        /// Shared by all WriteLog calls so threads in this process append whole lines one at a
        /// time.
        /// </summary>
        private static readonly object gWriteLogLock = new object();

        /// <summary>
        /// 写操作日志
        /// </summary>
        /// <param name="message">日志信息</param>
        public static void WriteLog(string message)
        {
            // Any failure, such as a missing log directory, is swallowed, so logging never throws
            // and the message is simply lost.
            try
            {
                lock (gWriteLogLock)
                {
                    using (StreamWriter sw = new StreamWriter(
                        Application.StartupPath + @"\log\Log" + DateTime.Now.ToString("yyyyMMdd") + ".txt", true, Encoding.UTF8))
                    {
                        sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + message);
                        sw.Close();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 打开数据库
        /// </summary>
        public static void DbOpen()
        {
            // A failed open is shown in a message box and not rethrown; the caller learns of it
            // only through DbIsOpen.
            try
            {
                string connectString = AppContext.GetConnectString();
                DALHelper.DbHelper.Open(connectString);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, AppContext.AppTitle);
            }
        }

        /// <summary>
        /// 关闭数据库
        /// </summary>
        public static void DbClose()
        {
            DALHelper.DbHelper.Close();
        }

        /// <summary>
        /// 数据库是否打开
        /// </summary>
        /// <returns>true=已打开</returns>
        public static bool DbIsOpen()
        {
            return DALHelper.DbHelper.IsOpen();
        }

        /// <summary>
        /// 保存系统参数
        /// </summary>
        /// <param name="varId">参数变量</param>
        /// <param name="parm">参数值</param>
        public static void SetSysParm(string varId, string parm)
        {
            try
            {
                Server.Model.t_sys_system model = new Server.Model.t_sys_system();

                // Id and value are trimmed, and the name column just repeats the id.
                model.sys_var_id = varId.Trim();
                model.sys_var_value = parm.Trim();
                model.sys_var_name = model.sys_var_id;

                // Two-step upsert: the existence check chooses between Update and Add. Errors are
                // shown to the user and not passed on.
                if (GlobalVar.bLLSysParm.Exists(varId))
                {
                    GlobalVar.bLLSysParm.Update(model);
                }
                else
                {
                    GlobalVar.bLLSysParm.Add(model);
                }
            }
            catch (Exception er)
            {
                MessageBox.Show("保存参数[" + varId.Trim() + "]值失败！\r\n\r\n" + er.Message, AppContext.AppTitle);
            }
        }

        public static void SetSysParm(DbTransaction trans,string varId, string parm)
        {
            try
            {
                Server.Model.t_sys_system model = new Server.Model.t_sys_system();

                model.sys_var_id = varId.Trim();
                model.sys_var_value = parm.Trim();
                model.sys_var_name = model.sys_var_id;

                // Inside the caller's transaction, Update runs first and Add runs only when no row
                // changed, which avoids a separate existence query.
                int rows = GlobalVar.bLLSysParm.Update(trans, model);

                if (rows == 0)
                {
                    GlobalVar.bLLSysParm.Add(trans, model);
                }
            }
            catch (Exception er)
            {
                MessageBox.Show("保存参数[" + varId.Trim() + "]值失败！\r\n\r\n" + er.Message, AppContext.AppTitle);
                throw;
            }
        }
        

        public static string GetSysParm(string varId, string defaultValue)
        {
            try
            {
                // A missing row or an empty value falls back to defaultValue. A value of only
                // spaces passes that check and comes back trimmed as "". Example: " 5 " returns
                // "5".
                Server.Model.t_sys_system model = GlobalVar.bLLSysParm.GetModel(varId);
                if (model == null)
                {
                    return defaultValue;
                }

                if (string.IsNullOrEmpty(model.sys_var_value))
                {
                    return defaultValue;
                }

                return model.sys_var_value.Trim();
            }
            catch (Exception er)
            {
                MessageBox.Show("读取参数[" + varId.Trim() + "]值失败！\r\n\r\n" + er.Message, AppContext.AppTitle);
            }
            return defaultValue;
        }

        public static string GetSysParm(DbTransaction trans, string varId, string defaultValue)
        {
            // Unlike the overload above, there is no try/catch, so a database error reaches the
            // caller that holds the transaction.
            Server.Model.t_sys_system model = GlobalVar.bLLSysParm.GetModel(trans, varId);
            if (model == null) 
            {
                return defaultValue;
            }

            if (string.IsNullOrEmpty(model.sys_var_value))
            {
                return defaultValue;
            }

            return model.sys_var_value.Trim();
        }

        /// <summary>
        /// 截断字符串
        /// </summary>
        /// <param name="source">原始字符串</param>
        /// <param name="length">截取的字节个数</param>
        /// <returns>截取后的字符串</returns>
        public static string StringTruncate(string source, int length)
        {
            // Counts bytes in Encoding.Default, the system ANSI code page, not characters. A null
            // or empty source, or a length of 0 or less, gives "".
            if (string.IsNullOrEmpty(source) || length <= 0)
            {
                return "";

            }

            int byteCount = Encoding.Default.GetByteCount(source);
            // Only strictly shorter input is returned unchanged. Example: "abc" with length 5
            // returns here; with length 3 all three bytes are copied, and since the last one is
            // 99, "abc" comes back.
            if (byteCount < length)
            {
                return source;
            }

            byte[] cut = new byte[length];
            byte[] bytes = Encoding.Default.GetBytes(source);
            Array.Copy(bytes, cut, length);
            // A last byte above 127 that leaves the cut short of a whole character is half of a
            // double-byte character, so it is set to 0 and the result then ends in a NUL character.
            if (cut[length - 1] > 127 && !source.StartsWith(Encoding.Default.GetString(cut), StringComparison.Ordinal))
            {
                //如果不能完整截取汉字,设置未知
                cut[length - 1] = 0;
            }

            return Encoding.Default.GetString(cut);
        }

        /// <summary>
        /// 按分隔字符分割的字符串中取出某一部分
        /// </summary>
        /// <param name="source">原始字符串</param>
        /// <param name="split">分隔字符串</param>
        /// <param name="index">取第几个，下标从1开始(1,2,3,4,...N)</param>
        /// <returns>取出的字符串</returns>
        public static string SubStr(string source, string split, int index)
        {
            // ix1 is the search position, ix2 the index of the previous separator (-1 before the
            // first) and count the number of fields closed so far. source must not be null.
            int ix1 = 0;
            int ix2 = -1;
            int count = 0;

            // Each separator found closes a field, and when that field's number equals index the
            // text since the previous separator is returned. Example: "a,b,,c" split on "," has
            // separators at 1, 3 and 4, so index 3 gives "".
            while (true)
            {
                ix1 = source.IndexOf(split, ix1);
                if (ix1 < 0)
                {
                    break;
                }
                else
                {
                    count++;
                    if (index == count)
                    {
                        if (ix2 + 1 == ix1)
                        {
                            return "";
                        }
                        else
                        {
                            return source.Substring(ix2 + 1, ix1 - (ix2 + 1));
                        }
                    }
                    ix2 = ix1;
                    ix1++;
                }
            }

            // The tail after the last separator is one more field: in the example, index 4 returns
            // Substring(5, 1) = "c". An index of 0 or less, or one above the field count, gives
            // "".
            count++;
            if (index == count)
            {
                ix1 = source.Length;
                if (ix2 + 1 == ix1)
                {
                    return "";
                }
                return source.Substring(ix2 + 1, ix1 - (ix2 + 1));
            }

            return "";
        }



        /// <summary>
        /// 转换字符串到 decimal 类型
        /// </summary>
        /// <param name="str">源字符串</param>
        /// <returns>decimal值</returns>
        public static decimal DecParse(string str)
        {
            // These parse helpers return the type's default (0 or false) for null, malformed or
            // out-of-range text, so a real 0 and a failed parse look the same. Parsing uses the
            // current culture.
            decimal d = 0;

            decimal.TryParse(str, out d);

            return d;
        }

        public static long LongParse(string str)
        {
            long d = 0;

            long.TryParse(str, out d);

            return d;
        }

        public static int IntParse(string str)
        {
            int d = 0;

            int.TryParse(str, out d);

            return d;
        }

        public static bool BoolParse(string str)
        {
            // Only "true" or "false", in any letter case, parse, so "1" gives false.
            bool b = false;

            bool.TryParse(str, out b);

            return b;
        }

        /// <summary>
        /// 按产品名查找产品是第几个产品
        /// </summary>
        /// <param name="productName">产品名</param>
        /// <returns>>=0就是第几个</returns>
        public static int FindProductIndex(string productName)
        {
            // Counts DicProducts entries in enumeration order until a key matches, ignoring case.
            // With no match the result equals DicProducts.Count. Example: keys A, B, C give 1 for
            // "b" and 3 for "x".
            int index = 0;
            foreach (KeyValuePair<string, string[]> item in GlobalVar.DicProducts)
            {
                if (item.Key.Equals(productName, StringComparison.CurrentCultureIgnoreCase))
                {
                    break;
                }
                index++;
            }
            return index;
        }


        public static bool ExcuteSetUpSql()
        {
          
            try
            {
                List<string> sqlArray = GetIniSqlArray();
                // An empty list, which includes the case of an absent server_up.ini, counts as
                // success.
                if (sqlArray.Count == 0)
                {
                    return true;
                }

                string errMsg = string.Empty;
                // Files run in listed order and the first failure stops the loop, so the files
                // after it are not run.
                foreach (string sqlFile in sqlArray)
                {
                    if (!ExcuteSqlFile(DALHelper.DbHelper, sqlFile, out errMsg))
                    {
                        MessageBox.Show(errMsg, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n" + ex.Source + "\r\n" + ex.StackTrace, AppContext.AppTitle);
            }
            return false;
        }

        public static List<string> GetIniSqlArray()
        {
             List<string> list = new List<string>();
             try
             {
                 string filePath = Application.StartupPath + "\\"+AppContext.CurrentProductName+"\\server_up.ini";
                 if (File.Exists(filePath))
                 {
                     StreamReader sr = new StreamReader(filePath, Encoding.Default);

                     string line = sr.ReadLine();
                     while (line != null)
                     {
                         // Blank lines are kept. ExcuteSqlFile resolves an empty name to the
                         // folder path itself, which File.Exists rejects, so that entry is skipped
                         // as a success.
                         list.Add(line);
                         line = sr.ReadLine();
                     }

                     sr.Close();
                     sr.Dispose();
                 }
             }
             catch (Exception ex)
             {
                 // A read error is logged, and the lines gathered so far are still returned.
                 WriteLog("读取Sql目录文件失败：" + ex.Message);
             }
             return list;        
        }


        public static bool ExcuteSqlFile(DBHelper db, string fileName, out string errMsg)
        {
            errMsg = string.Empty;
            // Resolved in the same product folder as server_up.ini; a missing file counts as
            // success.
            string filePath = Application.StartupPath + "\\"+AppContext.CurrentProductName + "\\" + fileName;
            StringBuilder scriptBuilder = new StringBuilder();
            try
            {
                if (File.Exists(filePath))
                {
                    using (StreamReader sr = new StreamReader(filePath, System.Text.Encoding.Default))
                    {
                        //读取需要执行的SQL文件;
                        string line = sr.ReadLine();
                        while (line != null)
                        {
                            // Each line is decrypted on its own before any test. Lines that start
                            // with -- after trimming are then dropped, and each kept line is
                            // appended with a leading newline.
                            line = AppContext.DESDecrypt(line);
                            // GO is a batch separator for SQL Server tools, not T-SQL, so a line
                            // reading go in any letter case sends the buffered text as one batch
                            // and is never sent itself. Example: CREATE, GO, INSERT runs the
                            // CREATE at the GO and the INSERT after the loop.
                            if (line.Trim().ToLower().Equals("go"))
                            {
                                db.ExecuteNonQuery(CommandType.Text, scriptBuilder.ToString(), null);
                                scriptBuilder = new StringBuilder();
                            }
                            else
                            {
                                //不是--格式就开始组合SQl
                                if (!line.Trim().StartsWith("--"))
                                {
                                    //增加回车符，确保每行解密后的内容均被识别
                                    scriptBuilder.Append("\n").Append(line);
                                }

                            }
                            line = sr.ReadLine();
                        }

                        // Text after the last GO is sent as a final batch unless it is blank.
                        if (!scriptBuilder.ToString().Trim().Equals(""))
                        {
                            db.ExecuteNonQuery(CommandType.Text, scriptBuilder.ToString(), null);
                        }

                        sr.Close();
                        sr.Dispose();
                    }
                }
                return true;
            }    
            catch (Exception ex)
            {
                // Any failure in reading, decrypting or executing stops the file at that point.
                // The message names the file, is logged and is returned through errMsg.
                errMsg = string.Format("执行Sql文件{0}错误：{1}", fileName, ex.Message);
                WriteLog(errMsg);
            }
            return false;
        }

    }
}
