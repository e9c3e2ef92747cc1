/*
 * Returns the version string from a shared business-layer instance for a request carrying the
 * default payload type.
 */
using System;
using Server.Model;
using Server.BLL;

namespace Server.Controllers
{
    public class Version
    {
        public static readonly Server.BLL.Version _version = new Server.BLL.Version();

        public string GetVersion<T>(T request) where T: Request<DefaultRequest> {
            return _version.GetVersion(request);
        }
    }
}
