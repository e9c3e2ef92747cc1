/*
 * Serves client download requests. DownloadApkInfo reports the newest upgrade package found on
 * disk, and DownloadBranchInfo returns branch rows from a stored procedure; each serializes its
 * Response to a JSON string. Both methods turn exceptions into a FAILED response with the message.
 * AvgCost is a protected helper that prices sheet lines through a database function using a
 * Database the caller supplies, so the connection and any transaction belong to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Server.PetaPoco;
using Server.Model;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using Server.Common;
using System.Runtime.Serialization.Json;
namespace Server.BLL
{
    /// <summary>
    /// 客户端
    /// </summary>
    public class Download
    {
        /// <summary>
        /// APK更新请求
        /// </summary>
        /// <param name="request"></param> 
        /// <returns></returns>
        public string DownloadApkInfo<T>(T request) where T : Server.Model.Request<DefaultRequest>
        {
            // Temp defaults to "0" and Message to empty. That is what the client gets when no
            // package is available, including the call that only creates the AppUpgrade folder.
            Response<DefaultRequest> response = new Response<DefaultRequest>() { Message = string.Empty,Data = new DefaultRequest()};
            response.Data.Temp = "0";
            try
            {
                string apkpath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "AppUpgrade";
                if (!Directory.Exists(apkpath))
                    Directory.CreateDirectory(apkpath);
                else
                {
                    string versionfile = "version.txt";
                    if (File.Exists(Path.Combine(apkpath, versionfile)))
                    {
                        // Only the first line of version.txt is read. It is trimmed and used as
                        // the package name, so the package must be named <version>.apk in the same
                        // folder.
                        string[] version = File.ReadAllLines(Path.Combine(apkpath, versionfile));
                        if (version.Length > 0 && !string.IsNullOrEmpty(version[0].Trim())
                            && File.Exists(apkpath + "\\" + version[0].Trim()+ ".apk"))
                        {
                            FileInfo finfo = new FileInfo(apkpath + "\\" + version[0].Trim() + ".apk");
                            //文件大小
                            response.Data.Temp = string.Format("{0:x}", finfo.Length);//length是十进制
                            response.Message = version[0].Trim();
                        }
                    }
                }
                response.Code = Codes.SUCCESS;
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog(ex.ToString());
            }
            DataContractJsonSerializer ser = new DataContractJsonSerializer(response.GetType());

            using (MemoryStream ms = new MemoryStream())
            {
                ser.WriteObject(ms, response);
                ms.Flush();

                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// 下载BranchInfo信息
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string DownloadBranchInfo<T>(T request) where T : Server.Model.Request<DefaultRequest>
        {
            Response<List<t_bd_branch_info>> response = new Response<List<t_bd_branch_info>>();
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    db.EnableAutoSelect = false;
                    db.BeginTransaction();
                    // No parameters from the request are passed to the procedure.
                    response.Data = db.Fetch<t_bd_branch_info>("exec pr_ipad_pos_downloadbranchinfo");
                    db.CompleteTransaction();
                }
                response.Code = Codes.SUCCESS;
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog("DownloadBranchInfo:" + ex.Message);
            }
            DataContractJsonSerializer ser = new DataContractJsonSerializer(response.GetType());

            using (MemoryStream ms = new MemoryStream())
            {
                ser.WriteObject(ms, response);
                ms.Flush();

                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }

        /// <summary>
        /// 平均价
        /// </summary>
        /// <returns></returns>
        protected List<t_im_sheet_detail> AvgCost(List<t_im_sheet_detail> detail, string tobranch_no, string frombranch_no, string loginbranch_no, Server.PetaPoco.Database db)
        {
            List<t_im_sheet_detail> dl = new List<t_im_sheet_detail>();
            t_im_sheet_detail d;
            decimal price;
            foreach (t_im_sheet_detail detail_item in detail)
            {
                // Runs one scalar query per line, bound as item, destination branch, source branch
                // and login branch. An empty detail list makes no queries and returns an empty
                // list.
                price = db.Single<decimal>("select dbo.fn_get_scheme_price(@0,@1,@2,@3)", detail_item.item_no, tobranch_no, frombranch_no, loginbranch_no);
                // The returned lines carry only item_no and valid_price; no other fields of the
                // input lines are copied.
                d = new t_im_sheet_detail() { item_no = detail_item.item_no, valid_price = price };
                dl.Add(d);
            }
            return dl;
        }
    }
}
