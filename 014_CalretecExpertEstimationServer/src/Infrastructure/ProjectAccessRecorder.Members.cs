using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Autofac;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Server.WindowsService;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Messages;
using Serilog;
using StartOrder = Calretec.ExpertEstimation.Domain.StartOrder;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    partial class ProjectAccessRecorder : IStartWhenAppStarts
    {
        private readonly IInterestSubscriptionManager _interestSubscriptionManager;
    }
}
