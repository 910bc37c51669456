/*
 * Builds the group resource estimate model from its DTO. The base constructor handles lines and
 * managed defines first, then the questions factory wraps the DTO's question defines.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Extensions;

using ManagedDefinesDataModel = Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines.ManagedDefinesDataModel;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    /// <summary>
    /// Estimate for a group resource; it adds questions but carries no EstimateRepresents.
    /// </summary>
    public class GroupResourceCostEstimateDataModel : CostEstimateDataModel, IGroupResourceCostEstimateDataModel
    {
        public delegate GroupResourceCostEstimateDataModel Factory(GroupResourceCostEstimateDto estimateDto);

        /// <summary>
        /// The questions factory comes before the managed defines factory here, the reverse of the
        /// cost schedule model, so check argument positions when calling directly.
        /// </summary>
        public GroupResourceCostEstimateDataModel(
            CostEstimateLineDataModel.Factory costEstimateLineFactory,
            QuestionDefinesDataModel.Factory questionDefinesDataModelFactory,
            ManagedDefinesDataModel.Factory managedDefinesDataModelFactory,
            GroupResourceCostEstimateDto estimateDto)
            : base(costEstimateLineFactory, managedDefinesDataModelFactory, estimateDto)
        {
            // The questions factory throws if the DTO's QuestionDefines is null.
            QuestionDefines = questionDefinesDataModelFactory(estimateDto.QuestionDefines);
        }

        /// <summary>
        /// The public setter lets the question defines be replaced after construction, while the
        /// cost schedule model's counterpart is get-only.
        /// </summary>
        public IQuestionDefinesDataModel QuestionDefines { get; set; }
    }
}
