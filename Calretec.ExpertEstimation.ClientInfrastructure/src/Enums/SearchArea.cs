/*
 * Lists the areas of the estimating client that a search can be aimed at, and gives each member a
 * display label through System.ComponentModel's Description attribute. Labels of the form "Area -
 * Part" mark a part inside a broader area, such as the cost estimates of a schedule or the managed
 * defines of those estimates. The first 25 members are numbered implicitly, the middle run
 * explicitly from 25 to 61, and the last five implicitly again, so each member's integer value
 * depends on either its position or its written number.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums
{
    /// <summary>
    /// Members 0 to 24 take implicit values in declaration order, so inserting or reordering
    /// anything above SubcontractorComparisons renumbers every member before it.
    /// </summary>
    [Flags]
    public enum SearchArea
    {
        /// <summary>
        /// CurrentWindow is value 0, which is also the enum's default value.
        /// </summary>
        [Description("Current Window")]
        CurrentWindow,
        /// <summary>
        /// DirectCosts is 1, and the next two members, 2 and 3, narrow the direct cost schedule to
        /// its cost estimates and then to their managed defines.
        /// </summary>
        [Description("Direct Cost Schedule")]
        DirectCosts,
        [Description("Direct Cost Schedule - Cost Estimates")]
        DirectCostCostEstimates,
        [Description("Direct Cost Schedule - Cost Estimates - Managed Defines")]
        DirectCostEstimateManagedDefines,
        /// <summary>
        /// The overhead cost schedule repeats the direct schedule's three-step layout and takes 4
        /// to 6.
        /// </summary>
        [Description("Overhead Cost Schedule")]
        OverheadCosts,
        [Description("Overhead Cost Schedule - Cost Estimates")]
        OverheadCostCostEstimates,
        [Description("Overhead Cost Schedule - Cost Estimates - Managed Defines")]
        OverheadCostEstimateManagedDefines,        
        /// <summary>
        /// Resources is 7 and ResourceCalculationTemplates is 8, but the calculation sheet parts of
        /// those templates come much later, at 41 to 43.
        /// </summary>
        [Description("Resource Explorer")]
        Resources,
        [Description("Resource Calculation Templates")]
        ResourceCalculationTemplates,
        /// <summary>
        /// The group resource areas, 9 and 10, have only cost estimates and managed defines, with
        /// no list area of their own.
        /// </summary>
        [Description("Group Resource - Cost Estimates")]
        GroupResourceCostEstimate,
        [Description("Group Resource - Cost Estimates - Managed Defines")]
        GroupResourceCostEstimateManagedDefines,
        [Description("Global Defines")]
        GlobalDefines,
        [Description("Take Off Sets")]
        TakeOffSets,
        [Description("Take Off Sets - Calculation Sheets")]
        TakeOffCalculationSheets,
        [Description("To Do List")]
        ToDoList,
        /// <summary>
        /// The quotation comparison areas run from 15 to 18, while its quote details entry is
        /// QuotationComparisonQuote at 31.
        /// </summary>
        [Description("Quotation Comparisons")]
        QuotationComparisons,
        [Description("Quotation Comparison - Details")]
        QuotationComparisonDetails,
        [Description("Quotation Comparison - Independent Cost Estimates")]
        QuotationComparisonIndependentCostEstimates,
        [Description("Quotation Comparison - Independent Cost Estimates - Managed Defines")]
        QuotationComparisonIndependentCostEstimateManagedDefines,
        /// <summary>
        /// The four subcontractor comparison parts, 19 to 22, come before the
        /// SubcontractorComparisons list itself, which is 25.
        /// </summary>
        [Description("Subcontractor Comparison - Independent Cost Estimates")]
        SubcontractorComparisonIndependentCostEstimate,
        [Description("Subcontractor Comparison - Independent Cost Estimates - Managed Defines")]
        SubcontractorComparisonIndependentCostEstimatesManagedDefines,
        [Description("Subcontractor Comparison - Item Cost Estimates")]
        SubcontractorComparisonItemCostEstimate,
        [Description("Subcontractor Comparison - Item Cost Estimates - Managed Defines")]
        SubcontractorComparisonItemCostEstimateManagedDefines,
        /// <summary>
        /// The matrix cost estimate template parts are 23 and 24, while the template list is
        /// MatrixCostEstimateTemplate at 40.
        /// </summary>
        [Description("Matrix Cost Estimate Template - Cost Estimates")]
        MatrixCostEstimateTemplateCostEstimate,
        [Description("Matrix Cost Estimate Template - Cost Estimates - Managed Defines")]
        MatrixCostEstimateTemplateManagedDefines,
        /// <summary>
        /// Explicit numbering picks up exactly where the implicit run ends
        /// (MatrixCostEstimateTemplateManagedDefines is 24), so no value is skipped or repeated.
        /// </summary>
        [Description("Subcontractor Comparisons")]
        SubcontractorComparisons = 25,
        [Description("Subcontractor Comparison - Details")]
        SubcontractorComparisonDetails = 26,
        [Description("Spread Groups")]
        SpreadGroups = 27,
        [Description("Code Sets")]
        CodeSets = 28,
        [Description("Code Set - Codes")]
        Codes = 29,
        /// <summary>
        /// Cash flow entries are spread out: scenarios and activities are 30 and 32, quantities
        /// over time are 33 and 34, and the scenario options are 59 and 60.
        /// </summary>
        [Description("Cash Flow Scenarios")]
        CashFlowScenarios = 30,
        [Description("Quotation Comparison - Quote Details")]
        QuotationComparisonQuote = 31,
        [Description("Cash Flow Scenarios - Activities")]
        CashFlowActivities = 32,
        [Description("Cash Flow Scenarios - Quantities Over Time - Direct Costs")]
        CashFlowQuantitiesOverTimeDirectCosts = 33,
        [Description("Cash Flow Scenarios - Quantities Over Time - Overhead Costs")]
        CashFlowQuantitiesOverTimeOverheadCosts = 34,
        [Description("Project SavePoints")]
        SavePoints = 35,
        /// <summary>
        /// Matrices is the only member without a Description attribute.
        /// </summary>
        Matrices = 36,
        /// <summary>
        /// MatrixItems, MatrixDefines and MatrixAttributes, 37 to 39, have standalone labels rather
        /// than "Area - Part" labels under Matrices.
        /// </summary>
        [Description("Matrix Items")]
        MatrixItems = 37,
        [Description("Matrix Defines")]
        MatrixDefines = 38,
        [Description("Matrix Attributes")]
        MatrixAttributes = 39,
        [Description("Matrix Cost Estimate Templates")]
        MatrixCostEstimateTemplate = 40,
        [Description("Resource Calculation Template - Calculation Sheet")]
        ResourceCalculationTemplateCalculationSheet = 41,
        [Description("Resource Calculation Template - Calculation Sheet - Managed Defines")]
        ResourceCalculationTemplateCalculationSheetManagedDefines = 42,
        [Description("Resource Calculation Template - Penalty Rate Classifications")]
        ResourceCalculationTemplatePenaltyRateClassifications = 43,
        [Description("Spread Nominations")]
        SpreadNominations = 44,
        /// <summary>
        /// ProjectNote (45) is labelled "Project Note", and ProjectNotes at the end is labelled
        /// "Project Notes", so they are separate members with different values.
        /// </summary>
        [Description("Project Note")]
        ProjectNote = 45,
        [Description("Project Properties - Opening Note")]
        ProjectPropertiesOpeningNote = 46,
        [Description("Project Properties - Terms and Conditions")]
        ProjectPropertiesTermsAndConditions = 47,
        [Description("Project Properties - Cash Flow Calendar")]
        ProjectPropertiesCashFlowCalendar = 48,
        [Description("Project Properties - User Defined Columns")]
        ProjectPropertiesUserColumns = 49,
        /// <summary>
        /// The three question defines areas, 50 to 52, sit apart from the cost estimate and managed
        /// defines entries of the same schedules, so grouping by schedule cannot rely on adjacent
        /// values.
        /// </summary>
        [Description("Direct Cost Schedule - Cost Estimates - Question Defines")]
        DirectCostCostEstimatesQuestionDefines = 50,
        [Description("Overhead Cost Schedule - Cost Estimates - Question Defines")]
        OverheadCostCostEstimatesQuestionDefines = 51,
        [Description("Group Resource - Cost Estimates - Question Defines")]
        GroupResourceCostEstimatesQuestionDefines = 52,
        /// <summary>
        /// The project summary adjustments take 53 to 55, in the order premargin, risk and
        /// opportunities, postmargin.
        /// </summary>
        [Description("Project Summary - Premargin Adjustments")]
        ProjectSummaryPremarginAdjustments = 53,
        [Description("Project Summary - Risk and Opportunities")]
        ProjectSummaryRiskAndOpportunities = 54,
        [Description("Project Summary - Postmargin Adjustments")]
        ProjectSummaryPostmarginAdjustments = 55,
        /// <summary>
        /// The item notes for the two cost schedules are 56 and 57.
        /// </summary>
        [Description("Direct Cost Schedule - Item Note")]
        DirectCostScheduleItemNote = 56,
        [Description("Overhead Cost Schedule - Item Note")]
        OverheadCostScheduleItemNote = 57,
        [Description("Project Properties - Project Details")]
        ProjectPropertiesProjectDetails = 58,
        [Description("Cash Flow Scenario Options - Advanced/Deferred Costs")]
        CashFlowScenarioOptionsAdvancedDeferredCosts = 59,
        [Description("Cash Flow Scenario Options - Advanced/Deferred Income")]
        CashFlowScenarioOptionsAdvancedDeferredIncome = 60,
        /// <summary>
        /// SelectAll is marked as a custom combo box option rather than an ordinary search area.
        /// </summary>
        [Description("Select All")]
        [CustomComboBoxOption]
        SelectAll = 61,
        /// <summary>
        /// Metrics has no explicit value, so it follows SelectAll as 62, and the next three members
        /// are 63 to 65.
        /// </summary>
        [Description("Metrics")]
        Metrics,
        [Description("Metrics - Calculation Sheet")]
        MetricCalculationSheet,
        [Description("Carbon Emission Profiles")]
        CarbonProfiles,
        [Description("Carbon Emission Factors")]
        CarbonFactors,
        /// <summary>
        /// ProjectNotes, the last member, takes 66 by continuing the implicit run after
        /// CarbonFactors at 65.
        /// </summary>
        [Description("Project Notes")]
        ProjectNotes,
    }
}
