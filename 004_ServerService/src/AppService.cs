/*
 * Serves the HTTP operations of the service contract: a reachability check, a raw-body upload into
 * the log folder, downloads from the AppUpgrade and image folders, and a generic dispatcher that
 * turns a posted JSON body into a call on a controller method. Init must run first, because it
 * stores the model and controller assemblies in static fields that WebWorkCall reads. WebCall,
 * WebApi and ReportPrinter capture the client address and web context and then hand off to
 * WebWorkCall. WebWorkCall picks a request type, deserializes the body, invokes the action by
 * reflection and returns its string result as UTF-8 bytes.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.ServiceModel;
using System.Text;

using Server.Model;

using Server.Common;
using System.Runtime.InteropServices;
namespace Server.Service
{
    public class AppService : IService
    {

        private static readonly string GS_MODELDll = "Server.Model.dll";
        private static readonly string GS_CONTROLLERSDll = "Server.Controllers.dll";
        /// <summary>
        /// These fields are static, so the assemblies one Init call finds are shared by every
        /// AppService instance. Both stay null until Init finds them.
        /// </summary>
        private static Assembly mAssemblyModel = null;
        private static Assembly mAssemblyControllers = null;

        /// <summary>
        /// Callers pass the first element of a byte array by ref so the native side gets a pointer
        /// to the buffer. destLen goes in as the destination capacity and comes back as the number
        /// of bytes written, and the int result is zlib's status code.
        /// </summary>
        [DllImport("zlibwapi.dll", EntryPoint = "compress")]
        public static extern int compress(ref byte dest, ref UInt32 destLen, ref byte source, UInt32 sourceLen);

        [DllImport("zlibwapi.dll", EntryPoint = "uncompress")]
        public static extern int uncompress(ref byte dest, ref UInt32 destLen, ref byte source, UInt32 sourceLen);

        /// <summary>
        /// Only assemblies already loaded into the AppDomain are matched, comparing their manifest
        /// file names without regard to case. The early return tests only the controller field, so
        /// once that assembly has been found, later calls do not scan again for the model assembly.
        /// </summary>
        public static void Init()
        {
            if (mAssemblyControllers != null)
                return;

            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.ManifestModule.Name.Equals(GS_MODELDll, StringComparison.CurrentCultureIgnoreCase))
                {
                    mAssemblyModel = a;
                }
                else if (a.ManifestModule.Name.Equals(GS_CONTROLLERSDll, StringComparison.CurrentCultureIgnoreCase))
                {
                    mAssemblyControllers = a;
                }
            }
        }

        /// <summary>
        /// The reply carries Code 0 and the caller's address. If reading the remote endpoint
        /// property throws, the address part stays empty.
        /// </summary>
        public Stream Test()
        {
            string ip = string.Empty;
            try
            {
                ip = ((RemoteEndpointMessageProperty)OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name]).Address;
            }
            catch
            {

            }
            Response<DefaultResponse> response = new Response<DefaultResponse>() { Code=0,Message="欢迎访问:"+ip };

            WebOperationContext.Current.OutgoingResponse.ContentType = "application/json;charset=utf-8";
            

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Response<DefaultResponse>));  //json序列化对象
            MemoryStream stream = new MemoryStream();  //json序列化内存流
            serializer.WriteObject(stream, response);
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// The whole body is saved as a 14-digit yyyyMMddHHmmss timestamp, an underscore and the
        /// given name, and the reply is JSON SUCCESS or FAILED. Any exception, including a missing
        /// log directory, gives FAILED with its message. File.Create truncates, so two uploads with
        /// the same name in the same second keep only the later one.
        /// </summary>
        public Stream WebUpload(Stream inputStream, string fileName)
        {
            Response<DefaultResponse> response = new Response<DefaultResponse>() { Code=Codes.FAILED};
            try
            {

                string root = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase,"log");
                
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json;charset=utf-8";
                byte[] conByte =inputStream.ReadBytes();

                string logFolder = root;
                root = root + "\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + fileName;
                // The name may contain separators or .. segments, so the normalized result must
                // still lie under the log folder. Otherwise the throw becomes a FAILED reply.
                if (!IsInFolder(logFolder, root))
                {
                    throw new ApplicationException("文件名无效");
                }
                using (FileStream fs = File.Create(root))
                {
                    BinaryWriter sw = new BinaryWriter(fs);
                    sw.Write(conByte);
                    sw.Flush();
                    sw.Close();
                    fs.Close();
                }

                response.Code = Codes.SUCCESS;


            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
            }
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Response<DefaultResponse>));  //json序列化对象
            MemoryStream stream = new MemoryStream();  //json序列化内存流
            serializer.WriteObject(stream, response);
            stream.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// The client always sees the download as POS.apk, whatever fileName was. A path outside
        /// AppUpgrade or a missing file gives 404 with an empty body.
        /// </summary>
        public Stream GetApk(string fileName)
        {
            
            string filePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"AppUpgrade\\" + fileName;
            if (IsInFolder(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "AppUpgrade", filePath) && File.Exists(filePath))
            {
                byte[] bytes = File.ReadAllBytes(filePath);
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/octet-stream";
                WebOperationContext.Current.OutgoingResponse.ContentLength = bytes.Length;
                WebOperationContext.Current.OutgoingResponse.Headers.Add("Content-Disposition", "attachment; filename=POS.apk");
                return new MemoryStream(bytes);
            }
            WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.NotFound;
            return new MemoryStream(new byte[0]);
        }

        public Stream GetFile(string fileName, string md5)
        {
            // .jpg is appended, so fileName "A01" maps to A01.jpg in that folder.
            string filePath = AppDomain.CurrentDomain.BaseDirectory + "商品图片\\" + fileName + ".jpg";
            if (IsInFolder(AppDomain.CurrentDomain.BaseDirectory + "商品图片", filePath) && File.Exists(filePath))
            {
                WebOperationContext.Current.OutgoingResponse.ContentType = "image/jpeg";
                try
                {
                    using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // If the client's md5 matches MD5Helper's hash of the file, ignoring case,
                        // the reply is 304 with no body. A failure while hashing is swallowed and
                        // the full image is sent with 200, which reopens the file.
                        if (MD5Helper.CreateMD5(fs).Equals(md5, StringComparison.InvariantCultureIgnoreCase))
                        {
                            WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.NotModified;
                            return new MemoryStream(new byte[0]);
                        }
                    }
                }
                catch
                {

                }

                WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.OK;
                return new MemoryStream(File.ReadAllBytes(filePath));

            }
            WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.NotFound;

            return new MemoryStream(new byte[0]);
        }

        /// <summary>
        /// parmname stays null here, so WebWorkCall derives the request type from the class and
        /// action names.
        /// </summary>
        public Stream WebCall(Stream inputStream, string operid, string className, string actionName)
        {
            string parmname = null;
            string ip = string.Empty;
            try
            {
                ip = ((RemoteEndpointMessageProperty)OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name]).Address;
            }
            catch
            {

            }
            WebOperationContext wctx = WebOperationContext.Current;
            return WebWorkCall(inputStream, wctx, ip, operid, className, actionName, parmname);
        }


        public Stream WebApi(Stream inputStream, string operid, string className, string actionName, string parmname)
        {
            string ip = string.Empty;
            try
            {
                ip = ((RemoteEndpointMessageProperty)OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name]).Address;
            }
            catch
            {

            }
            WebOperationContext wctx = WebOperationContext.Current;
            return WebWorkCall(inputStream, wctx, ip, operid, className, actionName, parmname);
        }


        /// <summary>
        /// Each failure (unknown controller, empty body, JSON that does not fit, missing or
        /// non-generic action, or an exception from the action) is caught below. It is answered
        /// with a JSON FAILED reply, not an HTTP error.
        /// </summary>
        private Stream WebWorkCall(Stream inputStream, WebOperationContext wctx, string remoteAddress, string operid, string className, string actionName, string parmname)
        {
            try
            {
                className = className == null ? "" : className;
                actionName = actionName == null ? "" : actionName;
                if (AppContext.IsDebug || AppContext.IsLog)
                {
                    WCFService.OnWriteLog("请求(" + remoteAddress + ")", operid + "\t" + className + "\t" + actionName + "\t" + parmname + "\t" + wctx.IncomingRequest.ContentType);
                }


                // The controller is looked up by simple name. If Init has not run, the null
                // assembly field throws here and the failure is handled like any other.
                Type clsController = mAssemblyControllers.GetType("Server.Controllers." + className);
                if (clsController == null)
                {
                    throw new ApplicationException("请求处理的对象[Server.Controllers." + className + "]不存在");
                }

                Type clsRequest = null;
                Type baseType = mAssemblyModel.GetType("Server.Model.Request`1");

                string requestClassName = "DefaultRequest";
                /*
                 *BLL的请求参数统一使用该类  Request<T>,找不到特定数据类时使用DefaultRequest
                 */
                if (string.IsNullOrEmpty(parmname))
                {
                    // For example, className "Order" with actionName "Save" looks for
                    // Server.Model.OrderSave. The actions Request and PrintSheet use fixed types
                    // whatever the class.
                    switch (actionName)
                    {
                        case "Request":
                            requestClassName = "GeneralQueryRequest";
                            break;
                        case "PrintSheet":
                            requestClassName = "PosPrintRequest";
                            break;
                        default:
                            requestClassName = className + actionName;
                            break;
                    }
                }
                ///采用参数传递请求参数
                else
                {
                    requestClassName = parmname;
                }

                Type cla = mAssemblyModel.GetType("Server.Model." + requestClassName);
                // An unknown type name does not fail; the body is read as Request<DefaultRequest>
                // instead.
                if (cla == null)
                {
                    cla = mAssemblyModel.GetType("Server.Model.DefaultRequest");
                }

                clsRequest = baseType.MakeGenericType(cla);


                byte[] _bytes = inputStream.ReadBytes();


                // An empty body throws. Otherwise the text is kept for logging and re-encoded to
                // UTF-8 for the serializer.
                string content = Bytes2String(_bytes);
                if (AppContext.IsDebug)
                {
                    GLog.WriteLog("请求(" + remoteAddress + ")\t" + content);
                }

                string result = String.Empty;


                if (AppContext.IsDebug || AppContext.IsLog)
                {
                    WCFService.OnWriteLog("请求(" + remoteAddress + ")", content);
                }

                object conObject = null;
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(content)))
                {
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(clsRequest);//Json序列化类
                    conObject = serializer.ReadObject(ms);
                }

                if (conObject == null)
                {
                    throw new ApplicationException("ReadObject 失败");
                }

                object controller = Activator.CreateInstance(clsController);

                // The action must be a public method named exactly actionName with one generic
                // parameter, closed over the concrete Request<T> and called on a new controller. A
                // non-string return leaves result null, which then throws in GetResponseData.
                result = clsController.GetMethod(actionName).MakeGenericMethod(conObject.GetType()).Invoke(controller, new object[] { conObject }) as String;


                if (AppContext.IsDebug || AppContext.IsLog)
                {
                    WCFService.OnWriteLog("返回(" + remoteAddress + ")", result);
                }
                _bytes = GetResponseData(result);

                wctx.OutgoingResponse.ContentType = "application/octet-stream;charset=utf-8";

                wctx.OutgoingResponse.ContentLength = _bytes.Length;

                return new MemoryStream(_bytes);

            }
            catch (Exception ex)
            {

                if (AppContext.IsDebug)
                {
                    GLog.WriteLog(className + "#" + actionName + ":" + ex.ToString());
                }

                // Only the exception message goes to the client. The full text is logged only in
                // debug mode.
                Response<DefaultResponse> response = new Response<DefaultResponse>() { Code=Codes.FAILED, Message="请联系管理员:"+ex.Message};
              
                wctx.OutgoingResponse.ContentType = "application/json;charset=utf-8";

                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Response<DefaultResponse>));  //json序列化对象
                MemoryStream stream = new MemoryStream();  //json序列化内存流
                serializer.WriteObject(stream, response);
                stream.Position = 0;
                return stream;
            }
        }

        /// <summary>
        /// Both paths are normalized, and a separator is appended to folder before the prefix test,
        /// which ignores case. For example, folder C:\app\log and path C:\app\log\..\x.txt resolve
        /// to C:\app\log\ and C:\app\x.txt, giving false. The separator also keeps C:\app\logs from
        /// matching, and any exception from GetFullPath yields false.
        /// </summary>
        private static bool IsInFolder(string folder, string path)
        {
            try
            {
                string basePath = Path.GetFullPath(folder);
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    basePath += Path.DirectorySeparatorChar;
                }
                return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private string Bytes2String(byte[] bytes)
        {
            if (bytes.Length == 0)
            {
                throw new ApplicationException("请求数据异常");
            }
            return Encoding.UTF8.GetString(bytes);
        }

        private byte[] GetResponseData(string json)
        {
            return Encoding.UTF8.GetBytes(json);
        }

        /// <summary>
        /// Only bytes 4 through 11 of the 16-byte digest are kept. They become 23 characters of
        /// dashed hex, then 16 hex characters, returned as 16 UTF-8 bytes.
        /// </summary>
        public static byte[] GetMd5(byte[] sourceByte)
        {

            MD5CryptoServiceProvider md5Csp = new MD5CryptoServiceProvider();
            string resultHashStr = BitConverter.ToString(md5Csp.ComputeHash(sourceByte), 4, 8);
            resultHashStr = resultHashStr.Replace("-", "");
            return Encoding.UTF8.GetBytes(resultHashStr);

        }

        /// <summary>
        /// Null on either side, even both, counts as unequal. Differing lengths return false before
        /// any bytes are compared.
        /// </summary>
        private Boolean ByteEquals(byte[] b1, byte[] b2)
        {
            if (b1 == null || b2 == null) return false;

            if (b1.Length != b2.Length) return false;

            for (int i = 0; i < b1.Length; i++)
            {
                if (b1[i] != b2[i])
                    return false;
            }

            return true;
        }


        /// <summary>
        /// obj only supplies the target type; the result is a new object from the serializer.
        /// </summary>
        public static object JsonToObject(string jsonString, object obj)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
            return serializer.ReadObject(stream);
        }

        /// <summary>
        /// operid is passed as "" and parmname as null, so the request type comes from the class
        /// and action names.
        /// </summary>
        public Stream ReportPrinter(Stream inputStream, string className, string actionName)
        {
            string parmname = null;
            string ip = string.Empty;
            try
            {
                ip = ((RemoteEndpointMessageProperty)OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name]).Address;
            }
            catch
            {
            }
            WebOperationContext wctx = WebOperationContext.Current;

            return WebWorkCall(inputStream, wctx, ip, "", className, actionName, parmname);
        }

    }
}
