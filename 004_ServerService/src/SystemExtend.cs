/*
 * Adds a Stream extension that copies from the current position to the end in 512-byte chunks; an
 * empty stream yields an empty array.
 */
using System.IO;
using System.Linq;

namespace Server.Service
{
    public static class SystemExtend
    {
        public static byte[] ReadBytes(this Stream stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] buffer = new byte[512];
                int ret = 0;
                while ((ret = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, ret);
                }
                return ms.ToArray();
            }
        }
    }
}
