/*
 * Persistable list of matrix attributes carrying a Guid lock id; the define, template and item
 * lists have the same shape.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes
{
    public interface IMatrixAttributeList : IGetPersisted
    {
        Guid LockId { get; }
        IEnumerable<MatrixAttribute> Items { get; }
    }
}
