/*
 * Process-wide static state: the system-parameter object that Gfunc reads and writes, the product
 * table that FindProductIndex scans, and a connection string.
 */
using System.Collections.Generic;

namespace Server
{
    public class GlobalVar
    {
        public GlobalVar()
        {

        }

        public static readonly Server.BLL.t_sys_system bLLSysParm = new Server.BLL.t_sys_system();

        public static Dictionary<string, string[]> DicProducts = new Dictionary<string, string[]>();

        public static string CurrentConnectStr = "";
    }
}
