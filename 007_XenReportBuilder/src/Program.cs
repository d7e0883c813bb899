/*
 * Console entry point that builds the validation test report. Main first relaunches itself inside
 * a new full-trust AppDomain and returns after unloading it, so only that inner run does the work.
 * The inner run checks the installation and reads the argument JSON named by the first
 * command-line argument into SystemVariables.Arguments_. It then confirms the result directory
 * exists and calls XenValidationTestReport.report_generate. A second argument of TEST opens the
 * generated page in Chrome.
 */
using HtmlAgilityPack;
using Newtonsoft.Json;
using RazorEngine;
using RazorEngine.Templating;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;
using XenInstallerDLL;

namespace XenReportBuilder
{
    class Program
    {
        public static Logger Logger_ = new Logger();
        static void Main(string[] args)
        {
            // The default-domain run takes this branch, and the inner domain is not the default
            // one, so it skips the branch and the relaunch happens only once.
            if (AppDomain.CurrentDomain.IsDefaultAppDomain())
            {
                // RazorEngine cannot clean up from the default appdomain...
                var adSetup = new AppDomainSetup();
                adSetup.ApplicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

                var current = AppDomain.CurrentDomain;
                // You only need to add strongnames when your appdomain is not a full trust environment.
                var strongNames = new StrongName[0];
                // Unrestricted permissions give the inner domain full trust.
                var domain = AppDomain.CreateDomain(
                    "MyMainDomain",
                    null,
                    current.SetupInformation,
                    new PermissionSet(PermissionState.Unrestricted),
                    strongNames);

                // ExecuteAssembly runs this same Main with the same args in the new domain and
                // returns when it finishes; unloading the domain afterwards releases what
                // RazorEngine compiled there.
                domain.ExecuteAssembly(Assembly.GetExecutingAssembly().Location, args);
                AppDomain.Unload(domain);
                return;
            }

            if (!XenarixInstall.isInstalled())
            {
                Logger_.add_log("Xenarix is not installed");
                return;
            }
            if (args.Length < 1)
            {
                Logger_.add_log("Usage: argument filename is empty");
                return;
            }

            string arg_json_path = args[0];

            if (!File.Exists(arg_json_path))
            {
                Logger_.add_log("( " + args[0] + " ) file does not exist");
                return;
            }

            Boolean is_test = false;

            if (args.Length > 1)
            {
                string arg = args[1];
                // The argument is upper-cased before comparison, so "test" or "Test" also turns on
                // test mode.
                if (arg.ToUpper() == "TEST")
                    is_test = true;
            }

            // The reset comes before result_path is called, since that path starts with
            // ProgramPath.ScenResultPath_.
            ProgramPath.ResetProgramPath();

            string json = File.ReadAllText(arg_json_path);
            ValidTestArguments validTestArguments = JsonConvert.DeserializeObject<ValidTestArguments>(json);
            // Stored statically because ProcessModel and SystemVariables read template directories
            // through SystemVariables.Arguments_.
            SystemVariables.Arguments_ = validTestArguments;

            if (!isResultExist(validTestArguments))
            {
                Logger_.add_log("result does not exist");
                return;
            }

            // Any exception from building the report is logged by its message only, and Main then
            // ends normally.
            try
            {
                build_validtest_report(validTestArguments);


                if (is_test)
                {
                    // The relative path resolves against the current working directory.
                    Process.Start("chrome", @"result\validtest.html");
                }
                
            }
            catch(FileNotFoundException e)
            {
                Logger_.add_log(e.Message);
            }
            catch (Exception ex)
            {
                Logger_.add_log(ex.Message);
            }
        }

        private static bool isResultExist(ValidTestArguments argments)
        {
            return Directory.Exists(argments.result_path());
        }

        private static void build_validtest_report(ValidTestArguments argments)
        {
            var reportSettings = new XenValidationTestReportSettings();
            var report = new XenValidationTestReport(reportSettings);
            report.report_generate(argments);
        }

        /// <summary>
        /// Parses a fixed HTML snippet, prints the body, appends a paragraph node and prints the
        /// body again.
        /// </summary>
        private static void test_report()
        {

            string html = "<body><h1>This is <b>bold</b> heading</h1><p>This is <u>underlined</u> paragraph</p></body>";

            //Create new HTML Document from html string
            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(html);

            HtmlNode body = htmlDoc.DocumentNode.SelectSingleNode("//body");
            Console.WriteLine(body.InnerHtml);

            HtmlNode newNode = HtmlNode.CreateNode("<p>This a new paragraph</p>");

            body.ChildNodes.Add(newNode);

            Console.WriteLine("\n****After adding new child node****\n");
            Console.WriteLine(body.WriteContentTo());
        }

        private static void test_razor()
        {
            // The template path is relative to the working directory, two levels up.
            string model_template_content = File.ReadAllText(@"..\..\template\validtest_model.html");
            TestModel testModel = new TestModel();
            string result = Engine.Razor.RunCompile(model_template_content, "templateUniqueKey", null, testModel);
            Console.WriteLine(result);
        }
    }
}
