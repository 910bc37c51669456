/*
 * Writes Windows shortcut files that start this shell's own executable with the server address,
 * port and display name as command-line switches. CreateShortcut derives those switches from a
 * ServerInfo and hands them to Create. Create asks the late-bound WScript.Shell COM object for a
 * shortcut object, fills in its fields through the IWshShortcut interface declared here, and saves
 * it. The COM type and one shell instance are created once, when the class first initializes, and
 * every call shares them.
 */
namespace Calretec.ExpertEstimation.Shell.UI
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Calretec.ExpertEstimation.Shell.UI.Models;

    public static class DesktopShortcutFactory
    {
        /// <summary>
        /// GetTypeFromProgID returns null when the ProgID is not registered, which makes the next
        /// initializer throw, so the class fails to initialize.
        /// </summary>
        private static readonly Type _type = Type.GetTypeFromProgID("WScript.Shell");
        private static readonly object _windowsShell = Activator.CreateInstance(_type);

        public static void CreateShortcut(
            string shortcutDescription,
            string displayName,
            string fileName,
            ServerInfo server)
        {
            // Any existing file at the path is deleted first, so nothing from an earlier shortcut
            // at that location remains.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            // The target is the executing assembly's location, which is this shell itself, and its
            // folder becomes the shortcut's working directory.
            var exePath = Assembly.GetExecutingAssembly().Location;
            // The address is split on colons: "srv01:6000" gives host "srv01" and port "6000",
            // while "srv01" alone falls back to DefaultServerPort and gives "5001".
            var uriWithPort = server.Uri.Split(':');
            var serverUri = uriWithPort[0];
            var serverPort = uriWithPort.Length > 1 ? uriWithPort[1] : Constants.DefaultServerPort.ToString();

            // For host "srv01", port "6000" and display name "Main", this yields /Uri:"srv01"
            // /Port:"6000" /DisplayName:"Main".
            var arguments = "/Uri:\"" + serverUri + "\" /Port:\"" + serverPort + "\" /DisplayName:\"" + displayName + "\"";
            
            // The shortcut's description is the given text prefixed with "Open", and the hotkey is
            // left empty.
            Create(fileName, exePath, arguments, Path.GetDirectoryName(exePath), "Open " + shortcutDescription, string.Empty);
        }

        private static void Create(
            string fileName,
            string targetPath,
            string arguments,
            string workingDirectory,
            string description,
            string hotkey,
            string iconPath = null)
        {
            // CreateShortcut is invoked late-bound by name on the shell object, and the returned
            // COM object is cast to the IWshShortcut declaration below.
            var shortcut = (IWshShortcut)_type.InvokeMember(
                "CreateShortcut",
                BindingFlags.InvokeMethod,
                null,
                _windowsShell,
                new object[] { fileName });

            shortcut.Description = description;
            shortcut.Hotkey = hotkey;
            shortcut.TargetPath = targetPath;
            shortcut.WorkingDirectory = workingDirectory;
            shortcut.Arguments = arguments;
            // IconLocation is set only when a path is given, so by default the shortcut keeps
            // whatever icon the shortcut object starts with.
            if (!string.IsNullOrEmpty(iconPath))
            {
                shortcut.IconLocation = iconPath;
            }

            // Nothing is written to disk until Save, so every property has to be set before this
            // call.
            shortcut.Save();
        }

        /// <summary>
        /// A COM import of the shortcut object's dispatch interface: each member is matched by its
        /// DispId rather than by name or order, and strings are marshalled as BSTRs. This class
        /// only calls the members that Create sets, plus Save.
        /// </summary>
        [ComImport]
        [TypeLibType((short)4160)]
        [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
        private interface IWshShortcut
        {
            [DispId(0)]
            string FullName
            {
                [DispId(0)]
                [return: MarshalAs(UnmanagedType.BStr)]
                get;
            }

            [DispId(1000)]
            string Arguments
            {
                [DispId(1000)]
                [return: MarshalAs(UnmanagedType.BStr)]
                get;
                [DispId(1000)]
                [param: In]
                [param: MarshalAs(UnmanagedType.BStr)]
                set;
            }

            [DispId(1001)]
            string Description
            {
                [DispId(1001)]
                [return: MarshalAs(UnmanagedType.BStr)]
                get;
                [DispId(1001)]
                [param: In]
                [param: MarshalAs(UnmanagedType.BStr)]
                set;
            }

            [DispId(1002)]
            string Hotkey
            {
                [DispId(1002)]
                [return: MarshalAs(UnmanagedType.BStr)]
                get;
                [DispId(1002)]
                [param: In]
                [param: MarshalAs(UnmanagedType.BStr)]
                set;
            }

            [DispId(1003)]
            string IconLocation
            {
                [DispId(1003)]
                [return: MarshalAs(UnmanagedType.BStr)]
                get;
                [DispId(1003)]
                [param: In]
                [param: MarshalAs(UnmanagedType.BStr)]
                set;
            }

            [DispId(1004)]
            string RelativePath
            {
                [DispId(1004)]
                [param: In]
                [param: MarshalAs(UnmanagedType.BStr)]
                set;
            }

            [DispId(1005)]
            string TargetPath
            {
                [DispId(1005)]
                [return: MarshalAs(UnmanagedType.BStr)]
                get;
                [DispId(1005)]
                [param: In]
                [param: MarshalAs(UnmanagedType.BStr)]
                set;
            }

            [DispId(1006)]
            int WindowStyle
            {
                [DispId(1006)]
                get;
                [DispId(1006)]
                [param: In]
                set;
            }

            [DispId(1007)]
            string WorkingDirectory
            {
                [DispId(1007)]
                [return: MarshalAs(UnmanagedType.BStr)]
                get;
                [DispId(1007)]
                [param: In]
                [param: MarshalAs(UnmanagedType.BStr)]
                set;
            }

            [TypeLibFunc((short)64)]
            [DispId(2000)]
            void Load([In][MarshalAs(UnmanagedType.BStr)] string PathLink);

            [DispId(2001)]
            void Save();
        }
    }
}
