/*
 * Persistable named value: a settable name paired with a settable decimal value.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate
{
    public interface INamedCellDefine : IGetPersisted
    {
        string Name { get; set; }
        decimal Value { get; set; }
    }

}
