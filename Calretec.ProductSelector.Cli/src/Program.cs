/*
 * Entry point of the console tool. It builds the container, parses the arguments into
 * CliStartupArgs and runs one of install, uninstall or show-EULA through OfflineInstallService. It
 * returns 0 on success and 1 on failure, a declined uninstall or a parse error. Results appear in
 * a Spectre.Console summary panel, and on failure a menu offers copying the error or opening the
 * log unless Silent is set. Silent also suppresses the success panel and the final key-press
 * pause. The container must be built before parsing, because ExecuteCommand resolves services from
 * it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using CommandLine;
using Calretec.ProductSelector.Cli.Infrastructure;
using Calretec.ProductSelector.Core;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Engine.Models;
using Serilog;
using Spectre.Console;
using TextCopy;

namespace Calretec.ProductSelector.Cli
{
    public static partial class Program
    {
        /// <summary>
        /// Empty when the assembly carries no version, in which case the header shows a bare
        /// Version label.
        /// </summary>
        private static readonly string ExeVersion = Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? string.Empty;

        /// <summary>
        /// The Windows Forms RichTextBox used for the EULA conversion expects a single-threaded
        /// apartment thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Hooked first so that exceptions during container setup are logged too; the handler
            // only logs and cannot keep the process from ending.
            AppDomain.CurrentDomain.UnhandledException += HandleUnhandledExceptions;
            // Lets the operating system choose the TLS version for outgoing web requests instead
            // of pinning one.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.SystemDefault;

            Infrastructure.IoC.LetThereBeIoC();

            // With no arguments the help text is shown; this reaches HandleParseErrors as a help
            // request and exits with 1.
            if (args.Length == 0)
            {
                args = new[] { "--help" };
            }
            
            return ParseCommandLineArgs(args);
        }

        private static int ParseCommandLineArgs(string[] args)
        {
            // A parser built this way has no help writer, so the library prints nothing itself and
            // HandleParseErrors writes the help text. Option names match regardless of case.
            var parser = new Parser(with => with.CaseSensitive = false);
            var result = parser.ParseArguments<CliStartupArgs>(args);
            return result.MapResult(
                ExecuteCommand,
                errs => HandleParseErrors(result, errs));
        }

        private static int ExecuteCommand(CliStartupArgs parsedArgs)
        {
            var appConf = Infrastructure.IoC.Resolve<IApplicationConfiguration>();
            // Runs before any install work so that services resolved later read the overridden
            // URL; a missing option passes null.
            appConf.SetExtranetOverride(parsedArgs.ExtranetUrl);
            
            var installActionType = parsedArgs.GetInstallActionType();
            
            DisplayCalretecHeader(parsedArgs.Verbose);
            AnsiConsole.WriteLine();

            // Stays 0 when neither an action nor --show-eula is given, for example with only
            // --verbose.
            var exitCode = 0;
            switch (installActionType)
            {
                case InstallActionType.Install:
                    exitCode = ExecuteInstall(parsedArgs);
                    break;
                case InstallActionType.Uninstall:
                    exitCode = ExecuteUninstall(parsedArgs);
                    break;
            }

            // With -i and --show-eula both given, only the install runs.
            if (installActionType == InstallActionType.None && !string.IsNullOrWhiteSpace(parsedArgs.ShowEula))
            {
                exitCode = ShowEula(parsedArgs);
            }
            
            // Reached on every path, failures included, so an interactive window stays open until
            // a key is pressed.
            PressAnyKeyToContinue(parsedArgs.Silent);
            
            return exitCode;
        }

        private static int ExecuteUninstall(CliStartupArgs parsedArgs)
        {
            var offlineInstallService = Infrastructure.IoC.Resolve<OfflineInstallService>();
            var componentName = GetComponentToUninstall(offlineInstallService, parsedArgs.ComponentName, parsedArgs.Silent);
            
            // A null result skips the uninstall and still returns 0.
            if (componentName is null)
            {
                return 0;
            }

            ProcessResult productSelectorUninstallResult;
            
            // Confirm uninstall if not silent
            if (!parsedArgs.Silent)
            {
                var isAllComponents = componentName == StartupArgsComponentType.All;
                var uninstallMessage =
                    isAllComponents
                        ? "Are you sure you want to uninstall [red1]all[/] components?"
                        : $"Are you sure you want to uninstall component [red1]{componentName}[/]?";

                // false comes first, so No is the highlighted default answer.
                var confirmChoices = new[] { false, true };

                var uninstallChoice = AnsiConsole.Prompt(
                    new SelectionPrompt<bool>()
                        .Title(uninstallMessage)
                        .AddChoices(confirmChoices)
                        .UseConverter(item => item ? "Yes" : "No"));
                
                if (!uninstallChoice)
                {
                    Log.Information("Uninstallation aborted by user.");
                    // Declining returns 1, the same code as a failed uninstall.
                    return 1;
                }
            }

            Log.Information("Proceeding with uninstallation of {component}...", componentName);
            productSelectorUninstallResult = offlineInstallService.UninstallComponent(componentName.Value, parsedArgs.Silent, parsedArgs.Verbose);

            if (productSelectorUninstallResult.IsSuccess)
            {
                DisplaySummary(parsedArgs);
                return 0;
            }

            DisplaySummaryAndErrorActions(parsedArgs, productSelectorUninstallResult.ErrorMessage);
            return 1;
        }

        private static void DisplaySummary(CliStartupArgs parsedArgs)
        {
            // Silent runs print neither the success panel nor the support message.
            if (parsedArgs.Silent)
            {
                return;
            }
            AnsiConsole.WriteLine();
            AnsiConsole.Write(
                new Panel(new Grid()
                        .AddColumn(new GridColumn().NoWrap().PadRight(4)).AddColumn()
                        .AddRow("[b]Status[/]", "[green]Success[/]"))
                    .Border(BoxBorder.Ascii)
                    .BorderStyle(Style.Parse("green"))
                    .Expand()
                    .Header("Summary"));
            
            DisplaySupportMessage();
        }

        private static void DisplaySupportMessage()
        {
            AnsiConsole.WriteLine();
            AnsiConsole.MarkupLine("If you require assistance please call our [b]24/7[/] Technical Support team on [b]+61 7 5550 0100[/] or email support@vendor.example");
            AnsiConsole.WriteLine();
            AnsiConsole.MarkupLine("For licences that are [green]maintained[/], our Technical Support Team will be able to assist at any time with this process, including outside of business hours.");
            AnsiConsole.WriteLine();
            AnsiConsole.MarkupLine("For licences that are [red]unmaintained[/], our Technical Support Team will [b]only[/] be able to assist during Calretec standard business hours.");
            AnsiConsole.WriteLine();
        }

        private static void DisplaySummaryAndErrorActions(CliStartupArgs parsedArgs, string errorMessage)
        {
            AnsiConsole.WriteLine();
            AnsiConsole.Write(
                new Panel(new Grid()
                        .AddColumn(new GridColumn().NoWrap().PadRight(4)).AddColumn()
                        .AddRow("[b]Status[/]", "[red]Error[/]")
                        .AddRow("[b]Error Message[/]", Markup.Escape(errorMessage)))
                    .Border(BoxBorder.Ascii)
                    .BorderStyle(Style.Parse("red"))
                    .Expand()
                    .Header("Summary"));

            // Shown even in silent mode, unlike on success; only the menu below is skipped.
            DisplaySupportMessage();
            
            if (parsedArgs.Silent)
            {
                return;
            }
            
            // Repeats until Exit, so the error can be copied and the log opened in one visit. Exit
            // is listed first and so is the default.
            while (true)
            {
                var actionChoice = AnsiConsole.Prompt(
                    new SelectionPrompt<ErrorOptions>()
                        .Title("Menu:")
                        .AddChoices(ErrorOptions.Exit, ErrorOptions.CopyErrorToClipboard, ErrorOptions.OpenLogFile)
                        .UseConverter(item =>
                        {
                            return item switch
                            {
                                ErrorOptions.Exit => "Exit",
                                ErrorOptions.CopyErrorToClipboard => "Copy to Clipboard",
                                ErrorOptions.OpenLogFile => "Open Log File",
                                _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
                            };
                        }));

                switch (actionChoice)
                {
                    case ErrorOptions.CopyErrorToClipboard:
                        ClipboardService.SetText(errorMessage);
                        AnsiConsole.WriteLine("Copied!");
                        break;
                    case ErrorOptions.OpenLogFile:
                        // Opens the log file path from SerilogConstants in Notepad without waiting
                        // for it to close.
                        Process.Start("notepad.exe", SerilogConstants.GetLogFile());
                        AnsiConsole.WriteLine("Notepad opened.");
                        break;
                }
                
                if (actionChoice == ErrorOptions.Exit)
                {
                    break;
                }
            }
        }

        private static void DisplayCalretecHeader(bool verbose)
        {
            AnsiConsole.Write(
                new Panel(
                        new Markup($"==========================\n[bold yellow1]Calretec Product Selector[/]\n==========================\nVersion {ExeVersion}\nCopyright (C) Calretec Pty Ltd.")
                            .Centered())
                    .Expand().Border(BoxBorder.Ascii));

            if (verbose)
            {
                AnsiConsole.Write(
                    new Panel(new Grid()
                            .AddColumn(new GridColumn().NoWrap().PadRight(4)).AddColumn()
                            .AddRow("[b]OS Version[/]", Environment.OSVersion.ToString())
                            .AddRow("[b]Machine Name[/]", Environment.MachineName)
                            .AddRow("[b]User Name[/]", string.Join(", ", Environment.UserName)))
                        .Border(BoxBorder.Ascii)
                        .Expand()
                        .Header("System Information"));
            }
        }

        private static int ExecuteInstall(CliStartupArgs parsedArgs)
        {
            var offlineInstallService = Infrastructure.IoC.Resolve<OfflineInstallService>();
            // Install is non-blank here, because GetInstallActionType returns Install only then.
            var processResult = offlineInstallService.InstallOrUpgrade(parsedArgs.Install!, parsedArgs.Silent, parsedArgs.AgreeEula, parsedArgs.Verbose);
            
            if (processResult.IsSuccess)
            {
                DisplaySummary(parsedArgs);
                return 0;
            }

            DisplaySummaryAndErrorActions(parsedArgs, processResult.ErrorMessage);
            return 1;
        }

        private static int ShowEula(CliStartupArgs parsedArgs)
        {
            var offlineInstallService = Infrastructure.IoC.Resolve<OfflineInstallService>();
            // ShowEula is non-blank here, because ExecuteCommand checks it before calling.
            var processResult = offlineInstallService.ShowEula(parsedArgs.ShowEula!, parsedArgs.Verbose);
            
            if (processResult.IsSuccess)
            {
                DisplaySummary(parsedArgs);
                return 0;
            }

            DisplaySummaryAndErrorActions(parsedArgs, processResult.ErrorMessage);
            return 1;
        }

        private static int HandleParseErrors<T>(ParserResult<T> result, IEnumerable<Error> errors)
        {
            var helpText = CommandLine.Text.HelpText.AutoBuild(
                result,
                h =>
                {
                    h.AdditionalNewLineAfterOption = false;
                    h.AutoHelp = true;
                    h.AutoVersion = false;
                    h.AddEnumValuesToHelpText = true;
                    h.Heading = string.Empty;
                    h.Copyright = string.Empty;
                    return h;
                },
                // A console without a window (redirected output, Mono) reports width 0; 80 columns are used then.
                (System.Console.WindowWidth > 0 ? System.Console.WindowWidth : 80) - 1);
            
            DisplayCalretecHeader(false);
            AnsiConsole.WriteLine(helpText);

            // Errors are logged in order until a help or version request, which needs no message,
            // or until one that stops processing.
            foreach (var error in errors)
            {
                if (error is VersionRequestedError or HelpRequestedError)
                {
                    break;
                }
                
                switch (error)
                {
                    case BadFormatTokenError badFormatTokenError:
                        Log.Logger.Error($"Validation error: '{badFormatTokenError.Token}' was specified without a valid value or in the wrong format.");
                        break;
                    case BadFormatConversionError badFormatConversionError:
                        Log.Logger.Error($"Argument parsing error: '{badFormatConversionError.NameInfo.NameText}' was provided with an invalid format.");
                        break;
                    case MissingRequiredOptionError missingOptionError:
                        Log.Logger.Error($"Argument parsing error: '{missingOptionError.NameInfo.NameText}' is required but was not provided.");
                        break;
                    case UnknownOptionError unknownOptionError:
                        Log.Logger.Error($"Argument parsing error: Unknown option '{unknownOptionError.Token}' was provided.");
                        break;
                    default:
                        Log.Logger.Error($"Argument parsing error: Unknown error with tag '{error.Tag}'.");
                        break;
                }
                
                if (error.StopsProcessing)
                {
                    break;
                }
            }

            PressAnyKeyToContinue(false);
            // Every parse outcome, help requests included, exits with 1.
            return 1;
        }

        private static void PressAnyKeyToContinue(bool isSilent)
        {
            if (isSilent)
            {
                return;
            }
            
            if (!ShouldPressAnyKeyToContinue())
            {
                return;
            }
            
            AnsiConsole.WriteLine("\nPress any key to exit...");
            Console.ReadKey();
        }

        private static void HandleUnhandledExceptions(object sender, UnhandledExceptionEventArgs args)
        {
            // When ExceptionObject is not an Exception, null is logged as the exception alongside
            // the message.
            Log.Logger.Error(args.ExceptionObject as Exception, "Unhandled Exception");
        }

        private static bool ShouldPressAnyKeyToContinue()
        {
            // Room for one process ID is enough, because the call returns the total number of
            // processes attached to the console even when the buffer is smaller.
            var processList = new uint[1];
            try
            {
                var processCount = NativeMethods.GetConsoleProcessList(processList, 1);
                // Exactly one means no shell shares the console, for example when the program was
                // started from Explorer, so without a pause the window would close at once.
                return processCount == 1;
            }
            catch (Exception ex) when (ex is DllNotFoundException or EntryPointNotFoundException)
            {
                // Without kernel32 (Mono on Linux) the program always runs from a shell that keeps
                // its window, so no pause is needed.
                return false;
            }
        }
    }

}
