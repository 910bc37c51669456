/*
 * Declares one parameterless method that returns a ServerLookups object.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IServerLookupsRepository
    {
        ServerLookups GetLookups();
    }
}
