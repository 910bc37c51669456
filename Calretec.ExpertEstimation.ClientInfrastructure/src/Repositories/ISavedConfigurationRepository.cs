using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Repositories;

/// <summary>   Interface for saved configuration repository. </summary>
/// <typeparam name="TConfigurationStorageModel">   Type of the configuration storage model. </typeparam>
public interface ISavedConfigurationRepository<TConfigurationStorageModel> where TConfigurationStorageModel : ConfigurationStorageModelBase
{
    /// <summary>   Adds the given storage model. </summary>
    /// <param name="storageModel"> The storage model. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool Add(TConfigurationStorageModel storageModel);

    /// <summary>   Updates the name. </summary>
    /// <param name="id">   The Guid to process. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool UpdateName(Guid id, string name);

    /// <summary>   Deletes this object. </summary>
    /// <param name="id">   The Guid to process. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool Delete(Guid id);

    /// <summary>   Gets the given identifier. </summary>
    /// <param name="id">   The Guid to process. </param>
    /// <returns>   The configuration storage model. </returns>
    TConfigurationStorageModel Get(Guid id);

    /// <summary>   Gets the many. </summary>
    /// <param name="ids">  The identifiers. </param>
    /// <returns>   An enumerator that allows foreach to be used to process many in this collection.
    /// </returns>
    IReadOnlyCollection<TConfigurationStorageModel> GetMany(IReadOnlyCollection<Guid> ids);

    /// <summary>   Gets all. </summary>
    /// <returns>   An enumerator that allows foreach to be used to process all in this collection.
    /// </returns>
    IReadOnlyCollection<TConfigurationStorageModel> GetAll();

    /// <summary>   Sets the active. </summary>
    /// <param name="id">   The Guid to process. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    bool SetActive(Guid id);
}
