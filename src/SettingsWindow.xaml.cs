using System.Windows;
using System.Windows.Controls;

namespace Video_Player
{
    /// <summary>
    /// Logique d'interaction pour SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        /// <summary>
        /// Loads saved settings into the controls. Each assignment below can raise that control's
        /// change handler, which writes the same value back and saves again.
        /// </summary>
        public SettingsWindow()
        {
            this.InitializeComponent();

            // Checked fires only when this turns true; a saved false leaves the box at its default
            // and raises nothing.
            UIEnableTranslate.IsChecked = Properties.Settings.Default.EnableTranslate;
            // A missing Mode counts as translation. Any value other than "Trans", not only "Def",
            // selects definition mode.
            if ( Properties.Settings.Default.Mode == null || Properties.Settings.Default.Mode == "Trans" )
            {
                // Checking this button runs UITransMode_Checked, which also rewrites Mode as
                // "Trans" and saves.
                UITransMode.IsChecked = true;
                UIDefMode.IsChecked = false;
            }
            else
            {
                UITransMode.IsChecked = false;
                UIDefMode.IsChecked = true;
            }
            // Restores by position, so the ComboBoxItem order in the XAML must stay in step with
            // the indices stored by the selection handler.
            UITranslateToComboBox.SelectedIndex = Properties.Settings.Default.TranslateIndex;
        }


        /// <summary>
        /// Saves the language code and its list position together so the code and the restored
        /// selection cannot drift apart.
        /// </summary>
        private void UITranslateToComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox v_source = (ComboBox)e.Source;
            // The cast holds because the list is filled with ComboBoxItem elements in the XAML
            // rather than bound data.
            ComboBoxItem v_selected_item = (ComboBoxItem)v_source.SelectedItem;
            string item = "";
            int v_index = 0;
            // Cases match the item text exactly, including any trailing space, and each index must
            // equal the item's position in the list. For example, "Chinese (Simp.)" is tenth, so
            // it stores "zh-CN" and 9.
            switch (v_selected_item.Content.ToString())
            {
                case "Afrikaans":
                    item = "af";
                    v_index = 0;
                    break;
                case "Albanian":
                    item = "sq";
                    v_index = 1;
                    break;
                case "Arabic":
                    item = "ar";
                    v_index = 2;
                    break;
                case "Armenian":
                    item = "hy";
                    v_index = 3;
                    break;
                case "Azerbaijani":
                    item = "az";
                    v_index = 4;
                    break;
                case "Basque":
                    item = "eu";
                    v_index = 5;
                    break;
                case "Belarusian":
                    item = "be";
                    v_index = 6;
                    break;
                case "Bulgarian":
                    item = "bg";
                    v_index = 7;
                    break;
                case "Catalan":
                    item = "ca";
                    v_index = 8;
                    break;
                case "Chinese (Simp.)":
                    item = "zh-CN";
                    v_index = 9;
                    break;
                case "Chinese (Trad.)":
                    item = "zh-TW";
                    v_index = 10;
                    break;
                case "Croatian":
                    item = "hr";
                    v_index = 11;
                    break;
                // The trailing space matches the "Czech " item; removing it on one side only sends
                // this language to the default.
                case "Czech ":
                    item = "cs";
                    v_index = 12;
                    break;
                case "Danish":
                    item = "da";
                    v_index = 13;
                    break;
                case "Dutch":
                    item = "nl";
                    v_index = 14;
                    break;
                case "English":
                    item = "en";
                    v_index = 15;
                    break;
                case "Estonian":
                    item = "et";
                    v_index = 16;
                    break;
                case "Filipino":
                    item = "tl";
                    v_index = 17;
                    break;
                case "Finnish":
                    item = "fi";
                    v_index = 18;
                    break;
                case "French":
                    item = "fr";
                    v_index = 19;
                    break;
                case "Galician":
                    item = "gl";
                    v_index = 20;
                    break;
                case "Georgian":
                    item = "ka";
                    v_index = 21;
                    break;
                case "German":
                    item = "de";
                    v_index = 22;
                    break;
                case "Greek":
                    item = "el";
                    v_index = 23;
                    break;
                case "Haitian Creole":
                    item = "ht";
                    v_index = 24;
                    break;
                case "Hebrew":
                    item = "iw";
                    v_index = 25;
                    break;
                case "Hindi":
                    item = "hi";
                    v_index = 26;
                    break;
                case "Hungarian":
                    item = "hu";
                    v_index = 27;
                    break;
                case "Icelandic ":
                    item = "is";
                    v_index = 28;
                    break;
                case "Indonesian":
                    item = "id";
                    v_index = 29;
                    break;
                case "Irish":
                    item = "ga";
                    v_index = 30;
                    break;
                case "Italian":
                    item = "it";
                    v_index = 31;
                    break;
                case "Japanese":
                    item = "ja";
                    v_index = 32;
                    break;
                case "Korean":
                    item = "ko";
                    v_index = 33;
                    break;
                case "Latvian":
                    item = "lv";
                    v_index = 34;
                    break;
                case "Lithuanian":
                    item = "lt";
                    v_index = 35;
                    break;
                case "Macedonian":
                    item = "mk";
                    v_index = 36;
                    break;
                case "Malay":
                    item = "ms";
                    v_index = 37;
                    break;
                case "Maltese":
                    item = "mt";
                    v_index = 38;
                    break;
                case "Norwegian":
                    item = "no";
                    v_index = 39;
                    break;
                case "Persian":
                    item = "fa";
                    v_index = 40;
                    break;
                case "Polish":
                    item = "pl";
                    v_index = 41;
                    break;
                case "Portuguese":
                    item = "pt";
                    v_index = 42;
                    break;
                case "Romanian":
                    item = "ro";
                    v_index = 43;
                    break;
                case "Russian":
                    item = "ru";
                    v_index = 44;
                    break;
                case "Serbian":
                    item = "sr";
                    v_index = 45;
                    break;
                case "Slovak":
                    item = "sk";
                    v_index = 46;
                    break;
                case "Slovenian":
                    item = "sl";
                    v_index = 47;
                    break;
                case "Spanish":
                    item = "es";
                    v_index = 48;
                    break;
                case "Swahili":
                    item = "sw";
                    v_index = 49;
                    break;
                case "Swedish":
                    item = "sv";
                    v_index = 50;  
                    break;
                case "Thai":
                    item = "th";
                    v_index = 51;
                    break;
                case "Turkish":
                    item = "tr";
                    v_index = 52;
                    break;
                case "Ukrainian":
                    item = "uk";
                    v_index = 53;
                    break;
                case "Urdu":
                    item = "ur";
                    v_index = 54;  
                    break;
                case "Vietnamese":
                    item = "vi";
                    v_index = 55;
                    break;
                case "Welsh":
                    item = "cy";
                    v_index = 56;
                    break;
                case "Yiddish":
                    item = "yi";
                    v_index = 57;
                    break;
                // Text with no matching case falls back to French, "fr" at index 19.
                default:
                    item = "fr";
                    v_index = 19;
                    break;
            }
            // String keys are not checked at compile time; a name with no defined setting fails
            // only when this runs.
            Properties.Settings.Default["TranslateCode"] = item;
            Properties.Settings.Default["TranslateIndex"] = v_index;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Every change is saved at once, so closing the window needs no separate save.
        /// </summary>
        private void UIEnableTranslate_Checked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default["EnableTranslate"] = true;
            Properties.Settings.Default.Save();
        }

        private void UIEnableTranslate_Unchecked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default["EnableTranslate"] = false;
            Properties.Settings.Default.Save();
        }



        private void UITransMode_Checked(object sender, RoutedEventArgs e)
        {
            // Guards against this handler running before InitializeComponent has assigned both
            // named fields.
            if (UITransMode != null)
            {
                // Setting a button that is already checked raises no second Checked event, so this
                // does not recurse.
                UITransMode.IsChecked = true;
            }
            if (UIDefMode != null)
            {
                UIDefMode.IsChecked = false;
            }
            Properties.Settings.Default["Mode"] = "Trans";
            Properties.Settings.Default.Save();
        }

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
            Properties.Settings.Default["Mode"] = "Def";
            Properties.Settings.Default.Save();
        }

    }
}
