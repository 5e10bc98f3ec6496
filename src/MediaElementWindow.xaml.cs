/*
 * A WPF video player window that plays one media file at a time in a MediaElement and overlays SRT
 * subtitle tracks whose words can be clicked to look them up in a definition or translation
 * window. A video opened from the file association, the open dialog or a drop clears the track
 * list, starts playback and loads the .srt file of the same name beside it. SetSrtContents parses
 * each file into parallel start, end and text lists on a SubtitleItems entry. A half-second
 * DispatcherTimer then finds the cue under the current position for every track, moves the seek
 * slider, and hides the cursor and controls after idle ticks in full screen. The timer and the
 * handlers share the playing, sliderpressed and count fields, and the static mediaelementwindow
 * field lets other windows reach the instance through playpause and AddSubtitle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Net;
using System.IO.IsolatedStorage;

namespace Video_Player
{
    /// <summary>
    /// Interaction logic for MediaElementWindow.xaml
    /// </summary>
    public partial class MediaElementWindow : Window
    {
        /// <summary>
        /// Reused text buffer for SetSrtContents, which clears it before collecting the text lines
        /// of each cue.
        /// </summary>
        private StringBuilder temp = new StringBuilder();

        /// <summary>
        /// True from a left press on the seek slider until its release. While it is set, the timer
        /// stops writing the slider, and slider changes seek the video.
        /// </summary>
        private bool sliderpressed;

        /// <summary>
        /// Point size given to every WordClass built by GetSubtitle. It defaults to 18, is restored
        /// from settings and changed from the font menus. Because words are rebuilt on every tick
        /// while a cue is shown, a new size appears within half a second.
        /// </summary>
        private int fontsize = 18;

        /// <summary>
        /// This window's own record of whether playback runs. MediaOpened, the play/pause toggle,
        /// word clicks and Close_Video set it, and the timer only updates subtitles and the slider
        /// while it is true.
        /// </summary>
        private bool playing;

        /// <summary>
        /// Created once in the constructor and kept hidden between lookups, so each word click only
        /// navigates and shows it.
        /// </summary>
        private WordWindow wordwindow;

        /// <summary>
        /// Slider value saved by mute() and put back by mute_restore().
        /// </summary>
        private double volumebeforemute;

        /// <summary>
        /// Icon shown on the play/pause control while playback is stopped or paused.
        /// </summary>
        private BitmapImage bitmapimageplay = new BitmapImage(new Uri("pack://application:,,,/Images/play.png"));

        /// <summary>
        /// Set to the instance at the end of the constructor, so the static entry points reach a
        /// fully built window.
        /// </summary>
        private static MediaElementWindow mediaelementwindow;

        /// <summary>
        /// Created once, like wordwindow, and reused for every translation.
        /// </summary>
        private TranslateWindow translatewindow;

        /// <summary>
        /// Icon shown on the play/pause control while the video plays.
        /// </summary>
        private BitmapImage bitmapimagepause = new BitmapImage(new Uri("pack://application:,,,/Images/pause.png"));

        /// <summary>
        /// Idle tick counter for full-screen mode, reset on every mouse move. It counts 0 to 6, and
        /// the next tick resets it and hides the controls, so they vanish after seven ticks, about
        /// 3.5 seconds, without movement.
        /// </summary>
        private int count;

        /// <summary>
        /// Loaded subtitle tracks, each with a 1-based index equal to its position plus one.
        /// SetSrtContents relies on that index to replace a reloaded track in place. The list is
        /// also the ItemsSource of the subtitle overlay.
        /// </summary>
        private List<SubtitleItems> subtitleitems = new List<SubtitleItems>();

        public MediaElementWindow()
        {
            this.InitializeComponent();

            // A non-null path means a file was handed to the program at start, and it is opened at
            // once.
            string path = FileAssociationPath.getPath();
            if (path != null)
            {
                InitializeVideo(path);
            }

            // The stored values "-1" for volume and "0" for font size mean nothing has been saved
            // yet, so the XAML defaults stay.
            if (Video_Player.Properties.Settings.Default["VolumeMediaElement"].ToString() != "-1")
            {
                this.UIVolume.Value = (double)Video_Player.Properties.Settings.Default["VolumeMediaElement"];
            }

            if (Video_Player.Properties.Settings.Default["FontSize"].ToString() != "0")
            {
                fontsize = (int)Video_Player.Properties.Settings.Default["FontSize"];
                // Both font menus must list sizes in the same order, starting at 9 and stepping by
                // 2. For 13 the index is (13 - 9) / 2 = 2, the third item, and that item is
                // checked in both the main and the context menu.
                int fontsizeindex = (fontsize - 9) / 2;
                MenuItem mi = (MenuItem)this.MenuFontSize.Items.GetItemAt(fontsizeindex);
                mi.IsChecked = true;
                mi = (MenuItem)this.MenuFontSizeContext.Items.GetItemAt(fontsizeindex);
                mi.IsChecked = true;
            }

            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(0.5);
            timer.Tick += new EventHandler(Timer);
            timer.Start();

            // Registered with handledEventsToo set to true, so sliderpressed is raised even when
            // the slider has already marked the press handled.
            UIMediaSlider.AddHandler(Slider.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(UIMediaSlider_PreviewMouseLeftButtonDown), true);

            // Each helper window is shown once and hidden at once, so it exists before the first
            // word click. The translate window also navigates once before it is hidden.
            wordwindow = new WordWindow();
            translatewindow = new TranslateWindow();
            wordwindow.Show();
            wordwindow.Hide();
            translatewindow.Show();
            translatewindow.Navigate("This is a test string");
            translatewindow.Hide();

            mediaelementwindow = this;
        }

        /// <summary>
        /// Starts an asynchronous download of the update page, whose completion handler runs the
        /// version and donation checks. Errors raised while starting are swallowed.
        /// </summary>
        private void UIWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                WebClient client = new WebClient();
                client.DownloadStringAsync(new Uri("http://www.studio.example/Mideo/update.html"));
                client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
            }
            catch (Exception) { }
        }

        private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                Random r = new Random();
                // Next(3, 7) returns 3, 4, 5 or 6, so the donation dialog appears on roughly one
                // completed check in four.
                int num = r.Next(3, 7);
                if (num == 6)
                {
                    DonateWindow dw = new DonateWindow();
                    dw.ShowDialog();
                }

                // Reading e.Result throws when the download failed. The catch then skips both the
                // update banner and the version-change check below.
                if (!e.Result.Contains(Mideo.Version))
                {
                    // The page not containing the current version string opens the 25-pixel update
                    // banner row. UIUpdateClose_PreviewMouseDown collapses it again.
                    UIUpdateRow.Height = new GridLength(25);
                }

                // The update log appears once per new version, because the stored version is
                // overwritten and saved before the log is shown.
                if (Video_Player.Properties.Settings.Default["Version"] != null && Video_Player.Properties.Settings.Default["Version"].ToString() != Mideo.Version)
                {
                    Video_Player.Properties.Settings.Default["Version"] = Mideo.Version;
                    Video_Player.Properties.Settings.Default.Save();
                    UpdateLog ul = new UpdateLog();
                    ul.Show();
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Runs every half second on the UI thread. It refreshes the current cue of every track,
        /// advances the idle countdown that hides the controls in full screen, and moves the slider
        /// and time label with playback.
        /// </summary>
        void Timer(object sender, EventArgs e)
        {
            for (int i = 0; i < subtitleitems.Count; i++)
            {
                // Tracks without cues are skipped, and no track is refreshed while paused, so the
                // last words shown stay in place.
                if (subtitleitems[i].srtcontent.Count != 0 && playing)
                {
                    GetSubtitle(0, subtitleitems[i].srtstarttime.Count, subtitleitems[i]);
                }
            }
            
            if (count < 6)
                count++;
            else {
                count = 0;
                if (UIWindow.WindowState == System.Windows.WindowState.Maximized && wordwindow.Visibility != Visibility.Visible && translatewindow.Visibility != Visibility.Visible)
                {
                    // The controls and cursor are hidden only when no context menu is attached or
                    // the attached one is closed, so an open menu stays usable.
                    if (UIContextMenu.ContextMenu == null)
                    {
                        Mouse.OverrideCursor = Cursors.None;
                        UIMediaControls.Opacity = 0;
                    }
                    else
                    {
                        if (!UIContextMenu.ContextMenu.IsOpen)
                        {
                            Mouse.OverrideCursor = Cursors.None;
                            UIMediaControls.Opacity = 0;
                        }
                    }
                }
            }

            if (!sliderpressed && playing)
            {
                // The slider works in minutes to match the Maximum set in MediaOpened.
                // Substring(0, 8) keeps "hh:mm:ss" from TimeSpan's text, for example "00:03:07"
                // out of "00:03:07.5200000".
                UIMediaSlider.Value = UIMediaElement.Position.TotalMinutes;
                UICurrentTime.Text = UIMediaElement.Position.ToString().Substring(0, 8);
            }
        }

        private void UIWindow_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Any movement shows the arrow again. In full screen it also restarts the seven-tick
            // idle countdown and makes the controls visible.
            Mouse.OverrideCursor = Cursors.Arrow;
            if (UIWindow.WindowState == System.Windows.WindowState.Maximized)
            {
                count = 0;
                UIMediaControls.Opacity = 1;
            }
        }

        /// <summary>
        /// Finds the cue under the current position within [start, end) and sets sub.words to its
        /// words, or to null when no cue covers it. While more than 15 cues remain, it halves the
        /// range by comparing the middle cue's shifted start with the position. With 400 cues and
        /// the position late in the file, it narrows to [200, 400), then [300, 400), and so on down
        /// to 15 or fewer. This relies on the start times being in ascending order.
        /// </summary>
        private void GetSubtitle(int start, int end, SubtitleItems sub)
        {
            List<WordClass> temp = new List<WordClass>();
            int count = end - start;
            int number = start + count / 2;
            // The track offset is in seconds and is added to every cue time, so an offset of 2
            // shows a cue starting at 00:00:10 when the video reaches 00:00:12.
            if ((sub.srtstarttime[number] + TimeSpan.FromSeconds(sub.offset)) > UIMediaElement.Position && count > 15)
            {
                GetSubtitle(start, number, sub);
                return;
            }
            if ((sub.srtstarttime[number] + TimeSpan.FromSeconds(sub.offset)) < UIMediaElement.Position && count > 15)
            {
                GetSubtitle(number, end, sub);
                return;
            }
            for (int i = start; i < end; i++)
            {
                // Subtracting the offset from the position is the same shift as adding it to the
                // cue times. Both comparisons are strict, so a position exactly on a cue's start
                // or end does not match it.
                if (sub.srtstarttime[i] < (UIMediaElement.Position - TimeSpan.FromSeconds(sub.offset)) && sub.srtendtime[i] > (UIMediaElement.Position - TimeSpan.FromSeconds(sub.offset)))
                {
                    temp.Clear();
                    sub.words = null;
                    // Text is split on spaces with empty entries dropped, and each word becomes
                    // its own WordClass so it can be clicked separately.
                    String[] words = sub.srtcontent[i].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0; j < words.Length; j++)
                    {
                        temp.Add(new WordClass(words[j], fontsize));
                    }
                    sub.words = temp;
                    return;
                }
                else
                {
                    // Each cue that does not match clears the words. Unless a later cue matches,
                    // the track ends up showing nothing.
                    sub.words = null;
                }
            }
        }

        /// <summary>
        /// Rewinds and starts playback. The playing flag and the time labels are set later in
        /// MediaOpened.
        /// </summary>
        public void SetSource(string path)
        {
            UIMediaElement.Source = new Uri(path);
            UIMediaElement.Position = TimeSpan.FromMinutes(0);
            UIMediaElement.Play();
        }

        private void InitializeVideo(string path)
        {
            // The extension comparison is case-sensitive, so for example "clip.MP4" goes to the
            // error box instead of playing.
            if (path.EndsWith(".avi") || path.EndsWith(".mkv") || path.EndsWith(".mp4") || path.EndsWith(".wmv") || path.EndsWith(".flv") || path.EndsWith(".webm") || path.EndsWith(".mov") || path.EndsWith(".qt") || path.EndsWith(".vob") || path.EndsWith(".3gp") || path.EndsWith(".m4v"))
            {
                // Tracks of the previous video are dropped before its same-named .srt is loaded as
                // the new track 1.
                subtitleitems.Clear();
                SetSource(path);
                // Loads the sibling .srt with code page 65001 (UTF-8) and the encoding index that
                // is stored with the track.
                SetSrtContents(path, 65001, 137);
                UIMediaElement.Volume = UIVolume.Value;
            }
            else
            {
                MessageBox.Show("Invalid Format", "Mideo");
            }
        }

        private void UIOpenFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Media Files|*.avi;*.wmv;*.mov;*.mp4;*.3gp;*.mkv;*.vob;*.flv;*.webm;*.qt;*.m4v|All Files|*.*";
            ofd.ShowDialog();
            // A cancelled dialog leaves FileName empty, so nothing is opened.
            if (ofd.FileName != "" && ofd.FileName != null)
            {
                InitializeVideo(ofd.FileName);
            }
        }


        private void SetSrtContents(string path, int encodingvalue = 65001, int encodingindex = 137, SubtitleItems subitem = null)
        {
            String[] srtcontents;
            // The extension is swapped for ".srt", so both a video path and an .srt path lead to
            // the same subtitle file, for example "C:\v\clip.mp4" to "C:\v\clip.srt".
            int s = path.LastIndexOf(".");
            String srtfile = path.Substring(0, s) + ".srt";

            // A new subtitle file already in the list is never loaded a second time, and this
            // early return also leaves ItemsSource untouched. An existing item passed in is
            // reloaded, with the encoding it is given.
            IEnumerable<SubtitleItems> result = subtitleitems.Where(e => e.path == srtfile);
            if (subitem == null && result != null && result.Count() > 0)
                return;

            // A missing file loads nothing, but the list is still bound at the end of the method.
            if (File.Exists(srtfile))
            {
                int n = 1;
                try
                {
                    srtcontents = File.ReadAllLines(srtfile, Encoding.GetEncoding(encodingvalue));
                    SubtitleItems newsub;
                    
                    if (subitem == null)
                    {
                        // A new track gets the index Count + 1, keeping the 1-based numbering that
                        // the replacement below relies on.
                        newsub = new SubtitleItems(subtitleitems.Count + 1, srtfile, encodingindex);
                    }
                    else
                    {
                        // A reload keeps the index of the passed track, so it takes the same slot
                        // in the list.
                        newsub = new SubtitleItems(subitem.index, srtfile, encodingindex);
                    }

                    try
                    {
                        // Each pass expects line i to hold the cue number n, and a cue is only
                        // started while its time and text lines follow it. After a cue is read, i
                        // rests on the line before the next number, so n and i step together. For
                        // "1", time, text, blank, "2", the text loop stops at i = 4, i-- makes it
                        // 3, and the for step brings it back to the "2".
                        for (int i = 0; i + 2 < srtcontents.Length; i++)
                        {
                            if (srtcontents[i] == n.ToString())
                            {
                                i++;
                                // SRT writes milliseconds after a comma, and TimeSpan.Parse
                                // expects a period. "00:01:02,500 --> 00:01:04,000" becomes two
                                // parseable halves such as "00:01:02.500".
                                srtcontents[i] = srtcontents[i].Replace(',', '.');
                                String[] time = srtcontents[i].Split(new string[] { " --> " }, StringSplitOptions.None);
                                // A time line without exactly one " --> " ends parsing, and the
                                // cues read so far are kept.
                                if (time.Length != 2)
                                {
                                    break;
                                }
                                // Both times are parsed before either is added, so a failed parse
                                // leaves the start, end and text lists the same length.
                                TimeSpan endtime = TimeSpan.Parse(time[1]);
                                newsub.srtstarttime.Add(TimeSpan.Parse(time[0]));
                                newsub.srtendtime.Add(endtime);
                                i++;
                                temp.Clear();
                                // Text lines are collected until the line holding the next cue
                                // number or the end of the file, so blank separator lines are
                                // joined into the text too.
                                while (i < srtcontents.Length && srtcontents[i] != (n + 1).ToString())
                                {
                                    // Removes tags from the first '<' through the first '>',
                                    // repeating until none are left. "<i>Hi</i>" becomes "Hi</i>"
                                    // and then "Hi". When '>' comes before '<', as in ">a<", the
                                    // length is negative and the loop stops with the line
                                    // unchanged.
                                    while (srtcontents[i].Contains("<") && srtcontents[i].Contains(">"))
                                    {
                                        int OpenIndex = srtcontents[i].IndexOf('<');
                                        int TagLength = srtcontents[i].IndexOf('>') - OpenIndex + 1;
                                        if (TagLength <= 0)
                                        {
                                            break;
                                        }
                                        srtcontents[i] = srtcontents[i].Remove(OpenIndex, TagLength);
                                    }
                                    temp.Append(srtcontents[i]);
                                    i++;
                                    // A space follows a line only when another text line of the
                                    // same cue comes after it, so joined lines read "line one line
                                    // two".
                                    if(i < srtcontents.Length)
                                        if (srtcontents[i] != (n + 1).ToString())
                                            temp.Append(" ");
                                }
                                i--;
                                newsub.srtcontent.Add(temp.ToString());
                            }
                            n++;

                        }
                    }
                    catch (Exception) { }

                    // This point is also reached after a parse error caught above, so a partly
                    // read file still becomes a track holding the cues read before the error.
                    srtcontents = null;
                    if (subitem == null)
                    {
                        subtitleitems.Add(newsub);
                    }
                    else
                    {
                        subtitleitems[subitem.index - 1] = newsub;
                    }

                    // Setting ItemsSource to null here and back to the list at the end makes the
                    // overlay rebind. A List raises no change notifications, and assigning the
                    // same instance again would not refresh the display.
                    UISubtitlesItemsControl.ItemsSource = null;
                }
                catch (Exception)
                {
                    // An unreadable file or an unknown code page lands here, and the track list is
                    // left unchanged.
                    MessageBox.Show("Error reading subtitle file", "Mideo");
                }
            }
            UISubtitlesItemsControl.ItemsSource = subtitleitems;
        }


        /// <summary>
        /// Pauses playback and looks up the clicked word, cleaned of spaces, listed punctuation,
        /// newlines and quotes. "don't," becomes "dont".
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (playing)
            {
                UIMediaElement.Pause();
            }

            TextBlock temp = (TextBlock)e.Source;
            string str = temp.Text.Replace(" ", "").Replace(".", "").Replace("!", "").Replace(",", "").Replace(";", "").Replace(":", "").Replace("?", "").Replace("\n", "").Replace("'", "").Replace("\"", "");

            // A Mode setting of null or "Trans" sends the word to the translation window, and any
            // other value to the definition window.
            if (Video_Player.Properties.Settings.Default.Mode == null || Video_Player.Properties.Settings.Default.Mode == "Trans")
            {
                translate(str);
            }
            else
            {
                define(str);
            }

            // The flag and icon are set to paused whether or not the video was playing.
            playing = false;
            UIPlayPauseImage.Source = bitmapimageplay;
        }

        /// <summary>
        /// Navigates the reused definition window to the word. A window that is already visible is
        /// hidden and shown again instead of being left as it was.
        /// </summary>
        private void define(String s)
        {
            wordwindow.Navigate(s);
            if (wordwindow.Visibility == Visibility.Hidden || wordwindow.Visibility == Visibility.Collapsed)
            {
                wordwindow.Show();
            }
            else
            {
                wordwindow.Hide();
                wordwindow.Show();
            }
        }

        private void UIMinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = System.Windows.WindowState.Minimized;
        }

        private void UIWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }
        private void UIMediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            // The window takes the video's natural pixel size each time a file opens.
            UIWindow.Width = UIMediaElement.NaturalVideoWidth;
            UIWindow.Height = UIMediaElement.NaturalVideoHeight;

            UIMediaElement.Visibility = System.Windows.Visibility.Visible;
            UIMediaSlider.Value = 0;
            // The title is the last segment of the source URI with only "%20" turned back into
            // spaces, so "My%20Clip.mp4" shows as "My Clip.mp4" while other escapes stay as they
            // are.
            UIWindow.Title = UIMediaElement.Source.Segments.Last().Replace("%20", " ");
            UIEndTime.Text = UIMediaElement.NaturalDuration.ToString().Substring(0, 8);
            // The slider maximum is the duration in minutes, the same unit the timer and the seek
            // handlers use.
            UIMediaSlider.Maximum = UIMediaElement.NaturalDuration.TimeSpan.TotalMinutes;

            playing = true;
            UIPlayPauseImage.Source = bitmapimagepause;
        }

        private void UIMediaSlider_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            sliderpressed = true;
        }

        /// <summary>
        /// Seeks to where the slider was released. Releasing it at the very end unloads the video
        /// and its subtitles through Close_Video.
        /// </summary>
        private void UIMediaSlider_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TimeSpan ts = TimeSpan.FromMinutes(UIMediaSlider.Value);
            UIMediaElement.Position = ts;
            UICurrentTime.Text = ts.ToString().Substring(0, 8);
            sliderpressed = false;
            if (UIMediaSlider.Maximum == UIMediaSlider.Value)
            {
                Close_Video();
            }
        }

        /// <summary>
        /// Returns the window to its empty state. It rewinds and shows the play icon before
        /// stopping, then clears the source and every subtitle track.
        /// </summary>
        private void Close_Video()
        {
            UIMediaElement.Position = TimeSpan.FromMinutes(0);
            UICurrentTime.Text = UIMediaElement.Position.ToString().Substring(0, 8);
            playing = false;
            UIPlayPauseImage.Source = bitmapimageplay;
            UIMediaSlider.Value = 0;
            UIWindow.Title = "Mideo";
            UIMediaElement.Stop();
            UIMediaElement.Source = null;
            subtitleitems.Clear();
            UISubtitlesItemsControl.ItemsSource = null;
        }

        /// <summary>
        /// Only seeks while the slider is held, so the timer's own writes to the slider, made while
        /// it is not held, never turn into seeks.
        /// </summary>
        private void UIMediaSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (sliderpressed)
            {
                UIMediaElement.Position = TimeSpan.FromMinutes(e.NewValue);
                UICurrentTime.Text = UIMediaElement.Position.ToString().Substring(0, 8);
            }

        }

        /// <summary>
        /// The icon follows the slider value: 0 shows off, values up to 0.5 show down, and higher
        /// values show up. So 0.5 gives down and 0.6 gives up.
        /// </summary>
        private void UIVolume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            UIMediaElement.Volume = UIVolume.Value;
            if (UIVolume.Value == 0)
                UIVolumeImage.Source = new BitmapImage(new Uri("pack://application:,,,/Images/off.png"));
            else if (UIVolume.Value <= .5)
                UIVolumeImage.Source = new BitmapImage(new Uri("pack://application:,,,/Images/down.png"));
            else
                UIVolumeImage.Source = new BitmapImage(new Uri("pack://application:,,,/Images/up.png"));
        }

        /// <summary>
        /// Toggles playback and keeps the playing flag and icon in step. Resuming also hides both
        /// lookup windows.
        /// </summary>
        private void UIPlayPauseImage_PreviewMouseDown(object sender, RoutedEventArgs e)
        {
            if (playing)
            {
                UIMediaElement.Pause();
                playing = false;
                UIPlayPauseImage.Source = bitmapimageplay;
            }
            else
            {
                if (wordwindow != null)
                {
                    wordwindow.Hide();
                }
                if (translatewindow != null)
                {
                    translatewindow.Hide();
                }
                UIMediaElement.Play();
                playing = true;
                UIPlayPauseImage.Source = bitmapimagepause;
            }
        }

        /// <summary>
        /// Lets other windows toggle playback through the stored instance. The handler does not
        /// read its arguments, so null is passed.
        /// </summary>
        public static void playpause()
        {
            if (mediaelementwindow != null)
            {
                mediaelementwindow.UIPlayPauseImage_PreviewMouseDown(null, null);
            }
        }

        /// <summary>
        /// The Subtitle dialog gets the shared track list itself and can add or reload tracks
        /// through AddSubtitle.
        /// </summary>
        private void UIAddSubtitle_Click(object sender, RoutedEventArgs e)
        {
            Subtitle subtitle = new Subtitle(subtitleitems);
            subtitle.ShowDialog();
        }

        /// <summary>
        /// Forwards to the stored instance, so it needs the constructor to have finished.
        /// </summary>
        internal static void AddSubtitle(string path, int encodingvalue, int encodingindex, SubtitleItems sub)
        {
            mediaelementwindow.SetSrtContents(path, encodingvalue, encodingindex, sub);
        }

        private void UIWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                UIPlayPauseImage_PreviewMouseDown(sender, e);
                return;
            }

            // Space toggles play. With Ctrl held, Up and Down change volume by 0.1, M toggles
            // mute, O opens a file, E exits, R removes subtitles, and Right and Left skip 10
            // seconds. The first match returns, so only one action runs per key.
            if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                if (Keyboard.IsKeyDown(Key.Up))
                {
                    IncreaseVolume();
                    UIMenu.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Down));
                    return;
                }
            }

            if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                if (Keyboard.IsKeyDown(Key.Down))
                {
                    DecreaseVolume();
                    UIMenu.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Down));
                    return;
                }
            }

            if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                if (Keyboard.IsKeyDown(Key.M))
                {
                    UIVolumeImage_PreviewMouseDown(sender, null);
                    UIMenu.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Down));
                    return;
                }
            }

            if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                if (Keyboard.IsKeyDown(Key.O))
                {
                    UIOpenFile_Click(sender, null);
                    return;
                }
            }

            if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                if (Keyboard.IsKeyDown(Key.E))
                {
                    UIExit_Click(sender, null);
                    return;
                }
            }

            if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                if (Keyboard.IsKeyDown(Key.R))
                {
                    UIRemoveSubtitle_Click(sender, null);
                    return;
                }
            }

            if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                if (Keyboard.IsKeyDown(Key.Right))
                {
                    UIForward10Sec(sender, null);
                    return;
                }
            }

            if (Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                if (Keyboard.IsKeyDown(Key.Left))
                {
                    UIBackward10Sec(sender, null);
                }
            }

        }

        public void UIForward10Sec(object sender, RoutedEventArgs e)
        {
            // Only acts when a source is loaded.
            if (UIMediaElement.Source != null)
            {
                UIMediaElement.Position += TimeSpan.FromSeconds(10);
                UICurrentTime.Text = UIMediaElement.Position.ToString().Substring(0, 8);
            }
        }

        public void UIBackward10Sec(object sender, RoutedEventArgs e)
        {
            // Only steps back when more than 10 seconds have played, so the position never goes
            // below zero. At 8 seconds nothing happens.
            if (UIMediaElement.Source != null && UIMediaElement.Position > TimeSpan.FromSeconds(10))
            {
                UIMediaElement.Position -= TimeSpan.FromSeconds(10);
                UICurrentTime.Text = UIMediaElement.Position.ToString().Substring(0, 8);
            }
        }

        private void UIIncreaseVolume_Click(object sender, RoutedEventArgs e)
        {
            IncreaseVolume();
        }

        private void UIDecreaseVolume_Click(object sender, RoutedEventArgs e)
        {
            DecreaseVolume();
        }

        private void UIMutePlay_Click(object sender, RoutedEventArgs e)
        {
            UIVolumeImage_PreviewMouseDown(sender, null);
        }

        /// <summary>
        /// Steps up by 0.1 and caps at 1, so 0.95 becomes 1. Changing the slider also sets the
        /// media volume and icon through UIVolume_ValueChanged.
        /// </summary>
        private void IncreaseVolume()
        {
            if (UIVolume.Value <= .9)
            {
                UIVolume.Value += .1;
            }
            else
            {
                UIVolume.Value = 1;
            }
        }

        private void DecreaseVolume()
        {
            // Steps down by 0.1 and floors at 0, so 0.05 becomes 0.
            if (UIVolume.Value >= .1)
            {
                UIVolume.Value -= .1;
            }
            else
            {
                UIVolume.Value = 0;
            }
        }

        /// <summary>
        /// Makes a submenu behave like a radio group by clearing every sibling's check and then
        /// checking the clicked item. Both the parent and all its items must be MenuItems, or the
        /// casts throw.
        /// </summary>
        private void MenuSelect(RoutedEventArgs e)
        {
            MenuItem mi = (MenuItem)e.Source;
            MenuItem parent = (MenuItem)mi.Parent;
            ItemCollection ic = parent.Items;

            foreach (Object item in ic)
            {
                MenuItem temp = (MenuItem)item;
                temp.IsChecked = false;
            }

            mi.IsChecked = true;
        }

        private void UIVideoFill_Click(object sender, RoutedEventArgs e)
        {
            MenuSelect(e);
            MenuItem mi = (MenuItem)e.Source;

            // The stretch mode is chosen by the item's Name. An unknown name returns with the
            // stretch unchanged, even though MenuSelect has already moved the check.
            switch (mi.Name)
            {
                case "videonone":
                    UIMediaElement.Stretch = Stretch.None;
                    break;
                case "videouniform":
                    UIMediaElement.Stretch = Stretch.Uniform;
                    break;
                case "videouniformtofill":
                    UIMediaElement.Stretch = Stretch.UniformToFill;
                    break;
                case "videofill":
                    UIMediaElement.Stretch = Stretch.Fill;
                    break;
                default:
                    return;
            }
        }

        private void UIFontSize_Click(object sender, RoutedEventArgs e)
        {
            MenuSelect(e);
            MenuItem mi = (MenuItem)e.Source;
            MenuItem parent = (MenuItem)mi.Parent;
            // The main and context font menus are synced by position, from whichever one was
            // clicked into the other. This only works if both list the same sizes in the same
            // order.
            if (parent.Name == "MenuFontSize")
            {
                for (int i = 0; i < MenuFontSize.Items.Count; i++)
                {
                    MenuItem mic = (MenuItem)MenuFontSizeContext.Items[i];
                    MenuItem mit = (MenuItem)MenuFontSize.Items[i];
                    mic.IsChecked = mit.IsChecked;
                }
            }
            else
            {
                for (int i = 0; i < MenuFontSize.Items.Count; i++)
                {
                    MenuItem mic = (MenuItem)MenuFontSizeContext.Items[i];
                    MenuItem mit = (MenuItem)MenuFontSize.Items[i];
                    mit.IsChecked = mic.IsChecked;
                }
            }
            // The header text is the size. A header that is not a number makes TryParse set
            // fontsize to 0.
            int.TryParse(mi.Header.ToString(), out fontsize);
        }

        /// <summary>
        /// Drops every track and unbinds the overlay. The video keeps playing.
        /// </summary>
        private void UIRemoveSubtitle_Click(object sender, RoutedEventArgs e)
        {
            subtitleitems.Clear();
            UISubtitlesItemsControl.ItemsSource = null;
        }

        private void UIVideoFullScreen_Click(object sender, RoutedEventArgs e)
        {
            // Only a Normal window goes full screen, borderless and maximized with the menu row
            // hidden. Any other state takes the restore branch.
            if (UIWindow.WindowState == System.Windows.WindowState.Normal)
            {
                UIWindow.WindowStyle = System.Windows.WindowStyle.None;
                UIWindow.WindowState = System.Windows.WindowState.Maximized;
                UIWindow.ResizeMode = System.Windows.ResizeMode.NoResize;
                UISubtitlesItemsControl.Margin = new Thickness(0, 0, 0, 75);
                UIMediaControlsGrid.Margin = new Thickness(20, 15, 0, 18);
                this.UIMenuRow.Height = new GridLength(0);
                videofullscreen.IsChecked = true;
                videofullscreencontext.IsChecked = true;
            }
            else
            {
                // The controls are made visible again because the idle timer may have hidden them
                // while in full screen.
                UIMediaControls.Opacity = 1;
                UIWindow.WindowStyle = System.Windows.WindowStyle.SingleBorderWindow;
                UIWindow.WindowState = System.Windows.WindowState.Normal;
                UIWindow.ResizeMode = System.Windows.ResizeMode.CanResize;
                this.UIMenuRow.Height = new GridLength(23);
                UISubtitlesItemsControl.Margin = new Thickness(0, 0, 0, 65);
                UIMediaControlsGrid.Margin = new Thickness(20, 12, 0, 12);
                videofullscreen.IsChecked = false;
                videofullscreencontext.IsChecked = false;
            }
        }

        /// <summary>
        /// Saves settings, then cancels this close and shuts down the whole application instead,
        /// which also takes down the hidden helper windows that would otherwise keep it running.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            SaveSettings();

            e.Cancel = true;
            Application.Current.Shutdown();
        }

        private void SaveSettings()
        {


            // Stores the media volume only when it differs from the -1 value that the constructor
            // treats as unset.
            if (UIMediaElement.Volume != -1)
            {
                Video_Player.Properties.Settings.Default["VolumeMediaElement"] = UIMediaElement.Volume;
            }
            Video_Player.Properties.Settings.Default["FontSize"] = fontsize;
            Video_Player.Properties.Settings.Default.Save();
        }

        private void UIExit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// The slider value is saved before it is set to 0, because setting it to 0 loses the level
        /// that mute_restore needs.
        /// </summary>
        private void mute()
        {
            UIVolumeImage.Source = new BitmapImage(new Uri("pack://application:,,,/Images/off.png"));
            volumebeforemute = UIVolume.Value;
            UIVolume.Value = 0;
        }

        private void mute_restore()
        {
            UIVolume.Value = volumebeforemute;
            if (UIVolume.Value <= .5)
                UIVolumeImage.Source = new BitmapImage(new Uri("pack://application:,,,/Images/down.png"));
            else
                UIVolumeImage.Source = new BitmapImage(new Uri("pack://application:,,,/Images/up.png"));
        }

        /// <summary>
        /// The current icon's source text decides which way to toggle. A slider dragged to 0 also
        /// shows the off icon, so the next toggle restores volumebeforemute.
        /// </summary>
        private void UIVolumeImage_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (UIVolumeImage.Source.ToString() != "pack://application:,,,/Images/off.png")
            {
                mute();
            }
            else
            {
                mute_restore();
            }
        }

        private void UIUpdateClose_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            UIUpdateRow.Height = new GridLength(0);
        }

        private void UIButton_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click on the video area toggles full screen the same way the menu item
            // does.
            UIVideoFullScreen_Click(sender, new RoutedEventArgs());
        }

        private void UIUpdateHyperLink_Click(object sender, RoutedEventArgs e)
        {
            // Opens the project page in the default browser.
            System.Diagnostics.Process.Start("http://mideo.studio.example");
        }

        private void helpabout_Click(object sender, RoutedEventArgs e)
        {
            About a = new About();
            a.ShowDialog();
        }

        private void helpdonate_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://mideo.studio.example/#donate");
        }

        private void UIFullScreenButton_Drop(object sender, DragEventArgs e)
        {
            // Dropped paths are handled in order. For [clip.srt, clip.mp4], the .srt loads first,
            // then the video clears it and reloads the same clip.srt as track 1.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] filePaths = (string[])e.Data.GetData(DataFormats.FileDrop);
                for (int i = 0; i < filePaths.Length; i++)
                {
                    HandleFileOpen(filePaths[i]);
                }
            }
        }

        private void HandleFileOpen(String p)
        {
            // An .srt path is loaded as an added track; SetSrtContents derives the same path from
            // it. Any other non-empty path is opened as a video.
            if (p != null && p.EndsWith(".srt"))
            {
                mediaelementwindow.SetSrtContents(p, 65001, 137);
            }
            else if (p != null && p != "")
            {
                InitializeVideo(p);
            }
        }

        private void UITranslateButton_Click(object sender, RoutedEventArgs e)
        {
            // Depends on the overlay template: the button's parent StackPanel must have, as its
            // first child, the ItemsControl bound to the cue's word list.
            Button bi = (Button)e.Source;
            StackPanel sp = (StackPanel)bi.Parent;
            ItemsControl ict = (ItemsControl)sp.Children[0];

            List<WordClass> wc = (List<WordClass>)ict.ItemsSource;

            StringBuilder sb = new StringBuilder();
            if (wc != null)
            {
                // The words are joined with spaces, leaving a trailing space, and playback is
                // paused before the whole line is sent for translation.
                for (int i = 0; i < wc.Count; i++)
                {
                    sb.Append(wc[i].word);
                    sb.Append(" ");
                }
                if (playing)
                {
                    UIMediaElement.Pause();
                }
                playing = false;
                UIPlayPauseImage.Source = bitmapimageplay;

                translate(sb.ToString());
            }

        }

        /// <summary>
        /// Navigates the reused translation window. A window that is already visible is hidden and
        /// shown again, as in define.
        /// </summary>
        private void translate(String s)
        {
            translatewindow.Navigate(s);
            if (translatewindow.Visibility == Visibility.Hidden || translatewindow.Visibility == Visibility.Collapsed)
            {
                translatewindow.Show();
            }
            else
            {
                translatewindow.Hide();
                translatewindow.Show();
            }
        }



        private void likeusonfb_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://social.example/app.player");
        }

        private void feedback_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://mideo.studio.example/#contact");
        }

        private void UIMediaElement_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // A media failure opens the Update window without a modal wait.
            Update up = new Update();
            up.Show();
        }

        private void toolssettings_Click(object sender, RoutedEventArgs e)
        {
            // Modal settings dialog. The lookup Mode it stores is read again on every word click.
            SettingsWindow sw = new SettingsWindow();
            sw.ShowDialog();
        }

        private void Synchronization_Click(object sender, RoutedEventArgs e)
        {
            // Opens the same Subtitle dialog as the add-subtitle command, sharing the live track
            // list.
            Subtitle subtitle = new Subtitle(subtitleitems);
            subtitle.ShowDialog();
        }

        private void updatelog_Click(object sender, RoutedEventArgs e)
        {
            // Opens the update log as a modal dialog on demand.
            UpdateLog ul = new UpdateLog();
            ul.ShowDialog();
        }
    }
}
