/*
 * Stand-in for the web service that TopoService logs in to and uploads measurements to, on
 * loopback only. Usage: TopoWebService.exe PORT USERNAME PASSWORD FOLDER
 * - POST api/account/login {userName,password}: the started pair answers 200 with the user in the
 *   "authenticated-user" header; any other pair answers 401 with a message.
 * - POST api/topographicmeasurement/import with header "security-token": a token this run handed
 *   out stores the body in FOLDER and answers new measurement ids and the client; else 401. An
 *   import without any measurement answers 400.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TopoWebService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string userName = args[1], password = args[2], folder = args[3];
            Directory.CreateDirectory(folder);
            var tokens = new HashSet<string>();
            int nextId = 1, uploads = 0;

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("listening");

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                int status = 404;
                string answer = "Not found";
                string path = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
                if (path == "api/account/login")
                {
                    JObject login = JObject.Parse(body);
                    if ((string)login["userName"] == userName && (string)login["password"] == password)
                    {
                        string token = Guid.NewGuid().ToString("N");
                        tokens.Add(token);
                        var user = new AuthenticatedUserDataModel { UserName = userName, SecurityToken = token };
                        context.Response.Headers.Add("authenticated-user", JsonConvert.SerializeObject(user));
                        status = 200;
                        answer = "";
                    }
                    else
                    {
                        status = 401;
                        answer = "Invalid user name or password";
                    }
                }
                else if (path == "api/topographicmeasurement/import")
                {
                    if (!tokens.Contains(context.Request.Headers["security-token"] ?? ""))
                    {
                        status = 401;
                        answer = "Invalid security token";
                    }
                    else if (JsonConvert.DeserializeObject<ImportTopographicMeasurementsModel>(body) is var measurements
                        && measurements.LeftMeasurements.Count + measurements.RightMeasurements.Count == 0)
                    {
                        status = 400;
                        answer = "No measurement to import";
                    }
                    else
                    {
                        var first = measurements.LeftMeasurements.Concat(measurements.RightMeasurements).FirstOrDefault();
                        var info = new ImportedTopographicMeasurentsInfoModel
                        {
                            LeftMeasurementId = measurements.LeftMeasurements.Count > 0 ? nextId++ : 0,
                            RightMeasurementId = measurements.RightMeasurements.Count > 0 ? nextId++ : 0,
                            Client = first?.ClientData?.ClientId ?? first?.ClientData?.Reference
                        };
                        File.WriteAllText(Path.Combine(folder, "import-" + ++uploads + ".json"), body);
                        status = 200;
                        answer = JsonConvert.SerializeObject(info);
                    }
                }

                context.Response.StatusCode = status;
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
