using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: every data provider drops what it held for the previous project and
    /// loads the open project's data; cancelling the opening stops the loading.
    /// </summary>
    public class LoadProvidersStrategy : IStartRoutineStrategy
    {
        private readonly IEnumerable<IModelDataProvider> _providers;

        public LoadProvidersStrategy(IEnumerable<IModelDataProvider> providers)
        {
            _providers = providers;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.LoadProviders;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            var cancelToken = context.CancellationTokenSource.Token;
            yield return AsyncTask.For(() =>
            {
                foreach (var provider in _providers.Distinct())
                {
                    if (cancelToken.IsCancellationRequested)
                    {
                        return;
                    }

                    provider.Clear();
                    provider.Load(cancelToken);
                }
            }, false).WithBusyMessage("Loading project. Please wait...");
        }
    }
}
