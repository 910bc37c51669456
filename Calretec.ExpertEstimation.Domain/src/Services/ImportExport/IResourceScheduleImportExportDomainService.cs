/*
 * Moves a project's resource schedule between domain aggregates and export models. Import reads
 * all of its input from the shared import context. Export walks the resource schedule together
 * with its calculation results and returns a collection of resource models, and can include linked
 * spreadsheet documents.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using System;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting resource schedules.
    /// </summary>
    public interface IResourceScheduleImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Imports a resource schedule from model.
        /// </summary>
        void Import(IProjectImportContext importContext);

        /// <summary>
        /// Exports a resource schedule.
        /// </summary>
        ICollection<ResourceExportModel> Export(Guid projectId,
            ResourceSchedule projectResourceSchedule,
            ResourceScheduleCalculationResults projectResourceResultSchedule,
            bool withLinkedExcelDocuments);

        /// <summary>
        /// Exports one resource on its own. The template and user-column lookups are optional and
        /// default to null, so callers that already hold those maps can pass them in.
        /// </summary>
        ResourceExportModel ExportResource(
            IResource source,
            bool withAttachments,
            IDictionary<Guid, string> templateLookupById = null,
            Dictionary<Guid, string> userColumnLookup = null);
    }
}
