// Stand-in for the vendor's web services that 004_ScenarioGenerator calls: the licence token
// (LicenseManager.GetTokenFromServer), the latest-version check (ScenarioGeneratorViewModel
// .check_update) and the model repository (MxCommon.RestfulApiHelper from XenUploadViewModel).
// It listens on this machine only, at the base address 004 reads (SystemVariable.ServiceURL_).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace XenWebServices
{
    /// <summary>
    /// Base address: the first argument, else the environment variable XEN_SERVICE_URL, else
    /// http://localhost:8765. Routes:
    ///   POST /api/license/token/  the licence server: always refuses (HTTP 403, no token).
    ///   POST /api/version/        {"version": latest}; latest is --latest-version=x.y.z, else 1.0.5.
    ///   GET  /api/models/         the models uploaded since start, as a JSON array.
    ///   POST /api/models/         keeps the posted model JSON (HTTP 201).
    /// Anything else answers 404.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            string baseUrl = Environment.GetEnvironmentVariable("XEN_SERVICE_URL") ?? "http://localhost:8765";
            string latest = "1.0.5";
            foreach (string a in args)
            {
                if (a.StartsWith("--latest-version="))
                    latest = a.Substring("--latest-version=".Length);
                else if (!a.StartsWith("--"))
                    baseUrl = a;
            }

            var listener = new HttpListener();
            listener.Prefixes.Add(baseUrl.TrimEnd('/') + "/");
            listener.Start();
            Console.WriteLine("XenWebServices (stand-in) listening on " + baseUrl);

            var models = new List<string>();
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                string path = ctx.Request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();

                if (path == "/api/license/token" && ctx.Request.HttpMethod == "POST")
                    reply(ctx, 403, "{\"status\":\"refused\",\"message\":\"license is not valid\"}");
                else if (path == "/api/version" && ctx.Request.HttpMethod == "POST")
                    reply(ctx, 200, "{\"version\":\"" + latest + "\"}");
                else if (path == "/api/models" && ctx.Request.HttpMethod == "GET")
                    reply(ctx, 200, "[" + string.Join(",", models) + "]");
                else if (path == "/api/models" && ctx.Request.HttpMethod == "POST")
                {
                    models.Add(body.Trim() == "" ? "{}" : body);
                    reply(ctx, 201, "{\"status\":\"inserted\",\"count\":" + models.Count + "}");
                }
                else
                    reply(ctx, 404, "{\"status\":\"not found\"}");
            }
        }

        static void reply(HttpListenerContext ctx, int status, string json)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
