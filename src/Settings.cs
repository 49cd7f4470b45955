/*
 * Holds the editor command and font name and keeps them as one registry string of the form
 * editor:'…',font:'…'.
 */
using System.Text.RegularExpressions;

namespace ketsux
{
    /// <summary>
    /// 環境設定
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// 編集に使用するアプリケーション
        /// </summary>
        public string Editor
        {
            get; set;
        }

        /// <summary>
        /// フォント
        /// </summary>
        public string Font
        {
            get; set;
        }

        public Settings()
        {
        }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            return string.Format("editor:'{0}',font:'{1}'", Editor, Font);
        }

        /// <summary>
        /// Parse
        /// </summary>
        public static Settings Parse(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // The pattern isn't anchored, so it matches anywhere in the string, and each lazy
                // group stops at the first closing quote that fits.
                Match m = Regex.Match(value, @"editor:'(.*?)',font:'(.*?)'");
                if (m.Success)
                {
                    return new Settings()
                    {
                        Editor = m.Groups[1].Value,
                        Font = m.Groups[2].Value,
                    };
                }
            }
            // Null, empty or non-matching input all fall back to the defaults.
            return DefaultSettings();
        }

        /// <summary>
        /// Builds a fresh instance each call, so callers may change it freely.
        /// </summary>
        private static Settings DefaultSettings()
        {
            return new Settings()
            {
                Editor = "notepad",
                Font = "MS UI Gothic",
            };
        }
    }
}
