using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ScenarioGenerator;
using Xunit;

namespace Tests.Scenario
{
    /// <summary>
    /// The licence decision at start: license.json (maturity date included) and the licence
    /// server's token. A refusing server on this machine stands in for the licence server.
    /// </summary>
    [Collection("ScenarioLicense")]
    public class LicenseTests
    {
        static string Use_license_folder()
        {
            string dir = ScenarioTestFiles.NewDir("license");
            SystemVariable.LicensePath_ = Path.Combine(dir, "license");
            return dir;
        }

        [Fact]
        public void A_missing_or_expired_licence_is_refused_without_asking_the_server()
        {
            Use_license_folder();
            SystemVariable.LicenseServerTokenURL_ = "http://127.0.0.1:9/never-called/";

            var first = new LicenseViewModel();
            first.check_license_from_savedfile();
            Assert.NotEqual(LicenseViewModel.Success, first.ResponseResult_);
            Assert.True(LicenseManager.LicenseFileExist());

            LicenseManager.SetLicenseKey("user@example.com", "KEY-1", DateTime.Today.AddDays(-1).ToString("yyyyMMdd"), true);
            var expired = new LicenseViewModel();
            expired.check_license_from_savedfile();
            Assert.StartsWith("license is expired", expired.ResponseResult_);
            Assert.Equal("KEY-1", expired.LicenseKey_);
        }

        [Fact]
        public void A_current_licence_that_the_server_refuses_is_refused()
        {
            string dir = Use_license_folder();
            int port;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            string posted = null;
            Task serving = Task.Run(() =>
            {
                HttpListenerContext ctx = server.GetContext();
                using (var reader = new StreamReader(ctx.Request.InputStream))
                    posted = reader.ReadToEnd();
                byte[] reply = Encoding.UTF8.GetBytes("{\"status\":\"refused\"}");
                ctx.Response.StatusCode = 403;
                ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                ctx.Response.Close();
            });
            try
            {
                SystemVariable.LicenseServerTokenURL_ = "http://127.0.0.1:" + port + "/api/license/token/";
                LicenseManager.SetLicenseKey("user@example.com", "KEY-2", DateTime.Today.AddYears(1).ToString("yyyyMMdd"), true);

                var vm = new LicenseViewModel();
                vm.check_license_from_savedfile();
                serving.Wait(10000);

                Assert.Equal("license is not valid", vm.ResponseResult_);
                Assert.Contains("KEY-2", posted);
                Assert.False(File.Exists(SystemVariable.LicensePath_ + @"\token.json"));
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
