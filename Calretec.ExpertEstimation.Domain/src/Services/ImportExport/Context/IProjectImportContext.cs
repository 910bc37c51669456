using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Context
{
    /// <summary>
    ///     Context for the three primary project import domain services,
    ///     <see cref="IImportExportDomainService" />, <see cref="IProjectImportExportDomainService" /> and
    ///     <see cref="IResourceScheduleImportExportDomainService" />.
    /// </summary>
    /// <remarks>
    ///     Responsibilities
    ///     <list type="number">
    ///         <item>
    ///             Carry parameters from the orchestrating import appservice,
    ///             <see cref="IImportExportDomainService" />. eg. ImportProjectId and folder id wanted for import.
    ///         </item>
    ///         <item>Carry warning messages, in a human friendly form, generated throughout the importing process.</item>
    ///         <item>Carry data assigned/created/modified during the import process.</item>
    ///     </list>
    /// </remarks>
    public interface IProjectImportContext
    {
        /// <summary>
        /// Id of the project being created by this import, read by each domain service so
        /// everything it builds is attached to the same project.
        /// </summary>
        Guid ProjectId { get; set; }
        
        /// <summary>
        /// Target folder for the imported project; null leaves the placement to the orchestrating
        /// service.
        /// </summary>
        Guid? FolderId { get; set; }
        
        string Password { get; set; }

        /// <summary>
        /// Export model being imported, shared by all services so each reads its own section from
        /// one source.
        /// </summary>
        ProjectExportModel ExportModel { get; set; }

        /// <summary>
        /// Collects human-readable warnings from every import step; a step that adds a warning does
        /// not stop the import.
        /// </summary>
        List<string> Warnings { get; }

        /// <summary>
        ///     Prevent duplication of user columns.
        ///     Releveance: This is a side-effort that occurs in both the <see cref="IProjectImportExportDomainService" /> and the
        ///     <see cref="IResourceScheduleImportExportDomainService" />.
        /// </summary>
        IDictionary<string, Guid> ScheduleUserColumnIdsByName { get; }

        /// <summary>
        /// Resource user column ids keyed by name, so that a column met again by name reuses its id
        /// instead of creating a duplicate.
        /// </summary>
        IDictionary<string, Guid> ResourceUserColumnIdsByName { get; }

        /// <summary>
        /// Ids of the resource user columns known to this import.
        /// </summary>
        IList<Guid> ResourceUserColumnIds { get; }

        Guid DefaultCalendarId { get; set; }
        
        /// <summary>
        ///     As resource export models are self-contained, the export id is not validated during the imports.  This
        ///     inforamation is required to reconstruct the shared resource assignments.
        ///     Note: This is a side-effort that occurs in the <see cref="IResourceScheduleImportExportDomainService" />.
        /// </summary>
        IDictionary<Guid, Guid> ResourceNewIdsByExportId { get; }

        /// <summary>
        ///     As resource export models are self-contained, the export id is not validated during the imports.  This
        ///     inforamation is required to reconstruct the shared resource assignments.
        ///     Note: This is a side-effort that occurs in the <see cref="IResourceScheduleImportExportDomainService" />.
        /// </summary>
        IDictionary<Guid, Guid> ResourceCategoryFolderNewIdsByExportId { get; }

        /// <summary>
        /// Code set references gathered during import, used to relink items to the code sets
        /// created for the project.
        /// </summary>
        IList<CodeSetReference> CodeSetImportReferences { get; }

        /// <summary>
        /// Maps each code id in the package to the id of the code created for it; steps that
        /// reference codes must run after code sets are imported.
        /// </summary>
        IDictionary<Guid, Guid> CodeNewIdsByExportId { get; }

        /// <summary>
        /// Defines registered during import, shared so later steps can resolve defines declared by
        /// earlier ones.
        /// </summary>
        DefineCache DefinedVariables { get; }

        /// <summary>
        /// Maps each matrix id in the package to its newly created id.
        /// </summary>
        IDictionary<Guid, Guid> MatrixNewIdsByExportId { get; }
        /// <summary>
        /// Per matrix, maps template ids in the package to new ids; the outer key is a matrix id.
        /// </summary>
        IDictionary<Guid, IDictionary<Guid, Guid>> MatrixTemplateNewIdsByExportId { get; }
        
        /// <summary>
        /// Maps carbon profile ids in the package to new ids so imported items keep their profile
        /// links.
        /// </summary>
        IDictionary<Guid, Guid> CarbonProfileNewIdsByExportId { get; }
    }
}
