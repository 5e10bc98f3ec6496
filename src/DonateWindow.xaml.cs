/*
 * Shows a donation window whose button opens the donation web page and then closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace Video_Player
{
    /// <summary>
    /// Interaction logic for DonateWindow.xaml
    /// </summary>
    public partial class DonateWindow : Window
    {
        public DonateWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The URL goes to Process.Start, which hands it to the system's default handler.
            Process.Start("http://videoplayer.example/#donate");
            this.Close();
        }
    }
}
