using System;
using System.Collections.Generic;
using System.Linq;
 
namespace ketsux
{
    /// <summary>
    /// Files to easy access. Singleton Class
    /// </summary>
    public sealed class Files
    {
        /// <summary>
        /// Single Instance
        /// </summary>
        private static readonly Files instance = new Files();

        /// <summary>
        /// The only instance, created once when the class is first used, so every static member
        /// works on the same counts.
        /// </summary>
        public static Files Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// file path -> count
        /// </summary>
        private Dictionary<string, int> _files = new Dictionary<string, int>();
        
        private Files()
        {
        }

        /// <summary>
        /// Load
        /// </summary>
        public static void Load()
        {
            // Each stored entry is "count,path"; the path comes last so commas in it survive.
            Instance._files.Clear();
            foreach (var s in Registries.GetFiles())
            {
                string[] args = s.Split(new char[] { ',' }, 2);
                if (args.Length == 2) Instance._files[args[1]] = int.Parse(args[0]);
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        public static void Save()
        {
            Registries.PutFiles(Instance._files.Select(x => x.Value + "," + x.Key).ToArray());
        }

        /// <summary>
        /// Add
        /// </summary>
        public static void Add(string file)
        {
            // A new path starts at 0 so the increment below makes its first count 1. Keys compare
            // case-sensitively, so paths differing only in case count separately.
            if (! Instance._files.ContainsKey(file)) Instance._files[file] = 0;
            Instance._files[file] ++;
        }

        /// <summary>
        /// List
        /// </summary>
        public static List<string> List()
        {
            // Most-opened first. Ties keep the dictionary's enumeration order, which is not
            // guaranteed.
            return Instance._files.OrderByDescending(x => x.Value).Select(x => x.Key).ToList();
        }
    }
}
