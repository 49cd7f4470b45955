/*
 * Keeps a single shared list of open forms that callers add to and remove from, and reports how
 * many are listed.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ketsux
{
    /// <summary>
    /// 開いているフォームを管理
    /// </summary>
    public sealed class WindowManager
    {
        /// <summary>
        /// 単一のインスタンス
        /// </summary>
        private static readonly WindowManager instance = new WindowManager();

        public static WindowManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// フォームのリスト
        /// </summary>
        List<Form> _windows = new List<Form>();

        private WindowManager()
        {
        }

        /// <summary>
        /// フォームを追加。
        /// </summary>
        public static void Add(Form form)
        {
            // No duplicate check: adding one form twice lists it twice.
            Instance._windows.Add(form);
            
        }

        public static void Remove(Form form)
        {
            // Removes only the first occurrence; a form not in the list is ignored.
            Instance._windows.Remove(form);
        }

        /// <summary>
        /// フォームの数
        /// </summary>
        public static int Count()
        {
            // Counts list entries, not distinct forms.
            return Instance._windows.Count;
        }
    }
}
