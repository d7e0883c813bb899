/*
 * Tests the licence check at start-up. A saved licence that is missing or past its maturity date
 * is refused before any server call. A current key, or one newly typed into the dialog, is sent to
 * a licence-server process started locally, which refuses it. Use_license_folder points the static
 * SystemVariable.LicensePath_ at a new folder. The class sits in the "ScenarioLicense" xUnit
 * collection, so these tests do not run in parallel with each other.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using ScenarioGenerator;
using Xunit;

namespace Tests.Scenario
{
    /// <summary>
    /// The licence decision at start: license.json (maturity date included) and the licence
    /// server's token; the licence server is the project's stand-in (stubs/XenWebServices), started
    /// here on a free loopback port.
    /// </summary>
    [Collection("ScenarioLicense")]
    public class LicenseTests
    {
        static string Use_license_folder()
        {
            string dir = ScenarioTestFiles.NewDir("license");
            // LicensePath_ is static and read by the licence code, so each test sets it before
            // anything else.
            SystemVariable.LicensePath_ = Path.Combine(dir, "license");
            return dir;
        }

        [Fact]
        public void A_missing_or_expired_licence_is_refused_without_asking_the_server()
        {
            Use_license_folder();
            // A token address where no server is expected; the refusals in this test have to come
            // from the saved file alone.
            SystemVariable.LicenseServerTokenURL_ = "http://127.0.0.1:9/never-called/";

            var first = new LicenseViewModel();
            // With no saved file the check fails, yet a licence file exists afterwards, as the
            // next assert shows.
            first.check_license_from_savedfile();
            Assert.NotEqual(LicenseViewModel.Success, first.ResponseResult_);
            Assert.True(LicenseManager.LicenseFileExist());

            // The maturity date is yesterday in yyyyMMdd form.
            LicenseManager.SetLicenseKey("user@example.com", "KEY-1", DateTime.Today.AddDays(-1).ToString("yyyyMMdd"), true);
            var expired = new LicenseViewModel();
            expired.check_license_from_savedfile();
            // An expired licence is still read, so its key shows in the view model.
            Assert.StartsWith("license is expired", expired.ResponseResult_);
            Assert.Equal("KEY-1", expired.LicenseKey_);
        }

        [Fact]
        public void A_current_or_newly_typed_licence_is_refused_by_the_licence_server_stand_in()
        {
            Use_license_folder();
            // Binding to port 0 lets the OS pick a free port; the listener is stopped at once so
            // the server process can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string baseUrl = "http://127.0.0.1:" + port;
            // The server executable sits beside the test assembly and has the .exe suffix only on
            // Windows.
            string host = Path.Combine(AppContext.BaseDirectory, OperatingSystem.IsWindows() ? "XenWebServices.exe" : "XenWebServices");
            var psi = new ProcessStartInfo(host, baseUrl) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process server = Process.Start(psi))
            {
                try
                {
                    // Reading the first output line waits until the server reports that it is
                    // listening, so no request is sent before it is ready.
                    Assert.StartsWith("XenWebServices (stand-in) listening", server.StandardOutput.ReadLine());
                    SystemVariable.LicenseServerTokenURL_ = baseUrl + "/api/license/token/";
                    // A maturity a year ahead rules out expiry, so the refusal comes from the
                    // server's answer.
                    LicenseManager.SetLicenseKey("user@example.com", "KEY-2", DateTime.Today.AddYears(1).ToString("yyyyMMdd"), true);

                    var vm = new LicenseViewModel();
                    vm.check_license_from_savedfile();

                    Assert.Equal("license is not valid", vm.ResponseResult_);

                    // A key typed into the licence dialog, which has no maturity date yet.
                    var typed = new LicenseViewModel() { EmailAddress_ = "new@example.com", LicenseKey_ = "KEY-3" };
                    // A typed key has no maturity date. check_input_valid accepts the e-mail and
                    // key, and check_license then asks the server.
                    Assert.True(typed.check_input_valid());
                    typed.check_license();
                    Assert.Equal("license is not valid", typed.ResponseResult_);
                    // When the server refuses, no token file is written.
                    Assert.False(File.Exists(SystemVariable.LicensePath_ + @"\token.json"));
                }
                finally
                {
                    // Killing the server in finally stops it even when an assert fails;
                    // WaitForExit makes sure it has gone before the test ends.
                    server.Kill();
                    server.WaitForExit();
                }
            }
        }
    }
}
