/*
 * Shows the subtitle tracks held in a shared list of SubtitleItems as rows of an items control.
 * The user can load another .srt file, change the character encoding of a loaded track, and nudge
 * a track's timing offset. Each row handler climbs the visual tree from the control that raised
 * the event to the row's number in a TextBlock, and uses that number as a 1-based index into
 * subtitleitems. Loading and re-encoding are both handed to MediaElementWindow.AddSubtitle, and
 * afterwards the list is rebound so the rows are rebuilt. Offsets are written straight onto the
 * shared SubtitleItems objects whenever the text in a row's TextBox changes.
 */
namespace Video_Player
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Subtitle.xaml
    /// </summary>
    public partial class Subtitle : Window
    {
        /// <summary>
        /// This is the list instance the window was given, not a copy, so offsets written by
        /// SyncValue_Changed land on objects the caller also holds. It stays null when the
        /// parameterless constructor is used.
        /// </summary>
        internal List<SubtitleItems> subtitleitems { get; set; }

        /// <summary>
        /// Set when a combo box drop-down opens and cleared after one selection has been handled,
        /// so ComboBox_SelectionChanged ignores any selection change that no opened drop-down has
        /// armed.
        /// </summary>
        bool changed;

        /// <summary>
        /// Builds the window from its XAML without binding any rows; subtitleitems remains null
        /// until it is set.
        /// </summary>
        public Subtitle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so InitializeComponent has created
        /// UISubItemsControl before the control is bound to the list.
        /// </summary>
        internal Subtitle(List<SubtitleItems> subtitleitems) : this()
        {
            this.subtitleitems = subtitleitems;
            // The rows reflect the list's contents at this moment. Later changes to the list show
            // only through the null-then-reassign rebinding the handlers use.
            this.UISubItemsControl.ItemsSource = subtitleitems;
        }

        /// <summary>
        /// Lets the user pick an .srt file and hands it to AddSubtitle, then rebinds the rows
        /// whether or not a file was chosen.
        /// </summary>
        private void UIAddSubtitleButton_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openfile;
            openfile = new Microsoft.Win32.OpenFileDialog();
            openfile.Filter = "Subtitle|*.srt";
            // The dialog result is not checked; a cancelled dialog is recognised below because
            // FileName stays empty.
            openfile.ShowDialog();

            if (openfile.FileName != "" && openfile.FileName != null)
            {
                // 65001 and 137 are the same code page and encodingindex pair that the encoding
                // switch uses for "Unicode (UTF-8)" and for its default. null is passed where the
                // encoding handler passes the row's existing SubtitleItems.
                MediaElementWindow.AddSubtitle(openfile.FileName, 65001, 137, null);
            }

            // List<T> raises no collection-change notifications, and assigning the same reference
            // again would not refresh the control. Clearing the source first forces the rows to be
            // regenerated from the list's current contents.
            this.UISubItemsControl.ItemsSource = null;
            this.UISubItemsControl.ItemsSource = subtitleitems;
        }

        /// <summary>
        /// Reloads a track with the encoding picked in that row's combo box. The selected label is
        /// mapped to a code page number and an encodingindex, both are passed to AddSubtitle with
        /// the row's SubtitleItems, and the rows are rebound.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A drop-down that was opened and closed without a new choice leaves the flag set, so
            // the next selection change of any origin is still handled.
            if (changed)
            {
                // The combo box must sit directly in the row Grid whose first child is the
                // TextBlock showing the row number. Any other nesting makes these casts throw
                // InvalidCastException.
                ComboBox box = (ComboBox)e.Source;
                ComboBoxItem item = (ComboBoxItem)box.SelectedItem;
                Grid grid = (Grid)box.Parent;
                TextBlock uiindex = (TextBlock)grid.Children[0];
                // Row numbers are 1-based, so a TextBlock showing "3" selects subtitleitems[2].
                // Text that is not an integer makes Convert.ToInt32 throw, and a number outside 1
                // to Count makes the indexer throw ArgumentOutOfRangeException.
                SubtitleItems subitem = subtitleitems[Convert.ToInt32(uiindex.Text) - 1];
                
                // setting receives the code page number for the chosen label. encodingindex
                // receives the label's position in this switch, numbered from 0 upward in the
                // order the cases appear.
                int setting = 0;
                int encodingindex = 0;

                // The match is on the item's displayed text, so a label that differs by even one
                // character falls through to the default. For example, "Cyrillic (Windows)" yields
                // code page 1251 and encodingindex 29.
                switch (item.Content.ToString())
                {
                    // The first case carries encodingindex 0, and each case after it adds one.
                    case "Arabic (864)":
                        setting = 864;
                        encodingindex = 0;
                        break;
                    case "Arabic (ASMO 708)":
                        setting = 708;
                        encodingindex = 1;
                        break;
                    case "Arabic (DOS)":
                        setting = 720;
                        encodingindex = 2;
                        break;
                    case "Arabic (Mac)":
                        setting = 10004;
                        encodingindex = 3;
                        break;
                    case "Arabic (Windows)":
                        setting = 1256;
                        encodingindex = 4;
                        break;
                    case "IBM EBCDIC (Arabic)":
                        setting = 20420;
                        encodingindex = 5;
                        break;
                    case "Arabic (ISO)":
                        setting = 28596;
                        encodingindex = 6;
                        break;
                    case "ISCII Assamese":
                        setting = 57006;
                        encodingindex = 7;
                        break;
                    case "Baltic (DOS)":
                        setting = 775;
                        encodingindex = 8;
                        break;
                    case "Baltic (ISO)":
                        setting = 28594;
                        encodingindex = 9;
                        break;
                    case "Baltic (Windows)":
                        setting = 1257;
                        encodingindex = 10;
                        break;
                    case "ISCII Bengali":
                        setting = 57003;
                        encodingindex = 11;
                        break;
                    case "Chinese Simplified (EUC)":
                        setting = 51936;
                        encodingindex = 12;
                        break;
                    case "Chinese Simplified (GB18030)":
                        setting = 54936;
                        encodingindex = 13;
                        break;
                    case "Chinese Simplified (GB2312)":
                        setting = 936;
                        encodingindex = 14;
                        break;
                    case "Chinese Simplified (GB2312-80)":
                        setting = 20936;
                        encodingindex = 15;
                        break;
                    case "Chinese Simplified (HZ)":
                        setting = 52936;
                        encodingindex = 16;
                        break;
                    case "Chinese Simplified (ISO-2022)":
                        setting = 50227;
                        encodingindex = 17;
                        break;
                    case "Chinese Simplified (Mac)":
                        setting = 10008;
                        encodingindex = 18;
                        break;
                    case "Chinese Traditional (Big5)":
                        setting = 950;
                        encodingindex = 19;
                        break;
                    case "Chinese Traditional (CNS)":
                        setting = 20000;
                        encodingindex = 20;
                        break;
                    case "Chinese Traditional (Eten)":
                        setting = 20002;
                        encodingindex = 21;
                        break;
                    case "Chinese Traditional (Mac)":
                        setting = 10002;
                        encodingindex = 22;
                        break;
                    case "Croatian (Mac)":
                        setting = 10082;
                        encodingindex = 23;
                        break;
                    case "Cyrillic (DOS)":
                        setting = 866;
                        encodingindex = 24;
                        break;
                    case "Cyrillic (ISO)":
                        setting = 28595;
                        encodingindex = 25;
                        break;
                    case "Cyrillic (KOI8-R)":
                        setting = 20866;
                        encodingindex = 26;
                        break;
                    case "Cyrillic (KOI8-U)":
                        setting = 21866;
                        encodingindex = 27;
                        break;
                    case "Cyrillic (Mac)":
                        setting = 10007;
                        encodingindex = 28;
                        break;
                    case "Cyrillic (Windows)":
                        setting = 1251;
                        encodingindex = 29;
                        break;
                    case "IBM EBCDIC (Cyrillic Russian)":
                        setting = 20880;
                        encodingindex = 30;
                        break;
                    case "IBM EBCDIC (Cyrillic Serbian-Bulgarian)":
                        setting = 21025;
                        encodingindex = 31;
                        break;
                    case "OEM Cyrillic":
                        setting = 855;
                        encodingindex = 32;
                        break;
                    case "IBM EBCDIC (Denmark-Norway)":
                        setting = 20277;
                        encodingindex = 33;
                        break;
                    case "ISCII Devanagari":
                        setting = 57002;
                        encodingindex = 34;
                        break;
                    case "Estonian (ISO)":
                        setting = 28603;
                        encodingindex = 35;
                        break;
                    case "IBM EBCDIC (US-Canada-Euro)":
                        setting = 1140;
                        encodingindex = 36;
                        break;
                    case "IBM EBCDIC (Germany-Euro)":
                        setting = 1141;
                        encodingindex = 37;
                        break;
                    case "IBM EBCDIC (Denmark-Norway-Euro)":
                        setting = 1142;
                        encodingindex = 38;
                        break;
                    case "IBM EBCDIC (Finland-Sweden-Euro)":
                        setting = 1143;
                        encodingindex = 39;
                        break;
                    case "IBM EBCDIC (Italy-Euro)":
                        setting = 1144;
                        encodingindex = 40;
                        break;
                    case "IBM EBCDIC (Spain-Euro)":
                        setting = 1145;
                        encodingindex = 41;
                        break;
                    case "IBM EBCDIC (UK-Euro)":
                        setting = 1146;
                        encodingindex = 42;
                        break;
                    case "IBM EBCDIC (France-Euro)":
                        setting = 1147;
                        encodingindex = 43;
                        break;
                    case "IBM EBCDIC (International-Euro)":
                        setting = 1148;
                        encodingindex = 44;
                        break;
                    case "IBM EBCDIC (Icelandic-Euro)":
                        setting = 1149;
                        encodingindex = 45;
                        break;
                    case "Central European (DOS)":
                        setting = 852;
                        encodingindex = 46;
                        break;
                    case "Western European (DOS)":
                        setting = 850;
                        encodingindex = 47;
                        break;
                    case "Western European (IA5)":
                        setting = 20105;
                        encodingindex = 48;
                        break;
                    case "Western European (ISO)":
                        setting = 28591;
                        encodingindex = 49;
                        break;
                    case "Central European (ISO)":
                        setting = 28592;
                        encodingindex = 50;
                        break;
                    case "Central European (Mac)":
                        setting = 10029;
                        encodingindex = 51;
                        break;
                    case "Western European (Mac)":
                        setting = 10000;
                        encodingindex = 52;
                        break;
                    case "Central European (Windows)":
                        setting = 1250;
                        encodingindex = 53;
                        break;
                    case "Western European (Windows)":
                        setting = 1252;
                        encodingindex = 54;
                        break;
                    case "Europa":
                        setting = 29001;
                        encodingindex = 55;
                        break;
                    case "IBM EBCDIC (Finland-Sweden)":
                        setting = 20278;
                        encodingindex = 56;
                        break;
                    case "IBM EBCDIC (France)":
                        setting = 20297;
                        encodingindex = 57;
                        break;
                    case "French Canadian (DOS)":
                        setting = 863;
                        encodingindex = 58;
                        break;
                    case "IBM EBCDIC (Germany)":
                        setting = 20273;
                        encodingindex = 59;
                        break;
                    case "German (IA5)":
                        setting = 20106;
                        encodingindex = 60;
                        break;
                    case "Greek (DOS)":
                        setting = 737;
                        encodingindex = 61;
                        break;
                    case "Greek (Mac)":
                        setting = 10006;
                        encodingindex = 62;
                        break;
                    case "Greek, Modern (DOS)":
                        setting = 869;
                        encodingindex = 63;
                        break;
                    case "Greek (Windows)":
                        setting = 1253;
                        encodingindex = 64;
                        break;
                    case "IBM EBCDIC (Greek)":
                        setting = 20423;
                        encodingindex = 65;
                        break;
                    case "IBM EBCDIC (Greek Modern)":
                        setting = 875;
                        encodingindex = 66;
                        break;
                    case "Greek (ISO)":
                        setting = 28597;
                        encodingindex = 67;
                        break;
                    case "ISCII Gujarati":
                        setting = 57010;
                        encodingindex = 68;
                        break;
                    case "IBM EBCDIC (Hebrew)":
                        setting = 20424;
                        encodingindex = 69;
                        break;
                    case "Hebrew (DOS)":
                        setting = 862;
                        encodingindex = 70;
                        break;
                    case "Hebrew (ISO-Logical)":
                        setting = 38598;
                        encodingindex = 71;
                        break;
                    case "Hebrew (ISO-Visual)":
                        setting = 28598;
                        encodingindex = 72;
                        break;
                    case "Hebrew (Mac)":
                        setting = 10005;
                        encodingindex = 73;
                        break;
                    case "Hebrew (Windows)":
                        setting = 1255;
                        encodingindex = 74;
                        break;
                    case "IBM EBCDIC (International)":
                        setting = 500;
                        encodingindex = 75;
                        break;
                    case "IBM EBCDIC (Icelandic)":
                        setting = 20871;
                        encodingindex = 76;
                        break;
                    case "Icelandic (DOS)":
                        setting = 861;
                        encodingindex = 77;
                        break;
                    case "Icelandic (Mac)":
                        setting = 10079;
                        encodingindex = 78;
                        break;
                    case "IBM EBCDIC (Italy)":
                        setting = 20280;
                        encodingindex = 79;
                        break;
                    case "Japanese (Shift-JIS)":
                        setting = 932;
                        encodingindex = 80;
                        break;
                    case "Japanese (Mac)":
                        setting = 10001;
                        encodingindex = 81;
                        break;
                    case "IBM EBCDIC (Japanese katakana)":
                        setting = 20290;
                        encodingindex = 82;
                        break;
                    case "Japanese (JIS 0208-1990, 0212-1990)":
                        setting = 20932;
                        encodingindex = 83;
                        break;
                    case "Japanese (JIS)":
                        setting = 50220;
                        encodingindex = 84;
                        break;
                    case "Japanese (JIS-Allow 1 byte Kana)":
                        setting = 50221;
                        encodingindex = 85;
                        break;
                    case "Japanese (JIS-Allow 1 byte Kana-SO/SI)":
                        setting = 50222;
                        encodingindex = 86;
                        break;
                    case "Japanese (EUC)":
                        setting = 51932;
                        encodingindex = 87;
                        break;
                    case "ISCII Kannada":
                        setting = 57008;
                        encodingindex = 88;
                        break;
                    case "ISO-6937":
                        setting = 20269;
                        encodingindex = 89;
                        break;
                    case "IBM EBCDIC (Korean Extended)":
                        setting = 20833;
                        encodingindex = 90;
                        break;
                    case "Korean":
                        setting = 949;
                        encodingindex = 91;
                        break;
                    case "Korean (EUC)":
                        setting = 51949;
                        encodingindex = 92;
                        break;
                    case "Korean (ISO)":
                        setting = 50225;
                        encodingindex = 93;
                        break;
                    case "Korean (Johab)":
                        setting = 1361;
                        encodingindex = 94;
                        break;
                    case "Korean (Mac)":
                        setting = 10003;
                        encodingindex = 95;
                        break;
                    case "Korean Wansung":
                        setting = 20949;
                        encodingindex = 96;
                        break;
                    case "OEM Multilingual Latin I":
                        setting = 858;
                        encodingindex = 97;
                        break;
                    case "IBM EBCDIC (Multilingual Latin-2)":
                        setting = 870;
                        encodingindex = 98;
                        break;
                    case "IBM Latin-1":
                        setting = 1047;
                        encodingindex = 99;
                        break;
                    case "IBM EBCDIC (Turkish Latin-5)":
                        setting = 1026;
                        encodingindex = 100;
                        break;
                    case "Latin 3 (ISO)":
                        setting = 28593;
                        encodingindex = 101;
                        break;
                    case "Latin 9 (ISO)":
                        setting = 28605;
                        encodingindex = 102;
                        break;
                    case "ISCII Malayalam":
                        setting = 57009;
                        encodingindex = 103;
                        break;
                    case "Nordic (DOS)":
                        setting = 865;
                        encodingindex = 104;
                        break;
                    case "Norwegian (IA5)":
                        setting = 20108;
                        encodingindex = 105;
                        break;
                    case "ISCII Oriya":
                        setting = 57007;
                        encodingindex = 106;
                        break;
                    case "Portuguese (DOS)":
                        setting = 860;
                        encodingindex = 107;
                        break;
                    case "ISCII Punjabi":
                        setting = 57011;
                        encodingindex = 108;
                        break;
                    case "Romanian (Mac)":
                        setting = 10010;
                        encodingindex = 109;
                        break;
                    case "IBM EBCDIC (Spain)":
                        setting = 20284;
                        encodingindex = 110;
                        break;
                    case "Swedish (IA5)":
                        setting = 20107;
                        encodingindex = 111;
                        break;
                    case "IBM5550 Taiwan":
                        setting = 20003;
                        encodingindex = 112;
                        break;
                    case "TCA Taiwan":
                        setting = 20001;
                        encodingindex = 113;
                        break;
                    case "ISCII Tamil":
                        setting = 57004;
                        encodingindex = 114;
                        break;
                    case "T.61":
                        setting = 20261;
                        encodingindex = 115;
                        break;
                    case "TeleText Taiwan":
                        setting = 20004;
                        encodingindex = 116;
                        break;
                    case "Wang Taiwan":
                        setting = 20005;
                        encodingindex = 117;
                        break;
                    case "ISCII Telugu":
                        setting = 57005;
                        encodingindex = 118;
                        break;
                    case "IBM EBCDIC (Thai)":
                        setting = 20838;
                        encodingindex = 119;
                        break;
                    case "Thai (Mac)":
                        setting = 10021;
                        encodingindex = 120;
                        break;
                    case "Thai (Windows)":
                        setting = 874;
                        encodingindex = 121;
                        break;
                    case "IBM EBCDIC (Turkish)":
                        setting = 20905;
                        encodingindex = 122;
                        break;
                    case "Turkish (DOS)":
                        setting = 857;
                        encodingindex = 123;
                        break;
                    case "Turkish (ISO)":
                        setting = 28599;
                        encodingindex = 124;
                        break;
                    case "Turkish (Mac)":
                        setting = 10081;
                        encodingindex = 125;
                        break;
                    case "Turkish (Windows)":
                        setting = 1254;
                        encodingindex = 126;
                        break;
                    case "IBM EBCDIC (US-Canada)":
                        setting = 37;
                        encodingindex = 127;
                        break;
                    case "OEM United States":
                        setting = 437;
                        encodingindex = 128;
                        break;
                    case "Ukrainian (Mac)":
                        setting = 10017;
                        encodingindex = 129;
                        break;
                    case "Unicode":
                        setting = 1200;
                        encodingindex = 130;
                        break;
                    case "Unicode (Big-Endian)":
                        setting = 1201;
                        encodingindex = 131;
                        break;
                    case "Unicode (UTF-32)":
                        setting = 12000;
                        encodingindex = 132;
                        break;
                    case "Unicode (UTF-32 Big-Endian)":
                        setting = 12001;
                        encodingindex = 133;
                        break;
                    case "IBM EBCDIC (UK)":
                        setting = 20285;
                        encodingindex = 134;
                        break;
                    case "US-ASCII":
                        setting = 20127;
                        encodingindex = 135;
                        break;
                    case "Unicode (UTF-7)":
                        setting = 65000;
                        encodingindex = 136;
                        break;
                    // This pair, 65001 and 137, is also what the default below produces and what
                    // the add button passes for newly loaded files.
                    case "Unicode (UTF-8)":
                        setting = 65001;
                        encodingindex = 137;
                        break;
                    // This is the last listed case, so 138 is the highest encodingindex the switch
                    // produces.
                    case "Vietnamese (Windows)":
                        setting = 1258;
                        encodingindex = 138;
                        break;
                    // Any label not listed above is treated the same as "Unicode (UTF-8)".
                    default:
                        setting = 65001;
                        encodingindex = 137;
                        break;
                }

                // Unlike the add button, this passes the row's own SubtitleItems and its stored
                // path, so the call receives the track already shown in this row together with the
                // newly chosen encoding.
                MediaElementWindow.AddSubtitle(subitem.path, setting, encodingindex, subitem);

                //Reset item source
                this.UISubItemsControl.ItemsSource = null;
                this.UISubItemsControl.ItemsSource = subtitleitems;

                // Cleared so that further selection changes are ignored until a drop-down is
                // opened again.
                changed = false;
            }
        }

        /// <summary>
        /// Arms ComboBox_SelectionChanged for the next selection change.
        /// </summary>
        private void ComboBox_DropDownOpened(object sender, EventArgs e)
        {
            changed = true;
        }

        /// <summary>
        /// Raises the row's offset text by 0.1, so "1.5" becomes "1.6". The button sits in a
        /// StackPanel inside the StackPanel whose first child is the offset TextBox.
        /// </summary>
        private void Up_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)e.Source;
            StackPanel panel = (StackPanel)button.Parent;
            StackPanel panel2 = (StackPanel)panel.Parent;
            // Children[0] must be the TextBox; any other element in that position throws
            // InvalidCastException.
            TextBox box = (TextBox)panel2.Children[0];

            // Text that IsNumeric rejects, such as "abc" or "1e3", is left untouched. Text it
            // accepts but double.TryParse cannot read, such as "" or "-", leaves val at 0, so the
            // box becomes "0.1".
            if (IsNumeric(box.Text))
            {
                double val = 0;
                double.TryParse(box.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out val);
                // Using the invariant culture for both parsing and formatting keeps the decimal
                // separator a period, matching the pattern IsNumeric accepts whatever the regional
                // settings. Assigning Text raises TextChanged on the box.
                box.Text = (val + 0.1).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Accepts an optional leading minus, any run of digits, and an optional fraction made of a
        /// point followed by at least one digit. "-2", "0.5" and ".5" match, while "5.", "+1" and
        /// "1,5" do not. Because every part is optional, the empty string and a lone "-" also
        /// match.
        /// </summary>
        private bool IsNumeric(String s)
        {
            Regex isnumber = new Regex("^-?\\d*(\\.\\d+)?$");
            return isnumber.IsMatch(s);
        }

        /// <summary>
        /// Mirror of Up_Click that lowers the value by 0.1, so "0" becomes "-0.1", which IsNumeric
        /// still accepts because of its optional minus.
        /// </summary>
        private void Down_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)e.Source;
            StackPanel panel = (StackPanel)button.Parent;
            StackPanel panel2 = (StackPanel)panel.Parent;
            TextBox box = (TextBox)panel2.Children[0];

            if (IsNumeric(box.Text))
            {
                double val = 0;
                double.TryParse(box.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out val);
                // The same invariant-culture round trip as in Up_Click. The same layout rule
                // applies: the TextBox must be the first child of the button panel's parent.
                box.Text = (val - 0.1).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Copies the number in a row's offset TextBox onto that row's SubtitleItems each time the
        /// text changes.
        /// </summary>
        private void SyncValue_Changed(object sender, TextChangedEventArgs e)
        {
            TextBox box = (TextBox)e.Source;
            // The TextBox's parent StackPanel sits in the row Grid whose first child is the
            // row-number TextBlock, the same layout ComboBox_SelectionChanged relies on.
            StackPanel panel = (StackPanel)box.Parent;
            Grid grid = (Grid)panel.Parent;
            TextBlock uiindex = (TextBlock)grid.Children[0];
            // Same 1-based lookup as in ComboBox_SelectionChanged, so "1" maps to
            // subtitleitems[0], and the same exceptions apply to bad or out-of-range numbers.
            SubtitleItems subitem = subtitleitems[Convert.ToInt32(uiindex.Text) - 1];

            double val = 0;
            
            // Text the pattern rejects, such as "1." while still being typed, leaves the offset at
            // its previous value. Matching text that fails to parse, such as "" or "-", sets the
            // offset to 0.
            if (IsNumeric(box.Text))
            {
                double.TryParse(box.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out val);

                // A null entry in the list is skipped rather than dereferenced.
                if (subitem != null)
                {
                    subitem.offset = val;   
                }
            }
        }
    }
}
