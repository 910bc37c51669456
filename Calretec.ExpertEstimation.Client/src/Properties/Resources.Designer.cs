namespace Calretec.ExpertEstimation.Client.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Resources.resx holds the client's user-facing texts, one for each key name.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calretec.ExpertEstimation.Client.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AllItemsLockedErrorMessage {
            get {
                return ResourceManager.GetString("AllItemsLockedErrorMessage", resourceCulture);
            }
        }
        
        public static string AtLeastTwoSpreadsheetsMustExistToSubstitute {
            get {
                return ResourceManager.GetString("AtLeastTwoSpreadsheetsMustExistToSubstitute", resourceCulture);
            }
        }
        
        public static string AutoCreateResource {
            get {
                return ResourceManager.GetString("AutoCreateResource", resourceCulture);
            }
        }
        
        public static string AutoCreateResourceWithCostEstimate {
            get {
                return ResourceManager.GetString("AutoCreateResourceWithCostEstimate", resourceCulture);
            }
        }
        
        public static string BulkResourceRenameToUpper {
            get {
                return ResourceManager.GetString("BulkResourceRenameToUpper", resourceCulture);
            }
        }
        
        public static string CantEditQuestionDefinesGroupResourceState {
            get {
                return ResourceManager.GetString("CantEditQuestionDefinesGroupResourceState", resourceCulture);
            }
        }
        
        public static string CantEditQuestionDefinesScheduleItemState {
            get {
                return ResourceManager.GetString("CantEditQuestionDefinesScheduleItemState", resourceCulture);
            }
        }
        
        public static string CanOnlyViewActivitiesForOneScenario {
            get {
                return ResourceManager.GetString("CanOnlyViewActivitiesForOneScenario", resourceCulture);
            }
        }
        
        public static string CanOnlyViewScenarioOptionsForOneScenario {
            get {
                return ResourceManager.GetString("CanOnlyViewScenarioOptionsForOneScenario", resourceCulture);
            }
        }
        
        public static string CannotAddElementUnderAllResourcesErrorMessage {
            get {
                return ResourceManager.GetString("CannotAddElementUnderAllResourcesErrorMessage", resourceCulture);
            }
        }
        
        public static string CannotEditMultipleResourcesErrorMessage {
            get {
                return ResourceManager.GetString("CannotEditMultipleResourcesErrorMessage", resourceCulture);
            }
        }
        
        public static string CannotRemovePasswordWhileEditing {
            get {
                return ResourceManager.GetString("CannotRemovePasswordWhileEditing", resourceCulture);
            }
        }
        
        public static string CannotRemovePasswordWithOtherClientsStillConnectedToProjectFormattedMessage {
            get {
                return ResourceManager.GetString("CannotRemovePasswordWithOtherClientsStillConnectedToProjectFormattedMessage", resourceCulture);
            }
        }
        
        public static string CannotViewActivitiesScenario {
            get {
                return ResourceManager.GetString("CannotViewActivitiesScenario", resourceCulture);
            }
        }
        
        public static string CantChangeStateLockedParent {
            get {
                return ResourceManager.GetString("CantChangeStateLockedParent", resourceCulture);
            }
        }
        
        public static string CantChangeStateUnknownParent {
            get {
                return ResourceManager.GetString("CantChangeStateUnknownParent", resourceCulture);
            }
        }
        
        public static string CantLockProjectWhileEditing {
            get {
                return ResourceManager.GetString("CantLockProjectWhileEditing", resourceCulture);
            }
        }
        
        public static string CantModifyToDoListWhileEditing {
            get {
                return ResourceManager.GetString("CantModifyToDoListWhileEditing", resourceCulture);
            }
        }
        
        public static string CantRemoveLineOne {
            get {
                return ResourceManager.GetString("CantRemoveLineOne", resourceCulture);
            }
        }
        
        public static string CantRemovePenaltyRateClassificationsWhileEditing {
            get {
                return ResourceManager.GetString("CantRemovePenaltyRateClassificationsWhileEditing", resourceCulture);
            }
        }
        
        public static string Codes {
            get {
                return ResourceManager.GetString("Codes", resourceCulture);
            }
        }
        
        public static string CodesCantDeleteMisalloc {
            get {
                return ResourceManager.GetString("CodesCantDeleteMisalloc", resourceCulture);
            }
        }
        
        public static string CodesCantDeleteRoot {
            get {
                return ResourceManager.GetString("CodesCantDeleteRoot", resourceCulture);
            }
        }
        
        public static string CostEstimateCheckActionPreventionMessage {
            get {
                return ResourceManager.GetString("CostEstimateCheckActionPreventionMessage", resourceCulture);
            }
        }
        
        public static string CostEstimateFinishedActionPreventionMessage {
            get {
                return ResourceManager.GetString("CostEstimateFinishedActionPreventionMessage", resourceCulture);
            }
        }
        
        public static string CustomColumnNameFormatString {
            get {
                return ResourceManager.GetString("CustomColumnNameFormatString", resourceCulture);
            }
        }
        
        public static string DirectCostSchedule {
            get {
                return ResourceManager.GetString("DirectCostSchedule", resourceCulture);
            }
        }
        
        public static string EditingNotSupportByEditionError {
            get {
                return ResourceManager.GetString("EditingNotSupportByEditionError", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ExportToCoinsDialogMessage {
            get {
                return ResourceManager.GetString("ExportToCoinsDialogMessage", resourceCulture);
            }
        }
        
        public static string ExportToExpertProjectDialogMessage {
            get {
                return ResourceManager.GetString("ExportToExpertProjectDialogMessage", resourceCulture);
            }
        }
        
        public static string ExportToJobpacDialogMessage {
            get {
                return ResourceManager.GetString("ExportToJobpacDialogMessage", resourceCulture);
            }
        }
        
        public static string ImportProject {
            get {
                return ResourceManager.GetString("ImportProject", resourceCulture);
            }
        }
        
        public static string ImportProjectErrorFileNotFound {
            get {
                return ResourceManager.GetString("ImportProjectErrorFileNotFound", resourceCulture);
            }
        }
        
        public static string IncludeSavePointsInNewProjectMessage {
            get {
                return ResourceManager.GetString("IncludeSavePointsInNewProjectMessage", resourceCulture);
            }
        }
        
        public static string IncludeSavePointsInNewProjectTitleMessage {
            get {
                return ResourceManager.GetString("IncludeSavePointsInNewProjectTitleMessage", resourceCulture);
            }
        }
        
        public static string Income {
            get {
                return ResourceManager.GetString("Income", resourceCulture);
            }
        }
        
        public static string ItemDoesntHaveAResourceErrorMessage {
            get {
                return ResourceManager.GetString("ItemDoesntHaveAResourceErrorMessage", resourceCulture);
            }
        }
        
        public static string LinkedProjectPasswordIncorrectErrorMessage {
            get {
                return ResourceManager.GetString("LinkedProjectPasswordIncorrectErrorMessage", resourceCulture);
            }
        }
        
        public static string LoadingCostScheduleItemMessage {
            get {
                return ResourceManager.GetString("LoadingCostScheduleItemMessage", resourceCulture);
            }
        }
        
        public static string MaximumNoteSizePassedFormattedString {
            get {
                return ResourceManager.GetString("MaximumNoteSizePassedFormattedString", resourceCulture);
            }
        }
        
        public static string NameNotUniqueError {
            get {
                return ResourceManager.GetString("NameNotUniqueError", resourceCulture);
            }
        }
        
        public static string NavigateToSubcontractorComparison {
            get {
                return ResourceManager.GetString("NavigateToSubcontractorComparison", resourceCulture);
            }
        }
        
        public static string NoItemSelectedErrorMessage {
            get {
                return ResourceManager.GetString("NoItemSelectedErrorMessage", resourceCulture);
            }
        }
        
        public static string NoPasswordSet {
            get {
                return ResourceManager.GetString("NoPasswordSet", resourceCulture);
            }
        }
        
        public static string NoPenaltyRateClassificationsSelected {
            get {
                return ResourceManager.GetString("NoPenaltyRateClassificationsSelected", resourceCulture);
            }
        }
        
        public static string NoProjectSavePointsSelected {
            get {
                return ResourceManager.GetString("NoProjectSavePointsSelected", resourceCulture);
            }
        }
        
        public static string NoResourceLinkedOutOfSyncMessage {
            get {
                return ResourceManager.GetString("NoResourceLinkedOutOfSyncMessage", resourceCulture);
            }
        }
        
        public static string NoResourceLinkedToSpreadsheetNameCellMessage {
            get {
                return ResourceManager.GetString("NoResourceLinkedToSpreadsheetNameCellMessage", resourceCulture);
            }
        }
        
        public static string NoSelectedItemRequiresSyncErrorMessage {
            get {
                return ResourceManager.GetString("NoSelectedItemRequiresSyncErrorMessage", resourceCulture);
            }
        }
        
        public static string NoSelectedNoteId {
            get {
                return ResourceManager.GetString("NoSelectedNoteId", resourceCulture);
            }
        }
        
        public static string NoToDoListItemsSelected {
            get {
                return ResourceManager.GetString("NoToDoListItemsSelected", resourceCulture);
            }
        }
        
        public static string OnlyOneSavePointSelectedForCreatingNewProject {
            get {
                return ResourceManager.GetString("OnlyOneSavePointSelectedForCreatingNewProject", resourceCulture);
            }
        }
        
        public static string OpenNewProjectMessage {
            get {
                return ResourceManager.GetString("OpenNewProjectMessage", resourceCulture);
            }
        }
        
        public static string OpenNewProjectTitleMessage {
            get {
                return ResourceManager.GetString("OpenNewProjectTitleMessage", resourceCulture);
            }
        }
        
        public static string OverheadCostSchedule {
            get {
                return ResourceManager.GetString("OverheadCostSchedule", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string PasswordSuccessfullyRemovedMessage {
            get {
                return ResourceManager.GetString("PasswordSuccessfullyRemovedMessage", resourceCulture);
            }
        }
        
        public static string PrivilegeDisallowedError {
            get {
                return ResourceManager.GetString("PrivilegeDisallowedError", resourceCulture);
            }
        }
        
        public static string ProjectCreateFailedFromSavePointTitle {
            get {
                return ResourceManager.GetString("ProjectCreateFailedFromSavePointTitle", resourceCulture);
            }
        }
        
        public static string ProjectCreatedFromSavePointMessage {
            get {
                return ResourceManager.GetString("ProjectCreatedFromSavePointMessage", resourceCulture);
            }
        }
        
        public static string ProjectCreatedFromSavePointTitle {
            get {
                return ResourceManager.GetString("ProjectCreatedFromSavePointTitle", resourceCulture);
            }
        }
        
        public static string ProjectLocked {
            get {
                return ResourceManager.GetString("ProjectLocked", resourceCulture);
            }
        }
        
        public static string ProjectNoteLockedError {
            get {
                return ResourceManager.GetString("ProjectNoteLockedError", resourceCulture);
            }
        }
        
        public static string ProjectNotes {
            get {
                return ResourceManager.GetString("ProjectNotes", resourceCulture);
            }
        }
        
        public static string PromptOnCloseMessage {
            get {
                return ResourceManager.GetString("PromptOnCloseMessage", resourceCulture);
            }
        }
        
        public static string PromptOnCloseTitle {
            get {
                return ResourceManager.GetString("PromptOnCloseTitle", resourceCulture);
            }
        }
        
        public static string QuotationComparisonQuoterRfQPasteDisplayName {
            get {
                return ResourceManager.GetString("QuotationComparisonQuoterRfQPasteDisplayName", resourceCulture);
            }
        }
        
        public static string QuotationComparisonQuoterRfQPasteFunctionName {
            get {
                return ResourceManager.GetString("QuotationComparisonQuoterRfQPasteFunctionName", resourceCulture);
            }
        }
        
        public static string QuotationComparisonQuoterRfQPasteHeaderText {
            get {
                return ResourceManager.GetString("QuotationComparisonQuoterRfQPasteHeaderText", resourceCulture);
            }
        }
        
        public static string QuotationComparisonRfQPasteExplanationText {
            get {
                return ResourceManager.GetString("QuotationComparisonRfQPasteExplanationText", resourceCulture);
            }
        }
        
        public static string ResourceAlreadyInState {
            get {
                return ResourceManager.GetString("ResourceAlreadyInState", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveChangesDisallowed {
            get {
                return ResourceManager.GetString("SaveChangesDisallowed", resourceCulture);
            }
        }
        
        public static string SaveChangesQuestionForNotes {
            get {
                return ResourceManager.GetString("SaveChangesQuestionForNotes", resourceCulture);
            }
        }
        
        public static string SaveChangesQuestionForToDo {
            get {
                return ResourceManager.GetString("SaveChangesQuestionForToDo", resourceCulture);
            }
        }
        
        public static string SavePointAnalysisColumnFrameworkNameFormat {
            get {
                return ResourceManager.GetString("SavePointAnalysisColumnFrameworkNameFormat", resourceCulture);
            }
        }
        
        public static string SavePointsNoPrivilegeCreateProjectInFolder {
            get {
                return ResourceManager.GetString("SavePointsNoPrivilegeCreateProjectInFolder", resourceCulture);
            }
        }
        
        public static string ScheduleItemAlreadyInState {
            get {
                return ResourceManager.GetString("ScheduleItemAlreadyInState", resourceCulture);
            }
        }
        
        public static string SearchResultCurrentWindow {
            get {
                return ResourceManager.GetString("SearchResultCurrentWindow", resourceCulture);
            }
        }
        
        public static string SearchResultNewWindow {
            get {
                return ResourceManager.GetString("SearchResultNewWindow", resourceCulture);
            }
        }
        
        public static string SelectExportDestinationMessage {
            get {
                return ResourceManager.GetString("SelectExportDestinationMessage", resourceCulture);
            }
        }
        
        public static string SelectImportDestinationMessage {
            get {
                return ResourceManager.GetString("SelectImportDestinationMessage", resourceCulture);
            }
        }
        
        public static string SelectedSavePointNoProjectBackup {
            get {
                return ResourceManager.GetString("SelectedSavePointNoProjectBackup", resourceCulture);
            }
        }
        
        public static string SpecificCostScheduleSpreadAllocationHeader {
            get {
                return ResourceManager.GetString("SpecificCostScheduleSpreadAllocationHeader", resourceCulture);
            }
        }
        
        public static string SpreadsheetSubstitution {
            get {
                return ResourceManager.GetString("SpreadsheetSubstitution", resourceCulture);
            }
        }
        
        public static string SpreadsheetSubstitutionServerErrorMessage {
            get {
                return ResourceManager.GetString("SpreadsheetSubstitutionServerErrorMessage", resourceCulture);
            }
        }
        
        public static string SubstituteSpreadsheet {
            get {
                return ResourceManager.GetString("SubstituteSpreadsheet", resourceCulture);
            }
        }
        
        public static string Sync {
            get {
                return ResourceManager.GetString("Sync", resourceCulture);
            }
        }
        
        public static string SyncItems {
            get {
                return ResourceManager.GetString("SyncItems", resourceCulture);
            }
        }
        
        public static string SyncSpreadsheetLinksSuccessMessage {
            get {
                return ResourceManager.GetString("SyncSpreadsheetLinksSuccessMessage", resourceCulture);
            }
        }
        
        public static string TakeOffSetEditError {
            get {
                return ResourceManager.GetString("TakeOffSetEditError", resourceCulture);
            }
        }
        
        public static string TakeOffSetHeading {
            get {
                return ResourceManager.GetString("TakeOffSetHeading", resourceCulture);
            }
        }
        
        public static string ThereAreNoSpreadsheetsAvailableMessage {
            get {
                return ResourceManager.GetString("ThereAreNoSpreadsheetsAvailableMessage", resourceCulture);
            }
        }
        
        public static string ToDoList {
            get {
                return ResourceManager.GetString("ToDoList", resourceCulture);
            }
        }
        
        public static string ToDoListPasteOnlyAvailableWhileEditing {
            get {
                return ResourceManager.GetString("ToDoListPasteOnlyAvailableWhileEditing", resourceCulture);
            }
        }
        
        public static string UnableSaveInvalidDataAlert {
            get {
                return ResourceManager.GetString("UnableSaveInvalidDataAlert", resourceCulture);
            }
        }
        
        public static string UnableToEditLockedItemAlert {
            get {
                return ResourceManager.GetString("UnableToEditLockedItemAlert", resourceCulture);
            }
        }
        
        public static string UnbalancedAdvancedDeferredIncomeWarningStart {
            get {
                return ResourceManager.GetString("UnbalancedAdvancedDeferredIncomeWarningStart", resourceCulture);
            }
        }
        
        public static string UpdateFormattedExplanation {
            get {
                return ResourceManager.GetString("UpdateFormattedExplanation", resourceCulture);
            }
        }
        
        public static string ValidationFailureHeading {
            get {
                return ResourceManager.GetString("ValidationFailureHeading", resourceCulture);
            }
        }
        
        public static string AdvancedDeferredCosts {
            get {
                return ResourceManager.GetString("AdvancedDeferredCosts", resourceCulture);
            }
        }
        
        public static string AdvancedDeferredIncome {
            get {
                return ResourceManager.GetString("AdvancedDeferredIncome", resourceCulture);
            }
        }
        
        public static string BalancedAdvancedDeferredCostsWarning {
            get {
                return ResourceManager.GetString("BalancedAdvancedDeferredCostsWarning", resourceCulture);
            }
        }
        
        public static string BalancedAdvancedDeferredIncomeWarning {
            get {
                return ResourceManager.GetString("BalancedAdvancedDeferredIncomeWarning", resourceCulture);
            }
        }
        
        public static string UnbalancedAdvancedDeferredCostsWarningStart {
            get {
                return ResourceManager.GetString("UnbalancedAdvancedDeferredCostsWarningStart", resourceCulture);
            }
        }
        
        public static string Surplus {
            get {
                return ResourceManager.GetString("Surplus", resourceCulture);
            }
        }
        
        public static string Deficit {
            get {
                return ResourceManager.GetString("Deficit", resourceCulture);
            }
        }
        
        public static string NameRequiredError {
            get {
                return ResourceManager.GetString("NameRequiredError", resourceCulture);
            }
        }
        
        public static string ProjectOptionsProjectDisplayDecimalsHeader {
            get {
                return ResourceManager.GetString("ProjectOptionsProjectDisplayDecimalsHeader", resourceCulture);
            }
        }
        
        public static string ProjectOptionsProjectDisplayDecimalsDescription {
            get {
                return ResourceManager.GetString("ProjectOptionsProjectDisplayDecimalsDescription", resourceCulture);
            }
        }
        
        public static string AllResourcesFolderName {
            get {
                return ResourceManager.GetString("AllResourcesFolderName", resourceCulture);
            }
        }
    }
}
