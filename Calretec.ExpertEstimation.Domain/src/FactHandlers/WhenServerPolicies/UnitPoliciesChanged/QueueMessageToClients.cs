/*
 * When server unit policies change, this builds a ServerPoliciesUnitsChangedMessage from the
 * fact's configuration and queues it on the unit of work. Each unit policy becomes a
 * ServerPoliciesUnitDto that copies the unit name and its seven availability flags. The seven
 * enforcement flags are copied alongside, so the message carries every unit policy and every
 * enforcement flag from the configuration.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.ServerPolicies;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.ServerPolicies;
using Calretec.ExpertEstimation.WebServices.Messages.ServerPolicies;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenServerPolicies.UnitPoliciesChanged
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ServerPolicyUnitsChangedFact>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ServerPolicyUnitsChangedFact fact)
        {
            // ToList builds the DTO list at this point, so the message holds a fixed list rather
            // than a deferred query over the configuration. An empty UnitPolicies gives an empty
            // list.
            var message = new ServerPoliciesUnitsChangedMessage
            {
                PolicyUnits = fact.Configuration.UnitPolicies.Select(u => new ServerPoliciesUnitDto
                {
                    UnitName = u.UnitName,
                    AvailableToDirectCost = u.AvailableToDirectCost,
                    AvailableToOverheadCost = u.AvailableToOverheadCost,
                    AvailableToBaseResources = u.AvailableToBaseResources,
                    AvailableToGroupResources = u.AvailableToGroupResources,
                    AvailableToCodes = u.AvailableToCodes,
                    AvailableToMatrices = u.AvailableToMatrices,
                    AvailableToTakeOff = u.AvailableToTakeOff
                }).ToList(),
                EnforceDirectScheduleServerUnitPolicies = fact.Configuration.EnforceDirectScheduleServerUnitPolicies,
                EnforceOverheadScheduleServerUnitPolicies = fact.Configuration.EnforceOverheadScheduleServerUnitPolicies,
                EnforceBaseResourceServerUnitPolicies = fact.Configuration.EnforceBaseResourceServerUnitPolicies,
                EnforceGroupResourceServerUnitPolicies = fact.Configuration.EnforceGroupResourceServerUnitPolicies,
                EnforceMatricesServerUnitPolicies = fact.Configuration.EnforceMatricesServerUnitPolicies,
                EnforceCodesServerUnitPolicies = fact.Configuration.EnforceCodesServerUnitPolicies,
                EnforceTakeOffServerUnitPolicies = fact.Configuration.EnforceTakeOffServerUnitPolicies
            };
            
            // The message is queued on the unit of work, like the other handlers' messages, rather
            // than being sent from here.
            UnitOfWork.QueueMessage(message);
        }
    }
}
