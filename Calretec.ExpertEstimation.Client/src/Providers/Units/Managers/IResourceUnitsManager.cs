namespace Calretec.ExpertEstimation.Client.Providers.Units.Managers;

/// <summary>
/// A units manager whose list is taken from the project's resources, so it is reloaded when the
/// locally known resources change.
/// </summary>
public interface IResourceUnitsManager : IUnitsManager
{
}
