/*
 * Converts a project entity to and from a flat protobuf-net contract so it can be serialized and
 * read back. Both directions are implicit operators. The forward one copies the entity's values
 * into the long constructor and turns nested settings and dates into their own surrogate types by
 * casts. The reverse one calls the Project constructor with the same values, casting nested
 * surrogates back, and then sets Id and Version. A null input gives a null result either way.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    /// <summary>
    /// Each ProtoMember number is the field's identity in the encoded data, not its position in the
    /// class. Changing or reusing a number changes how data already written is read back.
    /// </summary>
    [ProtoContract]
    public class ProjectSurrogate
    {
        /// <summary>
        /// The reverse conversion does not pass this to the Project constructor; it assigns it in
        /// an object initializer afterwards.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public string Description { get; }

        [ProtoMember(4)]
        public string Client { get; }

        [ProtoMember(5)]
        public string OpeningNote { get; }

        [ProtoMember(6)]
        public bool HasOpeningNote { get; }

        [ProtoMember(7)]
        public string TermsAndConditions { get; }

        [ProtoMember(8)]
        public string OtherResourceTypeTitle { get; }

        /// <summary>
        /// Enums are written as their numeric values, so renumbering enum members changes how
        /// stored projects decode.
        /// </summary>
        [ProtoMember(9)]
        public ProjectType ProjectType { get; }

        [ProtoMember(10)]
        public ProjectStatus ProjectStatus { get; }

        /// <summary>
        /// Dates are held as NullableDateTimeOffsetSurrogate rather than a raw date type; the
        /// forward conversion produces them with explicit casts.
        /// </summary>
        [ProtoMember(11)]
        public NullableDateTimeOffsetSurrogate Created { get; }

        /// <summary>
        /// Each nested settings surrogate is filled by that surrogate type's own conversion
        /// operator when the project is converted.
        /// </summary>
        [ProtoMember(12)]
        public SpreadCalculatorSettingsSurrogate SpreadCalculatorSettings { get; }

        [ProtoMember(13)]
        public CashFlowSettingsSurrogate CashFlowSettings { get; }

        [ProtoMember(14)]
        public ProjectCurrencySettingsSurrogate ProjectCurrencySettings { get; }

        [ProtoMember(15)]
        public ProjectUserColumnsSurrogate ProjectUserColumns { get; }

        [ProtoMember(16)]
        public ProjectFormattingSurrogate ProjectFormatting { get; }

        [ProtoMember(17)]
        public ProjectPropertiesMarginSettingsSurrogate MarginSettings { get; }

        [ProtoMember(19)]
        public WorkflowOptionsSurrogate WorkflowOptions { get; }

        [ProtoMember(20)]
        public bool ProvisionalSumValuesAreInclusiveOfTax { get; }

        [ProtoMember(21)]
        public string SalesTaxName { get; }

        [ProtoMember(22)]
        public decimal SalesTaxRate { get; }

        [ProtoMember(23)]
        public Guid LockId { get; }

        [ProtoMember(24)]
        public Guid SummaryLockId { get; }

        [ProtoMember(25)]
        public bool CalculateResourceUnitsPerUnit { get; }

        [ProtoMember(26)]
        public bool IsLocked { get; }

        [ProtoMember(27)]
        public Guid FolderId { get; }

        [ProtoMember(28)]
        public string TenderNumber { get; }

        [ProtoMember(29)]
        public bool ForceNewResourceNamesToUpper { get; }

        [ProtoMember(30)]
        public string PasswordHash { get; }

        [ProtoMember(31)]
        public Guid AccessToken { get; }

        /// <summary>
        /// The forward conversion hands the entity's dictionary in directly, and the constructor
        /// stores that reference, so the surrogate and the entity hold the same dictionary object.
        /// </summary>
        [ProtoMember(32)]
        public Dictionary<Guid, Guid> LinkedProjects { get; }

        [ProtoMember(33)]
        public string ProjectReferenceCode { get; }

        [ProtoMember(34)]
        public bool CalculateUnfinishedTotals { get; }

        [ProtoMember(35)]
        public NullableDateTimeOffsetSurrogate SubmissionDueDate { get; }

        [ProtoMember(36)]
        public NullableDateTimeOffsetSurrogate SubmittedDate { get; }

        [ProtoMember(37)]
        public ProjectMessageSettingsSurrogate ProjectMessageSettings { get; }

        [ProtoMember(38)]
        public bool EnforceUppercaseResourceNames { get; }

        /// <summary>
        /// This is not a Project constructor argument; the reverse conversion restores it through
        /// the object initializer together with Id.
        /// </summary>
        [ProtoMember(39)]
        public int Version { get; }

        /// <summary>
        /// The tag number is 40 although constructors take this value right after ProjectStatus;
        /// argument order and tag order are independent, and only tags affect the encoding.
        /// </summary>
        [ProtoMember(40)]
        public ProjectProductType ProjectProductType { get; }

        [ProtoMember(41)]
        public bool IsArchived { get; }

        [ProtoMember(42)]
        public string CreatedBy { get; }

        /// <summary>
        /// Each ResourceType maps to a nullable int, so an entry may exist with no limit. Both
        /// conversions replace a missing map with an empty one.
        /// </summary>
        [ProtoMember(43)]
        public Dictionary<ResourceType, int?> ResourceLastModifiedAgeLimit { get; }

        [ProtoMember(44)]
        public string ProjectNameForReporting { get; }

        [ProtoMember(45)]
        public bool AllowReadOnlyAccess { get; }


        /// <summary>
        /// Leaves every scalar at its default and creates both dictionaries empty, so an instance
        /// built this way never exposes null for them.
        /// </summary>
        public ProjectSurrogate()
        {
            LinkedProjects = new Dictionary<Guid, Guid>();
            ResourceLastModifiedAgeLimit = new Dictionary<ResourceType, int?>();
        }

        /// <summary>
        /// Assigns each argument to its matching property with no checks or copying. Null
        /// references, including either dictionary, are stored exactly as given.
        /// </summary>
        public ProjectSurrogate(Guid id, string name, string projectNameForReporting, string description, string client, string openingNote, bool hasOpeningNote, string termsAndConditions, string otherResourceTypeTitle, ProjectType projectType, ProjectStatus projectStatus, 
            ProjectProductType projectProductType, NullableDateTimeOffsetSurrogate created, string createdBy, 
            SpreadCalculatorSettingsSurrogate spreadCalculatorSettings, CashFlowSettingsSurrogate cashFlowSettings, ProjectCurrencySettingsSurrogate projectCurrencySettings,
            ProjectUserColumnsSurrogate projectUserColumns, ProjectFormattingSurrogate projectFormatting, ProjectPropertiesMarginSettingsSurrogate marginSettings,
            WorkflowOptionsSurrogate workflowOptions, bool provisionalSumValuesAreInclusiveOfTax, string salesTaxName, decimal salesTaxRate, Guid lockId,
            Guid summaryLockId, bool calculateResourceUnitsPerUnit, bool isLocked,
            Guid folderId, string tenderNumber, bool forceNewResourceNamesToUpper, 
            string passwordHash, Guid accessToken, Dictionary<Guid, Guid> linkedProjects, string projectReferenceCode,
            bool calculateUnfinishedTotals, NullableDateTimeOffsetSurrogate submissionDueDate, NullableDateTimeOffsetSurrogate submittedDate, ProjectMessageSettingsSurrogate projectMessageSettings,
            bool enforceUppercaseResourceNames, int version, bool isArchived, Dictionary<ResourceType, int?> resourceLastModifiedAgeLimit,
            bool allowReadOnlyAccess)
        {
            Id = id;
            Name = name;
            ProjectNameForReporting = projectNameForReporting;
            Description = description;
            Client = client;
            OpeningNote = openingNote;
            HasOpeningNote = hasOpeningNote;
            TermsAndConditions = termsAndConditions;
            OtherResourceTypeTitle = otherResourceTypeTitle;
            ProjectType = projectType;
            ProjectStatus = projectStatus;
            ProjectProductType = projectProductType;
            Created = created;
            CreatedBy = createdBy;
            SpreadCalculatorSettings = spreadCalculatorSettings;
            CashFlowSettings = cashFlowSettings;
            ProjectCurrencySettings = projectCurrencySettings;
            ProjectUserColumns = projectUserColumns;
            ProjectFormatting = projectFormatting;
            MarginSettings = marginSettings;
            WorkflowOptions = workflowOptions;
            ProvisionalSumValuesAreInclusiveOfTax = provisionalSumValuesAreInclusiveOfTax;
            SalesTaxName = salesTaxName;
            SalesTaxRate = salesTaxRate;
            LockId = lockId;
            SummaryLockId = summaryLockId;
            CalculateResourceUnitsPerUnit = calculateResourceUnitsPerUnit;
            IsLocked = isLocked;
            FolderId = folderId;
            TenderNumber = tenderNumber;
            ForceNewResourceNamesToUpper = forceNewResourceNamesToUpper;
            PasswordHash = passwordHash;
            AccessToken = accessToken;
            LinkedProjects = linkedProjects;
            ProjectReferenceCode = projectReferenceCode;
            CalculateUnfinishedTotals = calculateUnfinishedTotals;
            SubmissionDueDate = submissionDueDate;
            SubmittedDate = submittedDate;
            ProjectMessageSettings = projectMessageSettings;
            EnforceUppercaseResourceNames = enforceUppercaseResourceNames;
            Version = version;
            IsArchived = isArchived;
            ResourceLastModifiedAgeLimit = resourceLastModifiedAgeLimit;
            AllowReadOnlyAccess = allowReadOnlyAccess;
        }

        /// <summary>
        /// Entity to surrogate. Plain values are copied across by name. Dates, settings, columns,
        /// formatting, margins, workflow and message settings go through explicit casts to their
        /// surrogate types, which run those types' conversion operators.
        /// </summary>
        public static implicit operator ProjectSurrogate(Entities.ProjectAggregate.Project value)
        {
            // A null project yields a null surrogate instead of throwing on the first property
            // read.
            if (value is null)
                return null;

            // The age-limit map is rebuilt through ToDictionaryWithCapacity from each entry's key
            // and value. The ?? fallback turns a null source map, or a null result, into an empty
            // dictionary. For example, a project whose map is null produces a surrogate with zero
            // entries, never null.
            return new ProjectSurrogate(value.Id, value.Name, value.ProjectNameForReporting, 
                description: value.Description,
                client: value.Client,
                openingNote: value.OpeningNote,
                hasOpeningNote: value.HasOpeningNote, 
                termsAndConditions: value.TermsAndConditions, 
                otherResourceTypeTitle: value.OtherResourceTypeTitle,
                projectType: value.ProjectType, 
                projectStatus: value.ProjectStatus, 
                projectProductType: value.ProjectProductType,
                created: (NullableDateTimeOffsetSurrogate)value.Created, 
                createdBy: value.CreatedBy, 
                spreadCalculatorSettings: (SpreadCalculatorSettingsSurrogate)value.SpreadCalculatorSettings,
                cashFlowSettings: (CashFlowSettingsSurrogate)value.CashFlowSettings, 
                projectCurrencySettings: (ProjectCurrencySettingsSurrogate)value.ProjectCurrencySettings, 
                projectUserColumns: (ProjectUserColumnsSurrogate)value.ProjectUserColumns, 
                projectFormatting: (ProjectFormattingSurrogate)value.ProjectFormatting, 
                marginSettings: (ProjectPropertiesMarginSettingsSurrogate)value.MarginSettings,
                workflowOptions: (WorkflowOptionsSurrogate)value.WorkflowOptions,
                provisionalSumValuesAreInclusiveOfTax: value.ProvisionalSumValuesAreInclusiveOfTax, 
                salesTaxName: value.SalesTaxName, 
                salesTaxRate: value.SalesTaxRate, 
                lockId:  value.LockId,
                summaryLockId: value.SummaryLockId, 
                calculateResourceUnitsPerUnit: value.CalculateResourceUnitsPerUnit, 
                isLocked: value.IsLocked,
                folderId: value.FolderId, 
                tenderNumber: value.TenderNumber, 
                forceNewResourceNamesToUpper: value.CalculateResourceUnitsPerUnit, 
                passwordHash: value.PasswordHash, 
                accessToken: value.AccessToken, 
                linkedProjects: value.LinkedProjects,
                projectReferenceCode: value.ProjectReferenceCode, 
                calculateUnfinishedTotals: value.CalculateUnfinishedTotals, 
                submissionDueDate: (NullableDateTimeOffsetSurrogate)value.SubmissionDueDate,
                
                submittedDate: (NullableDateTimeOffsetSurrogate)value.SubmittedDate, 
                projectMessageSettings: (ProjectMessageSettingsSurrogate)value.ProjectMessageSettings, 
                enforceUppercaseResourceNames: value.EnforceUppercaseResourceNames, 
                version: value.Version, 
                isArchived: value.IsArchived,
                resourceLastModifiedAgeLimit: value.ResourceLastModifiedAgeLimit?.ToDictionaryWithCapacity(i => i.Key, i => i.Value) ?? new Dictionary<ResourceType, int?>(),
                allowReadOnlyAccess: value.AllowReadOnlyAccess);
        }

        /// <summary>
        /// Surrogate to entity. Each nested surrogate is cast back to its entity type. Created,
        /// SubmissionDueDate and SubmittedDate are passed without an explicit cast, unlike the
        /// forward direction.
        /// </summary>
        public static implicit operator Entities.ProjectAggregate.Project(ProjectSurrogate value)
        {
            // A null surrogate yields a null project.
            if (value is null)
                return null;

            // Id and Version are not constructor parameters, so the trailing object initializer
            // sets them after the constructor runs. Without it, the rebuilt project would keep
            // whatever Id and Version the constructor assigns instead of the serialized ones. The
            // age-limit map gets the same null-to-empty fallback as in the forward direction.
            return new Entities.ProjectAggregate.Project(value.Name, value.ProjectNameForReporting, 
                description: value.Description,
                client: value.Client,
                openingNote: value.OpeningNote,
                hasOpeningNote: value.HasOpeningNote,
                termsAndConditions: value.TermsAndConditions,
                otherResourceTypeTitle: value.OtherResourceTypeTitle,
                projectType: value.ProjectType,
                projectStatus: value.ProjectStatus,
                projectProductType: value.ProjectProductType,
                created: value.Created,
                createdBy: value.CreatedBy,
                spreadCalculatorSettings: (Entities.ProjectAggregate.SpreadCalculatorSettings)value.SpreadCalculatorSettings,
                cashFlowSettings: (Entities.ProjectAggregate.CashFlowSettings)value.CashFlowSettings,
                projectCurrencySettings: (Entities.ProjectAggregate.ProjectCurrencySettings)value.ProjectCurrencySettings,
                projectUserColumns: (Entities.ProjectAggregate.ProjectUserColumns)value.ProjectUserColumns,
                projectFormatting: (Entities.ProjectAggregate.ProjectFormatting)value.ProjectFormatting,
                marginSettings: (Entities.ProjectAggregate.MarginSettings)value.MarginSettings,
                workflowOptions: (Entities.ProjectAggregate.WorkflowOptions)value.WorkflowOptions,
                provisionalSumValuesAreInclusiveOfTax: value.ProvisionalSumValuesAreInclusiveOfTax,
                salesTaxName: value.SalesTaxName,
                salesTaxRate: value.SalesTaxRate,
                lockId: value.LockId,
                summaryLockId: value.SummaryLockId,
                calculateResourceUnitsPerUnit: value.CalculateResourceUnitsPerUnit,
                isLocked: value.IsLocked,
                folderId: value.FolderId,
                tenderNumber: value.TenderNumber,
                passwordHash: value.PasswordHash,
                accessToken: value.AccessToken,
                linkedProjects: value.LinkedProjects,
                projectReferenceCode: value.ProjectReferenceCode,
                calculateUnfinishedTotals: value.CalculateUnfinishedTotals,
                submissionDueDate: value.SubmissionDueDate,
                submittedDate: value.SubmittedDate,
                projectMessageSettings: (Entities.ProjectAggregate.ProjectMessageSettings)value.ProjectMessageSettings,
                enforceUppercaseResourceNames: value.EnforceUppercaseResourceNames,
                isArchived: value.IsArchived,
                resourceLastModifiedAgeLimits: value.ResourceLastModifiedAgeLimit?.ToDictionaryWithCapacity(i => i.Key, i => i.Value) ?? new Dictionary<ResourceType, int?>(),
                allowReadOnlyAccess: value.AllowReadOnlyAccess)
                    { Id = value.Id, Version = value.Version};
        }
    }
}
