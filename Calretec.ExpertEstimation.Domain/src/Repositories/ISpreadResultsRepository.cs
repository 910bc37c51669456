using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface ISpreadResultsRepository : ISerialWriteAccessRepository<SpreadResults>
    {
        /// <summary>
        /// The spread results of every project in the store.
        /// </summary>
        SpreadResults[] GetAll();
    }
}
