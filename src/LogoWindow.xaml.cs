/*
 * Shows the logo window for 1.3 seconds, then creates a WindowVlcInitialize and hides itself; when
 * FileAssociationPath already holds a path, it does this at once without loading the window's
 * content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Video_Player
{
    /// <summary>
    /// Interaction logic for LogoWindow.xaml
    /// </summary>
    public partial class LogoWindow : Window
    {
        DispatcherTimer Timer = new System.Windows.Threading.DispatcherTimer();
        public LogoWindow()
        {
            // Only a null path gets the timed logo.
            if (FileAssociationPath.getPath() == null)
            {
                InitializeComponent();
                Timer.Interval = TimeSpan.FromSeconds(1.3);
                Timer.Tick += new EventHandler(Timer_Tick);
                Timer.Start();
            }
            else
            {
                new WindowVlcInitialize();
                this.Hide();
            }
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first makes this tick run only once.
            Timer.Stop();
            new WindowVlcInitialize();
            this.Hide();

        }
    }
}
