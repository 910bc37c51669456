/*
 * Root record of a whole project export, tying together every nested export model: cost and
 * resource schedules, margins, currencies, matrices, metrics, attachments, notes, and many
 * project-level flags and texts. The constructor fills most nested members with empty objects or
 * zero-length arrays, so building code can populate them without null checks. It also stamps
 * Version from the ExportModelVersion attribute on the class through GetCurrentModelVersion.
 * Because Version travels with the data as a DataMember, a reader can compare a stored file's
 * number against the current one. The members are plain properties with no validation.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// Single source of the model version: the constructor and GetCurrentModelVersion both read
    /// this value through reflection, so changing the number here changes what every newly built
    /// export records in Version.
    /// </summary>
    [ExportModelVersion(85)]
    [DataContract(Name = "Project", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class ProjectExportModel
    {
        /// <summary>
        /// Created by its initializer rather than by the constructor body, so it starts empty; each
        /// resource type maps to a nullable int, letting a type carry no limit.
        /// </summary>
        [DataMember]
        public Dictionary<ResourceType, int?> ResourceRateLastChangedAgeLimits { get; set; } =
            new Dictionary<ResourceType, int?>();

        /// <summary>
        /// Gives nested settings fresh empty objects and gives list members zero-length arrays.
        /// ProjectFormatting, LinkProjectInfos, ProjectSavePoints, SecurityConfiguration and
        /// ArchivedData are not set here and stay null, as do all strings. If
        /// DataContractSerializer reads an instance back, it does not run this constructor, so
        /// members absent from the data stay null rather than taking these defaults.
        /// </summary>
        public ProjectExportModel()
        {
            // Set explicitly to Standard, so a new export does not depend on which member of the
            // enum has the value zero.
            ProjectType = ProjectType.Standard;
            DirectCostSchedule = new CostScheduleExportModel();
            OverheadCostSchedule = new CostScheduleExportModel();
            ResourceSchedule = new ResourceScheduleExportModel();
            ResourceCalculationTemplates = new ResourceCalculationTemplateListExportModel();
            Margin = new MarginExportModel();
            SpreadOptions = new SpreadOptionsExportModel();
            CashFlowSettings = new CashFlowSettingsExportModel();
            ProjectCurrencySettings = new ProjectCurrencySettingsExportModel();
            ProjectUserDefinedColumns = new ProjectUserDefinedColumnsExportModel();
            SpreadGroupList = new SpreadGroupListExportModel();
            GlobalDefines = new GlobalDefineListExportModel();
            Policies = new ProjectPolicyExportModel[0];
            Matrices = new MatrixExportModel[0];
            CodeSets = new CodeSetExportModel[0];
            TakeOffSets = new TakeOffSetExportModel[0];
            CashFlowScenarios = new CashFlowScenarioExportModel[0];
            // Array.Empty returns a shared zero-length instance, while the other arrays here are
            // new zero-length arrays; both behave the same for enumeration and Length.
            this.QuotationComparisons = Array.Empty<QuotationComparisonExportModel>();
            MarginSettings = new MarginSettingsExportModel();
            ProjectAttachments = new ProjectAttachmentExportModel[0];
            SubcontractorComparisons = new SubcontractorComparisonExportModel[0];
            Metrics = new MetricExportModel[0];
            TodoList = new TodoListExportModel();
            ProjectNote = new ProjectNoteExportModel();
            ItemNotes = new ItemNotesExportModel();
            ProjectMessageSettings = new ProjectMessageSettingsExportModel();
            WorkflowOptions = new WorkflowOptionsExportModel();

            // Runs last and reads the class attribute. For example, with the attribute at 85 every
            // new instance starts with Version = 85, while a deserialized one keeps whatever
            // number its data held.
            Version = ProjectExportModel.GetCurrentModelVersion();
        }

        /// <summary>
        /// Looks up ExportModelVersionAttribute on this type only, not on base types, because
        /// inherit is false, and returns its Version. Without the attribute, GetCustomAttribute
        /// returns null and the property access throws NullReferenceException.
        /// </summary>
        public static int GetCurrentModelVersion()
        {
            return typeof(ProjectExportModel)
                .GetCustomAttribute<ExportModelVersionAttribute>(false)
                .Version;
        }

        [DataMember]
        public Guid? Id { get; set; }

        [DataMember]
        public decimal? ProjectTotal { get; set; }

        /// <summary>
        /// Written by the constructor from the class attribute; after saved data is read in, it
        /// holds the version that data was written with.
        /// </summary>
        [DataMember]
        public int Version { get; set; }

        [DataMember]
        public ProjectType ProjectType { get; set; }

        [DataMember]
        public ProjectStatus ProjectStatus { get; set; }

        [DataMember]
        public ProjectProductType ProjectProductType { get; set; }

        [DataMember]
        public bool IsProjectLocked { get; set; }

        [DataMember]
        public string PasswordHash { get; set; }

        [DataMember]
        public Guid AccessToken { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ProjectNameForReporting { get; set; }

        [DataMember]
        public string FolderPath { get; set; }

        [DataMember]
        public string Client { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string TenderNumber { get; set; }

        [DataMember]
        public string ProjectReferenceCode { get; set; }

        [DataMember]
        public WorkflowOptionsExportModel WorkflowOptions { get; set; }

        [DataMember]
        public CostScheduleExportModel DirectCostSchedule { get; set; }

        [DataMember]
        public CostScheduleExportModel OverheadCostSchedule { get; set; }

        [DataMember]
        public ResourceScheduleExportModel ResourceSchedule { get; set; }

        [DataMember]
        public ResourceCalculationTemplateListExportModel ResourceCalculationTemplates { get; set; }

        [DataMember]
        public MarginExportModel Margin { get; set; }

        [DataMember]
        public SpreadOptionsExportModel SpreadOptions { get; set; }

        [DataMember]
        public CashFlowSettingsExportModel CashFlowSettings { get; set; }

        [DataMember]
        public ProjectCurrencySettingsExportModel ProjectCurrencySettings { get; set; }

        [DataMember]
        public ProjectUserDefinedColumnsExportModel ProjectUserDefinedColumns { get; set; }

        [DataMember]
        public ProjectFormattingExportModel ProjectFormatting { get; set; }

        [DataMember]
        public GlobalDefineListExportModel GlobalDefines { get; set; }

        [DataMember]
        public SpreadGroupListExportModel SpreadGroupList { get; set; }

        [DataMember]
        public MarginSettingsExportModel MarginSettings { get; set; }

        [DataMember]
        public ProjectMessageSettingsExportModel ProjectMessageSettings { get; set; }

        [DataMember]
        public bool ProvisionalSumValuesAreInclusiveOfTax { get; set; }

        [DataMember]
        public decimal SalesTaxRate { get; set; }

        [DataMember]
        public string SalesTaxName { get; set; }

        [DataMember]
        public ProjectNoteExportModel ProjectNote { get; set; }

        [DataMember]
        public string OpeningNote { get; set; }

        [DataMember]
        public bool HasOpeningNote { get; set; }

        [DataMember]
        public string TermsAndConditions { get; set; }

        [DataMember]
        public string OtherResourceTypeTitle { get; set; }

        [DataMember]
        public bool EnforceUppercaseResourceNames { get; set; }

        [DataMember]
        public string SummaryResource { get; set; }

        /// <summary>
        /// Maps one Guid to another; the constructor leaves it null, so readers must handle a
        /// missing dictionary.
        /// </summary>
        [DataMember]
        public Dictionary<Guid, Guid> LinkProjectInfos { get; set; }

        [DataMember]
        public ProjectPolicyExportModel[] Policies { get; set; }

        [DataMember]
        public MatrixExportModel[] Matrices { get; set; }

        [DataMember]
        public CodeSetExportModel[] CodeSets { get; set; }

        [DataMember]
        public TakeOffSetExportModel[] TakeOffSets { get; set; }

        [DataMember]
        public CashFlowScenarioExportModel[] CashFlowScenarios { get; set; }

        [DataMember]
        public QuotationComparisonExportModel[] QuotationComparisons { get; set; }

        [DataMember]
        public ProjectAttachmentExportModel[] ProjectAttachments { get; set; }

        [DataMember]
        public ProjectSavePointsExportModel ProjectSavePoints { get; set; }

        [DataMember]
        public SubcontractorComparisonExportModel[] SubcontractorComparisons { get; set; }

        [DataMember]
        public MetricExportModel[] Metrics { get; set; }

        [DataMember]
        public TodoListExportModel TodoList { get; set; }

        [DataMember]
        public DateTimeOffset? Created { get; set; }

        [DataMember]
        public bool ErrorOnMultiMatrixItemAssignment { get; set; }

        [DataMember]
        public bool CalculateResourceUnitsPerUnit { get; set; }

        /// <summary>
        /// Non-nullable, unlike Created, SubmissionDueDate and SubmittedDate, so it always holds a
        /// value, which is default(DateTimeOffset) when never set.
        /// </summary>
        [DataMember]
        public DateTimeOffset LastModifiedDate { get; set; }

        [DataMember]
        public ItemNotesExportModel ItemNotes { get; set; }

        [DataMember]
        public bool CalculateUnfinishedTotals { get; set; }

        [DataMember]
        public DateTimeOffset? SubmissionDueDate { get; set; }

        [DataMember]
        public DateTimeOffset? SubmittedDate { get; set; }

        [DataMember]
        public ProjectSecurityConfigurationExportModel SecurityConfiguration { get; set; }

        [DataMember]
        public bool IsArchived { get; set; }

        /// <summary>
        /// Raw bytes with no default; it sits beside IsArchived, but nothing here ties the two
        /// values together.
        /// </summary>
        [DataMember]
        public byte[] ArchivedData { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public bool AllowReadOnlyAccess { get; set; }
    }
}
