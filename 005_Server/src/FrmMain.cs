/*
 * The main window: on first show it opens the database from the saved settings (the settings
 * dialog when it can't), runs the product's upgrade scripts, loads the model and controller
 * assemblies for the dispatcher and starts the service on ListenPort, showing its log lines.
 * The menu opens the database and port dialogs; the service is closed with the window.
 */
namespace Server
{
    using Server.Common;
    using Server.Service;
    using System;
    using System.Reflection;
    using System.Windows.Forms;

    public class FrmMain : Form
    {
        private TextBox txtLog;
        private WCFService service;

        public FrmMain()
        {
            MenuStrip menu = new MenuStrip();
            menu.Items.Add("数据库设置", null, (s, e) => { using (FrmDB frm = new FrmDB()) frm.ShowDialog(this); });
            menu.Items.Add("端口设置", null, (s, e) => { using (FrmResetPort frm = new FrmResetPort(ListenPort)) frm.ShowDialog(this); });
            this.txtLog = new TextBox() { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            base.Controls.Add(this.txtLog);
            base.Controls.Add(menu);
            base.MainMenuStrip = menu;
            base.ClientSize = new System.Drawing.Size(640, 400);
            this.Text = AppContext.AppTitle;
            base.Shown += (s, e) => StartService();
            base.FormClosed += (s, e) => { if (service != null) service.Close(); Gfunc.DbClose(); };
        }

        private static int ListenPort
        {
            get { return SIString.TryInt(AppContext.GetConfigValue("ListenPort", "8090")); }
        }

        private void StartService()
        {
            Gfunc.DbOpen();
            if (!Gfunc.DbIsOpen())
            {
                using (FrmDB frm = new FrmDB() { IsStartApp = true })
                {
                    if (frm.ShowDialog(this) == DialogResult.Yes)
                    {
                        Gfunc.DbOpen();
                    }
                }
            }
            if (Gfunc.DbIsOpen())
            {
                Gfunc.ExcuteSetUpSql();
            }
            Assembly.Load("Server.Model");
            Assembly.Load("Server.Controllers");
            AppService.Init();
            WCFService.OnWriteLog = WriteLog;
            service = new WCFService(ListenPort);
            service.Start();
        }

        private void WriteLog(string type, string log)
        {
            string line = DateTime.Now.ToString("HH:mm:ss") + " " + type + " " + log + Environment.NewLine;
            if (this.txtLog.InvokeRequired)
            {
                this.txtLog.BeginInvoke(new Action(() => this.txtLog.AppendText(line)));
            }
            else
            {
                this.txtLog.AppendText(line);
            }
        }
    }
}
