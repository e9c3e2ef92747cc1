/*
 * Startup order matters here: the two Application settings must be applied before any form exists,
 * so they come before FrmMain is built. Application.Run then blocks until the main window closes.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Server
{
    static class Program
    {
        /// <summary>
        /// 程序入口: 建日志目录, 登记产品, 打开主窗口
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "log"));
            GlobalVar.DicProducts["talrorex5"] = new string[] { "talrorex5", "talrorex5" };
            Application.Run(new FrmMain());
        }
    }
}
