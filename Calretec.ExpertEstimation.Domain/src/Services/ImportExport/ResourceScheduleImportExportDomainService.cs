/*
 * Converts a project's resource schedule between domain entities and flat ResourceExportModel
 * records, in both directions. Export turns template and user column ids into names, and it hands
 * group resources' cost estimates to the cost estimate import/export service. Import runs in this
 * order: it pads each exported resource's user column values, adds base resources and then group
 * resources to the schedule fetched for write, and records each export id against its new id in
 * the shared import context. It then asks the pasted resource calculator to recalculate, using
 * rate-change timestamps matched to the new resources by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;
using Serilog;
using Serilog.Events;
using Calretec.ExpertEstimation.Domain.Interfaces;
using CostEstimate = Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate.CostEstimate;

// ReSharper disable PossibleInvalidOperationException
namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class ResourceScheduleImportExportDomainService : DomainServiceThatWritesAggregates, IResourceScheduleImportExportDomainService, IImportAndExport
    {
        /// <summary>
        /// Message templates passed to BeginTimedOperation for the start, completion and over-limit
        /// log events of each import stage; the braced names are Serilog message template
        /// properties filled in by that call.
        /// </summary>
        private const string BeginningOperationMessage = "[RSIEDS] Beginning operation {TimedOperationId}: {TimedOperationDescription}";
        private const string CompletedOperationMessage = "[RSIEDS] Completed operation {TimedOperationId}: {TimedOperationDescription} in {TimedOperationElapsed} ({TimedOperationElapsedInMs} ms)";
        private const string ExceededOperationMessage = "Operation {TimedOperationId}: {TimedOperationDescription} exceeded the limit of {WarningLimit} by completing in {TimedOperationElapsed}  ({TimedOperationElapsedInMs} ms)";

        private readonly Repositories.IResourceScheduleRepository _resourceScheduleRepository;
        private readonly ICostEstimateImportExportDomainService _costEstimateImportExportDomainService;
        private readonly Services.Calculators.Resource.IPastedResourceCalculator _pastedResourceCalculator;
        private readonly Repositories.IResourceCalculationTemplatesRepository _templateRepository;
        private readonly Repositories.IProjectRepository _projectRepository;

        public ResourceScheduleImportExportDomainService(
            Interfaces.IUnitOfWork unitOfWork,
            Repositories.IResourceScheduleRepository resourceScheduleRepository,
            ICostEstimateImportExportDomainService costEstimateImportExportDomainService,
            Services.Calculators.Resource.IPastedResourceCalculator pastedResourceCalculator,
            Repositories.IResourceCalculationTemplatesRepository templateRepository,
            Repositories.IProjectRepository projectRepository)
            : base(unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _costEstimateImportExportDomainService = costEstimateImportExportDomainService;
            _pastedResourceCalculator = pastedResourceCalculator;
            _templateRepository = templateRepository;
            _projectRepository = projectRepository;
        }

        /// <summary>
        /// Builds one export model per resource in the schedule. Template names are resolved
        /// through an id-to-name map, and user column names through the project's resource user
        /// columns. Each model's RateLastChanged comes from the calculation result with the same
        /// name.
        /// </summary>
        public ICollection<ResourceExportModel> Export(
            Guid projectId,
            Entities.ResourceScheduleAggregate.ResourceSchedule projectResourceSchedule,
            Entities.ResourceScheduleCalculationResultsAggregate.ResourceScheduleCalculationResults projectResourceResultSchedule,
            bool withLinkedExcelDocuments)
        {
            var templates = _templateRepository.GetForRead(projectId, true);
            var templateLookupById = templates.Items.ToDictionaryWithCapacity(i => i.Id, i => i.Name);
            var project = _projectRepository.GetForRead(projectId, true);

            // Maps the empty Guid to an empty name, so a resource whose template id is null
            // (coalesced to Guid.Empty in ExportResource) exports an empty TemplateName.
            templateLookupById.Add(Guid.Empty, string.Empty);

            // A null schedule or null results object yields an empty sequence, so the method
            // returns an empty array rather than failing.
            var resources = projectResourceSchedule?.ItemsById.Values ?? Array.Empty<Entities.ResourceScheduleAggregate.Resource>();
            var resourceResults = projectResourceResultSchedule?.ItemsById.Values ?? new List<IResourceCalculationResult>();

            var userColumnLookup = project.ProjectUserColumns.ResourceUserColumns.ToDictionaryWithCapacity(i => i.Id, i => i.Name);

            return resources
                .Select(
                    r =>
                    {
                        var resultToExport = ExportResource(r, withLinkedExcelDocuments, templateLookupById, userColumnLookup);
                        // Results are matched by Name, not Id, and the first match wins. A
                        // resource with no matching result is stamped with the current time.
                        resultToExport.RateLastChanged = resourceResults.FirstOrDefault(result => result.Name == r.Name)?.RateLastChanged ?? DateTimeOffset.Now;
                        return resultToExport;
                    }).ToArray();
        }

        /// <summary>
        /// The dynamic cast defers overload choice to run time, so the resource's concrete type
        /// selects between the IBaseResource and IGroupResource overloads below.
        /// </summary>
        public ResourceExportModel ExportResource(IResource resource, bool withAttachments, IDictionary<Guid, string> templateLookupById, Dictionary<Guid, string> userColumnLookup)
        {
            return ExportResource((dynamic)resource, withAttachments, templateLookupById, userColumnLookup);
        }

        public ResourceExportModel ExportResource(
            IBaseResource source,
            bool withAttachments = false,
            IDictionary<Guid, string> templateLookupById = null,
            Dictionary<Guid, string> userColumnLookup = null)
        {
            // Copies the rate, supplier, units-per-unit and carbon data of a base resource. When
            // templateLookupById is supplied, any ResourceTemplateId it lacks makes the dictionary
            // indexer throw KeyNotFoundException. A null id is read as Guid.Empty.
            var exported = new ResourceExportModel
            {
                Id = source.Id,
                Name = source.Name,
                Description = source.Description,
                Code = source.Code,
                AutomaticFormula = source.AutomaticFormula,
                Unit = source.Unit,
                BaseRate = source.BaseRate,
                SellRate = source.SellRate,
                RateAdjustment = source.RateAdjustment,
                TaxImpost = source.TaxImpost,
                AppliedFactor = source.AppliedFactor,
                State = source.State,
                Supplier = source.Supplier,
                ResourceTypeName = source.ResourceType.ToString(),
                IsGroupResource = false,
                FolderId = source.FolderId,
                UnitsPerDay = source.UnitsPerDay,
                IsQuotedRate = source.IsQuotedRate,
                CurrencyCode = source.CurrencyCode,
                TemplateName = templateLookupById == null ? string.Empty : templateLookupById[source.ResourceTemplateId ?? Guid.Empty],
                ResourceUnitsPerUnit = source.UnitsPerUnit
                    .Select(u => new ResourceUnitPerUnitExportModel
                    {
                        Unit = u.Unit,
                        UnitMultiplier = u.UnitMultiplier,
                        Comment = u.Comment,
                    }).ToArray(),
                ProjectSource = source.ProjectSource,
                UserColumnValues = ExportUserColumns(source.UserColumnValues, userColumnLookup),
                CarbonProfileAllocations = CarbonProfileAllocationExportModel.Create(source.CarbonProfileAllocations),
            };

            // Excel cell identifiers are exported only when linked attachments are requested;
            // otherwise they stay unset on the model.
            if (withAttachments)
            {
                exported.BaseRateExcelCellIdentifier = source.BaseRateExcelCellIdentifier;
                exported.SellRateExcelCellIdentifier = source.SellRateExcelCellIdentifier;
            }

            return exported;
        }

        public ResourceExportModel ExportResource(
            IGroupResource source,
            bool withAttachments = false,
            IDictionary<Guid, string> templateLookupById = null,
            Dictionary<Guid, string> userColumnLookup = null)
        {
            // Group resources carry quantity, duration and a nested cost estimate instead of
            // rates, and IsGroupResource is set to true. The import side relies on that flag to
            // route each model to the base or the group pass.
            return new()
            {
                Id = source.Id,
                Name = source.Name,
                Description = source.Description,
                Code = source.Code,
                AutomaticFormula = source.AutomaticFormula,
                Unit = source.Unit,
                BaseQuantity = source.BaseQuantity,
                State = source.State,
                ResourceTypeName = source.ResourceType.ToString(),
                CostEstimate = _costEstimateImportExportDomainService.Export(source.CostEstimate, withAttachments),
                IsGroupResource = true,
                FolderId = source.FolderId,
                DurationType = source.DurationType,
                Duration = source.Duration,
                ProjectSource = source.ProjectSource,
                UserColumnValues = ExportUserColumns(source.UserColumnValues, userColumnLookup),
            };
        }

        public void Import(IProjectImportContext importContext)
        {
            // A missing folder list means the export has no resource schedule content, so nothing
            // is imported.
            if (importContext.ExportModel.ResourceSchedule.ResourceFolders == null)
            {
                return;
            }

            // Every resource must map its exported FolderId to a new folder id, so an empty
            // mapping here is treated as an error before anything is written.
            if (importContext.ResourceCategoryFolderNewIdsByExportId.IsNullOrEmpty())
            {
                throw new Exceptions.ExpertEstimationException("No folder lookups exist for importing projects.");
            }

            var resourceSchedule = _resourceScheduleRepository.GetForWrite(importContext.ProjectId, UnitOfWork);

            // Template ids are keyed by name. The empty-name entry maps to null, matching how
            // Export writes an empty TemplateName for resources without a template.
            var templateLookupByName = _templateRepository.GetForRead(importContext.ProjectId, false)
                .Items.ToDictionaryWithCapacity(i => i.Name, i => (Guid?)i.Id);
            templateLookupByName.Add(string.Empty, null);

            // Runs before both import passes, so every exported resource carries a value for each
            // known user column when ImportUserColumnValues converts names to ids.
            AddUserColumnKeysIfMissingFromResourceModel(importContext);

            using (Log.Logger.BeginTimedOperation("Import -> Base Resources", null, LogEventLevel.Verbose, null, LogEventLevel.Warning, BeginningOperationMessage, CompletedOperationMessage, ExceededOperationMessage))
            {
                ImportBaseResources(resourceSchedule, importContext, templateLookupByName);
            }

            // Group resources are imported after base resources. By the time their cost estimates
            // are imported, the context holds new ids for every base resource and every group
            // resource.
            using (Log.Logger.BeginTimedOperation("Import -> Base Resources", null, LogEventLevel.Verbose, null, LogEventLevel.Warning, BeginningOperationMessage, CompletedOperationMessage, ExceededOperationMessage))
            {
                ImportGroupResources(resourceSchedule, importContext);
            }

            // Pairs each schedule resource whose name appears in the exported list with that
            // export entry's RateLastChanged, or the current time when the entry has none.
            // Resources that were already in the schedule are included if their names match.
            // Unnamed resources were renamed in place during import, so those generated names
            // match here too.
            var resourceLastRateChangedLookup = resourceSchedule.ItemsById.Values
                .Where(r => importContext.ExportModel.ResourceSchedule.Resources.Any(rem => rem.Name == r.Name))
                .ToDictionaryWithCapacity(
                    k => (IResource)k,
                    v => importContext.ExportModel.ResourceSchedule.Resources.First(rem => rem.Name == v.Name).RateLastChanged ??
                         DateTimeOffset.Now);

            using (Log.Logger.BeginTimedOperation("Import -> CalculatePastedResources", null, LogEventLevel.Verbose, null, LogEventLevel.Warning, BeginningOperationMessage, CompletedOperationMessage, ExceededOperationMessage))
            {
                _pastedResourceCalculator.CalculatePastedResources(importContext.ProjectId, resourceLastRateChangedLookup, true);
            }
        }

        private void ImportBaseResources(
            Entities.ResourceScheduleAggregate.ResourceSchedule resourceSchedule,
            IProjectImportContext projectImportContext,
            IDictionary<string, Guid?> templateLookupByName)
        {
            if (projectImportContext.ExportModel.ResourceSchedule.Resources.IsNullOrEmpty())
            {
                return;
            }

            // Group resources are skipped here and handled by ImportGroupResources.
            var resourcesWithoutGroups = projectImportContext.ExportModel.ResourceSchedule.Resources.Where(m => !m.IsGroupResource).ToArray();

            // Numbers unnamed resources in order: the first becomes "MISSING NAME (1)", the next
            // "MISSING NAME (2)". The name is written back into the export model, so later name
            // lookups see it.
            var missingNameIteration = 0;

            // Add resources
            foreach (var resource in resourcesWithoutGroups)
            {
                if (resource.Name.IsNullOrEmpty())
                {
                    resource.Name = $"MISSING NAME ({++missingNameIteration})";
                }

                // Each unit-per-unit entry gets a fresh id. A null list in the export stays null.
                var resourceUnitsPerUnit = resource.ResourceUnitsPerUnit?.Select(u =>
                    new Entities.ResourceScheduleAggregate.ResourceUnitPerUnit(Guid.NewGuid(), u.Unit, u.UnitMultiplier, u.Comment)).ToArray();

                // An exported folder id with no new id aborts the whole import with the resource's
                // name in the message.
                if (!projectImportContext.ResourceCategoryFolderNewIdsByExportId.TryGetValue(resource.FolderId, out var folderId))
                {
                    throw new Exceptions.ExpertEstimationException("A folder Id could not be determined for the current Resource " + resource.Name);
                }

                // Enum.Parse throws if ResourceTypeName is not a ResourceType member name. Missing
                // values get defaults: base rate, adjustment and tax impost 0, applied factor 1.0,
                // units per day 1.0, currency "AUD". A non-blank template name that is absent from
                // the lookup makes the indexer throw. A blank name gives a null template id.
                var newResource = resourceSchedule.AddBaseResource(
                    resource.Name,
                    (ResourceType)Enum.Parse(typeof(ResourceType), resource.ResourceTypeName),
                    folderId,
                    resource.Description,
                    resource.Code,
                    resource.Unit,
                    resource.State,
                    resource.BaseRate.GetValueOrDefault(),
                    resource.SellRate,
                    resource.RateAdjustment.GetValueOrDefault(),
                    resource.TaxImpost.GetValueOrDefault(),
                    resource.AppliedFactor.GetValueOrDefault(1.0M),
                    resource.Supplier,
                    resourceUnitsPerUnit,
                    resource.AutomaticFormula,
                    resource.BaseRateExcelCellIdentifier,
                    resource.SellRateExcelCellIdentifier,
                    resource.ProjectSource,
                    ImportUserColumnValues((Dictionary<string, string>)resource.UserColumnValues, projectImportContext.ResourceUserColumnIdsByName),
                    ImportCarbonProfiles(resource.CarbonProfileAllocations, projectImportContext.CarbonProfileNewIdsByExportId),
                    unitsPerDay: resource.UnitsPerDay ?? 1.0M,
                    isQuotedRate: resource.IsQuotedRate,
                    currencyCode: resource.CurrencyCode ?? "AUD",
                    templateId: !string.IsNullOrWhiteSpace(resource.TemplateName) ? templateLookupByName[resource.TemplateName] : default);

                // Records the export-to-new id mapping in the shared context, where the cost
                // estimate import receives it through the same context object.
                projectImportContext.ResourceNewIdsByExportId.Add(resource.Id, newResource.Id);
            }
        }

        /// <summary>
        /// Rebuilds carbon allocations against the new profile ids. A null array gives an empty
        /// one, and a profile id missing from the mapping makes the indexer throw.
        /// </summary>
        private static ICarbonProfileAllocation[] ImportCarbonProfiles(
            CarbonProfileAllocationExportModel[] carbonProfileAllocations,
            IDictionary<Guid, Guid> carbonProfileNewIdsByExportId)
        {
            if (carbonProfileAllocations == null)
            {
                return Array.Empty<ICarbonProfileAllocation>();
            }

            return carbonProfileAllocations
                .Select(item =>
                    new Entities.ResourceScheduleAggregate.CarbonProfileAllocation(carbonProfileNewIdsByExportId[item.CarbonProfileId], item.Multiplier)).ToArray<ICarbonProfileAllocation>();
        }

        /// <summary>
        /// Converts name-keyed values to id-keyed values and silently drops names with no id. For
        /// example, {"Crew":"A","Old":"x"} with {"Crew":g1} gives {g1:"A"}. A null input gives an
        /// empty dictionary.
        /// </summary>
        protected Dictionary<Guid, string> ImportUserColumnValues(Dictionary<string, string> userColumnValues, IDictionary<string, Guid> userColumnIdByName)
        {
            var result = new Dictionary<Guid, string>();

            userColumnValues?.ForEach(importValue =>
            {
                if (userColumnIdByName.ContainsKey(importValue.Key))
                {
                    result[userColumnIdByName[importValue.Key]] = importValue.Value;
                }
            });

            return result;
        }

        /// <summary>
        /// Reverse of ImportUserColumnValues: ids with no known column name are dropped.
        /// userColumnLookup must be non-null whenever userColumnValues has entries, because
        /// ContainsKey is called on it.
        /// </summary>
        protected IDictionary<string, string> ExportUserColumns(IDictionary<Guid, string> userColumnValues, Dictionary<Guid, string> userColumnLookup)
        {
            var result = new Dictionary<string, string>();

            userColumnValues?.ForEach(i =>
            {
                if (!userColumnLookup.ContainsKey(i.Key))
                {
                    return;
                }

                result[userColumnLookup[i.Key]] = i.Value;
            });

            return result;
        }

        /// <summary>
        /// Runs in two passes. The first creates every group resource with a bare cost estimate and
        /// records its id mapping. The second fills those estimates in.
        /// </summary>
        private void ImportGroupResources(Entities.ResourceScheduleAggregate.ResourceSchedule resourceSchedule, IProjectImportContext projectImportContext)
        {
            if (projectImportContext.ExportModel.ResourceSchedule.Resources.IsNullOrEmpty())
            {
                return;
            }

            var groupResources = projectImportContext.ExportModel.ResourceSchedule.Resources.Where(m => m.IsGroupResource).ToArray();
            // Keyed by the new entity, so the second pass can reach both the created group and its
            // source export model.
            var groupResourceLookup = new Dictionary<IGroupResource, ResourceExportModel>();

            var missingNameIteration = 0;

            foreach (var resource in groupResources)
            {
                if (!projectImportContext.ResourceCategoryFolderNewIdsByExportId.TryGetValue(resource.FolderId, out var folderId))
                {
                    throw new Exceptions.ExpertEstimationException("A folder Id could not be determined for the current Resource " + resource.Name);
                }

                if (resource.Name.IsNullOrEmpty())
                {
                    // Unnamed groups are numbered separately from base resources: "Unnamed Group
                    // Resource (1)", "(2)", and so on.
                    resource.Name = $"Unnamed Group Resource ({++missingNameIteration})";
                }

                var newGroupResource = resourceSchedule.AddGroupResource(
                    folderId,
                    resource.Name,
                    resource.Code,
                    resource.Description,
                    resource.Unit,
                    resource.State,
                    resource.BaseQuantity,
                    new CostEstimate(resource.CostEstimate?.Mode ?? default, resource.CostEstimate?.EstimateRepresents ?? default),
                    resource.AutomaticFormula,
                    resource.DurationType,
                    resource.Duration,
                    resource.ProjectSource,
                    ImportUserColumnValues((Dictionary<string, string>)resource.UserColumnValues, projectImportContext.ResourceUserColumnIdsByName));

                // Both mappings are added before any cost estimate is imported, so every group's
                // id is in the context during the second pass.
                projectImportContext.ResourceNewIdsByExportId.Add(resource.Id, newGroupResource.Id);
                groupResourceLookup.Add(newGroupResource, resource);
            }

            // Groups whose export has no cost estimate keep the bare estimate built in the first
            // pass.
            foreach (var groupResourcePair in groupResourceLookup)
            {
                if (groupResourcePair.Value.CostEstimate == null)
                {
                    continue;
                }

                // The cost estimate service builds an estimate from the export model and the
                // context's id mappings. The imported estimate's values are then copied onto the
                // group's own estimate, not assigned as a replacement object.
                var importedCostEstimate = _costEstimateImportExportDomainService.Import(groupResourcePair.Value.CostEstimate, projectImportContext);

                groupResourcePair.Key.CostEstimate.EstimateRepresents = importedCostEstimate.EstimateRepresents;
                groupResourcePair.Key.CostEstimate.SetMode(importedCostEstimate.Mode);

                // Question defines are projected to DTOs field by field, because
                // UpdateQuestionDefines takes DTOs rather than domain defines.
                var questionDefinesDtos = importedCostEstimate.QuestionDefines.Defines.Select(d =>
                    new QuestionDefineDto
                    {
                        DecimalPlaces = d.DecimalPlaces,
                        DefaultValue = d.DefaultValue,
                        MaxValue = d.MaxValue,
                        MinValue = d.MinValue,
                        Name = d.Name,
                        OrderNumber = d.OrderNumber,
                        Question = d.Question,
                        Value = d.Value,
                    }).ToArray();
                groupResourcePair.Key.CostEstimate.QuestionDefines.UpdateQuestionDefines(questionDefinesDtos);

                // Clears existing lines before inserting, so the group ends with exactly the
                // imported lines, in their imported order.
                groupResourcePair.Key.CostEstimate.RemoveAllLines(resourceSchedule.Id);
                foreach (var importedCostEstimateLine in importedCostEstimate.Lines)
                {
                    groupResourcePair.Key.CostEstimate.InsertLine(resourceSchedule.Id, importedCostEstimateLine);
                }
            }
        }

        private void AddUserColumnKeysIfMissingFromResourceModel(IProjectImportContext context)
        {
            // Pads user column values in place on the export models that both import passes read.
            foreach (var resource in context.ExportModel.ResourceSchedule.Resources)
            {
                // With no resource user columns in the project there is nothing to pad, so every
                // resource is left unchanged.
                if (!context.ResourceUserColumnIds.Any())
                {
                    continue;
                }

                if (resource.UserColumnValues.IsNullOrEmpty())
                {
                    // A null or empty value set is replaced by one entry per known column name,
                    // each an empty string.
                    resource.UserColumnValues = (IDictionary<string, string>)context.ResourceUserColumnIdsByName.ToDictionaryWithCapacity(
                        k => k.Key,
                        v => string.Empty);

                    continue;
                }

                // Otherwise only missing names are added and existing values are kept. For
                // example, {"Crew":"A"} with columns Crew and Zone becomes {"Crew":"A","Zone":""}.
                foreach (var pair in context.ResourceUserColumnIdsByName)
                {
                    if (!resource.UserColumnValues.ContainsKey(pair.Key))
                    {
                        resource.UserColumnValues.Add(pair.Key, string.Empty);
                    }
                }
            }
        }
    }
}
