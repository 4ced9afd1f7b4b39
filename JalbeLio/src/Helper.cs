/*
 * Static helpers used across the app: a numeric-string check, the data folder location, calls to
 * the dashboard SOAP service and a REST endpoint, and connectivity checks. isConnected probes the
 * service URL and, on failure, shows a tray balloon through frm_main. Settings-derived fields are
 * read once, when the class first initializes.
 */
using JalbeLio.aoabroadcast;
using JalbeLio.Properties;
using log4net;
using Newtonsoft.Json;
using static JalbeLio.Presentation;
using System;
using System.Configuration;
using System.Deployment.Application;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;

namespace JalbeLio
{
    class Helper
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof(Helper));
        public static readonly string c_publisherName = "TeldaNo";
        public static readonly string c_productName = "JalbeLio";

        public static readonly string c_appName = Properties.Settings.Default.AppName;
        /// <summary>
        /// Folder holding the per-user (roaming and local) config file, resolved once at type
        /// initialization.
        /// </summary>
        public static readonly string c_configRoot = Directory.GetParent(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath).ToString();

        /// <summary>
        /// Captured once in "ddMMyy" form, so it keeps the start-up day even if the process runs
        /// past midnight.
        /// </summary>
        private static string strdate = DateTime.Now.ToString("ddMMyy");
        #region validationCheck
        public static bool isNumeric(string val)
        {
            double result;
            // NumberStyles.Integer accepts an optional sign and surrounding whitespace but no
            // decimal point or group separator, so "-12" passes and "1.5" or "1,000" fail.
            return double.TryParse(val, NumberStyles.Integer,
                CultureInfo.CurrentCulture, out result);
        }
        #endregion
        public static string FileRoot()
        {
            // A network-deployed (ClickOnce) install uses its deployment data directory; otherwise
            // the folder of the running assembly is used.
            if (ApplicationDeployment.IsNetworkDeployed)
                return ApplicationDeployment.CurrentDeployment.DataDirectory;
            else
            {
                var uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                // CodeBase is a file URI, so escapes such as %20 must be decoded before the folder
                // part is taken.
                return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            }
        }

        /// <summary>
        /// Returns false both when the service says no data exists and when the call throws, so
        /// callers cannot tell the two apart.
        /// </summary>
        public static bool CheckVehicleSalesData(string dealershipId, DateTime date)
        {
            bool isSalesDataFound = false;
            AOADashBoardInfoService webservice = new AOADashBoardInfoService();
            DealersSalesData dealersSalesData = new DealersSalesData();
            try
            {
                dealersSalesData.DealershipID = dealershipId;
                dealersSalesData.SalesDate = date;
                if (webservice.CheckDealerSalesData(dealersSalesData))
                {
                    isSalesDataFound = true;
                }
                else {
                    isSalesDataFound = false;
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Problem with connect with webservice Helper.cs --> CheckVehicleSalesData --> webservice.CheckDealerSalesData returns null value.", ex);

            }
            finally
            {
                // Runs on success and failure alike, so the service proxy is always released.
                webservice.Dispose();
            }
            return isSalesDataFound;
        }

        #region Network Connection check functions
        public static bool webserviceconnectioncheck(String WebserviceURL)
        {
            WebRequest objRequest = System.Net.WebRequest.Create(WebserviceURL);
            try
            {
                // Any response that returns is disposed at once. HTTP error statuses make
                // GetResponse throw, which lands in the catch and yields false.
                using (objRequest.GetResponse())
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                s_log.Error(string.Format("Web service is not working [{0}]", WebserviceURL), ex);
                return false;
            }
        }
        private static bool internetconnectioncheck()
        {
            // Only reports whether some network interface is up, not whether the internet is
            // actually reachable.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool isConnected()
        {
            // The service probe runs first; the network check only chooses which failure balloon
            // to show.
            if (webserviceconnectioncheck(Properties.Settings.Default.AoaDashboard_aoabroadcast_AOADashBoardInfoService.ToString()))
            {
                return true;
            }
            else if (internetconnectioncheck())
            {
                // Both failure branches show a tray balloon on frm_main.AOA_notify, so this
                // must run after that notify icon exists.
                frm_main.AOA_notify.ShowBalloonTip(10000, "JalbeLio", "Webservice is not available. Please contact DALLETEC Support", ToolTipIcon.Error);
                return false;
            }
            else
            {
                frm_main.AOA_notify.ShowBalloonTip(10000, "JalbeLio is now offline", "Check Internet Connection", ToolTipIcon.Error);
                return false;
            }
        }
        #endregion
        /// <summary>
        /// Returns the link text from the REST result, or the literal "Failed" when anything goes
        /// wrong, so callers must compare against that string.
        /// </summary>
        public static string GetDlrSecuredAuthenticateLink(string userID)
        {
            dlrSecuredAuthenticateLink authenticateLink = new dlrSecuredAuthenticateLink();
            string url = Properties.Settings.Default.APIURL + "/DALLETECAdmin/dlrSecuredAuthenticateLink";
            string secureLink = string.Empty;
            string postData = string.Empty;
            try
            {
                var httpRequest = (HttpWebRequest)WebRequest.Create(url);

                authenticateLink.userID = userID;
                authenticateLink.pageType = "Sales";//Default

                httpRequest.Method = "POST";
                httpRequest.Accept = "application/json";
                httpRequest.ContentType = "application/json";

                // The endpoint expects the serialized object wrapped under an "args" key, e.g.
                // {"args":{"userID":...,"pageType":"Sales"}}.
                postData = "{\"args\":" + JsonConvert.SerializeObject(authenticateLink) + "}";

                // The request body has to be written and its stream closed before GetResponse
                // sends the request.
                using (var streamWriter = new StreamWriter(httpRequest.GetRequestStream()))
                {
                    streamWriter.Write(postData);
                }

                //Get Response
                using (var httpResponse = (HttpWebResponse)httpRequest.GetResponse())
                {
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        secureLink = JsonConvert.DeserializeObject<RestAPIResult>(streamReader.ReadToEnd()).result;
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.ErrorFormat("Error occurred when calling RestAPI. Url: {0} Exception: {1}", url, ex.ToString());
                // Any failure, including an unreadable reply body, ends up here after being
                // logged.
                secureLink = "Failed";
            }

            return secureLink;
        }
    }
}
