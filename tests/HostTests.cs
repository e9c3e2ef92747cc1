/*
 * Runs the server's Windows Forms host inside the test process: the main window's start-up and the
 * database and port settings dialogs. Dialogs are driven through Ui helpers that reach private
 * controls and handlers by name. The tests check the list of strings Ui.Run returns, which holds
 * the messages shown and, as the start test shows, the name of a form opened. Settings go through
 * AppContext config values shared with the other test classes, and each test that changes one sets
 * it back in finally. StartWindow runs FrmMain on its own thread and reports the messages, the log
 * text and whether the port is in use.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Server.Common;
using Xunit;

namespace Server.Tests
{
    /// <summary>The host program: its start and its two dialogs.</summary>
    [Collection("server")]
    public class HostTests
    {
        /// <summary>
        /// Shared fixture from the "server" collection, giving the database port and password the
        /// dialogs are checked against.
        /// </summary>
        private readonly ServerFixture server;

        public HostTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void Start_OpensDatabase_RunsUpgradeScripts_AndShowsServiceLog()
        {
            // The fixture started Server.exe, which ran talrorex5/server_up.ini's script.
            Assert.Equal("ran", server.Sql("select sys_var_value from t_sys_system where sys_var_id='up_test'"));

            // StartWindow first saves a free port as ListenPort, so the window's service binds a
            // port no other listener holds.
            var run = StartWindow();
            // No messages means the database opened without an error dialog.
            Assert.Empty(run.Messages);
            Assert.Contains("#3 服务启动完成.", run.Log);
            // True means the port was found in use, that is, the started service was listening on
            // it.
            Assert.True(run.Listening);
        }

        [Fact]
        public void Start_WhenDatabaseCannotOpen_ShowsError_OpensSettings_AndStillStartsService()
        {
            // A wrong saved database password makes the open at start-up fail with SQL Server's
            // login error for sa.
            server.SaveDbSettings("wrong");
            try
            {
                var run = StartWindow();
                // The error comes first, then FrmDB is opened for the settings, and the service
                // still logs its start line.
                Assert.Contains("Login failed for user 'sa'", run.Messages[0]);
                Assert.Equal("FrmDB", run.Messages[1]);
                Assert.Contains("#3 服务启动完成.", run.Log);
            }
            finally
            {
                // Restored in finally so later tests open the database again.
                server.SaveDbSettings(ServerFixture.DbPassword);
            }
        }

        /// <summary>Opens the main window on a free port and waits for the service's start line.</summary>
        private static StartRun StartWindow()
        {
            // Saved to ListenPort before FrmMain is created, so the window's service reads this
            // port.
            int port = ServerFixture.FreePort();
            AppContext.SaveConfigValue("ListenPort", port.ToString());
            StartRun result = new StartRun();
            // Its own thread: closing the service leaves Mono's ambient-transaction state behind on it.
            Thread window = new Thread(() =>
            {
                FrmMain main = new FrmMain();
                TextBox log = Ui.Field<TextBox>(main, "txtLog");
                // Ui.Run shows the window and returns once the log holds the service's start line;
                // what it collected until then is taken as the start-up messages.
                result.Messages = Ui.Run(() => main.Show(), () => log.Text.Contains("#3 服务启动完成."));
                result.Log = log.Text;
                // Checked before Close, while the service is still up.
                result.Listening = Server.Common.Gfunc.IsPortOccuped(port);
                main.Close();
            });
            window.Start();
            // Join waits for the thread, so result is fully filled before it is returned.
            window.Join();
            return result;
        }

        /// <summary>
        /// Carries results out of the window thread; its fields are read only after Join.
        /// </summary>
        private class StartRun
        {
            public System.Collections.Generic.List<string> Messages;
            public string Log;
            public bool Listening;
        }

        [Fact]
        public void DatabaseSettings_TestsConnection_RefusesEmptyName_AndSaves()
        {
            // The whole dialog script runs in one Ui.Run and its messages are checked afterwards
            // by position, so adding a step shifts every index.
            FrmDB frm = new FrmDB();
            TextBox pwd = Ui.Field<TextBox>(frm, "tBxPwd"), db = Ui.Field<TextBox>(frm, "tBxDB");
            var messages = Ui.Run(() =>
            {
                Ui.Invoke(frm, "FrmDB_Load", null, EventArgs.Empty);
                // FrmDB_Load fills the fields from the saved settings, which the fixture set to
                // its own database password and port.
                Assert.Equal(ServerFixture.DbPassword, pwd.Text);
                Assert.Equal(server.DbPort, (int)Ui.Field<NumericUpDown>(frm, "txtServerPort").Value);
                // The right password gives messages[0]; after the change below, the wrong one
                // gives messages[1].
                Ui.Invoke(frm, "btnCheck_Click", null, EventArgs.Empty);
                pwd.Text = "wrong";
                Ui.Invoke(frm, "btnCheck_Click", null, EventArgs.Empty);
                // An empty database name is refused with messages[2] when OK is pressed.
                db.Text = "";
                Ui.Invoke(frm, "btnOK_Click", null, EventArgs.Empty);
                db.Text = "talrorex5";
                pwd.Text = "saved-by-form";
                // A name again but still the wrong password: OK produces messages[3] and
                // messages[4].
                Ui.Invoke(frm, "btnOK_Click", null, EventArgs.Empty);
            });
            Assert.Equal("连接成功！", messages[0]);
            Assert.Contains("Login failed for user 'sa'", messages[1]);
            Assert.Equal("数据库没有设置，请检查！", messages[2]);
            Assert.Equal("数据库连接参数有误，请重新设置。", messages[3]);
            // The wrong password is refused by the server, so nothing is saved.
            Assert.Contains("Login failed", messages[4]);
            // DbPass is stored DES-encrypted; decrypting it shows the fixture's password is still
            // the saved one.
            Assert.Equal(ServerFixture.DbPassword, AppContext.DESDecrypt(AppContext.GetConfigValue("DbPass", "")));

            pwd.Text = ServerFixture.DbPassword;
            // The saved name was another database's, so the branch chosen for it is cleared.
            AppContext.SaveConfigValue("DbName", "other");
            AppContext.SaveConfigValue("Branchno", "0001");
            // This OK succeeds, because the password field holds the right value again and the
            // name in the field differs from the saved "other", so Branchno is emptied.
            messages = Ui.Run(() => Ui.Invoke(frm, "btnOK_Click", null, EventArgs.Empty));
            Assert.Equal("", AppContext.GetConfigValue("Branchno", "none"));
            Assert.Equal(new[] { "保存成功,重启服务生效！" }, messages);
            // The connection string is built from the saved host and port in SQL Server's
            // host,port form.
            Assert.Contains("Data Source=127.0.0.1," + server.DbPort + ";", AppContext.GetConnectString());
            // Yes is the dialog result a successful save leaves.
            Assert.Equal(DialogResult.Yes, frm.DialogResult);
        }

        [Fact]
        public void PortSettings_RefusesPortInUse_AndSavesFreePort()
        {
            // Holds a port open so the dialog has an occupied port to refuse.
            TcpListener busy = new TcpListener(IPAddress.Any, ServerFixture.FreePort());
            busy.Start();
            try
            {
                int current = 8090, free = ServerFixture.FreePort(), taken = ((IPEndPoint)busy.LocalEndpoint).Port;
                FrmResetPort frm = new FrmResetPort(current);
                NumericUpDown nud = Ui.Field<NumericUpDown>(frm, "nudPort");
                var messages = Ui.Run(() =>
                {
                    // A port in use is refused as soon as it is set: the control falls back to the
                    // current 8090 and one message names the taken port.
                    nud.Value = taken;
                    Assert.Equal(current, (int)nud.Value);
                    nud.Value = free;
                    // OK saves the free port as ListenPort.
                    Ui.Invoke(frm, "btnOK_Click", null, EventArgs.Empty);
                });
                Assert.Equal(new[] { "当前端口[" + taken + "]被占用，请重设！" }, messages);
                Assert.Equal(free.ToString(), AppContext.GetConfigValue("ListenPort", ""));

                // A typed port above the highest TCP port is brought down to it.
                FrmResetPort high = new FrmResetPort(current);
                NumericUpDown highNud = Ui.Field<NumericUpDown>(high, "nudPort");
                Ui.Run(() =>
                {
                    // Typing 70000 and running the control's ValidateEditText clamps the value to
                    // the control's maximum, so OK then saves 65535.
                    highNud.Text = "70000";
                    Ui.Invoke(highNud, "ValidateEditText");
                    Ui.Invoke(high, "btnOK_Click", null, EventArgs.Empty);
                });
                Assert.Equal("65535", AppContext.GetConfigValue("ListenPort", ""));
            }
            finally
            {
                // Stopped in finally so the port is released even when an assertion fails.
                busy.Stop();
            }
        }
    }
}
