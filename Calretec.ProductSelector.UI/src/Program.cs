using Autofac.Builder;
using CommandLine;
using CommandLine.Text;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.UI.Infrastructure;
using Serilog;
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;

namespace Calretec.ProductSelector.UI
{
    /// <summary>
    /// Custom entry point, so IoC and command-line parsing happen before any WPF object is created.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Sentinel meaning "continue into the GUI"; any other value is returned as the process
        /// exit code.
        /// </summary>
        private const int NoCommandLineAction = -1;

        private static readonly string ExeVersion =
            Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? string.Empty;

        [STAThread]
        public static int Main(string[] args)
        {
            // Catches exceptions raised before App attaches its own handler; once App has attached
            // it, both handlers run.
            AppDomain.CurrentDomain.UnhandledException += HandleUnhandledExceptions;
            // Lets the operating system choose the TLS protocol versions.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;

            // Ensure IoC is constructed early on, as we need the configuration.
            IoC.LetThereBeIoC(ContainerBuildOptions.None);

            // This adjusts the parameters for the command line args if used via the legacy NSIS installer.
            MigrateLegacyCommandLineArgs(args);

            // Parse errors, help and version requests return here without showing any window.
            int parseResult = ParseCommandLineArgs(args);
            if (parseResult != NoCommandLineAction)
            {
                return parseResult;
            }

            Log.Information("Starting Product Selector Version {version}...", ExeVersion);

            var app = new App();
            app.InitializeComponent();
            var result = app.Run();
            Log.Information("Product Selector has successfully closed.");

            return result;
        }

        /// <summary>
        /// This is a helper to convert legacy style command line arguments into the current format.
        /// </summary>
        /// <param name="args"></param>
        private static void MigrateLegacyCommandLineArgs(string[] args)
        {
            // Tokens are rewritten in place. Only calvetro, case-sensitive whole-token matches are
            // converted; anything else is passed through unchanged.
            if (args == null)
            {
                return;
            }

            for (var i = 0; i < args.Length; i++)
            {
                // Not really legacy as we still use cmd args internally for some product launches, so still needed.
                if (args[i] == "/ProductName:Expert Estimation")
                {
                    args[i] = "--ProductName=Expert Estimation";
                }
                else if (args[i] == "/ComponentName:Shell")
                {
                    args[i] = "--ComponentName=Shell";
                }
            }
        }

        private static int ParseCommandLineArgs(string[] args)
        {
            // Case-insensitive matching lets the converted "--ProductName" token match the
            // "productname" option.
            var parser = new Parser(with => { with.CaseSensitive = false; });

            var result = parser.ParseArguments<StartupArgs>(args);

            // On success the GUI continues; on failure the help text is printed and 1 is returned.
            return result.MapResult(HandleParseSuccess, errs => HandleParseErrors(result, errs));
        }

        private static int HandleParseSuccess(StartupArgs parsedArgs)
        {
            var engine = IoC.Resolve<IApplicationConfiguration>();
            // This must happen before App starts, because the bootstrapper initialises the engine
            // in OnStartup. When the option is absent, null is passed.
            engine.SetExtranetOverride(parsedArgs.ExtranetUrl);

            StartupArgs.ParsedStartupArgs = parsedArgs;

            return NoCommandLineAction;
        }

        private static int HandleParseErrors<T>(ParserResult<T> result, IEnumerable<Error> errors)
        {
            // Help text is printed for every failure, including explicit help requests.
            Console.WriteLine(HelpText.AutoBuild(result, h =>
            {
                h.AdditionalNewLineAfterOption = false;
                h.AutoHelp = true;
                h.AutoVersion = false; // Set this to true to expose version as a cmd arg.
                h.AddEnumValuesToHelpText = true;
                return h;
            }));

            // Help and version requests are reported as errors by the parser, but they are not
            // logged.
            foreach (var error in errors)
            {
                // Requested help or version output via command line argument, can skip error output.
                if (error is not (VersionRequestedError or HelpRequestedError))
                {
                    switch (error)
                    {
                        case BadFormatTokenError badDefinition:
                            Log.Logger.Error("Validation error: '" + badDefinition.Token +
                                             "' was specified without a valid value or in the wrong format.");
                            break;
                        case BadFormatConversionError badConversion:
                            Log.Logger.Error("Argument parsing error: '" + badConversion.NameInfo.NameText +
                                             "' was provided with an invalid format.");
                            break;
                        case MissingRequiredOptionError missingRequired:
                            Log.Logger.Error("Argument parsing error: '" + missingRequired.NameInfo.NameText +
                                             "' is required but was not provided.");
                            break;
                        case UnknownOptionError unknownOption:
                            Log.Logger.Error("Argument parsing error: Unknown option '" +
                                             unknownOption.Token + "' was provided.");
                            break;
                        default:
                            Log.Logger.Error($"Argument parsing error: Unknown error with tag '{error.Tag}'.");
                            break;
                    }
                }

                // Logging stops at the first error that halts processing, so later errors go
                // unlogged.
                if (error.StopsProcessing)
                {
                    break;
                }
            }

            // Every non-success result, including --help, exits with code 1.
            return 1;
        }
        
        private static void HandleUnhandledExceptions(object sender, UnhandledExceptionEventArgs args)
        {
            Log.Logger.Error(args.ExceptionObject as Exception, "Unhandled Exception");
        }

    }
}
