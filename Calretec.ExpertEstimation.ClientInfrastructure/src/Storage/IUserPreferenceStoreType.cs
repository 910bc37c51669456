namespace Calretec.ExpertEstimation.ClientInfrastructure.Storage;

/// <summary>
/// A model kept in the user preference store, one record per type.
/// </summary>
public interface IUserPreferenceStoreType
{
}
