using System.Threading;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    /// <summary>
    /// Holds one kind of data of the open project on the client; all of them are loaded when a
    /// project opens and cleared when it closes.
    /// </summary>
    public interface IProjectModelDataProvider
    {
        bool IsLoaded { get; }

        void Load(CancellationToken cancelToken);

        void Clear();
    }
}
