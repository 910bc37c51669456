/*
 * Combines IQuestionDefines, IGetPersisted and IDataModel and adds an int VersionHash.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    public interface IQuestionDefinesDataModel : IQuestionDefines, IGetPersisted, IDataModel
    {
        int VersionHash { get; }
    }
}
