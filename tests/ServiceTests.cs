/*
 * Each test drives one route of the running program over HTTP through the shared ServerFixture,
 * checking the status code, the answer text or the files the route reads and writes. The tests
 * that need files put them under Home, the folder the program runs from, before calling the route.
 * Because the class is in the "server" collection, all tests share one program and database for
 * the whole run and do not run in parallel with the other classes in that collection.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Server.Tests
{
    /// <summary>The service's own routes, called over HTTP as a POS device does.</summary>
    [Collection("server")]
    public class ServiceTests
    {
        private readonly ServerFixture server;
        private static readonly string Home = ServerFixture.Home;

        public ServiceTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void Test_AnswersWelcome()
        {
            string text = server.Send(HttpMethod.Get, "test").Content.ReadAsStringAsync().Result;
            Assert.Contains("\"Code\":0", text);
            Assert.Contains("欢迎访问", text);
        }

        [Fact]
        public void Upload_SavesBodyUnderLog_AndRefusesNameLeavingTheFolder()
        {
            // A new name each run, so files saved by earlier runs cannot match the search below.
            string name = Guid.NewGuid().ToString("N") + ".txt";
            string text = server.Send(HttpMethod.Post, "Upload/" + name, "device log").Content.ReadAsStringAsync().Result;
            Assert.Contains("\"Code\":0", text);
            // The program saves the body as something ending in "_" plus the given name, so the
            // search uses that suffix and Single checks there is exactly one match.
            string[] saved = Directory.GetFiles(Path.Combine(Home, "log"), "*_" + name);
            Assert.Single(saved);
            Assert.Equal("device log", File.ReadAllText(saved[0]));

            // %5C is an encoded backslash, so this name climbs two folders up; the answer must not
            // be Code 0 and no file may appear at Home.
            text = server.Send(HttpMethod.Post, "Upload/x%5C..%5C..%5C" + name, "x").Content.ReadAsStringAsync().Result;
            Assert.DoesNotContain("\"Code\":0", text);
            Assert.False(File.Exists(Path.Combine(Home, name)));
        }

        [Fact]
        public void GetApk_SendsFile_Or404()
        {
            Directory.CreateDirectory(Path.Combine(Home, "AppUpgrade"));
            File.WriteAllText(Path.Combine(Home, "AppUpgrade", "pos1.apk"), "apk-bytes");
            HttpResponseMessage found = server.Send(HttpMethod.Get, "GetApk?fileName=pos1.apk");
            Assert.Equal(HttpStatusCode.OK, found.StatusCode);
            Assert.Equal("apk-bytes", found.Content.ReadAsStringAsync().Result);
            Assert.Equal(HttpStatusCode.NotFound, server.Send(HttpMethod.Get, "GetApk?fileName=none.apk").StatusCode);
        }

        [Fact]
        public void GetFile_SendsImage_NotModifiedOnSameMd5_Or404()
        {
            Directory.CreateDirectory(Path.Combine(Home, "商品图片"));
            byte[] image = Encoding.ASCII.GetBytes("jpeg-bytes");
            File.WriteAllBytes(Path.Combine(Home, "商品图片", "6901.jpg"), image);
            string md5 = BitConverter.ToString(MD5.Create().ComputeHash(image)).Replace("-", "").ToLower();

            // "0" cannot equal the file's MD5, so the program sends the image bytes.
            HttpResponseMessage changed = server.Send(HttpMethod.Get, "6901/0");
            Assert.Equal(HttpStatusCode.OK, changed.StatusCode);
            Assert.Equal(image, changed.Content.ReadAsByteArrayAsync().Result);
            // Sending the file's own lower-case hex MD5 yields 304 with no body, and a code with
            // no image file yields 404.
            Assert.Equal(HttpStatusCode.NotModified, server.Send(HttpMethod.Get, "6901/" + md5).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, server.Send(HttpMethod.Get, "6902/" + md5).StatusCode);
        }

        [Fact]
        public void Call_RefusesUnknownClass_AndEmptyBody()
        {
            string text = server.Send(HttpMethod.Post, "call/1/Nothing/Run/DefaultRequest", "{}").Content.ReadAsStringAsync().Result;
            Assert.Contains("\"Code\":1", text);
            // The error text shows the class name is looked up in the Server.Controllers
            // namespace.
            Assert.Contains("请求处理的对象[Server.Controllers.Nothing]不存在", text);
            // Version is a real class, so this answer comes from the empty body alone.
            text = server.Send(HttpMethod.Post, "call/1/Version/GetVersion/DefaultRequest", "").Content.ReadAsStringAsync().Result;
            Assert.Contains("请求数据异常", text);
        }

        [Fact]
        public void Version_GetVersion_AnswersBuildDate()
        {
            var answer = server.Call("Version", "GetVersion", "DefaultRequest", new { });
            Assert.Equal(0, answer["Code"]);
            // Data must hold a buildDate in yyyy-MM-dd form, four, two and two digits.
            Assert.Matches(@"^\d{4}-\d{2}-\d{2}$", (string)((System.Collections.Generic.Dictionary<string, object>)answer["Data"])["buildDate"]);
        }
    }
}
