/*
 * Declares the WCF command contract named CostEstimateCommand. Its Update operations each name one
 * kind of item whose cost estimate they update: direct and overhead cost schedule items, group
 * resources, matrix templates and quotations. Its Save operations store question defines for
 * schedule items or group resources, and managed defines in general, for quotation comparison, or
 * for matrix cost estimate templates. Every operation is one protobuf-net encoded request and
 * response from the WebServices.CostEstimate namespace.
 */
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract,
     ServiceContract(Name = "CostEstimateCommand")]
    public interface ICostEstimateCommandService
    {
        #region DirectCostScheduleItem CostEstimate

        /// <summary>
        /// Direct and overhead schedule items get separate operations and request types, so a
        /// change to one message's fields does not reach the other.
        /// </summary>
        [OperationContract, ProtoBehavior]
        UpdateDirectCostScheduleItemCostEstimateResponse UpdateDirectCostScheduleItemCostEstimate(
                                                         UpdateDirectCostScheduleItemCostEstimateRequest request);

        #endregion DirectCostScheduleItem CostEstimate

        #region OverheadCostScheduleItem CostEstimate

        [OperationContract, ProtoBehavior]
        UpdateOverheadCostScheduleItemCostEstimateResponse UpdateOverheadCostScheduleItemCostEstimate(
                                                           UpdateOverheadCostScheduleItemCostEstimateRequest request);

        #endregion OverheadCostScheduleItem CostEstimate

        #region GroupResource CostEstimate

        [OperationContract, ProtoBehavior]
        UpdateGroupResourceCostEstimateResponse UpdateGroupResourceCostEstimate(
                                                UpdateGroupResourceCostEstimateRequest request);

        #endregion GroupResource CostEstimate

        #region MatrixTemplate CostEstimate

        [OperationContract, ProtoBehavior]
        UpdateMatrixTemplateCostEstimateResponse UpdateMatrixTemplateCostEstimate
            (UpdateMatrixTemplateCostEstimateRequest request);

        #endregion MatrixTemplate CostEstimate

        #region Quotation CostEstimate

        [OperationContract, ProtoBehavior]
        UpdateQuotationCostEstimateResponse UpdateQuotationCostEstimate(
                                            UpdateQuotationCostEstimateRequest request);

        #endregion Quotation CostEstimate

        #region Questions Defines

        /// <summary>
        /// Question defines for schedule items use a single request type with no direct or overhead
        /// split, unlike the cost estimate updates above.
        /// </summary>
        [OperationContract, ProtoBehavior]
        SaveQuestionDefinesForScheduleItemResponse SaveQuestionDefinesForScheduleItem
            (SaveQuestionDefinesForScheduleItemRequest request);

        #endregion Questions Defines

        #region Questions Defines For Group Resource

        [OperationContract, ProtoBehavior]
        SaveQuestionDefinesForGroupResourceResponse SaveQuestionDefinesForGroupResource
            (SaveQuestionDefinesForGroupResourceRequest request);

        #endregion Questions Defines For Group Resource

        #region Save Managed Defines

        /// <summary>
        /// SaveManagedDefines is the general form. The two operations after it take their own
        /// request types for quotation comparison and matrix cost estimate templates, and each is a
        /// distinct wire operation.
        /// </summary>
        [OperationContract, ProtoBehavior]
        SaveManagedDefinesResponse SaveManagedDefines(
                                   SaveManagedDefinesRequest request);

        #endregion Save Managed Defines

        #region Managed Defines For Quotation Comparison

        [OperationContract, ProtoBehavior]
        SaveManagedDefinesForQuotationComparisonResponse SaveManagedDefinesForQuotationComparison
            (SaveManagedDefinesForQuotationComparisonRequest request);

        #endregion Managed Defines For Quotation Comparison

        #region Managed Defines For MatrixCostEstimateTemplate

        [OperationContract, ProtoBehavior]
        SaveManagedDefinesForMatrixCostEstimateTemplateResponse SaveManagedDefinesForMatrixCostEstimateTemplate
            (SaveManagedDefinesForMatrixCostEstimateTemplateRequest request);

        #endregion Managed Defines For MatrixCostEstimateTemplate
    }
}
