/*
 * Persistable list exposing named cell defines as an enumerable of the concrete NamedCellDefine
 * type.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate
{
    public interface INamedCellDefineList : IGetPersisted
    {
        IEnumerable<NamedCellDefine> Items { get; }
    }
}
