/*
 * Program-wide context shared by the service, the business layer and the host program: the
 * settings kept in the program's config file (Server.exe.config beside the assemblies), the
 * current product, the password encodings and the database connection built from the settings.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Server.PetaPoco;

namespace Server.Common
{
    /// <summary>
    /// All members are static; settings access goes through ConfigLock, so reads and saves from
    /// different threads don't interleave on the config file.
    /// </summary>
    public class AppContext
    {
        public static string AppTitle = "POS后台服务";

        public static bool IsDebug = false;

        public static bool IsLog = true;

        /// <summary>
        /// Eight ASCII bytes, the 64-bit size DES needs; the same bytes serve as both key and IV in
        /// the two methods below.
        /// </summary>
        private static readonly byte[] DesKey = Encoding.ASCII.GetBytes("PosSvr#1");

        private static readonly object ConfigLock = new object();

        /// <summary>
        /// 程序编译日期
        /// </summary>
        public static string BuildDate
        {
            // Taken from the assembly file's last write time, so copying or rewriting the file
            // changes the date shown.
            get { return File.GetLastWriteTime(typeof(AppContext).Assembly.Location).ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// 当前产品名(小写)
        /// </summary>
        public static string CurrentProductName
        {
            get
            {
                string name = GetConfigValue("ProductName", "").Trim().ToLower();
                // A missing or blank ProductName falls back to the enum's only name in lower case,
                // and " TALROREX5 " gives "talrorex5".
                return name == "" ? enumProductVersion.TALROREX5.ToString().ToLower() : name;
            }
        }

        /// <summary>
        /// 当前产品版本, 产品名不认识时为 null
        /// </summary>
        public static enumProductVersion? CurrentProductVer
        {
            get
            {
                enumProductVersion ver;
                // Enum.TryParse also accepts numeric text: "0" gives TALROREX5, while "7" parses
                // to an undefined value that IsDefined rejects, so the result is null.
                if (Enum.TryParse(CurrentProductName, true, out ver) && Enum.IsDefined(typeof(enumProductVersion), ver))
                {
                    return ver;
                }
                return null;
            }
        }

        private static Configuration OpenConfig()
        {
            // OpenExeConfiguration appends ".config" to the path given, and a fresh read on each
            // call means edits made on disk are seen without a restart.
            return ConfigurationManager.OpenExeConfiguration(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server.exe"));
        }

        public static string GetConfigValue(string key, string defaultValue)
        {
            lock (ConfigLock)
            {
                KeyValueConfigurationElement item = OpenConfig().AppSettings.Settings[key];
                // A missing key or a null value gives the default, but an empty value comes back
                // as empty.
                return item == null || item.Value == null ? defaultValue : item.Value;
            }
        }

        public static void SaveConfigValue(string key, string value)
        {
            lock (ConfigLock)
            {
                Configuration config = OpenConfig();
                if (config.AppSettings.Settings[key] == null)
                {
                    config.AppSettings.Settings.Add(key, value);
                }
                else
                {
                    config.AppSettings.Settings[key].Value = value;
                }
                // Modified mode writes only the changed settings; the next GetConfigValue reopens
                // the file and sees the new value.
                config.Save(ConfigurationSaveMode.Modified);
            }
        }

        public static string DESEncrypt(string text)
        {
            // DESCryptoServiceProvider defaults apply (CBC mode, PKCS7 padding): 5 UTF-8 bytes pad
            // to one 8-byte block, which is 12 Base64 characters. Null text throws in GetBytes.
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (ICryptoTransform enc = des.CreateEncryptor(DesKey, DesKey))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string DESDecrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                // An unset DbPass gives an empty password. Text that isn't Base64, or wasn't
                // produced by DESEncrypt, throws, and GetConnectString lets that exception
                // through.
                return string.Empty;
            }
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (ICryptoTransform dec = des.CreateDecryptor(DesKey, DesKey))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// 操作员密码编码: 数据库里存的就是这个值
        /// </summary>
        public static string PbEncrypt(string password)
        {
            using (MD5 md5 = MD5.Create())
            {
                // The result is 32 uppercase hex characters with the dashes of BitConverter
                // removed; a null password hashes the same as an empty one.
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(password ?? ""))).Replace("-", "");
            }
        }

        public static string GetConnectString()
        {
            string server = GetConfigValue("DbServer", "").Trim();
            string port = GetConfigValue("DbServerPort", "").Trim();
            if (port != "")
            {
                // SQL Server's host,port form: DbServer "db01" with DbServerPort "1433" becomes
                // "db01,1433".
                server = server + "," + port;
            }
            return BuildConnectString(server, GetConfigValue("DbName", "").Trim(), GetConfigValue("DbUser", "").Trim(), DESDecrypt(GetConfigValue("DbPass", "").Trim()));
        }

        /// <summary>
        /// The connection string for the given server ("host" or "host,port"), database and login; the
        /// settings dialog tests its fields with the same string.
        /// </summary>
        public static string BuildConnectString(string server, string dbName, string user, string password)
        {
            // Connect Timeout is 10 seconds, and the Application Name and Workstation ID fields
            // identify these sessions on the server.
            return string.Format("Data Source={0};Initial Catalog={1};Persist Security Info=True;User ID={2};Password={3};Connect Timeout=10;Application Name={4};Workstation ID={5}",
                server, dbName, user, password, "iPadTcpServer", Dns.GetHostName());
        }

        public static Database GetConnect()
        {
            // Each call builds a new Database from the settings as they are on disk at that
            // moment.
            return new Database(GetConnectString());
        }
    }
}
