/*
 * Serves as the object that page script calls into ("Browser Event called"). Its methods move the
 * presentation through PresentationState and switch the PresentationView between full screen and
 * windowed. When dualMonitor is enabled, they also switch mirroring on or off. Credentials sent
 * from the page wait in fields until SaveCredentials copies them into the shared Presentation
 * values and writes them through AOADetailsWriter. The Push methods write those shared values back
 * into the page by script. Form and Browser must be assigned before any method that uses them is
 * called.
 */
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using System;
using System.Windows.Forms;

namespace JalbeLio.Business
{
    class CEFBoundObject
    {
        /// <summary>
        /// Stays empty until PassCredentials runs, and SaveCredentials treats an empty value as
        /// nothing received.
        /// </summary>
        public string userId = string.Empty;
        public string passWord = string.Empty;

        /// <summary>
        /// Each transition happens only in the methods below. Most methods that leave a screen act
        /// only when State matches the screen they expect to leave.
        /// </summary>
        public enum PresentationState
        {
            VehicleSelection = 0,
            ShowFinanceQuery = 1,
            SubmitFinanceQuery = 2,
            StartConfiguration = 3,
            ShowingProp65 = 4
        }

        public PresentationState State { get; set; }
        public PresentationView Form { get; set; }
        public ChromiumWebBrowser Browser { get; set; }

        /// <summary>
        /// Logs under the Settings type's logger name, not this class's.
        /// </summary>
        static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(Settings));


        public bool IsPresentation()
        {
            return true;
        }

        /// <summary>
        /// Enters full screen and mirroring from any state. Restart, ShowFinanceQuery and
        /// OpenReceipt undo both only while State is still StartConfiguration.
        /// </summary>
        public void StartConfiguration()
        {
            s_log.DebugFormat($"Browser Event called. StartConfiguration [{this.State}]");
            Form.setFullScreen(true);
            if (Presentation.dualMonitor.Enable)
            {
                Presentation.dualMonitor.SetMirrorMode(true);
            }
            this.State = PresentationState.StartConfiguration;
        }

        public void Restart()
        {
            s_log.DebugFormat($"Browser Event called. Restart [{this.State}]");
            // From any state other than StartConfiguration, only the URL reset below applies.
            if (this.State == PresentationState.StartConfiguration)
            {
                if (Presentation.dualMonitor.Enable)
                {
                    Presentation.dualMonitor.SetMirrorMode(false);
                }
                Form.setFullScreen(false);
                this.State = PresentationState.VehicleSelection;
            }

            //Reset browser back to OnStart URL
            if (this.Browser.Address != Properties.Settings.Default.AoaPresentation_V5Url+"/Make"){
                    Browser.Invoke(new MethodInvoker(() =>
                    {
                        Browser.Load(Properties.Settings.Default.AoaPresentation_V5Url+"/Make");
                        Browser.Size = Form.Size;
                    }));
                // Also resets State from states the block above skips, for example from
                // ShowFinanceQuery straight to VehicleSelection.
                this.State = PresentationState.VehicleSelection;
            }
        }

        public void ShowFinanceQuery()
        {
            s_log.DebugFormat($"Browser Event called. ShowFinanceQuery  [{this.State}]");
            // The call is ignored in any other state.
            if (this.State == PresentationState.StartConfiguration)
            {
                if (Presentation.dualMonitor.Enable)
                {
                    Presentation.dualMonitor.SetMirrorMode(false);
                }
                this.State = PresentationState.ShowFinanceQuery;
                Form.setFullScreen(false);
            }
        }

        public void SubmitFinanceQuery()
        {
            s_log.DebugFormat("Browser Event called. SubmitFinanceQuery");
            // Accepted only straight after ShowFinanceQuery, and it changes no window settings.
            if (this.State == PresentationState.ShowFinanceQuery)
            {
                this.State = PresentationState.SubmitFinanceQuery;
            }
        }

        /// <summary>
        /// Enters full screen from any state. CloseAlert reverses it and lands in ShowFinanceQuery,
        /// whatever state came before.
        /// </summary>
        public void ShowProp65()
        {
            s_log.DebugFormat($"Browser Event called. ShowProp65 [{this.State}]");
            Form.setFullScreen(true);
            if (Presentation.dualMonitor.Enable)
            {
                Presentation.dualMonitor.SetMirrorMode(true);
            }
            this.State = PresentationState.ShowingProp65;
        }

        public void CloseAlert()
        {
            s_log.DebugFormat($"Browser Event called. CloseAlert [{this.State}]");
            if (this.State == PresentationState.ShowingProp65)
            {
                if (Presentation.dualMonitor.Enable)
                {
                    Presentation.dualMonitor.SetMirrorMode(false);
                }
                Form.setFullScreen(false);
                this.State = PresentationState.ShowFinanceQuery;
            }
        }


        public void OpenReceipt(string dealID, string flashAction)
        {
            s_log.DebugFormat($"Browser Event called. OpenReceipt [{this.State}]");

            if (this.State == PresentationState.StartConfiguration)
            {
                if (Presentation.dualMonitor.Enable)
                {
                    Presentation.dualMonitor.SetMirrorMode(false);
                }
                Form.setFullScreen(false);
                this.State = PresentationState.VehicleSelection;
            }

            // The two page values are joined unescaped; for example, dealID 42 and flashAction
            // print give admin/receipt.asp?dealID=42&Flashaction=print after the assets URL.
            Browser.Load(Properties.Settings.Default.AoaPresentation_AssetsURL + "admin/receipt.asp?dealID=" + dealID + "&Flashaction=" + flashAction);
        }

        /// <summary>
        /// Only keeps the values here; nothing is written until SaveCredentials runs.
        /// </summary>
        public void PassCredentials(string username, string password)
        {
            this.userId = username;
            this.passWord = password;
        }

        /// <summary>
        /// Rewrites the whole stored record, pairing the new flag with the current Presentation
        /// credentials and dealership values.
        /// </summary>
        public void PassDlrSecuredDefaultFlag(bool dlrSecuredFlag)
        {
            AOADetailsWriter detailsWriter = new AOADetailsWriter();
            Presentation.dlrSecuredDefaultFlag = dlrSecuredFlag;
            detailsWriter.WriteEncryptedText(Presentation.UserName, Presentation.PassWord, Presentation.DealershipID, Presentation.usertypes, Presentation.dlrSecuredDefaultFlag);
        }

        public void SaveCredentials()
        {
            // Both values must be non-empty; otherwise Presentation and the stored record stay
            // unchanged.
            if (this.userId.Length > 0 && this.passWord.Length > 0)
            {
                Presentation.UserName = this.userId;
                Presentation.PassWord = this.passWord;
                AOADetailsWriter detailsWriter = new AOADetailsWriter();
                detailsWriter.WriteEncryptedText(Presentation.UserName, Presentation.PassWord, Presentation.DealershipID, Presentation.usertypes, Presentation.dlrSecuredDefaultFlag);
            }
        }

        public void PushCredentials()
        {
            // JsonConvert.ToString with a single-quote delimiter yields an escaped JavaScript
            // string literal, so quotes in the values cannot break the script, and a null value
            // becomes ''.
            this.Browser.ExecuteScriptAsync("document.getElementById('username').value = " + JsonConvert.ToString(Presentation.UserName ?? string.Empty, '\'') + "; document.getElementById('password').value = " + JsonConvert.ToString(Presentation.PassWord ?? string.Empty, '\'') + ";");
        }

        public void PushDlrSecuredDefaultFlag()
        {
            // bool.ToString gives True or False, which is lowered to the JavaScript literals true
            // or false. The page must define dlrSecuredDefaultFlag.
            this.Browser.ExecuteScriptAsync("dlrSecuredDefaultFlag.checked = " + Presentation.dlrSecuredDefaultFlag.ToString().ToLowerInvariant() + ";");
        }
    }
}
