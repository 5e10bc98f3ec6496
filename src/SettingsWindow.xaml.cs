/*
 * Backs a settings window whose controls read and write translation preferences in the
 * application's user settings. The constructor copies the stored EnableTranslate, Mode and
 * TranslateIndex values onto the controls, and each event handler writes one change back and saves
 * it at once, so there is no separate apply or cancel step. The language handler maps the chosen
 * item's text to a language code and a list position and stores both: TranslateCode for use
 * elsewhere, and TranslateIndex so the constructor can reselect the same item next time.
 */
using System.Windows;
using System.Windows.Controls;

namespace Video_Player
{
    /// <summary>
    /// Logique d'interaction pour SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        public SettingsWindow()
        {
            // InitializeComponent must run first, since it creates the named controls that the
            // following lines assign.
            this.InitializeComponent();

            // When this checkbox is wired to the Checked and Unchecked handlers below, this
            // assignment may raise one of them, which writes the same value back and saves again.
            UIEnableTranslate.IsChecked = Properties.Settings.Default.EnableTranslate;
            // A missing Mode counts as the translation mode, so an unset value starts in it; any
            // value other than null or "Trans", including "Def", selects the other mode.
            if ( Properties.Settings.Default.Mode == null || Properties.Settings.Default.Mode == "Trans" )
            {
                UITransMode.IsChecked = true;
                UIDefMode.IsChecked = false;
            }
            else
            {
                UITransMode.IsChecked = false;
                UIDefMode.IsChecked = true;
            }
            // TranslateIndex is a position in the combo box, so it reselects the saved language
            // only while the item order matches the indices in the handler below; changing
            // SelectedIndex here can also raise that handler, which stores the code again.
            UITranslateToComboBox.SelectedIndex = Properties.Settings.Default.TranslateIndex;
        }


        /// <summary>
        /// Turns the chosen item's text into a language code and the item's position. Example:
        /// choosing "French" gives code "fr" and index 19, and reopening the window sets
        /// SelectedIndex to 19 to show French again.
        /// </summary>
        private void UITranslateToComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox box = (ComboBox)e.Source;
            // Assumes the items are ComboBoxItem instances; the cast throws for any other item
            // type, and a null selection fails when Content is read below.
            ComboBoxItem selecteditem = (ComboBoxItem)box.SelectedItem;
            string code = "";
            int index = 0;
            // Matching is on exact displayed text, so a case label must equal the item's Content
            // string character for character, spaces included; the index in each case mirrors the
            // item's position in the list, from 0 for Afrikaans to 57 for Yiddish.
            switch (selecteditem.Content.ToString())
            {
                case "Afrikaans":
                    code = "af";
                    index = 0;
                    break;
                case "Albanian":
                    code = "sq";
                    index = 1;
                    break;
                case "Arabic":
                    code = "ar";
                    index = 2;
                    break;
                case "Armenian":
                    code = "hy";
                    index = 3;
                    break;
                case "Azerbaijani":
                    code = "az";
                    index = 4;
                    break;
                case "Basque":
                    code = "eu";
                    index = 5;
                    break;
                case "Belarusian":
                    code = "be";
                    index = 6;
                    break;
                case "Bulgarian":
                    code = "bg";
                    index = 7;
                    break;
                case "Catalan":
                    code = "ca";
                    index = 8;
                    break;
                case "Chinese (Simp.)":
                    code = "zh-CN";
                    index = 9;
                    break;
                case "Chinese (Trad.)":
                    code = "zh-TW";
                    index = 10;
                    break;
                case "Croatian":
                    code = "hr";
                    index = 11;
                    break;
                case "Czech ":
                    code = "cs";
                    index = 12;
                    break;
                case "Danish":
                    code = "da";
                    index = 13;
                    break;
                case "Dutch":
                    code = "nl";
                    index = 14;
                    break;
                case "English":
                    code = "en";
                    index = 15;
                    break;
                case "Estonian":
                    code = "et";
                    index = 16;
                    break;
                case "Filipino":
                    code = "tl";
                    index = 17;
                    break;
                case "Finnish":
                    code = "fi";
                    index = 18;
                    break;
                case "French":
                    code = "fr";
                    index = 19;
                    break;
                case "Galician":
                    code = "gl";
                    index = 20;
                    break;
                case "Georgian":
                    code = "ka";
                    index = 21;
                    break;
                case "German":
                    code = "de";
                    index = 22;
                    break;
                case "Greek":
                    code = "el";
                    index = 23;
                    break;
                case "Haitian Creole":
                    code = "ht";
                    index = 24;
                    break;
                case "Hebrew":
                    code = "iw";
                    index = 25;
                    break;
                case "Hindi":
                    code = "hi";
                    index = 26;
                    break;
                case "Hungarian":
                    code = "hu";
                    index = 27;
                    break;
                case "Icelandic ":
                    code = "is";
                    index = 28;
                    break;
                case "Indonesian":
                    code = "id";
                    index = 29;
                    break;
                case "Irish":
                    code = "ga";
                    index = 30;
                    break;
                case "Italian":
                    code = "it";
                    index = 31;
                    break;
                case "Japanese":
                    code = "ja";
                    index = 32;
                    break;
                case "Korean":
                    code = "ko";
                    index = 33;
                    break;
                case "Latvian":
                    code = "lv";
                    index = 34;
                    break;
                case "Lithuanian":
                    code = "lt";
                    index = 35;
                    break;
                case "Macedonian":
                    code = "mk";
                    index = 36;
                    break;
                case "Malay":
                    code = "ms";
                    index = 37;
                    break;
                case "Maltese":
                    code = "mt";
                    index = 38;
                    break;
                case "Norwegian":
                    code = "no";
                    index = 39;
                    break;
                case "Persian":
                    code = "fa";
                    index = 40;
                    break;
                case "Polish":
                    code = "pl";
                    index = 41;
                    break;
                case "Portuguese":
                    code = "pt";
                    index = 42;
                    break;
                case "Romanian":
                    code = "ro";
                    index = 43;
                    break;
                case "Russian":
                    code = "ru";
                    index = 44;
                    break;
                case "Serbian":
                    code = "sr";
                    index = 45;
                    break;
                case "Slovak":
                    code = "sk";
                    index = 46;
                    break;
                case "Slovenian":
                    code = "sl";
                    index = 47;
                    break;
                case "Spanish":
                    code = "es";
                    index = 48;
                    break;
                case "Swahili":
                    code = "sw";
                    index = 49;
                    break;
                case "Swedish":
                    code = "sv";
                    index = 50;  
                    break;
                case "Thai":
                    code = "th";
                    index = 51;
                    break;
                case "Turkish":
                    code = "tr";
                    index = 52;
                    break;
                case "Ukrainian":
                    code = "uk";
                    index = 53;
                    break;
                case "Urdu":
                    code = "ur";
                    index = 54;  
                    break;
                case "Vietnamese":
                    code = "vi";
                    index = 55;
                    break;
                case "Welsh":
                    code = "cy";
                    index = 56;
                    break;
                case "Yiddish":
                    code = "yi";
                    index = 57;
                    break;
                // Any text not listed above falls back to French, the same pair as the French
                // case, so a setting is always written.
                default:
                    code = "fr";
                    index = 19;
                    break;
            }
            // The string indexer sets the same user-settings properties the constructor reads
            // through typed members; Save persists them so they survive a restart.
            Properties.Settings.Default["TranslateCode"] = code;
            Properties.Settings.Default["TranslateIndex"] = index;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Each toggle saves at once rather than waiting for the window to close.
        /// </summary>
        private void UIEnableTranslate_Checked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default["EnableTranslate"] = true;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Mirrors the Checked handler, so the stored flag follows the checkbox state.
        /// </summary>
        private void UIEnableTranslate_Unchecked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default["EnableTranslate"] = false;
            Properties.Settings.Default.Save();
        }



        /// <summary>
        /// Clears the other mode control by hand so the two stay mutually exclusive whatever their
        /// grouping; the null checks cover the handler running while InitializeComponent is still
        /// loading, before both named controls exist.
        /// </summary>
        private void UITransMode_Checked(object sender, RoutedEventArgs e)
        {
            if (UITransMode != null)
            {
                UITransMode.IsChecked = true;
            }
            if (UIDefMode != null)
            {
                UIDefMode.IsChecked = false;
            }
            // The stored text must be exactly "Trans" for the constructor to restore this mode.
            Properties.Settings.Default["Mode"] = "Trans";
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Counterpart of UITransMode_Checked with the roles swapped.
        /// </summary>
        private void UIDefMode_Checked(object sender, RoutedEventArgs e)
        {
            if (UITransMode != null)
            {
                UITransMode.IsChecked = false;
            }
            if (UIDefMode != null)
            {
                UIDefMode.IsChecked = true;
            }
            // "Def" is only one of the values the constructor treats as this mode, since any value
            // besides null and "Trans" selects it.
            Properties.Settings.Default["Mode"] = "Def";
            Properties.Settings.Default.Save();
        }

    }
}
