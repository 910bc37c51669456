/*
 * Persistable list of matrix items, carrying a Guid lock id alongside the items.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems
{
    public interface IMatrixItemList : IGetPersisted
    {
        Guid LockId { get; }
        IEnumerable<MatrixItem> Items { get; }
    }
}
