/*
 * Runs a derived command service's work inside a unit of work taken from the injected factory, in
 * one of three ways: plain, returning a result, or guarded by a project lock and a version check
 * on an aggregate. The locked variants acquire a lock on lockId and refuse to go on if another
 * client holds it. They then load the aggregate for write through the same unit of work, compare
 * its version with the caller's, bump it, run the work and commit. Finally they release only the
 * locks this call newly acquired. An exception from the work always skips the commit.
 */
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
    public abstract partial class CommandServiceBase
    {
        /// <summary>
        /// The factory is invoked once per call, so each ExecuteWork call gets its own unit of
        /// work, while the lock manager is held for every call made on this instance.
        /// </summary>
        protected CommandServiceBase(Func<IUnitOfWork> unitOfWorkFactory, ILockManager lockManager)
        {
            UnitOfWorkFactory = unitOfWorkFactory;
            LockManager = lockManager;
        }

        protected void ExecuteWork(Action work)
        {
            using (var unitOfWork = UnitOfWorkFactory())
            {
                work();
                // Reached only when work returns normally; an exception skips the commit and the
                // using block still disposes the unit of work.
                unitOfWork.Commit();

            }
        }

        protected TResult ExecuteWork<TResult>(Func<TResult> work)
        {
            using (var unitOfWork = UnitOfWorkFactory())
            {
                // The result is captured before committing, so a failing commit throws instead of
                // returning it.
                var result = work();
                unitOfWork.Commit();
                return result;
            }
        }
        protected TResult ExecuteWorkWithALockOnAnAggregate<TAggregate, TResult>(
           Guid projectId, int clientId, ISerialWriteAccessRepository<TAggregate> aggregateRepository, Guid lockId, int basedOnVersion, Func<TResult> work)
           where TAggregate : Aggregate
           where TResult : IResponse
        {
            using (var unitOfWork = UnitOfWorkFactory())
            {
                TResult result;

                // Acquire a lock (for Configuration)
                var locks = LockManager.Acquire(new[] { lockId }, projectId, 0, Guid.NewGuid());
                // True when this call newly acquired a lock whose RecordId is lockId.
                var wasConfigurationMutated = locks.NewlyAcquiredLocks.Any(l => l.RecordId == lockId);
                // True when any lock already held outside this call's scope belongs to a client
                // other than clientId.
                var wasConfigurationLockedByAnotherClient = locks.ExistingOutOfScopeLocks.Any(l => l.ClientId != clientId);

                // Refused only when no new lock was acquired and another client holds one. If the
                // existing lock belongs to the same client, the call proceeds, and since only
                // newly acquired locks are released below, that lock stays in place.
                if (!wasConfigurationMutated & wasConfigurationLockedByAnotherClient)
                {
                    throw new ExpertEstimationException("The data for this operation is currently locked by another user");
                }

                try
                {
                    // Loaded through this call's unit of work, so the version bump below is saved
                    // by the same Commit as the work's changes.
                    var theAggregate = aggregateRepository.GetForWrite(projectId, unitOfWork);
                    
                    // check version & throw if not matching incoming
                    if (theAggregate.Version != basedOnVersion)
                    {
                        // Thrown inside the try, so the catch below logs it and passes it on to
                        // the caller.
                        throw new ExpertEstimationException("The data for this operation has been modified by another user, please wait for updates to synchronise and retry.");
                    }

                    // Example: a caller that read version 4 passes basedOnVersion 4 and the
                    // aggregate becomes 5, so once this commits, a second caller still passing 4
                    // fails the check above.
                    theAggregate.IncrementVersion();

                    result = work();

                    // A result with Success false is returned without committing, so neither the
                    // work's changes nor the version bump are saved.
                    if (result.Success)
                    {
                        unitOfWork.Commit();
                    }

                    return result;
                }
                catch (Exception ex)
                {
                    Serilog.Log.Error(ex, "An error occurred in when Executing with Aggregate Lock.");

                    // The exception reaches the caller as a fault, with its reason; nothing was
                    // committed.
                    throw;
                }
                finally
                {
                    // Release lock by id of lock acquired.
                    LockManager.Release(locks.NewlyAcquiredLocks.Select(l => l.Id).ToArray()); // Release after success or Rollback.
                }
            }
        }

        protected void ExecuteWorkWithALockOnAnAggregate<TAggregate>(
           Guid projectId, int clientId, ISerialWriteAccessRepository<TAggregate> aggregateRepository, Guid lockId, int basedOnVersion, Action work)
           where TAggregate : Aggregate
        {
            using (var unitOfWork = UnitOfWorkFactory())
            {
                // Acquire a lock (for Configuration)
                var locks = LockManager.Acquire(new[] { lockId }, projectId, 0, Guid.NewGuid());
                var wasConfigurationMutated = locks.NewlyAcquiredLocks.Any(l => l.RecordId == lockId);
                var wasConfigurationLockedByAnotherClient = locks.ExistingOutOfScopeLocks.Any(l => l.ClientId != clientId);

                if (!wasConfigurationMutated & wasConfigurationLockedByAnotherClient)
                {
                    throw new ExpertEstimationException("The data for this operation is currently locked by another user");
                }

                try
                {
                    var theAggregate = aggregateRepository.GetForWrite(projectId, unitOfWork);
                    
                    // check version & throw if not matching incoming
                    if (theAggregate.Version != basedOnVersion)
                    {
                        throw new ExpertEstimationException("The data for this operation has been modified by another user, please wait for updates to synchronise and retry.");
                    }

                    theAggregate.IncrementVersion();

                    work();

                    // This overload has no success flag: once the work returns, the commit always
                    // follows.
                    unitOfWork.Commit();

                    return;
                }
                catch (Exception ex)
                {
                    Serilog.Log.Error(ex, "An error occurred in when Executing with Aggregate Lock.");

                    // Rethrown with its original stack trace after logging; the finally block
                    // still releases the locks.
                    throw;
                }
                finally
                {
                    // Release lock by id of lock acquired.
                    LockManager.Release(locks.NewlyAcquiredLocks.Select(l => l.Id).ToArray()); // Release after success or Rollback.
                }
            }
        }
    }
}
