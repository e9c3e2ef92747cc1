/*
 * Test helpers: starts the SQL Server stand-in (stubs/SqlServer) on a free port with a fresh data
 * folder, points the program's saved settings at it, leaves an upgrade script for the start to
 * run, and starts the program itself (Server.exe beside the tests, under Mono, on the display of
 * xvfb-run) listening on another free port.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Server.Common;
using Server.Service;
using Xunit;

namespace Server.Tests
{
    /// <summary>
    /// xUnit builds one instance for the "server" collection: the constructor starts both processes
    /// and waits until the program is up, Dispose kills them, and tests in between reach the
    /// program through Send and Call and the database through Sql.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public const string DbPassword = "pos123";
        /// <summary>
        /// Field initialisers run before the constructor body, so both ports are already chosen
        /// when the stub is started and the settings are saved.
        /// </summary>
        public readonly int DbPort = FreePort();
        public readonly int HttpPort = FreePort();
        public readonly string BaseUrl;
        private readonly Process stub;
        private readonly Process program;
        /// <summary>
        /// Trimmed and re-suffixed so Home always ends in exactly one slash, which the string
        /// concatenations below rely on.
        /// </summary>
        public static readonly string Home = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        /// <summary>
        /// Recomputed on every read, so the date part follows the clock at the moment of each call.
        /// </summary>
        public static string TodayLog { get { return Home + "log/Log" + DateTime.Now.ToString("yyyyMMdd") + ".txt"; } }

        public ServerFixture()
        {
            // Walks up parent folders from the test output until it finds the one holding
            // Server.sln, then looks for the stub build under it.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Server.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            // Several build configurations may exist under bin, so the most recently written
            // SqlServerStub.dll is used; First throws if there is none.
            string stubDll = Directory.GetFiles(Path.Combine(root, "stubs", "SqlServer", "bin"), "SqlServerStub.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTime).First();
            // A new random folder each run, so the stub starts with no data from earlier runs.
            string data = Path.Combine(Path.GetTempPath(), "sqlstub-" + Guid.NewGuid().ToString("N"));
            stub = Process.Start(new ProcessStartInfo("dotnet", string.Format("\"{0}\" --port {1} --data \"{2}\" --password {3}", stubDll, DbPort, data, DbPassword))
            {
                UseShellExecute = false, RedirectStandardOutput = true,
            });
            // Waits for the stub's first output line as a sign that it is ready; the text itself
            // is ignored.
            stub.StandardOutput.ReadLine();
            // Saved before the program is started so that it reads these values when it starts.
            SaveDbSettings(DbPassword);
            // As Program.Main does before the windows open.
            GlobalVar.DicProducts["talrorex5"] = new string[] { "talrorex5", "talrorex5" };
            AppContext.SaveConfigValue("ProductName", "talrorex5");
            AppContext.SaveConfigValue("ListenPort", HttpPort.ToString());
            Directory.CreateDirectory(Home + "talrorex5");
            // Names up1.sql as the upgrade script to run at start; the script adds an 'up_test'
            // row to t_sys_system with the value 'ran'.
            File.WriteAllText(Home + "talrorex5/server_up.ini", "up1.sql\n");
            // Each line is stored DES-encrypted with the program's own helper; the lone "go" line
            // splits the script into two batches.
            File.WriteAllLines(Home + "talrorex5/up1.sql", new[] {
                "delete from t_sys_system where sys_var_id='up_test'", "go",
                "insert into t_sys_system(sys_var_id, sys_var_value) values('up_test', 'ran')" }.Select(AppContext.DESEncrypt));
            // Only log text written after this offset counts, so a start line left in today's log
            // by an earlier run cannot end the wait.
            long logStart = File.Exists(TodayLog) ? new FileInfo(TodayLog).Length : 0;
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Home + "Server.exe\"") { UseShellExecute = false };
            // MONO_IOMAP=all makes Mono match file paths without regard to case and accept
            // backslash separators.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            program = Process.Start(start);
            BaseUrl = "http://127.0.0.1:" + HttpPort + "/pos/";
            // Polls every 200 ms for the start-complete line; after 90 seconds, or if the program
            // exits first, it throws with the new log text attached.
            for (DateTime limit = DateTime.Now.AddSeconds(90); !NewLogText(logStart).Contains("#3 服务启动完成."); Thread.Sleep(200))
            {
                if (DateTime.Now > limit || program.HasExited) throw new InvalidOperationException("the program did not start: " + NewLogText(logStart));
            }
        }

        private static string NewLogText(long from)
        {
            if (!File.Exists(TodayLog)) return "";
            // FileShare.ReadWrite lets the file be opened while the program still holds it open
            // for writing.
            using (FileStream fs = new FileStream(TodayLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // If the file is now shorter than the offset, reading starts at its end and
                // returns nothing.
                fs.Position = Math.Min(from, fs.Length);
                return new StreamReader(fs, Encoding.UTF8).ReadToEnd();
            }
        }

        /// <summary>
        /// Public so a test can save a different password; the value is stored DES-encrypted, and
        /// the other values point the program at the stub.
        /// </summary>
        public void SaveDbSettings(string password)
        {
            AppContext.SaveConfigValue("DbServer", "127.0.0.1");
            AppContext.SaveConfigValue("DbServerPort", DbPort.ToString());
            AppContext.SaveConfigValue("DbName", "talrorex5");
            AppContext.SaveConfigValue("DbUser", "sa");
            AppContext.SaveConfigValue("DbPass", AppContext.DESEncrypt(password));
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port; the listener is stopped at once,
            // so the port is free only at that moment.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Uses a new HttpClient per call and blocks on Result; error status codes come back in the
        /// response and are not thrown.
        /// </summary>
        public HttpResponseMessage Send(HttpMethod method, string path, string body = null)
        {
            using (HttpClient client = new HttpClient())
            {
                HttpRequestMessage request = new HttpRequestMessage(method, BaseUrl + path);
                if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "text/plain");
                return client.SendAsync(request).Result;
            }
        }

        /// <summary>Calls an action the way a POS device does, and reads the JSON answer.</summary>
        public Dictionary<string, object> Call(string className, string action, string model, object data, string branchNo = "0001")
        {
            // The body a device sends: branch number, a fixed device id "dev1" and the action's
            // data.
            string body = new JavaScriptSerializer().Serialize(new { BranchNo = branchNo, DeviceId = "dev1", Data = data });
            // The route is call/1001/{class}/{action}/{model}; the answer is read as text whatever
            // its status code.
            string text = Send(HttpMethod.Post, "call/1001/" + className + "/" + action + "/" + model, body).Content.ReadAsStringAsync().Result;
            // The cast throws if the answer is not a JSON object.
            return (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(text);
        }

        /// <summary>Runs SQL on the stand-in directly, to put in or read back what a test needs.</summary>
        public object Sql(string sql, params object[] args)
        {
            // Connects as sa with the same password the stub was started with.
            using (SqlConnection c = new SqlConnection("Data Source=127.0.0.1," + DbPort + ";Initial Catalog=talrorex5;User ID=sa;Password=" + DbPassword))
            using (SqlCommand cmd = new SqlCommand(sql, c))
            {
                c.Open();
                // Arguments bind by position to @0, @1 and so on; a null argument is sent as
                // DBNull.
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@" + i, args[i] ?? DBNull.Value);
                // Returns the first column of the first row, or null when there are no rows.
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the process has already exited; that case
            // is ignored.
            try { program.Kill(); } catch (InvalidOperationException) { }
            try { stub.Kill(); } catch (InvalidOperationException) { }
        }
    }

    /// <summary>Reading the JSON answers the tests get back.</summary>
    public static class Json
    {
        public static Dictionary<string, object> D(object o) { return (Dictionary<string, object>)o; }

        /// <summary>
        /// Works for any enumerable, such as the object[] the serializer produces for JSON arrays.
        /// </summary>
        public static object[] L(object o) { return ((System.Collections.IEnumerable)o).Cast<object>().ToArray(); }

        /// <summary>
        /// Casts each element of a JSON array to a dictionary, so every row must be a JSON object.
        /// </summary>
        public static Dictionary<string, object>[] Rows(object o) { return L(o).Select(D).ToArray(); }

        /// <summary>Asserts Code 0, showing the answer's message when it is not.</summary>
        public static Dictionary<string, object> Ok(Dictionary<string, object> answer)
        {
            // 0.Equals matches only a boxed int 0, the type the serializer gives for small whole
            // numbers.
            Assert.True(0.Equals(answer["Code"]), (string)answer["Message"]);
            return answer;
        }

        public static Dictionary<string, object> OkData(Dictionary<string, object> answer) { return D(Ok(answer)["Data"]); }
    }

    /// <summary>
    /// Ties the name "server" to ServerFixture so every class marked [Collection("server")] gets
    /// the same instance.
    /// </summary>
    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }

    /// <summary>Runs window code on the test thread; message boxes it opens are read and closed, and so is a database settings dialog.</summary>
    public static class Ui
    {
        /// <summary>
        /// Timer ticks only while messages are pumped, that is inside a modal dialog body opens or
        /// in the DoEvents loop below; without until, Run returns as soon as body does, otherwise
        /// it waits up to 30 seconds for until to be true.
        /// </summary>
        public static List<string> Run(Action body, Func<bool> until = null)
        {
            List<string> messages = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Message boxes are found by their form type name and their text is read from
                    // the private msgbox_text field; ToList copies the list because closing a form
                    // changes OpenForms.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        messages.Add((string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f));
                        f.Close();
                    }
                    foreach (FrmDB f in Application.OpenForms.OfType<FrmDB>().ToList())
                    {
                        // Stands for the closed settings dialog in the returned list, so a test
                        // can assert that it opened.
                        messages.Add("FrmDB");
                        f.Close();
                    }
                };
                timer.Start();
                body();
                DateTime limit = DateTime.Now.AddSeconds(30);
                while (until != null && !until() && DateTime.Now < limit)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
            return messages;
        }

        public static object Invoke(object target, string method, params object[] args)
        {
            // Matches public or non-public instance methods by name; a name with several overloads
            // makes GetMethod throw.
            return target.GetType().GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            // Looks only at non-public instance fields, so a public field or a wrong name gives
            // null from GetField and then throws.
            return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(target);
        }
    }
}
