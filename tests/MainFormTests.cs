using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

// The tests share the user's registry key with each other and with the program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ketsux.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// The item of the form's File menu with this text
        /// </summary>
        internal static ToolStripMenuItem MenuItem(MainForm form, string text)
        {
            var file = (ToolStripMenuItem)form.MainMenuStrip.Items[0];
            return file.DropDownItems.OfType<ToolStripMenuItem>().First(x => x.Text == text);
        }

        /// <summary>
        /// A new temporary file with this text
        /// </summary>
        internal static string TempFile(string text, Encoding encoding)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, text, encoding);
            return path;
        }

        [Fact]
        public void OpenShowsTheFileAndRecordsItsEncoding()
        {
            var path = TempFile("hello, world", Encoding.Unicode);
            int before = WindowManager.Count();
            var form = new MainForm();
            Assert.Equal(before + 1, WindowManager.Count());
            form.Show();

            form.Open(path, Encoding.UTF8);

            Assert.Equal("hello, world", form.Controls.OfType<TextBox>().Single().Text);
            Assert.Equal(path, form.Text);
            var newest = Registries.GetRecentFiles()[0];
            Assert.Equal(path, newest.FilePath);
            Assert.Equal(1200, newest.Encoding.CodePage);
            form.Close();
            Assert.Equal(before, WindowManager.Count());
        }
    }
}
