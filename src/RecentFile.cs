/*
 * Holds one recently opened file, its last-open time and encoding, and converts it to and from a
 * single comma-separated line stored per registry slot.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace ketsux
{
    /// <summary>
    /// 最近開いたファイル
    /// </summary>
    public class RecentFile
    {
        /// <summary>
        /// ファイルパス
        /// </summary>
        public string FilePath
        {
            get; set;
        } 

        /// <summary>
        /// 最近開いた時間
        /// </summary>
        public DateTime LastOpened
        {
            get; set;
        }

        /// <summary>
        /// ファイルのエンコーディング
        /// </summary>
        public Encoding Encoding
        {
            get; set;
        }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // Writes time to the minute, code page number, then path; the path goes last so commas
            // inside it are kept by the parse's final (.+) group.
            return string.Join(",", LastOpened.ToString("yyyy-MM-dd HH:mm"), Encoding.CodePage, FilePath);
        }

        /// <summary>
        /// Parse
        /// </summary>
        public static RecentFile Parse(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Three-field form: a time of exactly that shape, a digit-only code page, then the
                // rest of the line as the path.
                Match m = Regex.Match(value, @"^([0-9]{4}-[0-9]{2}-[0-9]{2} [0-9]{2}:[0-9]{2}),([0-9]+),(.+)$");
                if (m.Success)
                {
                    return new RecentFile()
                    {
                        LastOpened = DateTime.Parse(m.Groups[1].Value, null, System.Globalization.DateTimeStyles.RoundtripKind),
                        Encoding = Encoding.GetEncoding(int.Parse(m.Groups[2].Value)),
                        FilePath = m.Groups[3].Value,
                    };
                }
                else
                {
                    // Lines with only a time and a path get UTF8; the split limit of two keeps
                    // commas in the path.
                    string[] args = value.Split(new char[] { ',' }, 2);
                    if (args.Length == 2)
                    {
                        return new RecentFile()
                        {
                            LastOpened = DateTime.Parse(args[0], null, System.Globalization.DateTimeStyles.RoundtripKind),
                            Encoding = Encoding.UTF8,
                            FilePath = args[1],
                        };
                    }
                }
            }
            // Null, empty and comma-free lines give null; empty slots written by PutRecentFiles
            // end here.
            return null;
        }
    }
}
