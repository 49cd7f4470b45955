/*
 * Reads and writes the app's data under one current-user registry key: up to twenty recent-file
 * slots, a settings string and a string array of open counts. Each method opens the key through
 * GetSubKey and disposes it before returning, so no key stays open between calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ketsux
{
    public class Registries
    {
        /// <summary>
        /// 記録するファイルの最大数
        /// </summary>
        const int MAX_RECENT = 20;

        public Registries()
        {
        }

        /// <summary>
        /// 最近開いたファイル一覧
        /// </summary>
        public static List<RecentFile> GetRecentFiles()
        {
            List<RecentFile> results = new List<RecentFile>();
            using (Microsoft.Win32.RegistryKey key = GetSubKey())
            {
                // Every call scans all twenty slots; null or unparsable ones are skipped, so the
                // list closes gaps and may hold fewer entries.
                for (int i = 0; i < MAX_RECENT; i++)
                {
                    var s = key.GetValue("file#" + i) as string;
                    var file = RecentFile.Parse(s);
                    if (file != null) results.Add(file);
                }
            }
            return results;
        }

        /// <summary>
        /// 最近開いたファイル一覧 を登録
        /// </summary>
        public static void PutRecentFiles(List<RecentFile> files)
        {
            files = files ?? new List<RecentFile>();
            using (Microsoft.Win32.RegistryKey key = GetSubKey())
            {
                for (int i = 0; i < MAX_RECENT; i++)
                {
                    // Slots past the list's end are set to an empty string, clearing old entries;
                    // items beyond twenty are not written.
                    var s = (i < files.Count) ? files[i].ToString() : "";
                    key.SetValue("file#" + i, s);
                }
            }
        }

        /// <summary>
        /// 最近開いたファイル一覧 に 一つ記録
        /// </summary>
        public static void InsertRecentFile(string path, System.Text.Encoding encoding)
        {
            var files = GetRecentFiles();

            // Matching is an exact, case-sensitive path comparison; removing the match keeps each
            // path once.
            var orig = files.Find(x => x.FilePath == path);
            if (orig != null)
            {
                // 指定ファイルを削除
                files.Remove(orig);
            }

            files.Insert(0, new RecentFile()
            {
                LastOpened = DateTime.Now,
                Encoding = encoding,
                FilePath = path
            });
            // E.g. with twenty entries, inserting makes twenty-one and the write drops the last,
            // oldest one.
            PutRecentFiles(files);
        }

        /// <summary>
        /// 環境設定を取得
        /// </summary>
        public static Settings GetSettings()
        {
            using (Microsoft.Win32.RegistryKey key = GetSubKey())
            {
                var s = key.GetValue("settings") as string;
                // A missing value yields null here, and Parse then returns the defaults.
                return Settings.Parse(s);
            }
        }

        /// <summary>
        /// 環境設定を登録
        /// </summary>
        public static void PutSettings(Settings settings)
        {
            using (Microsoft.Win32.RegistryKey key = GetSubKey())
            {
                key.SetValue("settings", settings.ToString());
            }
        }

        /// <summary>
        /// ファイルを開いた回数の一覧を取得
        /// </summary>
        public static string[] GetFiles()
        {
            using (Microsoft.Win32.RegistryKey key = GetSubKey())
            {
                // A missing value gives no entries.
                return key.GetValue("files") as string[] ?? new string[0];
            }
        }

        /// <summary>
        /// ファイルを開いた回数の一覧を登録
        /// </summary>
        public static void PutFiles(string[] files)
        {
            using (Microsoft.Win32.RegistryKey key = GetSubKey())
            {
                // A string array is stored as a multi-string value, which GetFiles reads back as
                // string[].
                key.SetValue("files", files);
            }
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it if absent, returning a new writable handle each
        /// call.
        /// </summary>
        static Microsoft.Win32.RegistryKey GetSubKey()
        {
            // HKEY_CURRENT_USER\Software\ketsux
            return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\ketsux");
        }
    }
}
