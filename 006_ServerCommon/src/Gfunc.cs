/*
 * Tells whether a TCP port already has a listener on any local address, from the IP stack's table
 * of active listeners.
 */
using System.Linq;
using System.Net.NetworkInformation;

namespace Server.Common
{
    public class Gfunc
    {
        /// <summary>
        /// 端口是否已被监听
        /// </summary>
        public static bool IsPortOccuped(int port)
        {
            return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(p => p.Port == port);
        }
    }
}
