/*
 * Shows a small window in the bottom-right corner that downloads a file, reports its progress and
 * saves the bytes to the temporary folder. Loading the form starts a Downloader with DownloadUri.
 * Its Progressed events update the labels and progress bar on the UI thread. When the download
 * finishes, EndDownload writes the data under DownloadFileName inside the temporary folder and
 * then closes the window. Set DownloadUri and DownloadFileName before showing the window, and read
 * DownloadSucceeded after it closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using log4net;

namespace Solravik.AutoUpdater
{
	public class DownloadingUpdateWindow : Form
	{
	#region log4net Static Declarations

		/// <summary>
		/// Log entries are filed under the Downloader type's logger.
		/// </summary>
		private static readonly ILog s_log = LogManager.GetLogger(typeof(Downloader));

	#endregion

	#region Private Fields

		/// <summary>
		/// True from the start of the download until the file is written or the write fails.
		/// OnClosing checks it to decide whether to ask for confirmation.
		/// </summary>
		private bool _downloadInProgress;
		private bool _downloadSucceeded;
		private string _downloadFileName;
		private string _downloadFilePath;
		private string _downloadUri;

		private System.Windows.Forms.ProgressBar _downloadProgress;
		private System.Windows.Forms.Label _titleLabel;
		private System.Windows.Forms.Label _bytesDownloadedLabel;
		private System.Windows.Forms.Label _fileSizeLabel;
		private System.Windows.Forms.Label _bytesDownloadedValue;
		private System.Windows.Forms.Label _fileSizeValue;
		private System.ComponentModel.IContainer components;

        #endregion

        #region constructor

        public DownloadingUpdateWindow()
        {
            InitializeComponent();
            // Aligns the window to the bottom-right of the working area. For example, a 1920-wide
            // area and a 270-wide window give x = 1650.
            this.Location = new System.Drawing.Point(
                Screen.PrimaryScreen.WorkingArea.Right  - this.Bounds.Width,
                Screen.PrimaryScreen.WorkingArea.Bottom - this.Bounds.Height);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Becomes true only after WriteDownloadedFile has written the whole file.
        /// </summary>
        public bool DownloadSucceeded
		{
			get { return _downloadSucceeded; }
		}

		public string DownloadUri
		{
			get { return _downloadUri; }
			set { _downloadUri = value; }
		}

		public string DownloadFileName
		{
			get { return _downloadFileName; }
			set { _downloadFileName = value; }
		}

		/// <summary>
		/// EndDownload replaces this with the temporary folder path, which does not include the
		/// file name.
		/// </summary>
		public string DownloadFilePath
		{
			get { return _downloadFilePath; }
			set { _downloadFilePath = value; }
		}

	#endregion

	#region Form Overrides

		protected override void OnLoad(EventArgs args)
		{
			base.OnLoad(args);
			BeginDownload();
		}

		/// <summary>
		/// Answering No sets Cancel and keeps the window open. Answering Yes lets it close while
		/// the download continues.
		/// </summary>
		protected override void OnClosing(CancelEventArgs args)
		{
			if(_downloadInProgress)
			{
				// If we are currently in the middle of downloading, ask the user if they want to cancel.
				args.Cancel = MessageBox.Show( this,
					"Are you sure you want to cancel the update?",
					"Cancel the Update?",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.No;
			}

			base.OnClosing (args);
		}

	#endregion

	#region Private Methods

		private void BeginDownload()
		{
			Downloader downloader = new Downloader( _downloadUri );
			downloader.Progressed += new DownloadProgressEventHandler( Downloader_Progressed );
			_downloadInProgress = true;
			// The downloader is passed as the async state so that EndDownload can get it back from
			// the result.
			downloader.BeginDownload( new AsyncCallback( EndDownload ), downloader );
		}

		private void EndDownload( IAsyncResult result )
		{
            s_log.Info("DownloadingUpdateWindow EndDownload enter.");
			// We got the data.  Write it to a local file.
			Downloader downloader = result.AsyncState as Downloader;
			// The data is collected before the disposal check, so a cancelled download still
			// completes.
			byte[] data = downloader.EndDownload( result );
			// The user cancelled and the window is gone: the download is dropped.
			if ( IsDisposed )
				return;

			// Build the destination path in the temporary folder using the supplied filename.
			_downloadFilePath = (Path.GetTempPath());
			string tempFilePath = _downloadFilePath + this._downloadFileName;

			try
			{
				// If resolving or writing fails, both flags are cleared, and the window still
				// closes below.
				WriteDownloadedFile( ResolveInsideFolder( _downloadFilePath, tempFilePath ), data );
			}
			catch ( Exception ex )
			{
				s_log.ErrorFormat("EndDownload failed to write the file to {0}! {1}", tempFilePath, ex);
				_downloadInProgress = false;
				_downloadSucceeded = false;
			}

			// Close the window.
			this.Invoke((MethodInvoker)delegate { this.Close(); });
		}

		/// <summary>
		/// Rejects names that leave the folder. For example, with folder C:\Temp\ and file
		/// C:\Temp\..\x.exe, the full path is C:\x.exe, which fails the prefix test and throws an
		/// IOException.
		/// </summary>
		private static string ResolveInsideFolder( string folder, string filePath )
		{
			string baseDir = Path.GetFullPath( folder );
			// The trailing separator stops a sibling such as C:\Temp2\a from matching the prefix
			// C:\Temp.
			if ( !baseDir.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
			{
				baseDir += Path.DirectorySeparatorChar;
			}
			string fullPath = Path.GetFullPath( filePath );
			// The length test rejects the folder itself, for example when the file name is empty.
			if ( fullPath.Length <= baseDir.Length || !fullPath.StartsWith( baseDir, StringComparison.OrdinalIgnoreCase ) )
			{
				throw new IOException( "The download file name does not resolve to a file inside the temporary folder." );
			}
			return fullPath;
		}

		private void WriteDownloadedFile( string downloadFilePath, byte[] data )
		{
			// File.Create overwrites any existing file with the same name.
			using ( FileStream fs = File.Create( downloadFilePath ) )
			{
				fs.Write( data, 0, data.Length );
			}

			_downloadInProgress = false;
			_downloadSucceeded = true;
		}

	#endregion

	#region Event Handlers

		private void Downloader_Progressed( object sender, DownloadProgressEventArgs args )
		{
			// Calls from other threads are re-posted through Invoke, so controls are only touched
			// on the window's thread.
			if ( !this.InvokeRequired )
			{
				_bytesDownloadedValue.Text = string.Format( "{0:#,##0} bytes", args.BytesDownloaded );
				if ( args.IsTotalSizeKnown )
				{
					_fileSizeValue.Text = string.Format( "{0:#,##0} bytes", args.TotalSize );
					_downloadProgress.Minimum = 0;
					// Maximum is set before Value, so the new value stays within range.
					_downloadProgress.Maximum = args.TotalSize;
					_downloadProgress.Value = args.BytesDownloaded;
				}
				else
				{
					// When the total size is unknown, the size display and progress bar are
					// disabled instead of updated.
					_fileSizeLabel.Enabled = false;
					_fileSizeValue.Enabled = false;
					_fileSizeValue.Text = "Unknown";
					_downloadProgress.Enabled = false;
				}
			}
			else
			{
				this.Invoke( new DownloadProgressEventHandler( Downloader_Progressed ), sender, args );
			}
		}

	#endregion

	#region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._downloadProgress = new System.Windows.Forms.ProgressBar();
            this._titleLabel = new System.Windows.Forms.Label();
            this._bytesDownloadedLabel = new System.Windows.Forms.Label();
            this._fileSizeLabel = new System.Windows.Forms.Label();
            this._bytesDownloadedValue = new System.Windows.Forms.Label();
            this._fileSizeValue = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _downloadProgress
            // 
            this._downloadProgress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._downloadProgress.Location = new System.Drawing.Point(8, 32);
            this._downloadProgress.Name = "_downloadProgress";
            this._downloadProgress.Size = new System.Drawing.Size(248, 24);
            this._downloadProgress.TabIndex = 0;
            // 
            // _titleLabel
            // 
            this._titleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._titleLabel.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._titleLabel.Location = new System.Drawing.Point(8, 8);
            this._titleLabel.Name = "_titleLabel";
            this._titleLabel.Size = new System.Drawing.Size(248, 16);
            this._titleLabel.TabIndex = 1;
            this._titleLabel.Text = "Downloading Updates";
            this._titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _bytesDownloadedLabel
            // 
            this._bytesDownloadedLabel.Location = new System.Drawing.Point(8, 64);
            this._bytesDownloadedLabel.Name = "_bytesDownloadedLabel";
            this._bytesDownloadedLabel.Size = new System.Drawing.Size(104, 16);
            this._bytesDownloadedLabel.TabIndex = 2;
            this._bytesDownloadedLabel.Text = "Bytes Downloaded:";
            // 
            // _fileSizeLabel
            // 
            this._fileSizeLabel.Location = new System.Drawing.Point(8, 88);
            this._fileSizeLabel.Name = "_fileSizeLabel";
            this._fileSizeLabel.Size = new System.Drawing.Size(104, 16);
            this._fileSizeLabel.TabIndex = 3;
            this._fileSizeLabel.Text = "File Size:";
            // 
            // _bytesDownloadedValue
            // 
            this._bytesDownloadedValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._bytesDownloadedValue.Location = new System.Drawing.Point(144, 64);
            this._bytesDownloadedValue.Name = "_bytesDownloadedValue";
            this._bytesDownloadedValue.Size = new System.Drawing.Size(112, 16);
            this._bytesDownloadedValue.TabIndex = 4;
            this._bytesDownloadedValue.Text = "0 bytes";
            this._bytesDownloadedValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _fileSizeValue
            // 
            this._fileSizeValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._fileSizeValue.Location = new System.Drawing.Point(144, 88);
            this._fileSizeValue.Name = "_fileSizeValue";
            this._fileSizeValue.Size = new System.Drawing.Size(112, 16);
            this._fileSizeValue.TabIndex = 5;
            this._fileSizeValue.Text = "0 bytes";
            this._fileSizeValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DownloadingUpdateWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(262, 109);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this._fileSizeValue,
                                                                          this._bytesDownloadedValue,
                                                                          this._fileSizeLabel,
                                                                          this._bytesDownloadedLabel,
                                                                          this._titleLabel,
                                                                          this._downloadProgress});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximumSize = new System.Drawing.Size(270, 138);
            this.MinimumSize = new System.Drawing.Size(270, 138);
            this.Name = "DownloadingUpdateWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "DownloadingUpdateWindow";
            this.ResumeLayout(false);

        }

	#endregion
	}

}
