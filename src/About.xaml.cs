using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Video_Player
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        /// <summary>
        /// InitializeComponent loads the XAML; the grid is empty, so nothing else is wired.
        /// </summary>
        public About()
        {
            InitializeComponent();
        }
    }
}
