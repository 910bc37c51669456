using System;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.Server.WindowsService;

namespace Calretec.ExpertEstimation.Server.Database
{
    partial class CalculationSchedulerLoader : IStartWhenAppStarts
    {
        private readonly ICalculationScheduler _calculationScheduler;
    }
}
