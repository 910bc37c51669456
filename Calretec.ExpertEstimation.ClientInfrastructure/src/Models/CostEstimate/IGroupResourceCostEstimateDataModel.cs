/*
 * Extends ICostEstimateDataModel with question defines that, unlike the cost schedule variant, can
 * also be set.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    public interface IGroupResourceCostEstimateDataModel : ICostEstimateDataModel, IDataModel
    {
        IQuestionDefinesDataModel QuestionDefines { get; set; }
    }
}
