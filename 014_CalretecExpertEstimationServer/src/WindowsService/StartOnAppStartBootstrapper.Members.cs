using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Autofac;

namespace Calretec.ExpertEstimation.Server.WindowsService
{
    partial class StartOnAppStartBootstrapper
    {
        private readonly IEnumerable<IStartWhenAppStarts> _startables;
    }
}
