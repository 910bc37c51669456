/*
 * Declares the COM interface of the Windows Script Host shortcut object, so ShortcutFactory can
 * cast the result of WshShell.CreateShortcut and set the shortcut's properties. The Guid gives the
 * COM interface identity, and TypeIdentifier marks it as an interop type matched by that identity.
 * Each DispId ties a member to the dispatch identifier of the shortcut property or method it
 * stands for, so changing one points the call at a different COM member.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// ComImport means no managed body exists; every call goes to the COM object behind the
    /// reference.
    /// </summary>
    [TypeIdentifier]
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [DefaultMember("FullName")]
    [ComImport]
    public interface IWshShortcut // (*) Interface
    {
        /// <summary>
        /// Read-only; DispId 0 makes it the COM default member, which matches the DefaultMember
        /// attribute.
        /// </summary>
        [DispId(0)]
        string FullName
        {
            // InternalCall on each accessor hands the call to the runtime's COM interop instead of
            // to managed code.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Command-line arguments passed to the shortcut's target; the value crosses COM as a BSTR
        /// in both directions.
        /// </summary>
        [DispId(1000)]
        string Arguments
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1000)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;

            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1000)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1001)]
        string Description
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1001)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;

            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1001)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Takes the "path, index" form, for example "C:\App\App.exe, 0" as ShortcutFactory writes
        /// it.
        /// </summary>
        [DispId(1003)]
        string IconLocation
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1003)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;

            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1003)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Path of the program the shortcut starts.
        /// </summary>
        [DispId(1005)]
        string TargetPath
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1005)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;

            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1005)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Writes the shortcut file to the path given at creation; until then, property changes
        /// stay only in the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2001)]
        void Save();
    }
}
