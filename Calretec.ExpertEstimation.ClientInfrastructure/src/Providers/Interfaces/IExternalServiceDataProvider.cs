/*
 * Holds data of type T with loaded and loading flags, a cancellable Load and Clear.
 */
using System.Threading;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
	public interface IExternalServiceDataProvider<T>
	{
		T Data { get; }

		bool IsLoaded { get; }
		bool IsLoading { get; }

		void Load(CancellationToken cancelToken);

		void Clear();
	}
}
