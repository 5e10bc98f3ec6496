using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Diagnostics;

namespace Video_Player
{
    /// <summary>
    /// Interaction logic for WindowVlcInitialize.xaml
    /// </summary>
    public partial class WindowVlcInitialize : Window
    {
        /// <summary>
        /// Initializes a new instance of the WindowVlcInitialize class
        /// </summary>
        public WindowVlcInitialize()
        {
            // Once the setting holds "MediaElement", the setup steps are skipped and the player
            // window opens directly.
            if (Video_Player.Properties.Settings.Default["VlcLocation"].ToString() == "MediaElement")
            {
                MediaElementWindow win = new MediaElementWindow();
                win.Show();
                this.Close();
            }
            else
            {
                // The layout is only loaded on the first-run path. The window shows itself, so
                // callers do not call Show.
                InitializeComponent();
                this.Show();
            }
        }

        /// <summary>
        /// Performs actions on next button click.
        /// </summary>
        /// <param name="sender">Represents the object that raised the desired event</param>
        /// <param name="e">Represents the event arguments marked out for next button click</param>
        private void UINext_Click(object sender, RoutedEventArgs e)
        {
            // The steps are shown one at a time: UIInitialize, then UIInitialize1, then
            // UIInitialize2.
            UIInitialize.Visibility = Visibility.Hidden;
            UIInitialize1.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Performs actions on hyperlink request navigate.
        /// </summary>
        /// <param name="sender">Represents the object that raised the desired event</param>
        /// <param name="e">Represents the event arguments marked out for hyperlink request navigate</param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The link opens through the shell in the default handler. Setting Handled stops the
            // window from navigating itself.
            System.Diagnostics.Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        /// <summary>
        /// Performs actions on finish button click.
        /// </summary>
        /// <param name="sender">Represents the object that raised the desired event</param>
        /// <param name="e">Represents the event arguments marked out for finish button click</param>
        private void UIFinish_Click(object sender, RoutedEventArgs e)
        {
            // Only a checked box passes. An unchecked or indeterminate box shows the message
            // instead.
            if (UITermsCheckBox.IsChecked.GetValueOrDefault() && UITermsCheckBox.IsChecked.HasValue)
            {
                Video_Player.Properties.Settings.Default["VlcLocation"] = "MediaElement";
                // Saving makes the next launch skip the setup steps via the check in the
                // constructor.
                Video_Player.Properties.Settings.Default.Save();
                MediaElementWindow win = new MediaElementWindow();
                win.Show();
                this.Close();
            }
            else
            {
                MessageBox.Show("Read the terms and condition","Mideo");
            }
        }

        /// <summary>
        /// Performs actions on next button click.
        /// </summary>
        /// <param name="sender">Represents the object that raised the desired event</param>
        /// <param name="e">Represents the event arguments marked out for next button click</param>
        private void UINext1_Click(object sender, RoutedEventArgs e)
        {
            UIInitialize1.Visibility = Visibility.Hidden;
            UIInitialize2.Visibility = Visibility.Visible;
        }
    }
}
