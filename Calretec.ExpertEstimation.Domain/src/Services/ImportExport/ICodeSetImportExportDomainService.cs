using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting project's code sets.
    /// </summary>
    public interface ICodeSetImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Creates code set aggregates from native import model.
        /// </summary>
        void Import(Context.IProjectImportContext importContext);
        
        /// <summary>
        /// Takes the project's resource schedule as well as its id, so the schedule is loaded by
        /// the caller rather than here.
        /// </summary>
        CodeSetExportModel[] Export(Guid projectId, ResourceSchedule projectResourceSchedule);
    }
}
