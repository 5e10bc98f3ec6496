/*
 * Hosts a web browser that shows a Google Translate page for a given word and keeps the window's
 * size in the application settings. The constructor restores the saved width and height, and
 * UIWindow_SizeChanged writes the current size back. Both the close button and Escape call
 * MediaElementWindow.playpause rather than closing this window.
 */
namespace Video_Player
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for TranslateWindow.xaml
    /// </summary>
    public partial class TranslateWindow : Window
    {
        /// <summary>
        /// True only while the constructor applies the saved size; during that time
        /// UIWindow_SizeChanged does not save.
        /// </summary>
        bool sizechangelock;

        public TranslateWindow()
        {
            InitializeComponent();
            if (Video_Player.Properties.Settings.Default["TranslateWindowWidth"] != null && Video_Player.Properties.Settings.Default["TranslateWindowHeight"] != null)
            {
                sizechangelock = true;
                this.UIWindow.WindowState = System.Windows.WindowState.Normal;
                // The stored values are cast to double, so a setting of any other type makes this
                // throw InvalidCastException.
                this.UIWindow.Width = (double)Video_Player.Properties.Settings.Default["TranslateWindowWidth"];
                this.UIWindow.Height = (double)Video_Player.Properties.Settings.Default["TranslateWindowHeight"];
                sizechangelock = false;
            }
        }

        private void UICloseButton_Click(object sender, RoutedEventArgs e)
        {
            MediaElementWindow.playpause();
        }

        /// <summary>
        /// Uses the TranslateCode setting, or "fr" when it is null or empty, and appends the word
        /// as given after "#auto/", the code and a slash. For example, code "de" and word "house"
        /// end the address in "#auto/de/house".
        /// </summary>
        public void Navigate(string word)
        {
            string lang = Properties.Settings.Default.TranslateCode;
            if (lang == null || lang == "")
                lang = "fr";

            UIWebBrowser.Source = new Uri("https://translate.google.com/#auto/" + lang + "/" + word);
        }

        # region Move Windows
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        # endregion

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                MediaElementWindow.playpause();
                return;
            }
        }

        private void UIWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (Video_Player.Properties.Settings.Default["TranslateWindowWidth"] != null && Video_Player.Properties.Settings.Default["TranslateWindowHeight"] != null && !sizechangelock)
            {
                // Saves ActualWidth and ActualHeight and calls Save on every size change outside
                // the restore, so the settings are written repeatedly while the window is being
                // resized.
                Video_Player.Properties.Settings.Default["TranslateWindowWidth"] = this.UIWindow.ActualWidth;
                Video_Player.Properties.Settings.Default["TranslateWindowHeight"] = this.UIWindow.ActualHeight;
                Video_Player.Properties.Settings.Default.Save();
            }
        }
    }
}
