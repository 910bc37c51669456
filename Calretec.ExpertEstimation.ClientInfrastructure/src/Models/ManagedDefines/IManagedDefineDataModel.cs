/*
 * Adds a nullable spreadsheet value to a managed define that also implements IGetPersisted and
 * IDataModel.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines
{
    public interface IManagedDefineDataModel : IManagedDefine, IGetPersisted, IDataModel
    {
        decimal? SpreadsheetValue { get; }
    }
}
