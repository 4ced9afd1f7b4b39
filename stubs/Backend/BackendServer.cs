// Stand-in for the dealer's servers (the REST API, the dashboard web service, the web presentation
// and the update feed), which cannot be reached here. It answers from the files in its data folder:
// users.json, sales.json, feed.json and the installer under updates/ (the installer stand-in, copied there by the build).
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace Backend
{
    public class BackendServer : IDisposable
    {
        private static readonly XNamespace s_soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace s_service = "http://tempuri.org/";

        private readonly string _prefix;
        private readonly string _dataDir;
        private readonly HttpListener _listener = new HttpListener();
        private Thread _thread;

        /// <summary>Users whose dlrSecured logout was received, in order.</summary>
        public List<string> Logouts { get; } = new List<string>();

        public BackendServer(string prefix, string dataDir)
        {
            _prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
            _dataDir = dataDir;
            _listener.Prefixes.Add(_prefix);
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:5080/";
            string dataDir = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            new BackendServer(prefix, dataDir).Start();
            Console.WriteLine("Back-end stand-in listening on {0} (data: {1})", prefix, dataDir);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Handle(context.Request, context.Response);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error on {0}: {1}", context.Request.Url, ex);
                    context.Response.Abort();
                }
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath.Substring(new Uri(_prefix).AbsolutePath.Length);
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var query = request.QueryString;

            object apiResult = request.HttpMethod == "POST" && path.StartsWith("api/") ? Api(path.Substring(4), body) : null;
            if (apiResult != null)
            {
                Reply(response, 200, "application/json", JsonConvert.SerializeObject(apiResult));
            }
            else if (path == "dashboard/AOADashBoardInfoService.asmx")
            {
                if (request.HttpMethod == "POST")
                {
                    Soap(request.Headers["SOAPAction"], body, response);
                }
                else
                {
                    ReplyPage(response, 200, "AOADashBoardInfoService", "Operations: GetPresentationLoginDetails, CheckDealerSalesData.");
                }
            }
            else if (path == "presentation/Login/Login")
            {
                var user = FindUser(Load("users.json"), query["username"]);
                if (user != null && (string)user["Password"] == query["password"] && (bool)user["Active"])
                {
                    ReplyPage(response, 200, "AOA Presentation", "Logged in as " + user["UserID"] + " (dealership " + user["DealershipId"] + ").");
                }
                else
                {
                    ReplyPage(response, 200, "AOA Presentation - Login failed", "Login failed for " + query["username"] + ".");
                }
            }
            else if (path == "presentation/Make")
            {
                ReplyPage(response, 200, "AOA Presentation - Make", "Choose a vehicle make.");
            }
            else if (path == "presentation/dlrSecured")
            {
                var user = FindUser(Load("users.json"), query["userID"]);
                if (user != null && (bool)user["DlrSecured"])
                {
                    ReplyPage(response, 200, "AOA Presentation - dlrSecured", "Signed in with dlrSecured as " + user["UserID"] + " (" + query["pageType"] + ").");
                }
                else
                {
                    ReplyPage(response, 200, "AOA Presentation - Login failed", "dlrSecured sign-in failed for " + query["userID"] + ".");
                }
            }
            else if (path == "assets/admin/receipt.asp")
            {
                var deal = Load("sales.json").FirstOrDefault(d => (string)d["DealID"] == query["dealID"]);
                if (deal != null)
                {
                    ReplyPage(response, 200, "Receipt for deal " + deal["DealID"],
                        string.Format("{0}: {1} sold to {2} on {3} for {4:0.00} ({5}).", deal["DealershipId"], deal["Vehicle"], deal["Customer"], ((DateTime)deal["SalesDate"]).ToString("yyyy-MM-dd"), (decimal)deal["Amount"], query["Flashaction"]));
                }
                else
                {
                    ReplyPage(response, 404, "Receipt", "No deal " + query["dealID"] + ".");
                }
            }
            else if (path == "updates/version.xml")
            {
                var feed = JObject.Parse(File.ReadAllText(Path.Combine(_dataDir, "feed.json")));
                string installer = _prefix + "updates/" + feed["installer"];
                var xml = new XDocument(new XElement("configuration",
                    new XElement("updateruri", installer),
                    new XElement("installeruri", installer),
                    new XElement("currentversion", (string)feed["currentversion"]),
                    new XElement("minimumversion", (string)feed["minimumversion"]),
                    new XElement("minimumupdateversion", (string)feed["minimumupdateversion"])));
                Reply(response, 200, "text/xml", xml.ToString());
            }
            else if (path.StartsWith("updates/") && File.Exists(Path.Combine(_dataDir, "updates", Path.GetFileName(path))))
            {
                Reply(response, 200, "application/octet-stream", File.ReadAllBytes(Path.Combine(_dataDir, "updates", Path.GetFileName(path))));
            }
            else
            {
                ReplyPage(response, 404, "Not found", request.HttpMethod + " " + path + " is not served here.");
            }
        }

        #region REST API
        private object Api(string route, string body)
        {
            JObject args;
            try
            {
                args = JObject.Parse(body)["args"] as JObject;
            }
            catch (JsonException)
            {
                args = null;
            }

            if (route == "AOAAdmin/LoginAuthenticate")
            {
                var user = FindUser(Load("users.json"), (string)args?["userName"]);
                if (user == null || (string)user["Password"] != (string)args["userPass"])
                    return new { result = "Invalid" };
                return new { result = (bool)user["Active"] ? "Valid" : "Inactive" };
            }
            if (route == "DALLETECAdmin/dlrSecuredAuthenticateLink")
            {
                var user = FindUser(Load("users.json"), (string)args?["userID"]);
                if (user == null)
                    return new { result = "Failed" };
                if (!(bool)user["DlrSecured"])
                    return new { result = "OldLogin" };
                return new { result = _prefix + "presentation/dlrSecured?userID=" + Uri.EscapeDataString((string)user["UserID"])
                                     + "&pageType=" + Uri.EscapeDataString((string)args["pageType"] ?? "") };
            }
            if (route.StartsWith("AOAAdmin/dlrSecuredLogout/"))
            {
                string userId = Uri.UnescapeDataString(route.Substring("AOAAdmin/dlrSecuredLogout/".Length));
                Logouts.Add(userId);
                Console.WriteLine("dlrSecured logout: {0}", userId);
                return new { result = "LoggedOut" };
            }
            if (route == "AOAAdmin/SavePassword")
            {
                var users = Load("users.json");
                var user = FindUser(users, (string)args?["userName"]);
                if (user == null || (string)user["Password"] != (string)args["userPass"])
                    return new { result = new { ResultStatus = "Failed", ResultMessage = "UserID or current password is wrong." } };
                if (string.IsNullOrEmpty((string)args["newPass"]))
                    return new { result = new { ResultStatus = "Failed", ResultMessage = "The new password is empty." } };
                user["Password"] = (string)args["newPass"];
                File.WriteAllText(Path.Combine(_dataDir, "users.json"), users.ToString());
                return new { result = new { ResultStatus = "Success", ResultMessage = "Password changed." } };
            }
            return null;
        }
        #endregion

        #region Dashboard web service (SOAP 1.1)
        private void Soap(string soapAction, string body, HttpListenerResponse response)
        {
            XElement call;
            try
            {
                call = XDocument.Parse(body).Root.Element(s_soap + "Body")?.Elements().FirstOrDefault();
            }
            catch (XmlException)
            {
                call = null;
            }
            if (call == null)
            {
                SoapFault(response, "soap:Client", "The request is not a SOAP envelope.");
                return;
            }
            string action = call.Name.LocalName;
            if (call.Name.Namespace != s_service || (soapAction ?? "").Trim('"') != s_service.NamespaceName + action)
            {
                SoapFault(response, "soap:Client", "Unknown operation " + soapAction + ".");
                return;
            }

            XElement result;
            if (action == "GetPresentationLoginDetails")
            {
                var user = FindUser(Load("users.json"), (string)call.Element(s_service + "userName"));
                bool status = user != null && (string)user["Password"] == (string)call.Element(s_service + "password") && (bool)user["Active"];
                result = new XElement(s_service + "GetPresentationLoginDetailsResult",
                    new XElement(s_service + "LoginStatus", status),
                    new XElement(s_service + "DealershipId", status ? (string)user["DealershipId"] : null));
            }
            else if (action == "CheckDealerSalesData")
            {
                var data = call.Element(s_service + "dealersSalesData");
                string dealer = (string)data?.Element(s_service + "DealershipID");
                string date = (string)data?.Element(s_service + "SalesDate");
                if (date == null)
                {
                    SoapFault(response, "soap:Client", "SalesDate is missing.");
                    return;
                }
                DateTime day = XmlConvert.ToDateTimeOffset(date).Date;
                bool found = Load("sales.json").Any(d => (string)d["DealershipId"] == dealer && ((DateTime)d["SalesDate"]).Date == day);
                result = new XElement(s_service + "CheckDealerSalesDataResult", found);
            }
            else
            {
                SoapFault(response, "soap:Client", "Unknown operation " + action + ".");
                return;
            }

            ReplySoap(response, 200, new XElement(s_service + action + "Response", result));
        }

        private void SoapFault(HttpListenerResponse response, string code, string message)
        {
            ReplySoap(response, 500, new XElement(s_soap + "Fault",
                new XElement("faultcode", code),
                new XElement("faultstring", message)));
        }

        private void ReplySoap(HttpListenerResponse response, int status, XElement content)
        {
            var envelope = new XDocument(new XElement(s_soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", s_soap),
                new XElement(s_soap + "Body", content)));
            Reply(response, status, "text/xml; charset=utf-8", envelope.ToString(SaveOptions.DisableFormatting));
        }
        #endregion

        private JArray Load(string file)
        {
            return JArray.Parse(File.ReadAllText(Path.Combine(_dataDir, file)));
        }

        private static JToken FindUser(JArray users, string userId)
        {
            return users.FirstOrDefault(u => string.Equals((string)u["UserID"], userId, StringComparison.OrdinalIgnoreCase));
        }

        private static void ReplyPage(HttpListenerResponse response, int status, string title, string text)
        {
            string html = "<!DOCTYPE html><html><head><title>" + WebUtility.HtmlEncode(title) + "</title></head><body><h1>"
                          + WebUtility.HtmlEncode(title) + "</h1><p>" + WebUtility.HtmlEncode(text) + "</p></body></html>";
            Reply(response, status, "text/html; charset=utf-8", html);
        }

        private static void Reply(HttpListenerResponse response, int status, string contentType, string text)
        {
            Reply(response, status, contentType, Encoding.UTF8.GetBytes(text));
        }

        private static void Reply(HttpListenerResponse response, int status, string contentType, byte[] bytes)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
