/*
 * Exposes online items of type T in an ObservableCollection, whose CollectionChanged event lets
 * bound views follow changes, alongside a load status, a header, an access flag with an
 * asynchronous CheckAccess, Populate, and Extract taking a Stream.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface IOnlineInformationProvider<T>
    {
        ObservableCollection<T> Items { get; }

        OnlineInformationLoadedStatus Status { get; }

        string Header { get; }

        void Load(CancellationToken cancelToken);

        void Clear();

        bool CanAccess { get; }


        void Populate();

        void Extract(Stream stream);

        Task CheckAccess();
    }
}
