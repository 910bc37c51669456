using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for import/export of resource folders.
    /// </summary>
    public interface IResourceFolderImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Imports a resource folder from model.
        /// </summary>
        void Import(IProjectImportContext importContext);

        /// <summary>
        /// Exports resource folders.
        /// </summary>
        ResourceFolderExportModel[] Export(ResourceSchedule projectResourceSchedule);
    }
}
