using System;
using System.Linq;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Exceptions;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebServices
{
    partial class CommandServiceBase
    {
        /// <summary>
        /// Makes the unit of work that each ExecuteWork call commits.
        /// </summary>
        protected Func<IUnitOfWork> UnitOfWorkFactory { get; }
        protected ILockManager LockManager { get; }
    }
}
