/*
 * Holds the fixed values and start-up values shared across the selector: process, service and
 * assembly names, the licence key pattern, per-machine and per-user data folders, image resource
 * URIs and component executable names. The nested Components class maps the logical component
 * names "Server" and "Shell" to their executables, and ComponentLocator uses that map to build
 * launch paths. Each static readonly member is evaluated once, when its containing class is first
 * touched. Folder paths and the version therefore reflect the machine and the assembly at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Calretec.ProductSelector.Core.Infrastructure;

namespace Calretec.ProductSelector.Core
{
    public static class Constants
    {
        /// <summary>
        /// This is used to simulate the advertised version of the Product Selector for testing purposes only.
        /// </summary>
        public const string DebugAdvertisedProductSelectorVersion = "3.0.0.0";

        /// <summary>
        /// Name of the Server service.
        /// </summary>
        public const string ServerServiceName = "Expert Estimation Server";

        /// <summary>
        /// Name of the Shell process.
        /// </summary>
        public const string ShellProcessName = "Calretec.ExpertEstimation.Shell.UI";

        public const string CliAssemblyName = "Calretec.ProductSelector.Cli";

        public const string UiAssemblyName = "Calretec.ProductSelector.UI";

        /// <summary>
        /// Matches four groups of 4, 4, 5 and 5 uppercase letters or digits. Without hyphens that
        /// is 18 characters, the same count LicenceKeyValidator checks after it strips the hyphens.
        /// </summary>
        public const string LicenceKeyMask = "[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{5}-[A-Z0-9]{5}";

        public const string ProductSelectorName = "Product Selector";

        /// <summary>
        /// 1024 × 1024 bytes.
        /// </summary>
        public const int OneMegabyte = 1048576;

        public const string Calretec = "Calretec";

        public const string SupportEmailAddress = "support@productvendor.example";

        public const string DefaultExtranetUri = "https://extranet.productvendor.example/";

        public const string DefaultServicesUri = "https://services.productvendor.example/";

        /// <summary>
        /// Gets the version of assembly.
        /// </summary>
        /// <value>
        /// The product selector version.
        /// </value>
        public static readonly Version ProductSelectorVersion = Assembly.GetExecutingAssembly()
            .GetName()
            .Version;

        public class UserPreferences
        {
            /// <summary>
            /// A machine-wide folder, Calretec\Product Selector\config under the common application
            /// data folder, so every user of the machine sees the same licence data.
            /// </summary>
            public static readonly string LicenceDataPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                Calretec,
                ProductSelectorName,
                "config");

            /// <summary>
            /// The per-user counterpart, Calretec\Product Selector under the local application data
            /// folder, with no config subfolder.
            /// </summary>
            public static readonly string UserDataPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                Calretec, ProductSelectorName);
        }

        /// <summary>
        /// These names represent the core components of the product stack.
        /// </summary>
        public static class Components
        {
            public const string Server = "Server";
            public const string Shell = "Shell";

            public const string ServerExeName = "Calretec.ExpertEstimation.Server.exe";
            public const string ShellExeName = "Calretec.ExpertEstimation.Shell.UI.exe";

            /// <summary>
            /// Keys compare case-insensitively, so "server" and "SERVER" both find the Server
            /// executable. An entry added here also appears in AllComponents and becomes acceptable
            /// to ComponentLocator.GetLaunchLocation.
            /// </summary>
            public static readonly IDictionary<string, string> ExeNames =
                new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase)
                {
                    {Server, ServerExeName},
                    {Shell, ShellExeName},
                };

            /// <summary>
            /// A live view of the dictionary's keys, not a copy; with the entries above it holds
            /// Server and Shell.
            /// </summary>
            public static ICollection<string> AllComponents => ExeNames.Keys;
        }

        public class Logo
        {
            /// <summary>
            /// WPF pack URIs, resolved against resources compiled into the application assembly.
            /// </summary>
            public const string DarkLogo = "pack://application:,,,/Content/LogoDark.png";

            public const string LightLogo = "pack://application:,,,/Content/Logo.png";
        }

        /// <summary>
        /// These names are for known constant file names.
        /// </summary>
        public static class Files
        {
            public const string Manifest = "manifest.json";
        }

        public static class Products
        {
            public const string ExpertEstimation = "Expert Estimation";
        }
    }
}
