/*
 * Converts a project between its stored domain form and a flat ProjectExportModel, in both
 * directions. Export reads the project and its result aggregate and copies every setting into the
 * model, turning the folder id into a folder path. Import rebuilds each settings object from the
 * model and substitutes defaults for absent sections. It then makes sure the referenced currency
 * codes exist, rejects a clashing source id, picks a unique name, and creates the project and its
 * result through the unit of work while raising creation facts. Import and ImportFromArchived both
 * finish by filling the import context with the project id, user column ids and default calendar
 * id that later import steps rely on.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    using Microsoft.IO;

    using Calretec.ExpertEstimation.Domain.Facts.Project;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Domain.Repositories;
    using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
    using Calretec.ExpertEstimation.Domain.Services.Query;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Export only reads, through GetForRead, while both import paths pass the UnitOfWork held by
    /// the base class into every repository write, so their changes belong to the caller's unit of
    /// work.
    /// </summary>
    public class ProjectImportExportDomainService : DomainServiceThatWritesAggregates, IProjectImportExportDomainService, IImportAndExport
    {
        private readonly IProjectRepository _projectRepository;
        private readonly IProjectResultRepository _projectResultRepository;

        /// <summary>
        /// Import uses this service for the duplicate id check, for choosing a unique project name,
        /// and for resolving or creating a folder from an exported path.
        /// </summary>
        private readonly IImportProjectScheduleDomainService _importProjectScheduleDomainService;
        /// <summary>
        /// Used only by Export, to turn the project's FolderId into the path that Import later
        /// resolves back into a folder.
        /// </summary>
        private readonly IProjectFolderDomainService _folderDomainService;
        /// <summary>
        /// Read only by IsExistingCurrencyCode, which queries the full currency list on each call.
        /// </summary>
        private readonly ICurrencyQueryDomainService _currencyQueryDomainService;
        /// <summary>
        /// Called during Import for every currency code the currency list does not already contain,
        /// so that the project's currency settings refer to known codes.
        /// </summary>
        private readonly ICurrencyTableImportExportDomainService _currencyTableImportExportDomainService;
        /// <summary>
        /// Injected clock that Import reads when the exported model carries no creation date.
        /// </summary>
        private readonly Func<DateTimeOffset> _systemTime;

        /// <summary>
        /// Stores the dependencies as given and checks none of them for null, so a missing
        /// dependency only fails when a method first uses it.
        /// </summary>
        public ProjectImportExportDomainService(
            IUnitOfWork unitOfWork,
            IProjectRepository projectRepository,
            IProjectResultRepository projectResultRepository,
            IImportProjectScheduleDomainService importProjectScheduleDomainService,
            IProjectFolderDomainService folderDomainService,
            ICurrencyQueryDomainService currencyQueryDomainService,
            ICurrencyTableImportExportDomainService currencyTableImportExportDomainService,
            Func<DateTimeOffset> systemTime)
            : base(unitOfWork)
        {
            _projectRepository = projectRepository;
            _projectResultRepository = projectResultRepository;
            _importProjectScheduleDomainService = importProjectScheduleDomainService;
            _folderDomainService = folderDomainService;
            _currencyQueryDomainService = currencyQueryDomainService;
            _currencyTableImportExportDomainService = currencyTableImportExportDomainService;
            _systemTime = systemTime;
        }

        /// <summary>
        /// Loads the project and its result aggregate by the same id and copies them into a new
        /// export model; no repository write or domain fact is involved.
        /// </summary>
        public ProjectExportModel Export(Guid projectId)
        {
            // Both aggregates are looked up by projectId, since the result aggregate shares the
            // project's id.
            var project = _projectRepository.GetForRead(projectId);
            var projectResult = _projectResultRepository.GetForRead(projectId);

            // SpreadOptions, CashFlowSettings, ProjectCurrencySettings, MarginSettings,
            // ProjectMessageSettings and WorkflowOptions use nested initializers without new,
            // which assign into objects the model must already have created.
            // ProjectUserDefinedColumns and ProjectFormatting are built with new instead.
            // ProjectTotal and LastModifiedDate come from the result aggregate and everything else
            // comes from the project. Message levels are flattened from a dictionary into a list
            // of type and level pairs, which Import turns back into a dictionary.
            return new ProjectExportModel
                       {
                           Name = project.Name,
                           ProjectNameForReporting = project.ProjectNameForReporting,
                           ProjectProductType = project.ProjectProductType,
                           FolderPath = _folderDomainService.GetFolderPath(project.FolderId),
                           Description = project.Description,
                           ProjectReferenceCode = project.ProjectReferenceCode,
                           TenderNumber = project.TenderNumber,
                           ProjectTotal = projectResult.ProjectTotal,
                           Client = project.Client,
                           Created = project.Created,
                           CreatedBy = project.CreatedBy,
                           SubmissionDueDate = project.SubmissionDueDate,
                           SubmittedDate = project.SubmittedDate,
                           ProjectType = project.ProjectType,
                           ProjectStatus = project.ProjectStatus,
                           IsProjectLocked = project.IsLocked,
                           PasswordHash = project.PasswordHash,
                           AccessToken = project.AccessToken,
                           AllowReadOnlyAccess = project.AllowReadOnlyAccess,
                           LinkProjectInfos = project.LinkedProjects,
                           OpeningNote = project.OpeningNote,
                           HasOpeningNote = project.HasOpeningNote,
                           TermsAndConditions = project.TermsAndConditions,
                           OtherResourceTypeTitle = project.OtherResourceTypeTitle,
                           EnforceUppercaseResourceNames = project.EnforceUppercaseResourceNames,
                           ProvisionalSumValuesAreInclusiveOfTax = project.ProvisionalSumValuesAreInclusiveOfTax,
                           SalesTaxName = project.SalesTaxName,
                           SalesTaxRate = project.SalesTaxRate,
                           CalculateResourceUnitsPerUnit = project.CalculateResourceUnitsPerUnit,
                           CalculateUnfinishedTotals = project.CalculateUnfinishedTotals,
                           LastModifiedDate = projectResult.LastModifiedDate,
                           ResourceRateLastChangedAgeLimits = project.ResourceLastModifiedAgeLimit.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
                           SpreadOptions =
                           {
                               AlwaysRoundupSellRates = project.SpreadCalculatorSettings.AlwaysRoundupSellRates,
                               AllocationsReceiveNormalSpread = project.SpreadCalculatorSettings.AllocationsReceiveNormalSpread,
                               AllocationsBeforeHiddenSpread = project.SpreadCalculatorSettings.AllocationsBeforeHiddenSpread,
                               AllocationsBeforeOverheadSpread = project.SpreadCalculatorSettings.AllocationsBeforeOverheadSpread,
                               AllocationsBeforeRiskAndOpportunitySpread = project.SpreadCalculatorSettings.AllocationsBeforeRiskAndOpportunitySpread,
                               AllocationsBeforePreMarginSpread = project.SpreadCalculatorSettings.AllocationsBeforePreMarginSpread,
                               AllocationsBeforeMarginSpread = project.SpreadCalculatorSettings.AllocationsBeforeMarginSpread,
                               AllocationsBeforePostMarginSpread = project.SpreadCalculatorSettings.AllocationsBeforePostMarginSpread,
                               CalculateResourceSellRateType = project.SpreadCalculatorSettings.CalculateResourceSellRateType,
                               MiscloseThreshold = project.SpreadCalculatorSettings.MiscloseThreshold,
                               EffectiveMarkupLowerThreshold = project.SpreadCalculatorSettings.EffectiveMarkupLowerThreshold,
                               EffectiveMarkupUpperThreshold = project.SpreadCalculatorSettings.EffectiveMarkupUpperThreshold,
                               SellTotalRoundToDecimalPlaces = project.SpreadCalculatorSettings.SellTotalRoundToDecimalPlaces,
                               RoundingBrackets = project.SpreadCalculatorSettings.RoundingBrackets.Select(b => new SpreadRoundingBracketExportModel
                               {
                                   ValueUpTo = b.ValueUpTo,
                                   RoundToDecimalPlaces = b.RoundToDecimalPlaces,
                                   IsRateOnly = b.IsRateOnly
                               }).ToArray(),
                               SpreadCalculationType = project.SpreadCalculatorSettings.SpreadCalculationType,
                               SpreadAllocationToZeroValueType = project.SpreadCalculatorSettings.SpreadAllocationToZeroValueType,
                               RateOnlyItemsUseSameRoundingRulesAsContributingItems = project.SpreadCalculatorSettings.RateOnlyItemsUseSameRoundingRulesAsContributingItems,
                               LockedSellRatesNominatedValuesAreSubjectToRounding = project.SpreadCalculatorSettings.LockedSellRatesNominatedValuesAreSubjectToRounding,
                           },
                           CashFlowSettings =
                           {
                               Calendars = project.CashFlowSettings.Calendars.Select(c => new CalendarExportModel
                               {
                                   Id = c.Id,
                                   Name = c.Name,
                                   WorkingDays = c.WorkingDays,
                                   NonWorkingDays = c.NonWorkingDays.Select(nwd => new NonWorkingDayExportModel
                                   {
                                       Name = nwd.Name,
                                       StartDate = nwd.StartDate,
                                       FinishDate = nwd.FinishDate
                                   }).ToArray()
                               }).ToArray()
                           },
                           ProjectCurrencySettings =
                           {
                               ProjectCurrencies = project.ProjectCurrencySettings.ProjectCurrencies.Select(c => new ProjectCurrencyExportModel
                               {
                                   CurrencyCode = c.CurrencyCode,
                                   BaseCurrencyToCurrency = c.BaseCurrencyToCurrency,
                                   CurrencyToBaseCurrency = c.CurrencyToBaseCurrency
                               }).ToArray(),
                               ProjectBaseCurrency = project.ProjectCurrencySettings.ProjectBaseCurrency
                           },
                           ProjectUserDefinedColumns = new ProjectUserDefinedColumnsExportModel
                           {
                               ScheduleUserDefinedColumnExportModels = project.ProjectUserColumns.ScheduleUserColumns.Select(c => new ProjectUserDefinedColumnExportModel
                               {
                                   Name = c.Name,
                                   Description = c.Description,
                                   Reference = c.Reference
                               }).ToArray(),
                               ResourceUserDefinedColumnExportModels = project.ProjectUserColumns.ResourceUserColumns.Select(c => new ProjectUserDefinedColumnExportModel
                               {
                                   Name = c.Name,
                                   Description = c.Description,
                                   Reference = c.Reference
                               }).ToArray()
                           },
                           ProjectFormatting = new ProjectFormattingExportModel
                           {
                               FormattingElements = project.ProjectFormatting.FormattingElements.Select(i => new ProjectFormattingElementModel
                               {
                                   Element = i.Element, Override = i.OverrideUserSettings, Colour = i.Colour
                               }).ToArray(),
                           },
                           MarginSettings =
                           {
                               IncludeProvisionalSumsInContractValueMargin = project.MarginSettings.IncludeProvisionalSumsInContractValueMargin,
                               CalculateContractValueMarginsAsOne = project.MarginSettings.CalculateContractValueMarginsAsOne,
                           },
                           ProjectMessageSettings =
                           {
                               ProjectMessageDefinedLevels = project.ProjectMessageSettings.ProjectMessageDefinedLevels
                                   .Select(pmdl =>
                                       new ProjectMessageSettingExportModel { ProjectMessageType = pmdl.Key, ProjectMessageLevel = pmdl.Value })
                                   .ToList()
                           },
                           WorkflowOptions =
                           {
                               CheckCostEstimatesAreReadOnly = project.WorkflowOptions.CheckCostEstimatesAreReadOnly,
                               FinishedCostEstimatesAreReadOnly = project.WorkflowOptions.FinishedCostEstimtaesAreReadOnly
                           },
                           IsArchived = project.IsArchived,
                               }
                           
                           ;
        }

        /// <summary>
        /// Builds a new project from importContext.ExportModel, adds it and its result through the
        /// unit of work, and raises ProjectBeingCreated and ProjectCreated. Side effects come
        /// before the checks that can throw: missing currency codes are imported, and a folder may
        /// be created from the exported path. An id clash or a password validation error therefore
        /// aborts the import after those changes.
        /// </summary>
        public Project Import(IProjectImportContext importContext)
        {
            // A missing SpreadOptions section yields default settings. Otherwise RoundingBrackets
            // must be non-null, because Select is called on it directly, and each bracket becomes
            // a SpreadCalculatorSettingBracket.
            var spreadCalculator = importContext.ExportModel.SpreadOptions == null ?
                new SpreadCalculatorSettings() :
                new SpreadCalculatorSettings(
                    roundingBrackets: importContext.ExportModel.SpreadOptions.RoundingBrackets
                        .Select(b => new SpreadCalculatorSettingBracket(b.ValueUpTo, b.RoundToDecimalPlaces,
                            b.IsRateOnly)))
                {
                    // Two enum values are normalised rather than copied. A
                    // CalculateResourceSellRateType of None becomes IgnoreSellRates. A
                    // SpreadCalculationType of None becomes ItemValue, so a model exported with
                    // None is imported with ItemValue.
                    AlwaysRoundupSellRates = importContext.ExportModel.SpreadOptions.AlwaysRoundupSellRates,
                    AllocationsReceiveNormalSpread = importContext.ExportModel.SpreadOptions.AllocationsReceiveNormalSpread,
                    AllocationsBeforeHiddenSpread = importContext.ExportModel.SpreadOptions.AllocationsBeforeHiddenSpread,
                    AllocationsBeforeOverheadSpread = importContext.ExportModel.SpreadOptions.AllocationsBeforeOverheadSpread,
                    AllocationsBeforeRiskAndOpportunitySpread = importContext.ExportModel.SpreadOptions.AllocationsBeforeRiskAndOpportunitySpread,
                    AllocationsBeforePreMarginSpread = importContext.ExportModel.SpreadOptions.AllocationsBeforePreMarginSpread,
                    AllocationsBeforeMarginSpread = importContext.ExportModel.SpreadOptions.AllocationsBeforeMarginSpread,
                    AllocationsBeforePostMarginSpread = importContext.ExportModel.SpreadOptions.AllocationsBeforePostMarginSpread,
                    CalculateResourceSellRateType =
                        (importContext.ExportModel.SpreadOptions.CalculateResourceSellRateType == CalculateResourceSellRateMode.IgnoreSellRates) || 
                        (importContext.ExportModel.SpreadOptions.CalculateResourceSellRateType == CalculateResourceSellRateMode.None) ? 
                            CalculateResourceSellRateMode.IgnoreSellRates :
                            importContext.ExportModel.SpreadOptions.CalculateResourceSellRateType,
                    MiscloseThreshold = importContext.ExportModel.SpreadOptions.MiscloseThreshold,
                    EffectiveMarkupLowerThreshold = importContext.ExportModel.SpreadOptions.EffectiveMarkupLowerThreshold,
                    EffectiveMarkupUpperThreshold = importContext.ExportModel.SpreadOptions.EffectiveMarkupUpperThreshold,
                    SellTotalRoundToDecimalPlaces = importContext.ExportModel.SpreadOptions.SellTotalRoundToDecimalPlaces,
                    SpreadCalculationType = (importContext.ExportModel.SpreadOptions.SpreadCalculationType == SpreadCalculationType.None) ? 
                        SpreadCalculationType.ItemValue : 
                        importContext.ExportModel.SpreadOptions.SpreadCalculationType,
                    SpreadAllocationToZeroValueType = importContext.ExportModel.SpreadOptions.SpreadAllocationToZeroValueType,
                    RateOnlyItemsUseSameRoundingRulesAsContributingItems = importContext.ExportModel.SpreadOptions.RateOnlyItemsUseSameRoundingRulesAsContributingItems,
                    LockedSellRatesNominatedValuesAreSubjectToRounding = importContext.ExportModel.SpreadOptions.LockedSellRatesNominatedValuesAreSubjectToRounding,
                };

            // Unlike most other sections, CashFlowSettings is not checked for null, so the model
            // must carry it.
            var cashFlowSettings = GetCashFlowSettings(importContext);
            // This call can write new codes to the currency table, and it runs before the
            // duplicate id check below.
            var currencySettings = ResolveProjectCurrencies(importContext.ExportModel);
            // Schedule and resource columns are rebuilt from name, description and reference only.
            // The ids of the new columns are copied into the import context at the end.
            var projectUserColumns = GetProjectUserColumns(importContext);
            // A null formatting section falls back to default ProjectFormatting.
            var projectFormatting = GetFormatting(importContext.ExportModel.ProjectFormatting);
            
            // A missing margin section gives default MarginSettings; otherwise both flags are
            // copied through the two-argument constructor.
            var marginSettings = importContext.ExportModel.MarginSettings != null
                ? new MarginSettings(
                    importContext.ExportModel.MarginSettings.IncludeProvisionalSumsInContractValueMargin,
                    importContext.ExportModel.MarginSettings.CalculateContractValueMarginsAsOne) :new MarginSettings();

            // The exported list of type and level pairs is turned back into a dictionary.
            // ToDictionary throws if the same ProjectMessageType appears twice, and a missing
            // section gives default settings.
            var messageSettings = importContext.ExportModel.ProjectMessageSettings != null
                ? new ProjectMessageSettings(
                    importContext.ExportModel.ProjectMessageSettings.ProjectMessageDefinedLevels
                        .ToDictionary(pmdl => pmdl.ProjectMessageType, pmdl => pmdl.ProjectMessageLevel))
                : new ProjectMessageSettings();

            // A missing workflow section gives default WorkflowOptions; otherwise both read-only
            // flags are copied.
            var workflowOptions = importContext.ExportModel.WorkflowOptions == null ? new WorkflowOptions() :
                new WorkflowOptions
                {
                    CheckCostEstimatesAreReadOnly = importContext.ExportModel.WorkflowOptions.CheckCostEstimatesAreReadOnly,
                    FinishedCostEstimtaesAreReadOnly = importContext.ExportModel.WorkflowOptions.FinishedCostEstimatesAreReadOnly,
                };

            // A model that carries an id keeps it: the project is checked against existing ids
            // here and later given that id.
            var sourceId = importContext.ExportModel.Id;
            if (sourceId.HasValue)
            {
                // Guard condition: if the project already exists we should not be attempting to re-import
                if (_importProjectScheduleDomainService.ProjectExists(sourceId.Value))
                    throw new ExpertEstimationException("The project could not be imported because\u00A0another project with the same ID already exists on the server.");
            }

            // The stored name may differ from ExportModel.Name when another project already uses
            // it. Only this name is changed; ProjectNameForReporting is copied unchanged.
            var projectName = _importProjectScheduleDomainService.FindUniqueProjectName(importContext.ExportModel.Name);

            // An explicit FolderId in the context takes priority; only when it is null is the
            // exported path resolved, which may create folders. GetValueOrDefault receives
            // _systemTime() as an argument, so the clock is read even when Created has a value. A
            // model with no Created date gets the current time as its creation date.
            var project = new Project(
                name: projectName,
                projectNameForReporting: importContext.ExportModel.ProjectNameForReporting,
                projectProductType: importContext.ExportModel.ProjectProductType,
                folderId: importContext.FolderId ?? GetFolderId(importContext.ExportModel.FolderPath),
                description: importContext.ExportModel.Description,
                tenderNumber: importContext.ExportModel.TenderNumber,
                created: importContext.ExportModel.Created.GetValueOrDefault(_systemTime()),
                createdBy: importContext.ExportModel.CreatedBy,
                spreadCalculatorSettings: spreadCalculator,
                cashFlowSettings: cashFlowSettings,
                projectCurrencySettings: currencySettings,
                projectUserColumns: projectUserColumns,
                projectFormatting: projectFormatting,
                marginSettings: marginSettings,
                projectMessageSettings: messageSettings,
                workflowOptions: workflowOptions,
                passwordHash: importContext.ExportModel.PasswordHash,
                accessToken: importContext.ExportModel.AccessToken,
                linkedProjects: importContext.ExportModel.LinkProjectInfos,
                projectReferenceCode: importContext.ExportModel.ProjectReferenceCode,
                enforceUppercaseResourceNames: importContext.ExportModel.EnforceUppercaseResourceNames,
                isArchived: importContext.ExportModel.IsArchived,
                resourceLastModifiedAgeLimits: importContext.ExportModel.ResourceRateLastChangedAgeLimits,
                allowReadOnlyAccess: importContext.ExportModel.AllowReadOnlyAccess)
            {
                // These properties are set by the initializer right after the constructor runs, so
                // the constructor never sees them.
                Client = importContext.ExportModel.Client,
                ProjectStatus = importContext.ExportModel.ProjectStatus,
                ProjectType = importContext.ExportModel.ProjectType,
                IsLocked = importContext.ExportModel.IsProjectLocked,
                OpeningNote = importContext.ExportModel.OpeningNote,
                HasOpeningNote = importContext.ExportModel.HasOpeningNote,
                TermsAndConditions = importContext.ExportModel.TermsAndConditions,
                CalculateResourceUnitsPerUnit = importContext.ExportModel.CalculateResourceUnitsPerUnit,
                CalculateUnfinishedTotals = importContext.ExportModel.CalculateUnfinishedTotals,
            };

            // The remaining values go through setter methods after construction. Whatever rules
            // those setters apply therefore run on the imported values.
            project.SetOtherResourceTypeTitle(importContext.ExportModel.OtherResourceTypeTitle);
            project.SetSalesTaxName(importContext.ExportModel.SalesTaxName);
            project.SetSalesTaxRate(importContext.ExportModel.SalesTaxRate);
            project.SetProvisionalSumValuesAreInclusiveOfTax(importContext.ExportModel.ProvisionalSumValuesAreInclusiveOfTax);
            // Submission dates are assigned directly, including null.
            project.SubmissionDueDate = importContext.ExportModel.SubmissionDueDate;
            project.SubmittedDate = importContext.ExportModel.SubmittedDate;

            // The source id replaces the id the project received at construction. This must happen
            // before Add, the domain facts and the result lookup below, since all of them use
            // project.Id.
            if (sourceId.HasValue)
                project.Id = sourceId.Value;

            // A password given at import time is applied only when the project does not already
            // have one, so a hash carried in the exported model is kept. An empty or
            // whitespace-only password is ignored.
            if (importContext.Password.IsNotNullOrWhiteSpace() && !project.HasPassword)
            {
                // Both update flags are set so that the hash is always created and the password is
                // stored. Any validation messages are joined with newlines into the exception
                // text, which aborts the import after currencies and folders have already been
                // resolved.
                project.SetProjectPassword(importContext.Password, previousPassword: null, importContext.ExportModel.AllowReadOnlyAccess, null, out var validationErrors, updatePassword: true, updateAccess: true);
                // Both a null error collection and an empty one count as success.
                if (validationErrors != null && validationErrors.Any())
                    throw new ExpertEstimationException("Error importing password protected project. {0}".FormatWith(string.Join("\n", validationErrors)));
            }

            // The project joins the caller's unit of work; nothing in this method commits it.
            _projectRepository.Add(project, UnitOfWork);

            // ProjectBeingCreated is raised after the add and before the result aggregate is
            // loaded for write, and it carries only the id.
            DomainFacts.Raise(new ProjectBeingCreated(project.Id));

            // The result aggregate is looked up by the new project's id within the same unit of
            // work, then given the exported total and modification date.
            var projectResult = _projectResultRepository.GetForWrite(project.Id, UnitOfWork);
            projectResult.SetLastModifiedDate(importContext.ExportModel.LastModifiedDate);
            projectResult.SetProjectTotal(importContext.ExportModel.ProjectTotal);

            // ProjectCreated is raised only after the project and its result both hold their
            // imported values.
            DomainFacts.Raise(new ProjectCreated(project, projectResult));

            // The context receives the ids of the columns created above, not ids from the exported
            // model, so later steps map exported column names onto this project.
            UpdateImportContext(importContext, project.Id, projectUserColumns, cashFlowSettings);
            // Calendars.First() throws InvalidOperationException when the settings hold no
            // calendar, so the imported cash flow settings need at least one.
            importContext.DefaultCalendarId = cashFlowSettings.Calendars.First().Id;

            return project;
        }

        /// <summary>
        /// Restores a project that already exists instead of creating one: it clears the archived
        /// flag and takes only LastModifiedDate from the model. No name check, folder lookup,
        /// currency import or domain fact takes place. The context is filled from the stored
        /// project's own columns and calendars, not from the exported ones.
        /// </summary>
        public Project ImportFromArchived(IProjectImportContext importContext, Guid projectId)
        {
            // Both aggregates are loaded for write within the caller's unit of work.
            var project = _projectRepository.GetForWrite(projectId, UnitOfWork);
            var projectResult = _projectResultRepository.GetForWrite(project.Id, UnitOfWork);

            project.SetIsArchived(false);
            projectResult.SetLastModifiedDate(importContext.ExportModel.LastModifiedDate);

            // Passing the stored ProjectUserColumns and CashFlowSettings means later import steps
            // resolve column names against the existing project.
            UpdateImportContext(importContext, projectId, project.ProjectUserColumns, project.CashFlowSettings);

            return project;
        }

        /// <summary>
        /// Fills the context that later import steps read. Schedule columns are mapped by name
        /// only. Resource columns are both appended to ResourceUserColumnIds and mapped by name.
        /// </summary>
        private void UpdateImportContext(IProjectImportContext importContext, Guid projectId, ProjectUserColumns projectUserColumns, CashFlowSettings cashFlowSettings)
        {
            //Project data that will be imported/ updated
            importContext.ProjectId = projectId;

            // The indexer overwrites on a repeated name, so when two columns share a name the
            // later one's id is kept. For example, two columns both named "Notes" leave only the
            // second id in the map.
            foreach (var column in projectUserColumns.ScheduleUserColumns)
                importContext.ScheduleUserColumnIdsByName[column.Name] = column.Id;

            foreach (var column in projectUserColumns.ResourceUserColumns)
            {
                // Add appends without checking, so calling this twice on one context would list
                // each resource column id twice.
                importContext.ResourceUserColumnIds.Add(column.Id);
                importContext.ResourceUserColumnIdsByName[column.Name] = column.Id;
            }

            // The first calendar in the settings becomes the default; an empty calendar list makes
            // First throw.
            importContext.DefaultCalendarId = cashFlowSettings.Calendars.First().Id;
        }


        /// <summary>
        /// Maps each exported calendar to a Calendar, keeping its exported id. A null
        /// NonWorkingDays list is treated as empty, so a calendar with no entry gets no non-working
        /// days instead of a null reference error.
        /// </summary>
        private CashFlowSettings GetCashFlowSettings(IProjectImportContext importContext)
        {
            
            // The Select is lazy and is handed to CashFlowSettings unevaluated, so the calendars
            // are built whenever that constructor enumerates them.
            var calendars = importContext.ExportModel.CashFlowSettings.Calendars.Select(c =>
                new Calendar(
                    id: c.Id,
                    name: c.Name,
                    workingDays: c.WorkingDays,
                    nonWorkingDays: (c.NonWorkingDays ?? Enumerable.Empty<NonWorkingDayExportModel>()).Select(nwd =>
                        new NonWorkingDay(nwd.Name, nwd.StartDate, nwd.FinishDate)
                    )
                )
            );

            return new CashFlowSettings(calendars);
        }
        /// <summary>
        /// Calls GetUserColumns twice on the same section: true selects the schedule columns and
        /// false selects the resource columns.
        /// </summary>
        private ProjectUserColumns GetProjectUserColumns(IProjectImportContext importContext)
        {
            var userColumns = GetUserColumns(importContext.ExportModel.ProjectUserDefinedColumns, true);
            var resourceColumns = GetUserColumns(importContext.ExportModel.ProjectUserDefinedColumns, false);

            return new ProjectUserColumns(userColumns, resourceColumns);
        }

        /// <summary>
        /// Resolves an exported folder path to a folder id, creating the folder when needed. Import
        /// calls it only when the context gives no FolderId.
        /// </summary>
        private Guid GetFolderId(string folderPath) => _importProjectScheduleDomainService.GetFolderIdOrCreate(folderPath);

        /// <summary>
        /// A null section gives default formatting. Otherwise each element's Element, Override and
        /// Colour are copied, and Override maps back onto the OverrideUserSettings value written by
        /// Export.
        /// </summary>
        private ProjectFormatting GetFormatting(ProjectFormattingExportModel projectFormatting)
        {
            if (projectFormatting == null)
            {
                return new ProjectFormatting();
            }

            return new ProjectFormatting(
                projectFormatting.FormattingElements.Select(i =>
                    new ProjectFormattingElement(i.Element, i.Override, i.Colour)).ToArray()
            );
        }

        /// <summary>
        /// Returns an empty list when the whole section is missing, or when the chosen list is null
        /// or empty. A model exported without user columns therefore imports with none.
        /// </summary>
        private IEnumerable<UserColumn> GetUserColumns(
            ProjectUserDefinedColumnsExportModel projectUserDefinedColumns, bool scheduleColumns)
        {
            List<UserColumn> userColumns = new List<UserColumn>();
            if (projectUserDefinedColumns == null)
            {
                return userColumns;
            }

            // The flag picks which exported list is read; Select is then called only after the
            // null-or-empty check below.
            var columns = scheduleColumns
                ? projectUserDefinedColumns.ScheduleUserDefinedColumnExportModels
                : projectUserDefinedColumns.ResourceUserDefinedColumnExportModels;

            if (columns.IsNullOrEmpty())
            {
                return userColumns;
            }

            // Each column is created from name, description and reference alone; the exported
            // model carries no column id.
            userColumns.AddRange(columns.Select(i => new UserColumn(i.Name, i.Description, i.Reference)));
            return userColumns;
        }
        /// <summary>
        /// Runs the existence check on the base currency and then on every project currency,
        /// importing each code that is missing. It returns base-only settings when the model lists
        /// no project currencies. For example, a base of "USD" with an empty list gives
        /// ProjectCurrencySettings("USD"); otherwise both exchange rates are copied for each listed
        /// currency. ProjectCurrencySettings and its currency list must be non-null.
        /// </summary>
        private ProjectCurrencySettings ResolveProjectCurrencies(ProjectExportModel exportedModel)
        {
            var baseCurrencyCode = exportedModel.ProjectCurrencySettings.ProjectBaseCurrency;
            if (!IsExistingCurrencyCode(baseCurrencyCode))
            {
                _currencyTableImportExportDomainService.ImportCode(baseCurrencyCode);
            }

            foreach (var c in exportedModel.ProjectCurrencySettings.ProjectCurrencies)
            {
                var currencyCode = c.CurrencyCode;
                // Each code is checked against a fresh query. Whether a code imported earlier in
                // this loop shows up in a later check depends on what GetCurrencies returns after
                // ImportCode.
                if (!IsExistingCurrencyCode(currencyCode))
                {
                    _currencyTableImportExportDomainService.ImportCode(currencyCode);

                }
            }

            // Any() enumerates the exported currency list a second time, after the loop above.
            if (!exportedModel.ProjectCurrencySettings.ProjectCurrencies.Any())
            {
                return new ProjectCurrencySettings(exportedModel.ProjectCurrencySettings.ProjectBaseCurrency);
            }
             
             return new ProjectCurrencySettings(exportedModel.ProjectCurrencySettings.ProjectCurrencies
                 .Select(c => new ProjectCurrency(c.CurrencyCode, c.BaseCurrencyToCurrency, c.CurrencyToBaseCurrency)),
                 exportedModel.ProjectCurrencySettings.ProjectBaseCurrency);
        }

        /// <summary>
        /// Returns true when at least one currency in the full list has exactly this code. A null
        /// code matches only a currency whose code is also null.
        /// </summary>
        private bool IsExistingCurrencyCode(string currencyCode)
        {
            // The match is calvetro and case-sensitive.
            return _currencyQueryDomainService.GetCurrencies().Any(c => c.CurrencyCode == currencyCode);
        }
    }
}
