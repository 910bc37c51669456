/*
 * Manages a product's Windows shortcut files: one on the user's desktop and one in a per-product
 * folder under Start Menu\Programs\Calretec, both named after the product. Shortcuts are written
 * through the Windows Script Host COM shortcut object. Each one launches this program's entry
 * executable with the product and component names as arguments, and takes its icon from the
 * component's launch executable, which IComponentLocator finds. Removal deletes each file and
 * prunes the emptied Start Menu folder, ignoring any failure.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Calretec.ProductSelector.UI.Extensions;
using IWshRuntimeLibrary;
using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.ViewModels;
using File = System.IO.File;

namespace Calretec.ProductSelector.UI.Engine
{
    public class ShortcutFactory : IShortcutFactory
    {
        private readonly IComponentLocator _componentLocator;

        public ShortcutFactory(IComponentLocator componentLocator)
        {
            _componentLocator = componentLocator;
        }

        /// <summary>
        /// One launch location serves both shortcuts; if the desktop shortcut throws, the Start
        /// Menu shortcut is never created.
        /// </summary>
        public void CreateShortcuts(ProductDescriptionViewModel product, ComponentDescriptionViewModel component)
        {
            var exeLocation = _componentLocator.GetLaunchLocation(product.Name, component.Name);
            Create(product.Name, component.Name, exeLocation, GetShortcutLocationForDesktop(product));
            Create(product.Name, component.Name, exeLocation, GetShortcutLocationForStartMenu(product));
        }

        public void RemoveShortcuts(ProductDescriptionViewModel product)
        {
            Remove(GetShortcutLocationForDesktop(product));
            Remove(GetShortcutLocationForStartMenu(product));
        }

        /// <summary>
        /// True only when both files exist; a product with only a desktop shortcut gives false.
        /// </summary>
        public bool DoAllShortcutsExist(ProductDescriptionViewModel product)
        {
            return File.Exists(GetShortcutLocationForDesktop(product)) && File.Exists(GetShortcutLocationForStartMenu(product));
        }

        /// <summary>
        /// Any exception, such as a locked file or a missing folder, is swallowed, so a failure on
        /// the desktop path never stops RemoveShortcuts from trying the Start Menu path.
        /// </summary>
        private static void Remove(string shortcutLocation)
        {
            try
            {
                if (File.Exists(shortcutLocation))
                {
                    File.Delete(shortcutLocation);
                }

                // The desktop folder itself must never be deleted, so only other locations are
                // pruned; the test is a case-insensitive substring search of the whole path.
                if (!PathIsInDesktop(shortcutLocation))
                {
                    DeletePathIfEmpty(Path.GetDirectoryName(shortcutLocation));
                }
            }
            catch { }
        }

        /// <summary>
        /// Only files are counted. A folder with no files but with subfolders makes the
        /// non-recursive Directory.Delete throw, and Remove swallows that. Only the product folder
        /// is pruned, never its Calretec parent.
        /// </summary>
        private static void DeletePathIfEmpty(string path)
        {
            if (Directory.GetFiles(path).Any())
            {
                return;
            }
            Directory.Delete(path);
        }

        private static bool PathIsInDesktop(string shortcutLocation)
        {
            return shortcutLocation.IndexOf("desktop", StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        private static void Create(string productName, string componentName, string exeLocation, string shortcutLocation)
        {
            //Create the directory if it doesn't exist
            Directory.CreateDirectory(Path.GetDirectoryName(shortcutLocation));

            WshShell shell = new WshShell();
            IWshShortcut shortcut = (IWshShortcut) shell.CreateShortcut(shortcutLocation);
            // The shortcut starts this program's entry executable, not the component, and the
            // arguments tell it what to open.
            shortcut.TargetPath = Assembly.GetEntryAssembly().Location;
            // Product "Estimator" with component "Shell" gives /ProductName:"Estimator"
            // /ComponentName:"Shell"; the quotes keep names with spaces together.
            shortcut.Arguments = $@"/ProductName:""{productName}"" /ComponentName:""{componentName}""";
            shortcut.Description = productName;
            // The ", 0" suffix selects the first icon resource in the component's executable.
            shortcut.IconLocation = $@"{exeLocation}, 0";
            shortcut.Save();
        }

        private static string GetShortcutLocationForDesktop(ProductDescriptionViewModel product)
        {
            // The desktop shortcut sits directly in the user's desktop folder, for example
            // Estimator.lnk, with no subfolder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), $"{product.Name}.lnk");
        }

        private static string GetShortcutLocationForStartMenu(ProductDescriptionViewModel product)
        {
            // Example: a product called "Estimator" gives
            // StartMenu\Programs\Calretec\Estimator\Estimator.lnk.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "Programs", "Calretec", $@"{product.Name}", $@"{product.Name}.lnk");
        }
    }
}
