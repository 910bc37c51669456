using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Infrastructure
{
    /// <summary>
    /// Sends out messages to all subscribed clients informing them to reload their
    /// user security privileges.
    /// </summary>
    public interface ISecurityPrivilegePublisher
    {
        /// <summary>
        /// Sends out messages to all subscribed clients informing them to reload their
        /// user security privileges.
        /// </summary>
        /// <param name="unitOfWork">The unit of work.</param>
        void PublishUserPrivilegeMessages(IUnitOfWork unitOfWork);
    }
}
