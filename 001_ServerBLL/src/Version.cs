/*
 * Reports the server build date as a JSON Response. GetVersion copies AppContext.BuildDate into
 * GetVersionResponse with no database call and no try/catch, so Code is SUCCESS and Message is OK
 * whenever serialization completes.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Server.Common;
using Server.Model;

namespace Server.BLL
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class Version
    {
        public string GetVersion<T>(T request) where T : Server.Model.Request<DefaultRequest>
        {
            Response<GetVersionResponse> response = new Response<GetVersionResponse>();
            GetVersionResponse data = new GetVersionResponse();
            data.buildDate = AppContext.BuildDate;
            response.Data = data;
            response.Code = Codes.SUCCESS;
            response.Message = "OK";
            DataContractJsonSerializer ser = new DataContractJsonSerializer(response.GetType());

            using (MemoryStream ms = new MemoryStream())
            {
                ser.WriteObject(ms, response);
                ms.Flush();

                // Decodes the written stream as UTF-8 JSON text.
                return Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            }
        }
    }
}
