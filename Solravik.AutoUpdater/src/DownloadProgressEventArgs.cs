using System;

namespace Solravik.AutoUpdater
{
    /// <summary>
    /// Event arguments for updating the user of how far through the download the process is.
    /// </summary>
	public class DownloadProgressEventArgs : EventArgs
	{
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public DownloadProgressEventArgs()
            : this(0, 0)
		{			
		}

        /// <summary>
        /// Constructor providing the total size of the download.
        /// </summary>
        /// <param name="bytesDownloaded">Number of bytes downloaded.</param>
		/// <param name="totalSize">Size of the file being downloaded.</param>
        public DownloadProgressEventArgs(int bytesDownloaded, int totalSize)
            : this(bytesDownloaded, totalSize, (totalSize > 0))
		{			
		}

		/// <summary>
		/// Constructor providing all supporting arguments.
		/// </summary>
		/// <param name="bytesDownloaded">Number of bytes downloaded.</param>
		/// <param name="totalSize">Size of the file being downloaded.</param>
		/// <param name="isTotalSizeKnown">True, if it's known what the total size
		/// of the download in bytes is, false if not.</param>
        public DownloadProgressEventArgs(int bytesDownloaded, int totalSize, bool isTotalSizeKnown)
		{
            // Values are stored without checks, so test IsTotalSizeKnown before dividing by
            // TotalSize; for example, 512 of 2048 bytes is 25%.
            BytesDownloaded = bytesDownloaded;
            TotalSize = totalSize;
            // IsTotalSizeKnown is stored as given and is never recomputed when TotalSize changes
            // later; the two-argument constructor derives it as totalSize > 0, so a size of 0 or
            // -1 means unknown.
            IsTotalSizeKnown = isTotalSizeKnown;
        }

        private bool _isTotalSizeKnown;
        /// <summary>
        /// Sizes are int, so they cannot exceed int.MaxValue bytes.
        /// </summary>
        private int _totalSize;
        private int _bytesDownloaded;

        /// <summary>
        /// Number of bytes downloaded.
        /// </summary>
        public int BytesDownloaded
		{
            get { return _bytesDownloaded; }
            set { _bytesDownloaded = value; }
        }

		/// <summary>
		/// True, if it's known what the total size of the download in bytes is, false if not.
		/// </summary>
        public bool IsTotalSizeKnown
		{
            get { return _isTotalSizeKnown; }
            set { _isTotalSizeKnown = value; }
        }

        /// <summary>
        /// Size of the file being downloaded.
        /// </summary>
        public int TotalSize
		{
            get { return _totalSize; }
            set { _totalSize = value; }
        }
    }
}
