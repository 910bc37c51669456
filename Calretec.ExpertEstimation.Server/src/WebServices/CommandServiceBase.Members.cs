using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;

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
