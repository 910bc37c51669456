// Stands in for the Windows Script Host COM object "WScript.Shell" (IWshShell.CreateShortcut) on hosts
// without COM (Mono on Linux). A shortcut is saved as a plain text file of "Name=Value" lines at the
// shortcut's path instead of a binary .lnk.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calretec.ProductSelector.Core.Engine;

namespace WScriptShell
{
    public sealed class WshShell
    {
        /// <summary>Returns a shortcut object for the path; nothing is written before Save.</summary>
        public object CreateShortcut(string pathLink)
        {
            var shortcut = new WshShortcut(Path.GetFullPath(pathLink));
            if (File.Exists(shortcut.FullName))
            {
                shortcut.Load(shortcut.FullName);
            }

            return shortcut;
        }
    }

    public sealed class WshShortcut : ShortcutFactory.IWshShortcut
    {
        public WshShortcut(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }

        public string Arguments { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public string Hotkey { get; set; } = string.Empty;

        public string IconLocation { get; set; } = string.Empty;

        /// <summary>
        /// Only this setter exists, and Save never writes the value or Load reads it back, whereas
        /// the WSH shortcut stores the relative path in the .lnk file.
        /// </summary>
        public string RelativePath { set; private get; }

        public string TargetPath { get; set; } = string.Empty;

        public int WindowStyle { get; set; } = 1;

        public string WorkingDirectory { get; set; } = string.Empty;

        public void Load(string PathLink)
        {
            var values = File.ReadAllLines(PathLink)
                .Select(line => line.Split(new[] { '=' }, 2))
                .Where(parts => parts.Length == 2)
                .ToDictionary(parts => parts[0], parts => parts[1]);

            Arguments = Get(values, nameof(Arguments));
            Description = Get(values, nameof(Description));
            Hotkey = Get(values, nameof(Hotkey));
            IconLocation = Get(values, nameof(IconLocation));
            TargetPath = Get(values, nameof(TargetPath));
            WorkingDirectory = Get(values, nameof(WorkingDirectory));
            WindowStyle = int.TryParse(Get(values, nameof(WindowStyle)), out var style) ? style : 1;
        }

        public void Save()
        {
            File.WriteAllLines(FullName, new[]
            {
                "[Shortcut]",
                nameof(TargetPath) + "=" + TargetPath,
                nameof(Arguments) + "=" + Arguments,
                nameof(Description) + "=" + Description,
                nameof(Hotkey) + "=" + Hotkey,
                nameof(IconLocation) + "=" + IconLocation,
                nameof(WorkingDirectory) + "=" + WorkingDirectory,
                nameof(WindowStyle) + "=" + WindowStyle
            });
        }

        private static string Get(IDictionary<string, string> values, string name) =>
            values.TryGetValue(name, out var value) ? value : string.Empty;
    }
}
