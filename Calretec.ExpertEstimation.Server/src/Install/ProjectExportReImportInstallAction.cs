/*
 * Runs the server executable as a child process in interactive mode, to export projects on
 * uninstall and to import them after install. The child's output lines are passed to the
 * installer's reporter as they arrive, and its exit code is checked once it ends. Post-install
 * order 2 puts the import ahead of the steps numbered 3 and 4.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ProductSelector.InstallerContracts;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Install
{
    public class ProjectExportReImportInstallAction : ImportExportInstallAction
    {
        public override int PostInstallExecutionOrder => 2;

        public override void OnUninstall(InstallActionContext context)
        {
            Log.Information("Starting uninstall server process for export of projects.");
            StartServer(context, "/export /interactive");
        }

        public override void OnPostInstall(InstallActionContext context)
        {
            Log.Information("Starting post install server process for import of projects.");
            StartServer(context, "/import /interactive");
        }

        private static void StartServer(InstallActionContext context, string args)
        {
            try
            {
                using (var serverProcess = CreateServerProcess(context.InstallationPath, args))
                {
                    try
                    {
                        // Output can be redirected only when the shell is not used to start the
                        // process.
                        serverProcess.StartInfo.RedirectStandardOutput = true;
                        serverProcess.StartInfo.UseShellExecute = false;
                        serverProcess.OutputDataReceived += (sender, processArgs) =>
                            {
                                // Data is null when the stream closes, and blank lines are not
                                // reported.
                                if (processArgs.Data.IsNullOrWhiteSpace())
                                {
                                    return;
                                }

                                context.Reporter?.ReportWithoutProgress(processArgs.Data);
                            };

                        serverProcess.Start();

                        Log.Information("Server process started.");

                        // Async reading has to begin after Start. The parameterless WaitForExit
                        // also waits for redirected output to drain, so every line is reported
                        // before the exit code is read.
                        serverProcess.BeginOutputReadLine();
                        serverProcess.WaitForExit();

                        var exitCode = serverProcess.ExitCode;

                        Log.Information("Server process exited with code - {exitCode}.", exitCode);

                        // Exit codes 1 and 2 raise exceptions, and any other code, including 0,
                        // counts as success. The exceptions thrown here are caught and logged by
                        // the general catch below, so StartServer returns without throwing.
                        switch (exitCode)
                        {
                            case 2:
                                const string inputRedirectionExceptionMessage = @"Interactive mode with a redirected input is not supported.
Product Selector may have been run with redirected input. Contact Product Support for assistance.";
                                var raisedException = new Exception(inputRedirectionExceptionMessage.FormatWith(exitCode));
                                Log.Error(raisedException, "An error during Install Action was raised.", exitCode);
                                throw raisedException;
                            case 1:
                                const string unhandledExceptionMessage = @"Unhandled Exception - See Product Selector Logs for more details. Contact Product Support for assistance.";
                                var newException = new Exception(unhandledExceptionMessage.FormatWith(exitCode));
                                Log.Error(newException, "An error during Install Action was raised.", exitCode);
                                throw newException;
                        }
                    }
                    catch (Win32Exception)
                    {
                        // Privilege escalation was likely cancelled by the user. Silently continue.
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, "An unhandled exception was raised.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Also catches failures while creating the process, so the install goes on after
                // logging.
                Log.Error(ex, "An unhandled exception was raised.");
            }
        }
    }
}
