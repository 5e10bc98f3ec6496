namespace Video_Player
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for WordWindow.xaml: the definition counterpart of TranslateWindow. The
    /// main window keeps one instance and only shows and hides it, so nothing here closes it.
    /// </summary>
    public partial class WordWindow : Window
    {
        public WordWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Calls playpause rather than closing this window; Escape does the same.
        /// </summary>
        private void UICloseButton_Click(object sender, RoutedEventArgs e)
        {
            MediaElementWindow.playpause();
        }

        /// <summary>
        /// Shows the dictionary entry of the word; "house" opens the entry for house.
        /// </summary>
        public void Navigate(string word)
        {
            UIWebBrowser.Source = new Uri("https://en.wiktionary.org/wiki/" + Uri.EscapeDataString(word));
        }

        /// <summary>
        /// WindowStyle is None, so this 30-pixel bar is the only place to drag the window from.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                MediaElementWindow.playpause();
            }
        }
    }
}
