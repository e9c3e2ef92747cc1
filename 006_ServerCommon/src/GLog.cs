/*
 * Appends timestamped lines to one file per day in the log folder beside the assemblies, opening
 * and closing the file for each message. If anything fails, from a locked file to a full disk, the
 * message is silently lost.
 */
using System;
using System.IO;
using System.Text;

namespace Server.Common
{
    /// <summary>
    /// 日志: 每天一个文件 log\LogyyyyMMdd.txt, 线程安全, 从不抛出异常
    /// </summary>
    public class GLog
    {
        private static readonly object gWriteLogLock = new object();

        public static void WriteLog(string message)
        {
            try
            {
                lock (gWriteLogLock)
                {
                    string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
                    Directory.CreateDirectory(folder);
                    // The clock is read twice, so a line written at midnight can carry the next
                    // day's time in the previous day's file.
                    using (StreamWriter sw = new StreamWriter(Path.Combine(folder, "Log" + DateTime.Now.ToString("yyyyMMdd") + ".txt"), true, Encoding.UTF8))
                    {
                        sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + message);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
