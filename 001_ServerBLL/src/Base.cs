using System;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using Server.Common;
using Server.Model;
using Server.PetaPoco;

namespace Server.BLL
{
    public class Base
    {
        /// <summary>
        /// Serializes obj with its runtime type, then rewrites each escaped date token in the JSON
        /// text into "yyyy-MM-dd HH:mm:ss" form, so callers get readable dates instead of
        /// millisecond counts.
        /// </summary>
        public string ObjectToJsonString(object obj)
        {
            DataContractJsonSerializer json = new DataContractJsonSerializer(obj.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                json.WriteObject(stream, obj);
                stream.Flush();
                string jsonString = Encoding.UTF8.GetString(stream.ToArray(), 0, (int)stream.Length);
                MatchEvaluator evaluator = new MatchEvaluator(this.GetDatetimeString);
                // Only a token whose digits are followed directly by the closing parenthesis
                // matches; a token with a sign or an offset stays as written.
                string regex = @"\\/Date\(\d+\)\\/";
                var reg = new Regex(regex);
                jsonString = reg.Replace(jsonString, evaluator);
                return jsonString;
            }
        }
        /// <summary>
        /// Strips the token down to its digits and counts that many milliseconds from 1970-01-01,
        /// with no time-zone shift; for example "\/Date(86400000)\/" becomes "1970-01-02 00:00:00".
        /// </summary>
        private string GetDatetimeString(Match m)
        {
            string result = "";
            try
            {
                string matchValue = m.Groups[0].Value;
                matchValue = matchValue.Replace("\\/Date(", "");
                matchValue = matchValue.Replace(")\\/", "");
                DateTime dt = new DateTime(1970, 1, 1);
                dt = dt.AddMilliseconds(long.Parse(matchValue));

                result = dt.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Runs work in a transaction: SUCCESS with result "Y", or FAILED with the reason, logged.
        /// </summary>
        protected string RunInTransaction(string name, Action<Database> work)
        {
            Response<ProcedureResult> response = new Response<ProcedureResult>();
            try
            {
                using (Database db = AppContext.GetConnect())
                {
                    try
                    {
                        // Turns off PetaPoco's automatic SELECT prefix, so queries inside work
                        // must give full SQL.
                        db.EnableAutoSelect = false;
                        db.BeginTransaction();
                        // Any exception thrown by work skips the commit below, so the transaction
                        // is rolled back and Data stays null.
                        work(db);
                        db.CompleteTransaction();
                        response.Data = new ProcedureResult() { result = "Y", message = "操作成功" };
                        response.Code = Codes.SUCCESS;
                    }
                    catch (Exception ex)
                    {
                        db.AbortTransaction();
                        response.Code = Codes.FAILED;
                        response.Message = ex.Message;
                        GLog.WriteLog(name + ":" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                GLog.WriteLog(name + ":" + ex.Message);
            }
            return ObjectToJsonString(response);
        }
    }
}
