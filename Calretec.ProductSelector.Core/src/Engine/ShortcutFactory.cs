using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core.Extensions;
using Calretec.ProductSelector.Core.Infrastructure;
using Serilog;
using System;
using System.Configuration.Assemblies;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Calretec.ProductSelector.Core.Engine;

/// <summary>
/// Creates and removes two .lnk files per product, one on the desktop and one under Start
/// menu\Programs\Calretec\&lt;product&gt;, through the WScript.Shell COM object.
/// </summary>
public class ShortcutFactory : IShortcutFactory
{
    /// <summary>
    /// Both fields are static, so the COM shell object is created once, when the type is first
    /// used, and is then shared by every instance. If the ProgID cannot be resolved, the type
    /// initializer fails.
    /// </summary>
    private static readonly Type _type = Environment.OSVersion.Platform == PlatformID.Win32NT
        ? Type.GetTypeFromProgID("WScript.Shell")
        // No COM on other hosts (Mono on Linux): the WScript.Shell stand-in of stubs/WScriptShell.
        : Type.GetType("WScriptShell.WshShell, WScriptShell", true);
    private static readonly object _windowsShell = Activator.CreateInstance(_type);
    private readonly IComponentLocator _componentLocator;

    /// <summary>
    /// Early-bound view of the shortcut object that CreateShortcut returns. The DispId values must
    /// match the object's dispatch IDs, because a wrong value would get or set the wrong property.
    /// </summary>
    [ComImport]
    [TypeLibType((short)4160)]
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    internal interface IWshShortcut
    {
        [DispId(0)] string FullName { [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(1000)]
        string Arguments
        {
            [DispId(1000)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1000)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1001)]
        string Description
        {
            [DispId(1001)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1001)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1002)]
        string Hotkey
        {
            [DispId(1002)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1002)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1003)]
        string IconLocation
        {
            [DispId(1003)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1003)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1004)]
        // ReSharper disable once UnusedMember.Local
        string RelativePath
        {
            [DispId(1004)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1005)]
        string TargetPath
        {
            [DispId(1005)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1005)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1006)]
        int WindowStyle
        {
            [DispId(1006)] get;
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
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [TypeLibFunc((short)0x40)]
        [DispId(0x7d0)]
        // ReSharper disable once UnusedMember.Local
        void Load([In][MarshalAs(UnmanagedType.BStr)] string PathLink);

        [DispId(0x7d1)]
        void Save();
    }


    public ShortcutFactory(Infrastructure.IComponentLocator componentLocator)
    {
        _componentLocator = componentLocator;
    }

    public bool CreateShortcuts(ProductDescription product, ComponentDescription component)
    {
        // The launch location is looked up for the currently installed version, so this must be
        // called after the component files are in place.
        var installedVersion = _componentLocator.GetInstalledVersion(product.Name, component.Name);

        var launchLocation = _componentLocator.GetLaunchLocation(
            product.Name,
            component.Name,
            installedVersion);

        // Only an exactly empty string is rejected here; a null value passes this check.
        if (launchLocation == string.Empty)
            throw new InvalidOperationException($"Cannot create shortcut for {product.Name} {component.Name} as" +
                                                " launch location was empty");

        var shortcutLocationForDesktop = GetShortcutLocationForDesktop(product);

        // Both shortcuts are always attempted, even if the desktop one fails. An exception thrown
        // in Create stops the Start menu shortcut from being created.
        var successfulShortcutCreationDesktop = Create(
            product.Name,
            component.Name,
            launchLocation,
            shortcutLocationForDesktop);

        var shortcutLocationForStartMenu = GetShortcutLocationForStartMenu(product);

        var successfulShortcutCreationStartMenu = Create(
            product.Name,
            component.Name,
            launchLocation,
            shortcutLocationForStartMenu);


        return successfulShortcutCreationDesktop && successfulShortcutCreationStartMenu;
    }

    public void RemoveShortcuts(ProductDescription product)
    {
        Remove(GetShortcutLocationForDesktop(product));
        Remove(GetShortcutLocationForStartMenu(product));
    }

    public bool DoAllShortcutsExist(ProductDescription product)
    {
        return File.Exists(GetShortcutLocationForDesktop(product))
            && File.Exists(GetShortcutLocationForStartMenu(product));
    }

    /// <summary>
    /// Errors are logged and swallowed, so removal never throws. A missing shortcut is not treated
    /// as an error.
    /// </summary>
    private static void Remove(string shortcutLocation)
    {
        try
        {
            if (File.Exists(shortcutLocation)) File.Delete(shortcutLocation);

            // The desktop folder itself must never be deleted, even when it holds no files.
            if (PathIsInDesktop(shortcutLocation)) return;

            // Removes the per-product Start menu folder once its last shortcut is gone. Subfolders
            // are not counted, so Directory.Delete throws if any remain, and that exception is
            // then logged.
            var directory = Path.GetDirectoryName(shortcutLocation);
            DeletePathIfEmpty(directory);
        }
        catch (Exception e)
        {
            Log.Logger.Error(e, "[ShortcutFactory][Remove] Error");
        }
    }

    private static void DeletePathIfEmpty(string path)
    {
        var files = Directory.GetFiles(path);

        if (files.Length != 0) return;

        Directory.Delete(path);
    }

    /// <summary>
    /// This matches "desktop" anywhere in the path, ignoring case. A Start menu path containing
    /// that word would also keep its folder.
    /// </summary>
    private static bool PathIsInDesktop(string shortcutLocation) =>
        shortcutLocation.Contains("desktop", StringComparison.InvariantCultureIgnoreCase);

    private static bool Create(
        string productName,
        string componentName,
        string exeLocation,
        string shortcutLocation)
    {
        //  To create a shortcut, we will be using the WScript.Shell COM object.

        Directory.CreateDirectory(Path.GetDirectoryName(shortcutLocation)!);

        //  Below code uses late binding to create an instance of WScript.Shell and uses that to create
        //  an instance of IWshShortcut.

        //  Quote from http://www.pinvoke.net/default.aspx/Interfaces.IWshShortcut on IWshShortcut:
        //    .NET projects cannot reference the IWshRuntimeLibrary typelib directly as a COM reference
        //    since when “exporting definition to C#” it results in some invalid code in the Interop library.
        //    This defines the most complete COM Interop type (instead of using <dynamic> object).

        //  We could have used any of the other methods a shortcut can be created (eg. using IWshShortcut).

        //  use the late binding mechanism to set all the properties we need to
        var shortcut = (IWshShortcut)_type.InvokeMember(
            "CreateShortcut",
            BindingFlags.InvokeMethod,
            null,
            _windowsShell,
            new object?[] { shortcutLocation });

        // GetEntryAssembly can return null when the code is called from unmanaged code. In that
        // case no shortcut is saved, but the COM shortcut object has already been created.
        var entryAssembly = Assembly.GetEntryAssembly();
        if (entryAssembly == null)
        {
            Log.Error("[ShortcutFactory][Create] Unable to create shortcut, Entry Assembly was null");
            return false;
        }

        // Swapping .dll for .exe covers hosts whose entry assembly is a .dll. The replace applies
        // to every occurrence of ".dll" in the path.
        var productSelectorUiExe = entryAssembly.Location
            .Replace(".dll", ".exe");
        
        // When installing via the CLI, the shortcut launches the UI exe.
        if (entryAssembly.GetName().Name == "Calretec.ProductSelector.Cli")
        {
            Log.Debug("[ShortcutFactory][Create] Install via cli, mapping shortcut launch exe to UI exe.");
            productSelectorUiExe = productSelectorUiExe.Replace("Calretec.ProductSelector.Cli", "Calretec.ProductSelector.UI");
        }
        
        //  If the product selector UI exists, we use that as the value of this shortcut.
        //  Otherwise, we fallback to the component's backing executable.
        var productNameShortcut = exeLocation;
        if (File.Exists(productSelectorUiExe))
        {
            productNameShortcut = productSelectorUiExe;
            shortcut.TargetPath = productNameShortcut;

            // The shortcut reopens the selector UI with the product and component names, rather
            // than starting the component directly. The names are wrapped in quotes so that spaces
            // survive.
            shortcut.Arguments = $"--ProductName=\"{productName}\"" +
                                 $" --ComponentName=\"{componentName}\"";
        }
        else
        {
            shortcut.TargetPath = productNameShortcut;
            Log.Debug("[ShortcutFactory][Create] Product Selector UI exe does not exist," +
                      " creating direct shortcut to component. {appExe}",
                      productSelectorUiExe);
        }

        // The icon always comes from the component's executable (resource index 0), even when the
        // target is the selector UI.
        shortcut.IconLocation = exeLocation + ", 0";

        shortcut.Description = productName;
        // The .lnk file only exists on disk after Save; setting the properties alone writes
        // nothing.
        shortcut.Save();

        return true;
    }

    private static string GetShortcutLocationForDesktop(ProductDescription product)
    {
        return Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
            product.Name + ".lnk");
    }

    private static string GetShortcutLocationForStartMenu(ProductDescription product)
    {
        return Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.StartMenu),
            "Programs", //  standard c# code does not give us access to "Programs" special folder
            "Calretec",
            product.Name,
            product.Name + ".lnk");
    }
}
