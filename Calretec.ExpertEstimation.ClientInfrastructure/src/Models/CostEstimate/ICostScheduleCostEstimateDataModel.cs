/*
 * Extends ICostEstimateDataModel with an EstimateRepresents value and question defines that can
 * only be read through this interface.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    public interface ICostScheduleCostEstimateDataModel : ICostEstimateDataModel, IDataModel
    {
        EstimateRepresents EstimateRepresents { get; }
        IQuestionDefinesDataModel QuestionDefines { get; }
    }
}
