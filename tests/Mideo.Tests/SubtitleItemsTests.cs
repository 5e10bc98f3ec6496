/*
 * Checks two behaviours of SubtitleItems: the file name it keeps from a path, and the change
 * notices it raises when its word list is set.
 */
namespace Video_Player.Tests
{
    using System.Collections.Generic;
    using Xunit;

    public class SubtitleItemsTests
    {
        [Fact]
        public void FilenameIsTheTextAfterTheLastBackslash()
        {
            SubtitleItems item = new SubtitleItems(1, @"C:\subs\film.srt", 137);

            Assert.Equal("film.srt", item.filename);
        }

        [Fact]
        public void SettingWordsAnnouncesWordsAndIsvisible()
        {
            SubtitleItems item = new SubtitleItems(1, @"C:\subs\film.srt", 137);
            List<string> announced = new List<string>();
            item.PropertyChanged += (sender, e) => announced.Add(e.PropertyName);

            item.words = new List<WordClass> { new WordClass("Hello", 18) };

            // Exactly these two notices must arrive, words before isvisible, and no other property
            // may be announced.
            Assert.Equal(new[] { "words", "isvisible" }, announced);
        }
    }
}
