/*
 * Hands out entities for writing and, if the unit of work accepts pre-commit actions, registers a
 * write-back to run before commit. Subclasses supply the loading and the writing.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Controller
{
    public abstract class ControllerServiceBase<T>
        where T : IIdentifiable
    {
        public T[] GetForWrite(Guid projectId, IUnitOfWork unitOfWork)
        {
            // Without ICommittable no write-back is scheduled, but the entities are still
            // returned.
            if (unitOfWork is ICommittable uow)
            {
                uow.AddActionBeforeCommit(() => { DoWriteBack(unitOfWork); });
            }
            return this.GetForWriteInternal(projectId, unitOfWork);
        }
        protected abstract T[] GetForWriteInternal(Guid projectId, IUnitOfWork unitOfWork);
        protected abstract void DoWriteBack(IUnitOfWork unitOfWork);
    }
}
