/*
 * Gets the node security configurations, for read or, with a unit of work, for write, and Exists
 * checks for them.
 */
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface INodeSecurityConfigurationRepository
    {
        INodeSecurityConfigurations GetForRead();
        INodeSecurityConfigurations GetForWrite(IUnitOfWork unitOfWork);

        bool Exists();
    }
}
