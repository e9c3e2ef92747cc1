/*
 * Runs a report procedure chosen at runtime and answers its rows as JSON, using reflection because
 * the row type is known only from the request. Query finds the row class and builds a
 * Response<List<row>> type for it. It then assembles a named-parameter exec string and invokes
 * Database.Fetch for that row type, setting Code, Message and Data through reflection. Any failure
 * after the class lookup is answered in that same typed envelope.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Server.Common;
using Server.Model;
using Server.PetaPoco;

namespace Server.BLL
{
    /// <summary>
    /// 通用查询: ReportName names the query. Its rows are the model class named ReportName +
    /// "Response" (as the service finds request classes by name), and its procedure is
    /// pr_ipad_pos_query_ + ReportName, which takes @PageSize, @PageIndex, @typeCode and each query
    /// parameter by its name, typed by DataType (0 StrData, 1 IntData, 2 DecData).
    /// </summary>
    public class GeneralQuery : Base
    {
        public string Query<T>(T request) where T : Request<GeneralQueryRequest>
        {
            GeneralQueryRequest query = request.Data;
            // Searches only the assembly holding Codes and matches names case-sensitively; for
            // example, ReportName "Stock" finds a class named "StockResponse".
            Type rowType = typeof(Codes).Assembly.GetTypes().FirstOrDefault(t => t.Name == query.ReportName + "Response" && t.IsClass);
            if (rowType == null)
            {
                // An unknown name is answered with a DefaultResponse envelope, since without a row
                // type the typed envelope can't be built.
                return ObjectToJsonString(new Response<DefaultResponse>() { Code = Codes.FAILED, Message = "查询[" + query.ReportName + "]不存在!" });
            }
            // For a row class X this builds Response<List<X>>, so the JSON has the same shape as
            // the statically typed responses.
            Type responseType = typeof(Response<>).MakeGenericType(typeof(List<>).MakeGenericType(rowType));
            object response = Activator.CreateInstance(responseType);
            try
            {
                List<string> names = new List<string>() { "PageSize", "PageIndex", "typeCode" };
                List<object> values = new List<object>() { query.PageSize, query.PageIndex, query.typeCode };
                foreach (GeneralQueryParam param in query.QueryParams ?? new List<GeneralQueryParam>())
                {
                    // Parameter names are spliced into the SQL text, so only word characters are
                    // accepted; a null or any other name fails the whole query.
                    if (param.Name == null || !Regex.IsMatch(param.Name, @"^\w+$"))
                    {
                        throw new ApplicationException("查询参数[" + param.Name + "]无效!");
                    }
                    names.Add(param.Name);
                    // Any DataType other than 1 or 2, including 0, sends StrData.
                    values.Add(param.DataType == 1 ? (object)param.IntData : param.DataType == 2 ? (object)param.DecData : param.StrData);
                }
                // For example, one parameter "itemNo" gives "exec pr_ipad_pos_query_X
                // @PageSize=@0, @PageIndex=@1, @typeCode=@2, @itemNo=@3", with the positional
                // values bound in the same order as names.
                string sql = "exec pr_ipad_pos_query_" + query.ReportName + " " + string.Join(", ", names.Select((name, i) => "@" + name + "=@" + i));
                using (Database db = AppContext.GetConnect())
                {
                    db.EnableAutoSelect = false;
                    object rows = typeof(Database).GetMethod("Fetch").MakeGenericMethod(rowType).Invoke(db, new object[] { sql, values.ToArray() });
                    responseType.GetProperty("Data").SetValue(response, rows, null);
                }
                responseType.GetProperty("Code").SetValue(response, Codes.SUCCESS, null);
                responseType.GetProperty("Message").SetValue(response, "OK", null);
            }
            catch (Exception ex)
            {
                // Invoke wraps an exception thrown inside Fetch in a TargetInvocationException, so
                // the inner one is taken to report the database's own message.
                Exception error = ex.InnerException ?? ex;
                responseType.GetProperty("Code").SetValue(response, Codes.FAILED, null);
                responseType.GetProperty("Message").SetValue(response, error.Message, null);
                GLog.WriteLog("GeneralQuery " + query.ReportName + ":" + error.Message);
            }
            return ObjectToJsonString(response);
        }
    }
}
