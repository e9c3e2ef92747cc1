/*
 * Declares the HTTP routes that the host exposes. An operation's Stream parameter receives the raw
 * request body, and each operation returns a Stream, so replies bypass message formatting. The
 * three call routes are told apart by their number of segments after call: two, three or four.
 */
using System;

using System.IO;

using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization.Json;



namespace Server.Service
{
    [ServiceContract]
    public interface IService
    {

        /// <summary>
        /// 获取当前网络是否正常
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,Method = "*", RequestFormat = WebMessageFormat.Json, UriTemplate = "test")]
        Stream Test();

        /// <summary>
        /// WebInvoke defaults to POST. The body arrives as inputStream, and the name comes from the
        /// last path segment.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "Upload/{fileName}")]
        Stream WebUpload(Stream inputStream, string fileName);

        /// <summary>
        /// With no UriTemplate, the route is the operation name with fileName taken from the query
        /// string, as in GetApk?fileName=x.
        /// </summary>
        [OperationContract]
        [WebGet]
        Stream GetApk(string fileName);

        // 获取文件
        [OperationContract]
        [WebGet(UriTemplate = "/{fileName}/{md5}")]
        Stream GetFile(string fileName, string md5);


        /// <summary>
        /// 该方法兼容有操作员的写法
        /// </summary>
        /// <param name="inputStream"></param>
        /// <param name="operid"></param>
        /// <param name="className"></param>
        /// <param name="actionName"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "call/{operid}/{className}/{actionName}")]
        Stream WebCall(Stream inputStream, string operid, string className, string actionName);

        [OperationContract]
        [WebInvoke(UriTemplate = "call/{operid}/{className}/{actionName}/{parmname}")]
        Stream WebApi(Stream inputStream, string operid, string className, string actionName, string parmname);


        /// <summary>
        /// post 请求
        /// </summary>
        /// <param name="inputStream"></param>
        /// <param name="className"></param>
        /// <param name="actionName"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "call/{className}/{actionName}")]
        Stream ReportPrinter(Stream inputStream, string className, string actionName);
    }
}
