/*
 * Drives offline install, upgrade, uninstall and licence display for the command line, and the
 * install, uninstall and EULA actions report their outcomes as ProcessResult values.
 * InstallOrUpgrade and ShowEula share one preparation step that downloads a remote package into
 * the temp folder and swaps the path by ref, so later steps read the local zip. Installing passes
 * the EULA and administrator gates, loads the manifest, asks the engine whether this is an install
 * or an upgrade, optionally confirms with the user, and then runs the engine task synchronously.
 * Uninstalls rebuild a minimal manifest from the installed version that the component locator
 * reports.
 */
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.Core.Utils;
using Serilog;
using Spectre.Console;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace Calretec.ProductSelector.Cli.Infrastructure
{
    public class OfflineInstallService
    {
        private readonly IOfflineInstallEngine _installEngine;
        private readonly IComponentLocator _componentLocator;
        private readonly IManifestParser _manifestParser;
        private readonly IUserAccessControl _userAccessControl;
        private readonly IComponentInstallerLocator _componentInstallerLocator;
        private readonly ILicenceAgreementLocator _licenceAgreementLocator;

        public OfflineInstallService(IOfflineInstallEngine installEngine, IComponentLocator componentLocator, IManifestParser manifestParser, IUserAccessControl userAccessControl, IComponentInstallerLocator componentInstallerLocator, ILicenceAgreementLocator licenceAgreementLocator)
        {
            _installEngine = installEngine;
            _componentLocator = componentLocator;
            _manifestParser = manifestParser;
            _userAccessControl = userAccessControl;
            _componentInstallerLocator = componentInstallerLocator;
            _licenceAgreementLocator = licenceAgreementLocator;
        }

        /// <summary>
        /// The gates run in a fixed order: the silent-without-EULA check comes first, so it fails
        /// even for non-administrators and before any download, and the method touches the network
        /// or disk only after both gates pass.
        /// </summary>
        public ProcessResult InstallOrUpgrade(string installFilePath, bool silent, bool agreeEula, bool verbose)
        {
            if (silent && !agreeEula)
            {
                return ProcessResult.Error("Calretec End User Licence Agreement (EULA) must be agreed to. Please review the EULA and use the --agree-eula command line argument to confirm you agree.");
            }

            if (!_userAccessControl.IsUserAdministrator())
            {
                return GetNonAdminErrorMessage();
            }

            // Agreement is logged only here, after both gates, so the log records it just for runs
            // that got past them.
            if (agreeEula)
            {
                Log.Information("End User Licence Agreement (EULA) has been agreed to via --agree-eula command line argument.");
            }

            // installFilePath may be replaced here with the downloaded temp copy, which the
            // manifest parser and the engine calls below then use.
            var response = DownloadIfRequiredAndValidateZipExists(ref installFilePath, verbose);
            if (!response.IsSuccess)
            {
                Log.Error(response.ErrorMessage);
                return response;
            }

            response = _manifestParser.TryLoadManifest(installFilePath, out Manifest? manifestFile);
            if (!response.IsSuccess)
            {
                Log.Error(response.ErrorMessage);
                return response;
            }

            // Exceptions from the engine check, the console prompt or the install task are logged
            // with the file path and returned as an error that carries only the exception message.
            try
            {
                (bool canInstall, var errorMessage, var upperText, bool isUpgrade) = _installEngine.CheckForInstallOrUpgrade(manifestFile);
                if (!canInstall)
                {
                    return ProcessResult.Error(errorMessage);
                }

                // Confirmation is asked only for upgrades in interactive runs; silent runs and
                // fresh installs go straight on, and choosing No returns an error naming the
                // operation through upperText.
                if (isUpgrade && !silent)
                {
                    var message = $"[red1]{upperText}[/]?";
                    var choices = new[] { false, true };
                    var choice = AnsiConsole.Prompt(new SelectionPrompt<bool>().Title(message).AddChoices(choices).UseConverter(item => item ? "Yes" : "No"));
                    if (!choice)
                    {
                        return ProcessResult.Error($"{upperText} aborted by user");
                    }
                }

                // Both engine paths receive the same file, EULA flag and parsed manifest, and the
                // task is waited on synchronously, so this method returns only when the engine
                // finishes.
                var task = isUpgrade ? _installEngine.UpgradeAsync(installFilePath, agreeEula, manifestFile) : _installEngine.InstallAsync(installFilePath, agreeEula, manifestFile);

                return task.GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                Log.Error(e, "Unexpected error during installation for file: {FilePath}", installFilePath);
                return ProcessResult.Error(e.Message);
            }
        }

        /// <summary>
        /// For a remote path, this downloads the whole package into memory, writes it to the temp
        /// folder under the path's last segment and rewrites the caller's path to that copy. For
        /// example, a remote path ending in /pkg.zip becomes pkg.zip in Path.GetTempPath(),
        /// overwriting any file already there. Local paths pass through unchanged.
        /// </summary>
        private ProcessResult DownloadIfRequiredAndValidateZipExists(ref string installFilePath, bool verbose)
        {
            if (DownloadFileUtils.IsRemoteFile(installFilePath))
            {
                try
                {
                    var bytes = _componentInstallerLocator.DownloadAsync(new ComponentDescription() { Name = "Not Yet Loaded" }, installFilePath, null).GetAwaiter().GetResult();
                    var userDownloadFolder = Path.Combine(Path.GetTempPath(), Path.GetFileName(installFilePath)); ;
                    Log.Information("Zip file downloaded, new temp location {tempFilePath}", userDownloadFolder);
                    File.WriteAllBytes(userDownloadFolder, bytes);
                    Log.Information("Downloaded zip successfully written to disk.");
                    installFilePath = userDownloadFolder;
                }
                catch (Exception ex)
                {
                    // Any download or write failure returns before the existence check, and the
                    // caller's path keeps its original remote value because it is reassigned only
                    // after a successful write.
                    return GetErrorResponseForFileDownload(installFilePath, verbose, ex!);
                }
            }

            // This check runs for local paths and for the freshly written temp copy alike.
            if (!File.Exists(installFilePath))
            {
                Log.Error("Installation file not found: {FilePath}", installFilePath);
                return ProcessResult.Error($"File not found {installFilePath}");
            }

            return ProcessResult.Success;
        }

        /// <summary>
        /// Turns a non-success HTTP status into a short message and falls back to the raw exception
        /// message for any other failure, such as network or disk errors.
        /// </summary>
        private static ProcessResult GetErrorResponseForFileDownload(string installFilePath, bool verbose, Exception ex)
        {
            if (ex is HttpRequestException httpRequestException && !string.IsNullOrEmpty(httpRequestException.Message) && httpRequestException.Message.StartsWith("Response status code does not indicate success:", StringComparison.Ordinal))
            {
                // 48 is the length of the matched prefix (47 characters) plus the space after it,
                // so "Response status code does not indicate success: 404 (Not Found)." yields
                // "404 (Not Found)."; a message of 48 characters or fewer is used whole.
                const int INDEX = 48;
                string error = INDEX < httpRequestException.Message.Length ? httpRequestException.Message.Substring(INDEX) : httpRequestException.Message;
                Log.Error("Download failed {error} Url: {FilePath}", httpRequestException.Message, installFilePath);
                return ProcessResult.Error($"Failed to download file {error}");
            }

            Log.Error(ex, "Failed to download/save zip file locally: {FilePath}", installFilePath);
            return ProcessResult.Error($"{ex.Message}");
        }

        /// <summary>
        /// Administrator rights are required for every component choice. Server and Shell map to
        /// the locator's component names, and an undefined enum value falls through to the default
        /// error.
        /// </summary>
        public ProcessResult UninstallComponent(StartupArgsComponentType componentType, bool silent, bool verbose)
        {
            Log.Information($"Uninstall component: {componentType}");
            if (!_userAccessControl.IsUserAdministrator())
            {
                return GetNonAdminErrorMessage();
            }

            switch (componentType)
            {
                case StartupArgsComponentType.Server:
                    return UninstallComponent("Server");

                case StartupArgsComponentType.Shell:
                    return UninstallComponent("Shell");

                case StartupArgsComponentType.All:
                    // Ensure full installation (All) is uninstalled in proper order (client first and then server)
                    var result = GetInstalledVersion("Shell") == null ? ProcessResult.Success : UninstallComponent("Shell");
                    if (!result.IsSuccess)
                    {
                        return result;
                    }
                    // Server is attempted even when no Shell was found, and the private overload
                    // returns an error when no Server version exists, so All reports failure
                    // whenever Server is absent, even after a successful Shell uninstall.
                    return UninstallComponent("Server");

                default:
                    return ProcessResult.Error($"Unknown component '{componentType}' specified for uninstallation.");
            }
        }

        /// <summary>
        /// Looks the component up under the fixed product name used throughout this class; null
        /// means it is not installed, and the uninstall logic relies on that.
        /// </summary>
        public Version? GetInstalledVersion(string component)
        {
            return _componentLocator.GetInstalledVersion("Expert Estimation", component);
        }

        /// <summary>
        /// Prepares the zip the same way as installing, but needs neither administrator rights nor
        /// the EULA flags.
        /// </summary>
        public ProcessResult ShowEula(string installFilePath, bool verbose)
        {
            var response = DownloadIfRequiredAndValidateZipExists(ref installFilePath, verbose);
            if (!response.IsSuccess)
            {
                Log.Error(response.ErrorMessage);
                return response;
            }

            try
            {
                // The whole package is read into memory and handed to the licence locator, which
                // reports whether a EULA entry exists and returns its bytes.
                var zip = File.ReadAllBytes(installFilePath);
                if (!_licenceAgreementLocator.TryGetLicenceAgreement(zip, out var eulaBytes))
                {
                    return ProcessResult.Error("Zip does not contain EULA.");
                }

                AnsiConsole.WriteLine();
                // Word is used when it is present; otherwise the EULA is converted and shown in
                // Notepad.
                if (!LicenceAgreementProcessor.IsWordInstalled())
                {
                    LicenceAgreementProcessor.ConvertEulaAndShowInNotepad(eulaBytes);
                    AnsiConsole.MarkupLine("[green]End User Licence Agreement (EULA) was opened in notepad[/].");
                }
                else
                {
                    LicenceAgreementProcessor.SaveEulaToTempFileAndOpenInWord(eulaBytes);
                    AnsiConsole.MarkupLine("[green]End User Licence Agreement (EULA) was opened in Microsoft Word.[/].");
                }

                return ProcessResult.Success;
            }
            catch (Exception e)
            {
                // Any failure here, including one from opening the viewer, is logged with details
                // but reported to the user only by zip path.
                Log.Error(e, "Failed to show EULA from zip {zipPath}", installFilePath);
                return ProcessResult.Error($"Failed to show EULA from zip {installFilePath}");
            }
        }

        /// <summary>
        /// Uninstalls one component by looking up its installed version and giving the engine a
        /// manifest built from just the component name, product name and that version. A missing
        /// install is an error, not a no-op.
        /// </summary>
        private ProcessResult UninstallComponent(string component)
        {
            Log.Information("Uninstalling {componentName} component...", component);
            var version = _componentLocator.GetInstalledVersion("Expert Estimation", component);
            if (version == null)
            {
                return ProcessResult.Error($"No {component} installation found, skipping.");
            }

            try
            {
                var manifest = new Manifest
                {
                    ComponentName = component,
                    ProductName = "Expert Estimation",
                    Version = version.ToString()
                };

                var result = _installEngine.UninstallAsync(manifest).GetAwaiter().GetResult();
                if (result == ProcessResult.Success)
                {
                    Log.Information("{componentName} uninstalled successfully.", component);
                }

                return result;
            }
            catch (Exception e)
            {
                Log.Error(e, "Error during {componentName} uninstallation.", component);
                return ProcessResult.Error($"Error uninstalling {component} component.\r\n{e.Message}");
            }
        }

        /// <summary>
        /// Logs and returns the same fixed text, which the install and uninstall paths share.
        /// </summary>
        private static ProcessResult GetNonAdminErrorMessage()
        {
            Log.Error("The Product Selector needs Administrator privileges to complete this action, aborting.");
            return ProcessResult.Error("The Product Selector needs Administrator privileges to complete this action, aborting.");
        }
    }
}
