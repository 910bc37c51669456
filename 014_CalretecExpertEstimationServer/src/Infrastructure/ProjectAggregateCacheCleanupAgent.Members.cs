using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.WindowsService;
using Serilog;
using StartOrder = Calretec.ExpertEstimation.Domain.StartOrder;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    partial class ProjectAggregateCacheCleanupAgent : IStartWhenAppStarts
    {
        private readonly IInterestSubscriptionManager _interestSubscriptionManager;
    }
}
