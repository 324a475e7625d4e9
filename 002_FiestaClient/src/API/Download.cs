/*
 * Downloads one file asynchronously and reports its progress to a WPF progress bar and label. The
 * caller sets FileName, SavePath, Address, Progress and Information, then calls StartDownload. The
 * progress and completion handlers post their UI changes through each control's Dispatcher. The
 * caller reads HasErrored and IsFinished to learn how the download ended.
 */
using System;
using System.Net;
using System.Windows.Controls;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Threading;

namespace Fiesta_Client.API {
    internal class Download {
        public string FileName { get; set; }
        public string SavePath { get; set; }
        public Uri Address { get; set; }

        public ProgressBar Progress { get; set; }
        public Label Information { get; set; }

        private Stopwatch DownloadTimer;
        private WebClient DownloadClient;
        
        /// <summary>
        /// HasErrored is set when setup throws or when completion reports an error, while
        /// IsFinished is set only on success, so a failed download leaves IsFinished false.
        /// </summary>
        public bool HasErrored;
        public bool IsFinished;

        public void StartDownload() {
            // Prepare DownloadClient
            try { 
                DownloadClient = new WebClient();
                DownloadClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadClient_DownloadFileCompleted);
                DownloadClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadClient_DownloadProgressChanged);

                // Prepare Timer
                DownloadTimer = new Stopwatch();
                DownloadTimer.Start();

                // Start Downloading
                DownloadClient.DownloadFileAsync(Address, SavePath);
            } catch(Exception) {
                // Only failures while creating the client or starting the transfer land here;
                // errors during the transfer arrive later through the completion handler.
                HasErrored = true;
            }
        }
        
        void DownloadClient_DownloadProgressChanged(object Sender, DownloadProgressChangedEventArgs Arguments) {
            long Completed = Arguments.BytesReceived;
            // TotalBytesToReceive is -1 when the size is unknown, and ConvertSize keeps the sign,
            // so the label would show "-1 B".
            long FileSize = Arguments.TotalBytesToReceive;
            int ProgressPercentage = Arguments.ProgressPercentage;
            // This is the average speed since StartDownload, not the current rate: 3,145,728 bytes
            // after 2 seconds gives 1,572,864 per second, shown as "1.5 MB".
            string Speed = ConvertSize(Convert.ToInt64(Completed / DownloadTimer.Elapsed.TotalSeconds));

            Progress.Dispatcher.BeginInvoke(new Action(() => {
                Progress.Value = ProgressPercentage;
            }));

            Information.Dispatcher.BeginInvoke(new Action(() => {
                Information.Content = string.Format("Downloading {0}: {1}% [{2}/{3}] :: {4}/s", FileName, ProgressPercentage, ConvertSize(Completed), ConvertSize(FileSize), Speed);
            }));
        }

        void DownloadClient_DownloadFileCompleted(object Sender, AsyncCompletedEventArgs Arguments) {
            // The client is disposed before the result is checked, so neither flag is set until
            // after disposal.
            DownloadClient.Dispose();
            if (Arguments.Error != null) {
                HasErrored = true;
            } else {
                Progress.Dispatcher.BeginInvoke(new Action(() => {
                    Progress.Value = 100;
                }));

                Information.Dispatcher.BeginInvoke(new Action(() => {
                    Information.Content = string.Format("Downloaded {0} Successfully.", FileName);
                }));

                IsFinished = true;
            }
        }        

        private static string ConvertSize(long Amount) {
            string[] Sizes = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };
            long Bytes = Math.Abs(Amount);
            if (Bytes == 0) {
                return "0 B";
            }
            // Power is the whole power of 1024 that the value reaches. For example, 1,536 bytes
            // gives a log of about 1.06, so Power is 1 and the result is "1.5 KB". Zero returns
            // early because its log is negative infinity.
            int Power = Convert.ToInt32(Math.Floor(Math.Log(Bytes, 1024)));
            double Conversion = Math.Round(Bytes / Math.Pow(1024, Power), 1);

            // The magnitude is converted and the sign is put back afterwards, so -2048 becomes "-2
            // KB".
            return string.Format("{0} {1}", Convert.ToString(Math.Sign(Amount) * Conversion), Sizes[Power]);
        }
    }
}
