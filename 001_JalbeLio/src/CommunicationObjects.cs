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
