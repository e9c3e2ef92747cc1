/*
 * Routes a general query request to the business layer's Query method through a private static
 * instance and returns its string.
 */
using Server.Model;

namespace Server.Controllers
{
    public class GeneralQuery
    {
        private static Server.BLL.GeneralQuery _generalQuery = new Server.BLL.GeneralQuery();


        public string Request<T>(T request)
            where T : Request<GeneralQueryRequest>
        {
            return _generalQuery.Query(request);
        }
    }
}
