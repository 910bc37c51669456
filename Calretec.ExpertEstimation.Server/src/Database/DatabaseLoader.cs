/*
 * Prepares the project, attachment and archive stores at the DatabaseScanBefore stage. Each
 * EsentStore is resolved by name from a lifetime scope, and each is logged as ready in turn. When
 * the RunInMemory setting is true, none of them is resolved and only a warning is logged.
 */
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Server.WindowsService;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Database
{
    public class DatabaseLoader : Domain.Interfaces.IStartWhenAppStarts
    {
        public StartOrder Order => StartOrder.DatabaseScanBefore;

        public void Start()
        {
            Log.Information("Starting databases...");
            // The setting defaults to false, so disk-backed stores are used unless in-memory mode
            // is requested.
            var runInMemory = ApplicationConfigurationHelper.GetValueOrDefault("RunInMemory", false);
            if (runInMemory)
            {
                Log.Warning("Data is being stored in memory and will not be pushed to disk....");
            }
            else
            {
                using var scope = IoC.Container.BeginLifetimeScope();
                // Resolving the named store is the step that readies it; the returned variable is
                // not used afterwards.
                var profilesSubscriber_Init = scope.ResolveNamed<Calretec.ExpertEstimation.Infrastructure.EsentStore>("projectStore");
                Log.Information("Projects database ready.");

                var attachmentsSubscriber_Init = scope.ResolveNamed<Calretec.ExpertEstimation.Infrastructure.EsentStore>("attachmentStore");
                Log.Information("Attachments database ready.");

                var archiveSubscriber_Init = scope.ResolveNamed<Calretec.ExpertEstimation.Infrastructure.EsentStore>("archiveProjectStore");
                Log.Information("Archive database ready.");
            }
        }
    }
}
