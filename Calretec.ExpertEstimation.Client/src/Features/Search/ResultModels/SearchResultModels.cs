using System;
using Calretec.ExpertEstimation.Enums.Search;

namespace Calretec.ExpertEstimation.Client.Features.Search.ResultModels
{
    /// <summary>
    /// One search hit: the text that matched the search string.
    /// </summary>
    public abstract class SearchResultModel
    {
        protected SearchResultModel(string content)
        {
            Content = content;
        }

        public string Content { get; }

        /// <summary>
        /// Set on hits found in the window that is open, not in the whole project.
        /// </summary>
        public bool IsCurrentWindow { get; set; }
    }

    /// <summary>
    /// A hit in a code (name, description or unit) of a code set.
    /// </summary>
    public class CodesProjectSearchResultModel : SearchResultModel
    {
        public CodesProjectSearchResultModel(string content, Guid codeSetId, string codeSetName, string codeName, Guid codeId, CodesResultField field)
            : base(content)
        {
            CodeSetId = codeSetId;
            CodeSetName = codeSetName;
            CodeName = codeName;
            CodeId = codeId;
            Field = field;
        }

        public Guid CodeSetId { get; }

        public string CodeSetName { get; }

        public string CodeName { get; }

        public Guid CodeId { get; }

        public CodesResultField Field { get; }
    }

    /// <summary>
    /// A hit in a global define (name, description or reference), found by the define's name.
    /// </summary>
    public class GlobalDefinesProjectSearchResultModel : SearchResultModel
    {
        public GlobalDefinesProjectSearchResultModel(string content, string globalDefineName, GlobalDefinesSearchResultField field)
            : base(content)
        {
            GlobalDefineName = globalDefineName;
            Field = field;
        }

        public string GlobalDefineName { get; }

        public GlobalDefinesSearchResultField Field { get; }
    }

    /// <summary>
    /// A hit in a matrix (name, description or unit).
    /// </summary>
    public class MatricesProjectSearchResultModel : SearchResultModel
    {
        public MatricesProjectSearchResultModel(string content, Guid matrixId, string matrixName, MatricesSearchResultField field)
            : base(content)
        {
            MatrixId = matrixId;
            MatrixName = matrixName;
            Field = field;
        }

        public Guid MatrixId { get; }

        public string MatrixName { get; }

        public MatricesSearchResultField Field { get; }
    }

    /// <summary>
    /// A hit in a cost estimate line of a group resource.
    /// </summary>
    public class GroupResourceCostEstimatesProjectSearchResultModel : SearchResultModel
    {
        public GroupResourceCostEstimatesProjectSearchResultModel(string content, Guid groupResourceId, Guid costEstimateLineId, string groupResourceName,
            int costEstimateLineNumber, GroupResourceCostEstimateSearchResultField field)
            : base(content)
        {
            GroupResourceId = groupResourceId;
            CostEstimateLineId = costEstimateLineId;
            GroupResourceName = groupResourceName;
            CostEstimateLineNumber = costEstimateLineNumber;
            Field = field;
        }

        public Guid GroupResourceId { get; }

        public Guid CostEstimateLineId { get; }

        public string GroupResourceName { get; }

        public int CostEstimateLineNumber { get; }

        public GroupResourceCostEstimateSearchResultField Field { get; }
    }

    /// <summary>
    /// A hit in a managed define of a group resource's cost estimate.
    /// </summary>
    public class GroupResourceCostEstimateManagedDefinesProjectSearchResultModel : SearchResultModel
    {
        public GroupResourceCostEstimateManagedDefinesProjectSearchResultModel(string content, string managedDefineName, Guid resourceId, Guid costEstimateId,
            GroupResourceCostEstimateManagedDefinesSearchResultField field)
            : base(content)
        {
            ManagedDefineName = managedDefineName;
            ResourceId = resourceId;
            CostEstimateId = costEstimateId;
            Field = field;
        }

        public string ManagedDefineName { get; }

        public Guid ResourceId { get; }

        public Guid CostEstimateId { get; }

        public GroupResourceCostEstimateManagedDefinesSearchResultField Field { get; }
    }

    /// <summary>
    /// A hit in a question define of a group resource's cost estimate.
    /// </summary>
    public class GroupResourceCostEstimateQuestionDefinesSearchResultModel : SearchResultModel
    {
        public GroupResourceCostEstimateQuestionDefinesSearchResultModel(string content, Guid groupResourceId, string groupResourceName, string questionDefineName,
            GroupResourceCostEstimateQuestionDefinesSearchResultField field)
            : base(content)
        {
            GroupResourceId = groupResourceId;
            GroupResourceName = groupResourceName;
            QuestionDefineName = questionDefineName;
            Field = field;
        }

        public Guid GroupResourceId { get; }

        public string GroupResourceName { get; }

        public string QuestionDefineName { get; }

        public GroupResourceCostEstimateQuestionDefinesSearchResultField Field { get; }
    }

    /// <summary>
    /// A hit in a schedule item allocated to a cash flow scenario's quantities over time.
    /// </summary>
    public abstract class CashFlowQuantitiesOverTimeProjectSearchResultModel : SearchResultModel
    {
        protected CashFlowQuantitiesOverTimeProjectSearchResultModel(string content, string scenarioName, int lineNumber, Guid scenarioId, Guid scheduleItemId,
            CashFlowQuantitiesOverTimeSearchResultField field)
            : base(content)
        {
            ScenarioName = scenarioName;
            LineNumber = lineNumber;
            ScenarioId = scenarioId;
            ScheduleItemId = scheduleItemId;
            Field = field;
        }

        public string ScenarioName { get; }

        public int LineNumber { get; }

        public Guid ScenarioId { get; }

        public Guid ScheduleItemId { get; }

        public CashFlowQuantitiesOverTimeSearchResultField Field { get; }
    }

    /// <summary>
    /// A hit in an overhead cost schedule item allocated to a cash flow scenario.
    /// </summary>
    public class CashFlowQuantitiesOverTimeOverheadCostsProjectSearchResultModel : CashFlowQuantitiesOverTimeProjectSearchResultModel
    {
        public CashFlowQuantitiesOverTimeOverheadCostsProjectSearchResultModel(string content, string scenarioName, int lineNumber, Guid scenarioId, Guid scheduleItemId,
            CashFlowQuantitiesOverTimeSearchResultField field)
            : base(content, scenarioName, lineNumber, scenarioId, scheduleItemId, field)
        {
        }
    }
}
