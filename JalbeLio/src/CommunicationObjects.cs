namespace JalbeLio
{
    /// <summary>
    /// Status and message from a save-password call.
    /// </summary>
    public class SavePasswordStatusMessage
    {
        public string ResultStatus { get; set; }
        public string ResultMessage { get; set; }
    }
    public class SavePasswordResult
    {
        public SavePasswordStatusMessage result { get; set; }
    }
}

namespace JalbeLio
{
    /// <summary>
    /// Request of the LoginAuthenticate call.
    /// </summary>
    public class LoginAuthenticate
    {
        public string userName { get; set; }
        public string userPass { get; set; }
    }
    public class LoginAuthenticateResult
    {
        public string result { get; set; }
    }

    /// <summary>
    /// Request of the dlrSecuredAuthenticateLink call.
    /// </summary>
    public class dlrSecuredAuthenticateLink
    {
        public string userID { get; set; }
        public string pageType { get; set; }
    }
    public class RestAPIResult
    {
        public string result { get; set; }
    }

    /// <summary>
    /// Request body of the save-password REST call (sent under "args").
    /// </summary>
    public class SavePassword
    {
        public string userName { get; set; }
        public string userPass { get; set; }
        public string newPass { get; set; }
    }
}
