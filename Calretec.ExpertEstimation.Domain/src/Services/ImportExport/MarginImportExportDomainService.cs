/*
 * Converts a project's margin settings into an export model and rebuilds them from an imported
 * one. Export reads the settings, copies margins, adjustments and risk entries, and adds a
 * margin-percentage entry per non-group resource type. Import skips projects whose export has no
 * margin section; otherwise it loads the settings for writing through the base class's unit of
 * work, builds a new ProjectMarginSettings from the margin section plus the resource schedule's
 * resource types, and replaces the old settings wholesale. The two directions meet only through
 * the repository; neither keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.Model;
using ResourceType = Calretec.ExpertEstimation.Enums.ResourceType;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Writes go through the unit of work handed to the base class, which Import passes to the
    /// repository when loading settings for change.
    /// </summary>
    public class MarginImportExportDomainService : DomainServiceThatWritesAggregates,
        IMarginImportExportDomainService, IImportAndExport
    {
        readonly IMarginSettingsRepository _settingsRepository;

        public MarginImportExportDomainService(IMarginSettingsRepository settingsRepository,
            IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _settingsRepository = settingsRepository;
        }

        /// <summary>
        /// Nullable amounts and percentages are exported as 0, so a null value imports back as 0
        /// rather than null.
        /// </summary>
        public MarginWithResourceTypesExportModel Export(Guid projectId)
        {
            var settings = _settingsRepository.GetForRead(projectId, true).ProjectMarginSettings;
            var projectMargins = settings.Margins.Select(ProjectMarginExportModel.Create).ToArray();
            

            // Each adjustment and risk entry keeps its LineNumber, which is the only ordering
            // information carried into the export.
            var marginExportModel = new MarginExportModel
            {
                ProjectMargins = projectMargins,
                FixedMargin = settings.FixedMargin,
                ProvisionalSumsMarginPercentage = settings.ProvisionalSumsMarginPercentage,
                PostmarginAdjustments = settings.PostMarginAdjustments.Select(a => new PostmarginAdjustmentExportModel
                {
                    Amount = a.Amount ?? 0,
                    Description = a.Description,
                    LineNumber = a.LineNumber
                }).ToArray(),
                RiskAndOpportunities = settings.RiskAndOpportunities.Select(a =>
                    new RiskAndOpportunityExportModel
                    {
                        LineNumber = a.LineNumber,
                        Comment = a.Comment,
                        Labour = a.Labour ?? 0,
                        Material = a.Material ?? 0,
                        Other = a.Other ?? 0,
                        Plant = a.Plant ?? 0,
                        Subcontract = a.Subcontract ?? 0,
                        PercentageLikely = a.PercentageLikely ?? 0
                    }).ToArray(),
                PremarginAdjustments = settings.PremarginAdjustments.Select(a =>
                    new PremarginAdjustmentExportModel
                    {
                        LineNumber = a.LineNumber,
                        Comment = a.Comment,
                        Labour = a.Labour ?? 0,
                        Material = a.Material ?? 0,
                        Other = a.Other ?? 0,
                        Plant = a.Plant ?? 0,
                        Subcontract = a.Subcontract ?? 0,
                    }).ToArray()
            };

            // Resource-type margins are exported separately from the margin model; Import reads
            // them back from ResourceSchedule.ResourceTypes, not from the margin section.
            var exportResourceTypes = new List<ResourceTypeExportModel>();

            // Each exported entry is marked IsBuiltIn = true, and its percentages are looked up in
            // ResourceTypeMargins by the same enum value used for its name.
            foreach (ResourceType resourceTypeName in CommonConstants.NonGroupResourceTypes)
            {
                var marginSettings = settings.ResourceTypeMargins[resourceTypeName];

                exportResourceTypes.Add(new ResourceTypeExportModel
                {
                    Name = resourceTypeName.ToString(),
                    IsBuiltIn = true,
                    IsGroup = resourceTypeName == ResourceType.Group,
                    RiskOpportunitiesMarginPercentage = marginSettings.RiskOpportunitiesMarginPercentage,
                    PremarginAdjustmentsMarginPercentage = marginSettings.PremarginAdjustmentsMarginPercentage
                });
            }

            // Pairs the margin model with its resource-type list so callers can place each into
            // its own section of the export.
            var result = new MarginWithResourceTypesExportModel
            {
                MarginExportModel = marginExportModel,
                ResourceTypes = exportResourceTypes
            };

            return result;
        }

        /// <summary>
        /// Returns the id of the settings aggregate that was changed, or Guid.Empty when nothing
        /// was imported.
        /// </summary>
        public Guid Import(IProjectImportContext importContext)
        {
            // Without a margin section the project's existing margin settings are left untouched
            // and no settings are loaded for writing.
            if (importContext.ExportModel.Margin == null)
            {
                return Guid.Empty;
            }

            var settings = _settingsRepository.GetForWrite(importContext.ProjectId, UnitOfWork);
            // Amounts are passed through unchanged, so a null amount in the import stays null
            // here.
            var postMarginAdjustments =
                importContext.ExportModel.Margin.PostmarginAdjustments.Select(a => new PostMarginAdjustment(
                        lineNumber: a.LineNumber,
                        description: a.Description,
                        amount: a.Amount));

            // A missing list becomes an empty sequence, so the new settings hold no risk entries
            // and any existing ones are dropped by the replacement below.
            var riskAndOpportunities = importContext.ExportModel.Margin.RiskAndOpportunities?.Select(a =>
                    new RiskAndOpportunity(
                        lineNumber: a.LineNumber,
                        comment: a.Comment,
                        labour: a.Labour,
                        material: a.Material,
                        plant: a.Plant,
                        subcontract: a.Subcontract,
                        other: a.Other,
                        percentageLikely: a.PercentageLikely)) ??
                                       Enumerable.Empty<Calculations.Calculators.ProjectSummary.IRiskAndOpportunity>();

            var premarginAdjustments =
                importContext.ExportModel.Margin.PremarginAdjustments?.Select(a => new PremarginAdjustment(
                        lineNumber: a.LineNumber,
                        comment: a.Comment,
                        labour: a.Labour,
                        material: a.Material,
                        plant: a.Plant,
                        subcontract: a.Subcontract,
                        other: a.Other)) ??
                Enumerable.Empty<Calculations.Calculators.ProjectSummary.IPremarginAdjustment>();

            // Keyed by parsed enum value, so if two imported entries share a name the later one
            // wins.
            var resourceTypeMargins =
                new Dictionary<ResourceType, Calculations.Calculators.IResourceTypeMarginSettings>();

            // Enum.Parse matches names case-sensitively and throws ArgumentException for a name
            // that is not an enum member, which stops the whole import before anything is set.
            foreach (var resourceType in importContext.ExportModel.ResourceSchedule.ResourceTypes)
            {
                var parsedResourceTypeName =
                    (ResourceType) Enum.Parse(typeof(Enums.ResourceType), resourceType.Name);

                // Group is left out of the margin map, matching Export, which only writes
                // non-group resource types.
                if (parsedResourceTypeName == ResourceType.Group)
                {
                    continue;
                }

                resourceTypeMargins[parsedResourceTypeName] = new ResourceTypeMarginSettings
                {
                    RiskOpportunitiesMarginPercentage = resourceType.RiskOpportunitiesMarginPercentage,
                    PremarginAdjustmentsMarginPercentage = resourceType.PremarginAdjustmentsMarginPercentage
                };
            }

            // Project margins are built with ProjectMargin.Create, the counterpart of the
            // ProjectMarginExportModel.Create used in Export.
            var projectMargins = importContext.ExportModel.Margin.ProjectMargins.Select(ProjectMargin.Create)
                .ToArray<Calculations.Calculators.IProjectMargin>();

            // The tax percentage is not part of the export model, so import always resets it to
            // zero. Every lazy Select above is materialised here, before the settings object takes
            // ownership.
            settings.SetMarginSettings(
                new ProjectMarginSettings(projectMargins,
                    importContext.ExportModel.Margin.ProvisionalSumsMarginPercentage,
                    taxPercentage: 0,
                    fixedMargin: importContext.ExportModel.Margin.FixedMargin,
                    postMarginAdjustments: postMarginAdjustments
                        .ToArray<Calculations.Calculators.ProjectSummary.IPostMarginAdjustment>(),
                    riskAndOpportunities: riskAndOpportunities.ToArray(),
                    premarginAdjustments: premarginAdjustments.ToArray(),
                    resourceTypeMargins: resourceTypeMargins)
            );

            // The id comes from the settings aggregate loaded for writing, not from the project id
            // in the import context.
            return settings.Id;
        }
    }

    /// <summary>
    /// Return type of Export, holding the margin model and the resource-type margin percentages
    /// side by side.
    /// </summary>
    public class MarginWithResourceTypesExportModel
    {
        public MarginExportModel MarginExportModel { get; set; }
        public ICollection<ResourceTypeExportModel> ResourceTypes { get; set; }
    }
}
