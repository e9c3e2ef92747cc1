/*
 * Computes MD5 digests of a file, a stream or part of a byte array, and returns each one as 32
 * uppercase hex characters built by ByteArrayToHexString.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Server.Common
{
    public static class MD5Helper
    {
        /// <summary>
        /// MD5加密文件，返回大写MD5字符串
        /// </summary>
        /// <param name="fileName">文件</param>
        /// <returns>加密后的字符串</returns>
        public static string CreateMD5(string fileName)
        {
            string md5Str = string.Empty;
            try
            {
                // Opened read-only with FileShare.Read, so other readers may keep the file open. A
                // missing file or a hashing error is rethrown to the caller.
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);

                //MD5加密
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] md5bytes = md5.ComputeHash(fs);

                md5Str = ByteArrayToHexString(md5bytes);

                fs.Close();
                fs.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return md5Str;
        }

        /// <summary>
        /// MD5加密数据流，返回大写MD5字符串
        /// </summary>
        /// <param name="stream">数据流</param>
        /// <returns>加密后的字符串</returns>
        public static string CreateMD5(Stream stream)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // Hashes from the stream's current position to its end and leaves the stream open; the
            // caller owns it.
            byte[] md5bytes = md5.ComputeHash(stream);

            return ByteArrayToHexString(md5bytes);
        }

        /// <summary>
        /// MD5加密字节数组，返回大写MD5字符串
        /// </summary>
        /// <param name="buffer">字节数组</param>
        /// <param name="offset">偏移量</param>
        /// <param name="count">加密长度</param>
        /// <returns>加密后的字符串</returns>
        public static string CreateMD5(byte[] buffer, int offset, int count)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // Only count bytes starting at offset are hashed; a range past the end of the buffer
            // throws an argument exception.
            byte[] md5bytes = md5.ComputeHash(buffer, offset, count);

            return ByteArrayToHexString(md5bytes);
        }


        /// <summary>
        /// 字节转16进制字符串（大写MD5字符串）
        /// </summary>
        /// <param name="values">字节数组</param>
        /// <returns>16进制字符串</returns>
        private static string ByteArrayToHexString(byte[] values)
        {
            //转换成16进制编码
            StringBuilder stringBuilder = new StringBuilder();

            // X2 writes each byte as two uppercase hex digits, so the 16-byte digest becomes 32
            // characters; for example, byte 10 becomes "0A".
            foreach (byte b in values)
            {
                //输出两位十六进制字符
                stringBuilder.AppendFormat("{0:X2}", b);
            }

            return stringBuilder.ToString();
        }
    }
}
