namespace Solravik.AutoUpdater
{
	/// <summary>
	/// Defines the event handler for updating the Downloader.
	/// </summary>
	/// <param name="sender">Should be a Downloader.</param>
	/// <param name="args"><see cref="DownloadProgressEventArgs"/></param>
    public delegate void DownloadProgressEventHandler(object sender, DownloadProgressEventArgs args);
}
