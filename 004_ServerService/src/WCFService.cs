/*
 * Hosts AppService over plain HTTP on the any-address at the given port under /pos. The
 * constructor builds the host, binding, endpoint and behaviors, Start opens the host, and Close
 * shuts it down and drops it, so an instance cannot be started again. OnWriteLog is a static
 * callback that Start and AppService's request logging both invoke without a null check, so it
 * must be assigned before Start.
 */
using System;
using System.Collections.Generic;

using System.Net;
using System.Net.Sockets;

using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;

using Server.Common;

namespace Server.Service
{
    public class WCFService
    {
        private WebServiceHost mHost;

        public delegate void delegateWriteLog(string type,string log);

       
        public static delegateWriteLog OnWriteLog { get; set; }

        public String ServiceAddress = String.Empty;

        public WCFService(int serverPort)
        {
            if (Socket.OSSupportsIPv6)
            {
                // [::0] is the IPv6 any-address; the IPv4 any-address is used only when the OS
                // lacks IPv6 support.
                Uri httpUrl = new Uri("http://" + "[::0]:" + serverPort + "/pos");
                mHost = new WebServiceHost(typeof(AppService), httpUrl);
            }
            else
            {
                Uri httpUrl = new Uri("http://" + "0.0.0.0:" + serverPort + "/pos");
                mHost = new WebServiceHost(typeof(AppService), httpUrl);
            }

            string address = String.Empty;

            //监听地址
            IPHostEntry ipEntry = Dns.GetHostEntry(Dns.GetHostName());
            List<string> ipaddrList = new List<string>();

            foreach (IPAddress item in ipEntry.AddressList)
            {
                if (item.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    ipaddrList.Add(item.ToString());
                }
            }
            // ServiceAddress is the first IPv4 address DNS reports for this machine, or empty if
            // there is none. The host binds to the any-address above, not to this value.
            if (ipaddrList != null && ipaddrList.Count > 0)
            {
                address = ipaddrList[0];

                ServiceAddress = address;
            }

            var httpBinding = new WebHttpBinding();
            httpBinding.Security.Mode = WebHttpSecurityMode.None;
            httpBinding.MaxReceivedMessageSize = Int32.MaxValue; //单次传送的最大数据量
            httpBinding.MaxBufferSize = Int32.MaxValue;//最大缓冲区大小
            httpBinding.MaxBufferPoolSize = Int32.MaxValue;

            // Streamed transfer lets the Stream parameters read large bodies without buffering the
            // whole message. The Int32.MaxValue settings lift the default size limits.
            httpBinding.TransferMode = TransferMode.Streamed;

            mHost.AddServiceEndpoint(typeof(IService), httpBinding, "");


            ServiceThrottlingBehavior throttling = new ServiceThrottlingBehavior() { MaxConcurrentInstances = 1000 };
            mHost.Description.Behaviors.Add(throttling);


            var metadata = mHost.Description.Behaviors.Find<ServiceMetadataBehavior>();
            if (metadata == null)
            {
                metadata = new ServiceMetadataBehavior();
                metadata.HttpGetEnabled = true;
                mHost.Description.Behaviors.Add(metadata);
            }
            else
            {
                metadata.HttpGetEnabled = true;
            }

            if (AppContext.IsDebug)
            {
                int i = 0;
                foreach (var endpoint in mHost.Description.Endpoints)
                {
                    GLog.WriteLog(String.Format("Endpoint {0}", ++i));
                    GLog.WriteLog(String.Format("\tAddress: {0}\n\tBinding: {1}\n\tContract: {2}",
                        endpoint.Address, endpoint.Binding, endpoint.Contract.Name));
                }
            }
        }

        /// <summary>
        /// Each call adds another Opened handler. Errors from Open are logged rather than rethrown,
        /// so Start alone does not show whether the host is listening.
        /// </summary>
        public  void Start()
        {
            mHost.Opened += (delegate(object sender, EventArgs e)
            { 
                OnWriteLog("", "#3 服务启动完成."); 
                GLog.WriteLog("#3 服务启动完成.");
            });

            try
            {
                mHost.Open();
            }
            catch (Exception ex)
            {
                OnWriteLog("", "服务启动失败:" + ex.Message);
                GLog.WriteLog("服务启动失败:" + ex.ToString());
            }
        }

        public void Close()
        {
            try
            {
                if (mHost != null)
                    mHost.Close();
                mHost = null;
            }
            catch 
            {
            }
        }

    }
}
