/*
 * Wraps a cost schedule estimate DTO in a data model. The base constructor builds lines and
 * managed defines from the DTO, then this class copies EstimateRepresents and builds
 * QuestionDefines with the questions factory.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    /// <summary>
    /// Estimate belonging to a cost schedule; adds what it represents and its questions.
    /// </summary>
    public class CostScheduleCostEstimateDataModel : CostEstimateDataModel, ICostScheduleCostEstimateDataModel
    {
        /// <summary>
        /// Callers pass only the DTO, so whatever creates this delegate must supply the
        /// constructor's three factory arguments.
        /// </summary>
        public delegate CostScheduleCostEstimateDataModel Factory(CostScheduleCostEstimateDto estimateDto);

        public CostScheduleCostEstimateDataModel(
            CostEstimateLineDataModel.Factory costEstimateLineFactory,
            Models.ManagedDefines.ManagedDefinesDataModel.Factory managedDefinesDataModelFactory,
            QuestionDefinesDataModel.Factory questionDefinesDataModelFactory,
            CostScheduleCostEstimateDto estimateDto)
            : base(costEstimateLineFactory, managedDefinesDataModelFactory, estimateDto)
        {
            // This runs after the base constructor has already read the same DTO, so base state
            // exists by this point.
            EstimateRepresents = estimateDto.EstimateRepresents;
            // The questions factory throws if the DTO's QuestionDefines is null.
            QuestionDefines = questionDefinesDataModelFactory(estimateDto.QuestionDefines);
        }

        public EstimateRepresents EstimateRepresents { get; }

        /// <summary>
        /// This is get-only and fixed once built, unlike the settable QuestionDefines on the group
        /// resource model.
        /// </summary>
        public IQuestionDefinesDataModel QuestionDefines { get; }
    }
}
