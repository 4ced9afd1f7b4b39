using System;
using System.Net;
using System.IO;
using log4net;

namespace Solravik.AutoUpdater
{
	/// <summary>
	/// Handles downloads from a remote resource.
	/// </summary>
	public class Downloader
	{
		private static readonly ILog s_log = LogManager.GetLogger(typeof(Downloader));
		
		/// <summary>
		/// Raised when the download has completed.
		/// </summary>
		public event EventHandler Completed;
		
		/// <summary>
		/// Raised whenever more data has been downloaded.
		/// </summary>
		public event DownloadProgressEventHandler Progressed;

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public Downloader()
            : this(string.Empty)
		{

		}

		/// <summary>
		/// Constructor for specifying the url to present.
		/// </summary>
		/// <param name="url">Url to download from.</param>
		public Downloader(string url)
            : this(StringUtility.HasATrimmedValue(url) ? new Uri(url) : null)
		{
		}

		/// <summary>
		/// Constructor for specifying the url to present.
		/// </summary>
		/// <param name="url">Url to download from.</param>
		public Downloader(Uri url)
		{
            Url = url;
		}

		/// <summary>
		/// Begins an asynchronous call to Download.
		/// </summary>
		/// <param name="callback">Callback to invoke when the asynchronous request is complete.</param>
		/// <param name="state">State information for this request.</param>
		/// <returns>The reference to the pending invocation.</returns>
		public IAsyncResult BeginDownload(AsyncCallback callback, Object state)
		{
			// set the delegate
			_asyncDownloadMethod = new DownloadDelegate(Download);

			// invoke the asynchronous method
			return _asyncDownloadMethod.BeginInvoke(callback, state);
		}

		/// <summary>
		/// Ends an asynchronous call to Download.
		/// </summary>
		/// <param name="result">The reference to the pending invocation.</param>
		/// <returns>The downloaded data, or null if the download failed.</returns>
		public byte[] EndDownload(IAsyncResult result)
		{
			return _asyncDownloadMethod.EndInvoke(result);
		}

		/// <summary>
		/// This method is the blocking web call. Generally call
		/// opposed to the Asynchronous method using BeginDownload.
		/// </summary>
		/// <returns>The downloaded data, or null if the download failed.</returns>
		public byte[] Download()
		{
			byte[] data = null;

			s_log.Debug("Creating web response.");
			//
			// Pull down what was requested
			try
			{
				WebRequest webRequest = WebRequest.Create(Url);
				using (WebResponse webResponse = webRequest.GetResponse())
				{
					bool isTotalSizeKnown = webResponse.ContentLength > 0;
					int totalSize = isTotalSizeKnown ? (int)webResponse.ContentLength : 1024;
					int totalBytesRead = 0;
					data = new byte[isTotalSizeKnown ? totalSize : 0];
					const int bufferSize = 1024;
					byte[] buffer = new byte[bufferSize];

					s_log.Debug("Opening download stream.");
					using (Stream stream = webResponse.GetResponseStream())
					{
						int bytesRead;
						while (0 < (bytesRead = stream.Read(buffer, 0, bufferSize)))
						{
							if (!isTotalSizeKnown)
							{
								//
								// The size isn't known, so grow the data to fit what was just read
								byte[] tmpdata = data;
								data = new byte[tmpdata.Length + bytesRead];
								Array.Copy(tmpdata, 0, data, 0, tmpdata.Length);
							}

							Array.Copy(buffer, 0, data, totalBytesRead, bytesRead);
							totalBytesRead += bytesRead;
							OnDownloadProgress(new DownloadProgressEventArgs(totalBytesRead, totalSize, isTotalSizeKnown));
						}
						s_log.Debug("Download successful.");
						stream.Close();
					}
					webResponse.Close();
				}
			}
			catch (Exception exception)
			{
				s_log.Error("Download Failed. " + exception);
				return null;
			}

			OnDownloadComplete(new EventArgs());

			//
			// Done.
			return data;
		}

		/// <summary>
		/// Raises the <see cref="Progressed"/> event.
		/// </summary>
		/// <param name="args">A <see cref="DownloadProgressEventArgs"/>.</param>
		private void OnDownloadProgress(DownloadProgressEventArgs args)
		{
			DownloadProgressEventHandler handler = Progressed;
			if (handler != null)
				handler(this, args);
		}

		/// <summary>
		/// Raises the <see cref="Completed"/> event.
		/// </summary>
		/// <param name="args">Event data.</param>
		private void OnDownloadComplete(EventArgs args)
		{
			EventHandler handler = Completed;
			if (handler != null)
				handler(this, args);
		}

		private delegate byte[] DownloadDelegate();
		private DownloadDelegate _asyncDownloadMethod;

		private Uri _url;

		/// <summary>
		/// The current url being downloaded for the worker.
		/// </summary>
		public Uri Url
		{
			get { return _url; }
			set { _url = value; }
		}	
	}
}
