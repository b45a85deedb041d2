/*
 * Stand-ins for the device services that TopoService lists and imports measurements from, on
 * loopback only. Usage: DeviceServices.exe SERVICE PORT DATAFILE [USER PASSWORD]
 *   SERVICE is dneyescanner, iprofiler or zeisspms; DATAFILE holds the patients and measurements
 *   it serves (see data/). With USER and PASSWORD it serves HTTPS with a certificate made by
 *   openssl at its start and wants HTTP Basic authentication with that pair (401 otherwise), as
 *   the DN EyeScanner and iProfiler bindings demand; without them it serves plain HTTP.
 * Each request is a SOAP 1.1 envelope; the service answers the operations the clients call and a
 * SOAP fault for any other.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace DeviceServices
{
    public static class Program
    {
        public static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        public static void Main(string[] args)
        {
            var data = XDocument.Load(args[2]);
            Func<string, XElement, XElement> service;
            switch (args[0])
            {
                case "dneyescanner": service = new DnEyeScanner(data).Answer; break;
                case "iprofiler": service = new IProfiler(data).Answer; break;
                case "zeisspms": service = new ZeissPms(data).Answer; break;
                default: throw new ArgumentException("Unknown service " + args[0]);
            }
            string credentials = args.Length > 4 ? Convert.ToBase64String(Encoding.UTF8.GetBytes(args[3] + ":" + args[4])) : null;
            X509Certificate2 certificate = credentials == null ? null : MakeCertificate();

            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
            listener.Start();
            Console.WriteLine("listening");
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, certificate, credentials, service)) { IsBackground = true }.Start();
            }
        }

        // A self-signed certificate for localhost, made by openssl in a temporary folder; its
        // subject names the folder too, so each start's certificate is trusted on its own.
        static X509Certificate2 MakeCertificate()
        {
            string name = "deviceservices-" + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(folder);
            Run("req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=localhost/O=" + name + " -keyout key.pem -out cert.pem", folder);
            Run("pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -inkey key.pem -in cert.pem -out cert.pfx -passout pass:", folder);
            var certificate = new X509Certificate2(Path.Combine(folder, "cert.pfx"), "");
            Directory.Delete(folder, true);
            return certificate;
        }

        static void Run(string arguments, string folder)
        {
            var process = Process.Start(new ProcessStartInfo("openssl", arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardError = true });
            process.StandardError.ReadToEnd();
            process.WaitForExit();
        }

        // One connection: HTTP/1.1 requests, kept alive until the client closes it.
        static void Serve(TcpClient client, X509Certificate2 certificate, string credentials, Func<string, XElement, XElement> service)
        {
            try
            {
                using (client)
                {
                    Stream stream = client.GetStream();
                    if (certificate != null)
                    {
                        var ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(certificate);
                        stream = ssl;
                    }
                    while (true)
                    {
                        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        string requestLine = ReadLine(stream);
                        if (string.IsNullOrEmpty(requestLine))
                        {
                            return;
                        }
                        for (string line = ReadLine(stream); !string.IsNullOrEmpty(line); line = ReadLine(stream))
                        {
                            int colon = line.IndexOf(':');
                            headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                        }
                        if (headers.TryGetValue("Expect", out string expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                        {
                            Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                        }
                        var body = new byte[headers.TryGetValue("Content-Length", out string length) ? int.Parse(length) : 0];
                        for (int read = 0; read < body.Length;)
                        {
                            int n = stream.Read(body, read, body.Length - read);
                            if (n == 0)
                            {
                                return;
                            }
                            read += n;
                        }

                        if (credentials != null && (!headers.TryGetValue("Authorization", out string authorization) || authorization != "Basic " + credentials))
                        {
                            Respond(stream, "401 Unauthorized", "WWW-Authenticate: Basic realm=\"\"\r\n", "");
                            continue;
                        }
                        string action = headers.TryGetValue("SOAPAction", out string soapAction) ? soapAction.Trim('"') : "";
                        XElement request = (XElement)XDocument.Load(new MemoryStream(body)).Root.Element(Soap + "Body").FirstNode;
                        string status = "200 OK";
                        XElement answer;
                        try
                        {
                            answer = service(action, request);
                        }
                        catch (Exception e)
                        {
                            status = "500 Internal Server Error";
                            answer = new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", e.Message));
                        }
                        var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap.NamespaceName), new XElement(Soap + "Body", answer));
                        Respond(stream, status, "Content-Type: text/xml; charset=utf-8\r\n", envelope.ToString(SaveOptions.DisableFormatting));
                    }
                }
            }
            catch (Exception e)
            {
                // The client went away or sent what is no SOAP request: the connection ends.
                Console.Error.WriteLine(e.Message);
            }
        }

        static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            for (int b = stream.ReadByte(); b != -1 && b != '\n'; b = stream.ReadByte())
            {
                if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            return line.ToString();
        }

        static void Respond(Stream stream, string status, string headers, string body)
        {
            byte[] content = Encoding.UTF8.GetBytes(body);
            Write(stream, $"HTTP/1.1 {status}\r\n{headers}Content-Length: {content.Length}\r\n\r\n");
            stream.Write(content, 0, content.Length);
            stream.Flush();
        }

        static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
