/*
 * Base load contract: a cancellable Load, a Clear and an IsLoaded flag.
 */
using System.Threading;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface IModelDataProvider
    {
        bool IsLoaded { get; }
        void Clear();
        void Load(CancellationToken cancelToken);
    }
}
