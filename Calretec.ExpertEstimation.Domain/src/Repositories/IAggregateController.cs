/*
 * Loads aggregates for reading or writing, and adds, deletes and checks them by id against an
 * ISession. It also reports the ids it has cached.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IAggregateController
    {
        /// <summary>
        /// Reads need only a session, and doNotCache defaults to false; GetForWrite, Add and Delete
        /// also take the IUnitOfWork.
        /// </summary>
        TAggregate GetForRead<TAggregate>(Guid id, ISession session, bool doNotCache = false) where TAggregate : Aggregate;

        TAggregate GetForWrite<TAggregate>(Guid id, IUnitOfWork unitOfWork, ISession session) where TAggregate : Aggregate;

        void Add<TAggregate>(TAggregate aggregate, IUnitOfWork unitOfWork, ISession session) where TAggregate : Aggregate;

        bool Delete<TAggregate>(Guid id, IUnitOfWork unitOfWork, ISession session) where TAggregate : Aggregate;

        bool Contains<TAggregate>(Guid id, ISession session) where TAggregate : Aggregate;

        void Purge(Guid id);

        ISet<Guid> GetCachedAggregateIds();
    }
}
