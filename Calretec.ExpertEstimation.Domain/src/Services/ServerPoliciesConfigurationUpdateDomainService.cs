/*
 * Applies a server policies save request to the stored configuration. It reads the configuration
 * aggregate from the repository and copies the seven enforcement flags from the request onto its
 * units configuration. It then rebuilds per-unit policy values from the request's unit list and
 * hands them to the aggregate's update method. A units-changed fact is raised and the entity is
 * passed to the unit of work's Update before the update result is checked, so both happen whether
 * or not the units were accepted. The boolean return value and the out message report the outcome
 * to the caller.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Facts.ServerPolicies;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.ServerPolicies;
// ReSharper disable UnusedMember.Global

namespace Calretec.ExpertEstimation.Domain.Services
{
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global", Justification = "Abstraction")]
    public class ServerPoliciesConfigurationUpdateDomainService : DomainServiceThatWritesAggregates,
        IServerPoliciesConfigurationUpdateDomainService
    {
        /// <summary>
        /// Source of the configuration aggregate; writes go through the unit of work supplied to
        /// the base class.
        /// </summary>
        private readonly IServerPoliciesConfigurationRepository _serverPoliciesConfigurationRepository;

        public ServerPoliciesConfigurationUpdateDomainService(IUnitOfWork unitOfWork,
            IServerPoliciesConfigurationRepository serverPoliciesConfigurationRepository) : base(unitOfWork)
        {
            _serverPoliciesConfigurationRepository = serverPoliciesConfigurationRepository;
        }

        /// <summary>
        /// Returns the aggregate's own success flag; on false, responseMessage carries a fixed
        /// error text, otherwise it is empty.
        /// </summary>
        public bool UpdateServerPolicyConfiguration(ServerPoliciesSaveRequest serverPoliciesSaveRequest,
            out string responseMessage)
        {
            var entity = _serverPoliciesConfigurationRepository.GetConfiguration();

            var unitServerPoliciesConfig = serverPoliciesSaveRequest.UnitsConfiguration;
            // Each request unit becomes one UnitServerPolicyConfiguration with its seven
            // availability flags in constructor order. ToArray fixes the set before the aggregate
            // sees it.
            var allUnitsPoliciesUpdateCollection = unitServerPoliciesConfig.Units.Select(u =>
                    new UnitServerPolicyConfiguration(u.UnitName,
                        u.AvailableToDirectCost,
                        u.AvailableToOverheadCost,
                        u.AvailableToBaseResources,
                        u.AvailableToGroupResources,
                        u.AvailableToMatrices,
                        u.AvailableToCodes,
                        u.AvailableToTakeOff
                    ))
                .ToArray();

            // enforcement flags
            entity.UnitsConfiguration.EnforceDirectScheduleServerUnitPolicies =
                unitServerPoliciesConfig.EnforceDirectScheduleServerUnitPolicies;
            entity.UnitsConfiguration.EnforceOverheadScheduleServerUnitPolicies =
                unitServerPoliciesConfig.EnforceOverheadScheduleServerUnitPolicies;
            entity.UnitsConfiguration.EnforceBaseResourceServerUnitPolicies =
                unitServerPoliciesConfig.EnforceBaseResourceServerUnitPolicies;
            entity.UnitsConfiguration.EnforceGroupResourceServerUnitPolicies =
                unitServerPoliciesConfig.EnforceGroupResourceServerUnitPolicies;
            entity.UnitsConfiguration.EnforceMatricesServerUnitPolicies =
                unitServerPoliciesConfig.EnforceMatricesServerUnitPolicies;
            entity.UnitsConfiguration.EnforceCodesServerUnitPolicies =
                unitServerPoliciesConfig.EnforceCodesServerUnitPolicies;
            entity.UnitsConfiguration.EnforceTakeOffServerUnitPolicies =
                unitServerPoliciesConfig.EnforceTakeOffServerUnitPolicies;

            // The enforcement flags above are already assigned at this point, so they stay changed
            // on the entity even if this per-unit update reports failure.
            var unitUpdateResult = entity.UnitsConfiguration.UpdateUnitsPolicies(allUnitsPoliciesUpdateCollection);

            // Raised with the units configuration as it stands after the update attempt, including
            // when unitUpdateResult is false.
            DomainFacts.Raise(new ServerPolicyUnitsChangedFact(entity.UnitsConfiguration));
            // An out parameter must be assigned on every path; the empty string stands for
            // success.
            responseMessage = string.Empty;
            // Called before the result check, so a partially applied configuration is still handed
            // to the unit of work.
            UnitOfWork.Update(entity);

            if (!unitUpdateResult)
                responseMessage = "The units policies were unable to be saved correctly.";

            return unitUpdateResult;
        }
    }
}
