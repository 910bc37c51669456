/*
 * Entry point of the import tool. It checks for exactly four arguments, sets up logging, builds
 * the container from the import file and service endpoint, and returns the Importer's ReturnCode
 * as the exit code. A wrong argument count exits with 1, and an exception outside Import exits
 * with 4.
 */
using System;
using Autofac;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Import.Modules;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Serilog;
using Serilog.Context;

namespace Calretec.ExpertEstimation.Import
{
    public sealed class Program
    {
        private static readonly ProxyGenerator _generator = new ProxyGenerator();

        public Program()
        {
            SessionId = Guid.NewGuid();
        }

        public Guid SessionId { get; private set; }

        /// <summary>
        /// Arguments in order: import file path, target folder id, service base URI,
        /// ignore-warnings flag.
        /// </summary>
        public static int Main(string[] args)
        {
            Calretec.ExpertEstimation.Serialization.ClientProtobufInit.Init();
            if (args.Length != 4)
            {
                Console.Error.WriteLine("Four arguments must be provided");

                return 1; // Invalid arguments
            }

            try
            {
                ImportLogBootstrapper.Bootstrap();

                var container = BuildContainer(args[0], args[2]);

                var folderId = Guid.Empty;
                // An id that does not parse leaves folderId as Guid.Empty, with no error.
                Guid.TryParse(args[1], out folderId);

                var eeFile = args[0];
                // Convert.ToBoolean accepts "true" or "false" in any letter case. Other text
                // throws FormatException, which exits with 4.
                return (int)container.Resolve<Importer>().Import(eeFile, folderId, Convert.ToBoolean(args[3]));
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception.Format(true));

                return 4; // Other error
            }
        }

        private static IContainer BuildContainer(string eeFile, string endpoint)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new AutofacModule(eeFile));
            builder.RegisterModule(new ValidationModule());
            builder.RegisterModule<ImporterChannelProxyFactoryModule>();

            RegisterService<IProjectManagementCommandService>(builder, endpoint);

            return builder.Build();
        }

        /// <summary>
        /// Registers TService as a Castle interface proxy with no target. Each resolve builds a new
        /// proxy whose interceptor opens a channel per call against the given base URI.
        /// </summary>
        private static void RegisterService<TService>(ContainerBuilder builder, string uri)
            where TService : class
        {
            builder.Register(c =>
                {
                    var channelFactory = c.Resolve<ImportChannelFactory<TService>>();
                    channelFactory.SetBaseUri(uri);

                    var interceptor = new ImportProxyInterceptor<TService>(channelFactory);

                    return _generator.CreateInterfaceProxyWithoutTarget<TService>(interceptor);
                })
                .InstancePerDependency();
        }
    }
}
