namespace Video_Player
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for UpdateLog.xaml
    /// </summary>
    public partial class UpdateLog : Window
    {
        /// <summary>
        /// Initializes a new instance of the UpdateLog class
        /// </summary>
        public UpdateLog()
        {
            // Loads the XAML layout. This window has no other logic.
            this.InitializeComponent();
        }
    }
}
