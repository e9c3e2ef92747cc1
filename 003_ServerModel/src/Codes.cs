/*
 * Numeric result codes for Response<T>, whose constructor defaults Code to FAILED.
 */
namespace Server.Model {
    public class Codes {
        public static readonly int SUCCESS = 0;
        public static readonly int FAILED = 1;
    }
}
