namespace Video_Player
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Update.xaml
    /// </summary>
    public partial class Update : Window
    {
        /// <summary>
        /// Initializes a new instance of the Update class.
        /// </summary>
        public Update()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Represent the web client used to download the codec pack.
        /// </summary>
        private WebClient webClient;

        /// <summary>
        /// Event handler for tracking progress of codec pack download.
        /// </summary>
        /// <param name="sender">Represents the object that sent the notification.</param>
        /// <param name="e">Event argument for tracking downloading progress.</param>
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Sizes are shown in decimal megabytes with "F" formatting. For example, 1,536,000
            // bytes is shown as "1.54".
            UICompletedData.Text = (e.BytesReceived / 1000000.0).ToString("F");
            UIUpdateProgressBar.Value = e.ProgressPercentage;
            UITotalData.Text = (e.TotalBytesToReceive / 1000000.0).ToString("F");
        }

        /// <summary>
        /// Event Handles for download completion.
        /// </summary>
        /// <param name="sender">Represents the object that sent the notification.</param>
        /// <param name="e">Event argument for handling the completion of download.</param>
        private void Completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // A cancelled download skips both branches. The cancel button has already closed the
            // window in that case.
            if (e.Error != null && !e.Cancelled)
            {
                MessageBox.Show("Connection Error");
                this.Close();
            }
            else if (!e.Cancelled)
            {
                try
                {
                    // This path must match the target path that DownloadFileAsync writes to in
                    // UIDownloadButton_Click.
                    Process.Start(System.IO.Path.GetTempPath() + @"\media.player.codec.pack.v4.3.5.setup.exe");
                    // The whole application shuts down once the setup process has started.
                    Application.Current.Shutdown();
                }
                catch (Exception)
                {
                    MessageBox.Show("Error starting the codec pack setup");
                    this.Close();
                }
            }
        }

        private void UIUpdateProgressBar_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Handles the close event of update window.
        /// </summary>
        /// <param name="sender">Represents the object that sent the notification.</param>
        /// <param name="e">Event argument for handling the event of closing window.</param>
        private void UICancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.webClient != null)
            {
                // CancelAsync raises Completed with Cancelled set, so no error box appears and the
                // setup is not started.
                this.webClient.CancelAsync();
            }
            this.Close();
        }

        /// <summary>
        /// Handles the click event of codec pack hyperlink.
        /// </summary>
        /// <param name="sender">Represents the object that sent the notification.</param>
        /// <param name="e">Event argument for handling the event of clicking codec pack.</param>
        private void UICodecHyperLink_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://download.mediaplayercodecpack.com/files/oc-tb/media.player.codec.pack.v4.3.5.setup.exe");
        }

        /// <summary>
        /// Handles the click event of download button.
        /// </summary>
        /// <param name="sender">Represents the object that sent the notification.</param>
        /// <param name="e">Event argument for handling the event of clicking download button.</param>
        private void UIDownloadButton_Click(object sender, RoutedEventArgs e)
        {
            // The panels are switched before the download starts so that the progress fields are
            // visible from the first update.
            this.UICodecGrid.Visibility = Visibility.Hidden;
            this.UIDownloadGrid.Visibility = Visibility.Visible;

            try
            {
                this.webClient = new WebClient();
                this.webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(this.Completed);
                this.webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.ProgressChanged);
                // The call returns immediately. Transfer failures arrive in Completed, while this
                // catch only covers errors raised while starting the download.
                this.webClient.DownloadFileAsync(new Uri("https://download.mediaplayercodecpack.com/files/oc-tb/media.player.codec.pack.v4.3.5.setup.exe"), System.IO.Path.GetTempPath() + @"\media.player.codec.pack.v4.3.5.setup.exe");
            }
            catch (Exception)
            {
                MessageBox.Show("Connection Error");
                Close();
            }
        }
    }
}
