using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace ketsux.Tests
{
    public class RecentTests
    {
        [Fact]
        public void RecentReopensAFileInItsEncodingAndMovesItToTheFront()
        {
            // UTF-16 without a byte-order mark reads right only in the recorded encoding.
            var earlier = MainFormTests.TempFile("earlier", new UnicodeEncoding(false, false));
            // The earlier file is recorded as UTF-16, which its missing byte-order mark requires
            // for a correct read.
            Registries.InsertRecentFile(earlier, Encoding.Unicode);
            var later = MainFormTests.TempFile("later", Encoding.UTF8);
            var form = new MainForm();
            form.Show();
            form.Open(later, Encoding.UTF8);

            var file = (ToolStripMenuItem)form.MainMenuStrip.Items[0];
            file.ShowDropDown();
            var items = MainFormTests.MenuItem(form, "Recent").DropDownItems;
            Assert.Equal(new[] { later, earlier }, items.Cast<ToolStripItem>().Take(2).Select(x => x.Text));
            // Clicking the earlier entry must reopen it in its recorded encoding.
            items[1].PerformClick();
            file.HideDropDown();

            Assert.Equal("earlier", form.Controls.OfType<TextBox>().Single().Text);
            var paths = Registries.GetRecentFiles().Select(x => x.FilePath).ToList();
            Assert.Equal(new[] { earlier, later }, paths.Take(2));
            // Reopening moves the entry rather than adding a second one.
            Assert.Single(paths, earlier);
            form.Close();
        }

        [Fact]
        public void KeepsTheTwentyNewest()
        {
            // Twenty-one inserts, so recent0 is dropped and recent1 becomes the oldest kept.
            for (int i = 0; i <= 20; i++)
            {
                Registries.InsertRecentFile("/tmp/recent" + i, Encoding.UTF8);
            }
            var files = Registries.GetRecentFiles();
            Assert.Equal(20, files.Count);
            Assert.Equal("/tmp/recent20", files[0].FilePath);
            Assert.Equal("/tmp/recent1", files[19].FilePath);
        }

        [Fact]
        public void ParseReadsItsOwnEntriesAndOlderOnes()
        {
            var time = new DateTime(2026, 1, 2, 3, 4, 0);
            // Commas and a digit inside the path check that parsing does not split it there.
            var file = RecentFile.Parse(new RecentFile() { LastOpened = time, Encoding = Encoding.Unicode, FilePath = "/tmp/a,1,b.txt" }.ToString());
            Assert.Equal(time, file.LastOpened);
            Assert.Equal(1200, file.Encoding.CodePage);
            Assert.Equal("/tmp/a,1,b.txt", file.FilePath);

            // An entry without an encoding field reads as UTF-8, code page 65001.
            var older = RecentFile.Parse("2026-01-02 03:04,/tmp/older.txt");
            Assert.Equal(65001, older.Encoding.CodePage);
            Assert.Equal("/tmp/older.txt", older.FilePath);

            // An empty line gives null rather than an entry.
            Assert.Null(RecentFile.Parse(""));
        }
    }
}
