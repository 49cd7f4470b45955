using Xunit;

namespace ketsux.Tests
{
    public class FilesTests
    {
        [Fact]
        public void LoadGivesBackTheSavedCountsMostOpenedFirst()
        {
            // Commas in the names check that saved paths containing commas come back whole.
            Files.Add("/tmp/opened,once");
            for (int i = 0; i < 3; i++)
            {
                Files.Add("/tmp/opened,thrice");
            }
            Files.Save();
            // These adds would put "once" at four, ahead of "thrice" at three, unless Load
            // replaces counts with the saved ones.
            for (int i = 0; i < 3; i++)
            {
                Files.Add("/tmp/opened,once");
            }
            Files.Add("/tmp/not saved");

            Files.Load();

            var list = Files.List();
            Assert.DoesNotContain("/tmp/not saved", list);
            Assert.True(list.IndexOf("/tmp/opened,thrice") >= 0);
            Assert.True(list.IndexOf("/tmp/opened,thrice") < list.IndexOf("/tmp/opened,once"));
        }
    }
}
