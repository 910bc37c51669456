using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage.AutosaveStorage;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Repositories;

/// <summary>   Interface for cost estimate autosave repository. </summary>
public interface ICostEstimateAutosaveRepository : ILiteDbRepository<CostEstimateAutosaveStorageModel>
{
    /// <summary>   Gets all from project. </summary>
    /// <param name="projectId">    Identifier for the project. </param>
    /// <returns>   An enumerator that allows foreach to be used to process all from project in this
    /// collection.
    /// </returns>
    IEnumerable<CostEstimateAutosaveStorageModel> GetAllFromProject(Guid projectId);

    /// <summary>   Adds or updates the given autosave. </summary>
    /// <param name="autosave"> The autosave. </param>
    void AddOrUpdate(CostEstimateAutosaveStorageModel autosave, CostEstimateAutosaveOptions options);

    /// <summary>   Autosave retention age cleanup. </summary>
    /// <param name="retentionAge"> The retention age in hours. </param>
    void AutosaveRetentionAgeCleanup(int retentionAge);
}
