/*
 * Holds one subtitle track: lists for cue start times, end times and text, plus a timing offset, a
 * row index, the chosen encodingindex, the file path and a list of WordClass items. Setting words
 * through its property notifies bindings of both words and isvisible, which is derived from words
 * and the EnableTranslate setting.
 */
namespace Video_Player
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;

    class SubtitleItems : INotifyPropertyChanged
    {
        /// <summary>
        /// Writing this field directly skips the notifications that the words setter raises, so
        /// bound views will not see the change.
        /// </summary>
        public List<WordClass> _words;

        public List<TimeSpan> srtstarttime { get; set; }
        public List<TimeSpan> srtendtime { get; set; }
        /// <summary>
        /// Nothing here keeps the three lists the same length; each starts empty in the
        /// constructor.
        /// </summary>
        public List<string> srtcontent { get; set; }

        public double offset { get; set; }
        public int index { get; set; }
        public int encodingindex { get; set; }
        public string path { get; set; }
        
        /// <summary>
        /// Collapsed when words is null or empty or when EnableTranslate is off. The setting is
        /// read on every get, so a changed setting shows only after isvisible is read again.
        /// </summary>
        public Visibility isvisible
        {
            get
            {
                if (words == null || words.Count == 0 || !Properties.Settings.Default.EnableTranslate)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Returns the text after the last backslash, so C:\subs\a.srt gives a.srt. A path without
        /// a backslash gives LastIndexOf -1 and start 0, returning the whole path; a null path
        /// throws.
        /// </summary>
        public string filename {
            get { 
                int start = path.LastIndexOf("\\") + 1;
                return path.Substring(start, path.Length - start); 
            }
        }

        public List<WordClass> words
        {
            get
            {
                return _words;
            }
            set
            {
                this._words = value;
                // isvisible is computed from words, so its change is announced as well.
                OnPropertyChanged(new PropertyChangedEventArgs("words"));
                OnPropertyChanged(new PropertyChangedEventArgs("isvisible"));
            }
        }

        public SubtitleItems(int index, string path, int encodingindex)
        {
            this.srtstarttime = new List<TimeSpan>();
            this.srtendtime = new List<TimeSpan>();
            this.srtcontent = new List<string>();
            // Assigned through the property; it has no subscribers yet, so the notifications reach
            // no one.
            this.words = new List<WordClass>();

            this.index = index;
            this.path = path;
            this.encodingindex = encodingindex;
        }

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        # region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
