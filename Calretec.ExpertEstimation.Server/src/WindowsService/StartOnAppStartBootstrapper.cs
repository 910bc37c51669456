/*
 * Autofac IStartable that, when the container starts startable components at build time, runs the
 * injected IStartWhenAppStarts components in ascending Order.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Autofac;

namespace Calretec.ExpertEstimation.Server.WindowsService
{
    public partial class StartOnAppStartBootstrapper : IStartable
    {
        public StartOnAppStartBootstrapper(IEnumerable<IStartWhenAppStarts> startables)
        {
            _startables = startables;
        }

        public void Start()
        {
            _startables.OrderBy(s => s.Order)
                .ForEach(s => s.Start());
        }
    }
}
