using System.Threading;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    /// <summary>
    /// Holds one kind of data of the open project on the client; all of them are loaded when a
    /// project opens and cleared when it closes (as IModelDataProvider: ProvidersModule registers
    /// and LoadProvidersStrategy loads them through it).
    /// </summary>
    public interface IProjectModelDataProvider : IModelDataProvider
    {
        bool IsLoaded { get; }

        void Load(CancellationToken cancelToken);

        void Clear();
    }
}
