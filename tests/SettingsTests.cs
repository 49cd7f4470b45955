using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace ketsux.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsComeBackAsStoredAndDefaultWhenMissingOrGarbled()
        {
            // The test writes the real user key, so the settings are restored in the finally
            // block.
            var saved = Registries.GetSettings();
            try
            {
                Registries.PutSettings(new Settings() { Editor = "/usr/bin/vi", Font = "DejaVu Sans" });
                Assert.Equal("/usr/bin/vi", Registries.GetSettings().Editor);
                Assert.Equal("DejaVu Sans", Registries.GetSettings().Font);
                using (var key = Registry.CurrentUser.CreateSubKey(@"Software\ketsux"))
                {
                    key.DeleteValue("settings");
                }
                Assert.Equal("notepad", Registries.GetSettings().Editor);
                // A value not in the stored format must fall back to the default font.
                Registry.SetValue(@"HKEY_CURRENT_USER\Software\ketsux", "settings", "editor:vi");
                Assert.Equal("MS UI Gothic", Registries.GetSettings().Font);
            }
            finally
            {
                Registries.PutSettings(saved);
            }
        }

        [Fact]
        public void EditHandsTheShownFileToTheEditor()
        {
            var shown = MainFormTests.TempFile("text", Encoding.UTF8);
            var output = shown + ".out";
            // The editor script writes its first argument to the .out file, showing which path it
            // received.
            var editor = MainFormTests.TempFile("#!/bin/sh\necho \"$1\" > " + output + "\n", new UTF8Encoding(false));
            // The script needs execute permission to be started as the editor.
            Process.Start("chmod", "+x " + editor).WaitForExit();
            var saved = Registries.GetSettings();
            try
            {
                Registries.PutSettings(new Settings() { Editor = editor, Font = saved.Font });
                var form = new MainForm();
                form.Show();
                form.Open(shown, Encoding.UTF8);
                MainFormTests.MenuItem(form, "Edit").PerformClick();
                // The editor runs as its own process, so this polls up to 100 times 100 ms, about
                // ten seconds, for the finished line.
                for (int i = 0; i < 100 && !(File.Exists(output) && File.ReadAllText(output).EndsWith("\n")); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal(shown + "\n", File.ReadAllText(output));
                form.Close();
            }
            finally
            {
                Registries.PutSettings(saved);
            }
        }
    }
}
