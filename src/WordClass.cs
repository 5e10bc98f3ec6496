namespace Video_Player
{
    /// <summary>
    /// One word of a subtitle line, shown as its own clickable TextBlock at the given font size.
    /// </summary>
    class WordClass
    {
        public string word { get; }
        public int fontsize { get; }

        public WordClass(string word, int fontsize)
        {
            this.word = word;
            this.fontsize = fontsize;
        }
    }
}
