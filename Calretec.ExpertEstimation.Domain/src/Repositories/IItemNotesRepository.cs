/*
 * Repository contract for the ItemNotes aggregate, with no extra members.
 */
using Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IItemNotesRepository : ISerialWriteAccessRepository<ItemNotes>
    {
    }
}
