/*
 * Holds the state for one project import: the export model being read, the target folder, the
 * password, the warnings collected so far, and maps from exported ids to newly created ids that
 * import steps fill in as they go. On construction it gathers the names of all global and takeoff
 * defines into a DefineCache. An invalid name throws straight away, so the import stops before any
 * mapping happens. ProjectId has no value until an import step assigns it.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Context
{
    public class ProjectImportContext : IProjectImportContext
    {
        /// <summary>
        /// Kept nullable so that reading ProjectId before it is assigned throws, rather than
        /// quietly returning an empty Guid.
        /// </summary>
        private Guid? _projectId;

        public ProjectImportContext(
            ProjectExportModel exportModel,
            Guid? folderId,
            string password)
        {
            ExportModel = exportModel;
            FolderId = folderId;
            Password = password;

            Warnings = new List<string>();

            DefinedVariables = GetAllDefines(exportModel);

            ResourceNewIdsByExportId = new Dictionary<Guid, Guid>();
            ResourceCategoryFolderNewIdsByExportId = new Dictionary<Guid, Guid>();
            CodeSetImportReferences = new List<CodeSetReference>();
            CodeNewIdsByExportId = new Dictionary<Guid, Guid>();
            ScheduleUserColumnIdsByName = new Dictionary<string, Guid>();
            ResourceUserColumnIdsByName = new Dictionary<string, Guid>();
            ResourceUserColumnIds = new List<Guid>();
            MatrixNewIdsByExportId = new Dictionary<Guid, Guid>();
            MatrixTemplateNewIdsByExportId = new Dictionary<Guid, IDictionary<Guid, Guid>>();
        }

        public Guid ProjectId
        {
            get => _projectId ?? throw new ExpertEstimationException($"Project Import Context - ProjectId cannot be null");
            set
            {
                _projectId = value;
            }
        }

        public Guid? FolderId { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Initialised where it is declared, so like the maps created in the constructor it starts
        /// empty for every import.
        /// </summary>
        public IDictionary<Guid, Guid> CarbonProfileNewIdsByExportId { get; } = new Dictionary<Guid, Guid>();

        public List<string> Warnings { get; }

        public IDictionary<string, Guid> ScheduleUserColumnIdsByName { get; }

        public IDictionary<string, Guid> ResourceUserColumnIdsByName { get; }

        public Guid DefaultCalendarId { get; set; }

        public ProjectExportModel ExportModel { get; set; }

        public IDictionary<Guid, Guid> ResourceNewIdsByExportId { get; }

        public IDictionary<Guid, Guid> ResourceCategoryFolderNewIdsByExportId { get; }

        public IList<CodeSetReference> CodeSetImportReferences { get; }

        public IDictionary<Guid, Guid> CodeNewIdsByExportId { get; }

        public IList<Guid> ResourceUserColumnIds { get; }

        public DefineCache DefinedVariables { get; }

        public IDictionary<Guid, Guid> MatrixNewIdsByExportId { get; }

        public IDictionary<Guid, IDictionary<Guid, Guid>> MatrixTemplateNewIdsByExportId { get; }

        /// <summary>
        /// Collects define names into a HashSet, so a name that appears in both the global defines
        /// and a takeoff set, or twice in either, is stored once. A null GlobalDefines or
        /// TakeOffSets section is skipped. The global names are checked before any takeoff names
        /// are collected.
        /// </summary>
        private DefineCache GetAllDefines(ProjectExportModel model)
        {
            var definedVariables = new HashSet<string>();

            if (model.GlobalDefines != null)
            {
                // A deferred query. It is enumerated again by the invalid-name check, by Any, by
                // Union and by AddRange.
                var globalDefines = model.GlobalDefines.GlobalDefines.Select(gd => gd.Name);

                var invalidGlobalDefines = globalDefines
                    .Where(d => CommonConstants.InvalidVariableRegex.IsMatch(d));

                if (invalidGlobalDefines.Any())
                {
                    // Puts a header line before the names that match InvalidVariableRegex. Union
                    // removes duplicates, so if the invalid name "x y" appears twice, the message
                    // has two lines: the header, then "x y" once.
                    var errorMessages = new[] { "The following global define names are invalid." }.Union(invalidGlobalDefines).ToArray();

                    throw new ExpertEstimationException(string.Join(Environment.NewLine, errorMessages));
                }


                definedVariables.AddRange(globalDefines);
            }

            if (model.TakeOffSets != null)
            {
                // Flattens the define names of every takeoff set into one sequence. Each set's
                // DefinesList and its Defines are dereferenced without a null check.
                var takeOffDefines = model.TakeOffSets.SelectMany(tos => tos.DefinesList.Defines.Select(tod => tod.Name));

                var invalidTakeOffDefines = takeOffDefines
                    .Where(d => CommonConstants.InvalidVariableRegex.IsMatch(d));

                if (invalidTakeOffDefines.Any())
                {
                    var errorMessages = new[] { "The following Takeoff define names are invalid." }.Union(invalidTakeOffDefines).ToArray();

                    throw new ExpertEstimationException(string.Join(Environment.NewLine, errorMessages));
                }

                definedVariables.AddRange(takeOffDefines);
            }

            // Reached only when no name in either section matched the invalid-name pattern.
            return new DefineCache(definedVariables);
        }
    }
}
