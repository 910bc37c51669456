/*
 * Adds an int VersionHash to IManagedDefines, matching the VersionHash on
 * IQuestionDefinesDataModel.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines
{
    public interface IManagedDefinesDataModel : IManagedDefines, IDataModel
    {
        int VersionHash { get; }
    }
}
