/*
 * Contract that supplies the ServerApplicationConfiguration used when exporting.
 */
using Calretec.ExpertEstimation.ImportExport.ApplicationConfiguration;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public interface IServerApplicationConfigurationFactory
    {
        ServerApplicationConfiguration GetServerApplicationConfigurationForExport();
    }
}
