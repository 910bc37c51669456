/*
 * Checks the units a project uses against a server-wide unit policy configuration and builds a
 * project message for each unit used where the policy does not allow it. Calculate reads the
 * configuration. Only when at least one enforcement flag is set does ProcessUnitPolicyBreaches
 * gather units from the units query service, the resource schedule and the take-off sets, passing
 * each group to its validator. Every group except take-off lines goes through
 * GenerateUnitPolicyBreaches, which compares the group's units against the policies whose matching
 * availability flag is true. Every message is passed in one ReplaceMessagesForProjectSource call
 * under the ServerPolicies source.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Units;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.ServerPolicies;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.ServerPolicies
{
	/// <summary>
	/// The attribute associates this class with the ServerPolicies scheduled calculation type.
	/// </summary>
	[Calculates(ScheduledCalculationType.ServerPolicies)]
    public class ServerPoliciesCalculatorDomainService : DomainServiceThatWritesAggregates, IDoCalculations
	{
		private readonly IServerPoliciesConfigurationRepository _serverPoliciesConfigurationRepository;
		private readonly IUnitsQueryDomainService _unitsQueryDomainService;
		private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
		private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        /// <summary>
        /// The unit of work goes to the DomainServiceThatWritesAggregates base, and the other
        /// dependencies are kept in read-only fields for the calculation.
        /// </summary>
        public ServerPoliciesCalculatorDomainService(IUnitOfWork unitOfWork, IServerPoliciesConfigurationRepository serverPoliciesConfigurationRepository, IUnitsQueryDomainService unitsQueryDomainService, IProjectMessageManagementDomainService projectMessageManagementDomainService, IResourceScheduleRepository resourceScheduleRepository, ITakeOffSetRepository takeOffSetRepository) : base(unitOfWork)
		{
			_serverPoliciesConfigurationRepository = serverPoliciesConfigurationRepository;
			_unitsQueryDomainService = unitsQueryDomainService;
			_projectMessageManagementDomainService = projectMessageManagementDomainService;
			_resourceScheduleRepository = resourceScheduleRepository;
			_takeOffSetRepository = takeOffSetRepository;
		}

		/// <summary>
		/// The message call at the end runs even when the configuration is missing or no flag is
		/// set; in that case it receives an empty array for this project and source.
		/// </summary>
		public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
		{
			var config = _serverPoliciesConfigurationRepository.GetConfiguration();

			var projectMessages = new List<ProjectMessage>();

			if (config is not null)
			{
				// This gate means units, the schedule and take-off sets are loaded only when some
				// check will run; each flag is tested again inside ProcessUnitPolicyBreaches to
				// choose which checks run.
				if (config.UnitsConfiguration.EnforceDirectScheduleServerUnitPolicies || config.UnitsConfiguration.EnforceOverheadScheduleServerUnitPolicies || config.UnitsConfiguration.EnforceBaseResourceServerUnitPolicies || config.UnitsConfiguration.EnforceGroupResourceServerUnitPolicies || config.UnitsConfiguration.EnforceMatricesServerUnitPolicies || config.UnitsConfiguration.EnforceCodesServerUnitPolicies || config.UnitsConfiguration.EnforceTakeOffServerUnitPolicies)
				{
					projectMessages.AddRange(ProcessUnitPolicyBreaches(scheduledCalculationContext, config.UnitsConfiguration));
				}
			}

			_projectMessageManagementDomainService.ReplaceMessagesForProjectSource(scheduledCalculationContext.ProjectId, ProjectMessageSource.ServerPolicies, projectMessages.ToArray());
		}

		private IEnumerable<ProjectMessage> ProcessUnitPolicyBreaches(ProjectScheduledCalculationContext scheduledCalculationContext, UnitsServerPoliciesConfiguration config)
		{
			var unitsInfo = _unitsQueryDomainService.GetUnits(scheduledCalculationContext.ProjectId).UnitsInfo;
			// Policies are materialized once, so every validator below enumerates the same array.
			var configuredUnitPolicies = config.UnitPolicies.ToArray();

			var messages = new List<ProjectMessage>();

			// Messages are appended in a fixed order: direct cost, overhead cost, matrices, codes,
			// take-off, then base and group resources.
			if (config.EnforceDirectScheduleServerUnitPolicies)
			{
				messages.AddRange(ValidateDirectCostScheduleUnits(configuredUnitPolicies, unitsInfo.DirectCostScheduleUnits));
			}
			if (config.EnforceOverheadScheduleServerUnitPolicies)
			{
				messages.AddRange(ValidateOverheadCostScheduleUnits(configuredUnitPolicies, unitsInfo.OverheadCostScheduleUnits));
			}
			if (config.EnforceMatricesServerUnitPolicies)
			{
				messages.AddRange(ValidateMatricesUnits(configuredUnitPolicies, unitsInfo.MatricesUnits));
			}
			if (config.EnforceCodesServerUnitPolicies)
			{
				messages.AddRange(ValidateCodesUnits(configuredUnitPolicies, unitsInfo.CodeSetCodeUnits.ToArray()));
			}
			if (config.EnforceTakeOffServerUnitPolicies)
			{
				messages.AddRange(ValidateTakeOffUnits(scheduledCalculationContext.ProjectId, configuredUnitPolicies));
			}

			// The schedule is read whenever this method runs, then filtered by resource type for
			// each enabled resource check.
			var schedule = _resourceScheduleRepository.GetForRead(scheduledCalculationContext.ProjectId, false);

			if (config.EnforceBaseResourceServerUnitPolicies)
			{
				// Units are gathered into a set, so a unit shared by many base resources is
				// validated and reported once.
				var baseResourceUnits = schedule.GetResourcesOfType<IBaseResource>().Select(r => r.Unit).ToHashSet();
				messages.AddRange(ValidateBaseResourceUnits(configuredUnitPolicies, baseResourceUnits));
			}

			if (config.EnforceGroupResourceServerUnitPolicies)
			{
				var groupResourceUnits = schedule.GetResourcesOfType<IGroupResource>().Select(r => r.Unit).ToHashSet();
				messages.AddRange(ValidateGroupResourceUnits(configuredUnitPolicies, groupResourceUnits));
			}

			return messages;
		}

		/// <summary>
		/// The direct cost, overhead, matrices, base resource and group resource checks differ only
		/// in the availability flag they pass and the message type they build.
		/// </summary>
		private IEnumerable<ProjectMessage> ValidateDirectCostScheduleUnits(IEnumerable<UnitServerPolicyConfiguration> configuredUnitPolicies, IEnumerable<string> directCostScheduleUnits)
		{
			return GenerateUnitPolicyBreaches(configuredUnitPolicies, directCostScheduleUnits, up => up.AvailableToDirectCost)
				.Select(unit => new ServerPolicyBreachUnitDirectCostScheduleProjectMessage(unit));
		}

		private IEnumerable<ProjectMessage> ValidateOverheadCostScheduleUnits(IEnumerable<UnitServerPolicyConfiguration> configuredUnitPolicies, IEnumerable<string> overheadCostScheduleUnits)
		{
			return GenerateUnitPolicyBreaches(configuredUnitPolicies, overheadCostScheduleUnits, up => up.AvailableToOverheadCost)
				.Select(unit => new ServerPolicyBreachUnitOverheadCostScheduleProjectMessage(unit));
		}

		private IEnumerable<ProjectMessage> ValidateMatricesUnits(IEnumerable<UnitServerPolicyConfiguration> configuredUnitPolicies, IEnumerable<string> matrixItemUnits)
		{
			return GenerateUnitPolicyBreaches(configuredUnitPolicies, matrixItemUnits, up => up.AvailableToMatrices)
				.Select(unit => new ServerPolicyBreachUnitMatricesProjectMessage(unit));
		}

		private IEnumerable<ProjectMessage> ValidateTakeOffUnits(Guid projectId, IEnumerable<UnitServerPolicyConfiguration> configuredUnitPolicies)
		{
			// Unlike the other checks, take-off does not use GenerateUnitPolicyBreaches: the
			// allowed names go into an array and are searched with the default string comparison.
			var validUnits = configuredUnitPolicies.Where(policy => policy.AvailableToTakeOff).Select(policy => policy.UnitName).ToArray();
			// A false result covers both a project with no take-off sets and sets with no
			// breaches, and both give an empty array.
			if (TryGetTakeOffSetsBreachMessages(projectId, validUnits, out var takeOffSetBreachUnits))
			{
				return takeOffSetBreachUnits;
			}
			return Array.Empty<ProjectMessage>();
		}

		private bool TryGetTakeOffSetsBreachMessages(Guid projectId, IReadOnlyCollection<string> validUnits,
			out IReadOnlyCollection<ServerPolicyBreachUnitTakeOffProjectMessage> takeOffSetBreachUnits)
		{
			var takeOffSets = _takeOffSetRepository.GetForRead(projectId, false);
			if (!takeOffSets.Items.Any())
			{
				takeOffSetBreachUnits = null;
				return false;
			}
			var currentBreachList = new List<ServerPolicyBreachUnitTakeOffProjectMessage>();
			foreach (var takeOffSet in takeOffSets.Items)
			{
				// Breaches are distinct within each set only, so a unit such as kg used wrongly in
				// two sets gives two messages, each carrying its own set's id and name.
				var breachedUnits = BreachedUnits(takeOffSet.TakeOff.Lines, validUnits);
				currentBreachList.AddRange(breachedUnits.Select(unit => new ServerPolicyBreachUnitTakeOffProjectMessage(takeOffSet.Id, takeOffSet.Name, unit)));
			}
			takeOffSetBreachUnits = currentBreachList;
			return takeOffSetBreachUnits.Count > 0;
		}

		private IEnumerable<string> BreachedUnits(IEnumerable<ITakeOffLine> lines, IReadOnlyCollection<string> validUnits)
		{
			return lines.Where(line => IsInBreach(line, validUnits)).Select(line => line.Unit).Distinct();
		}

		private bool IsInBreach(ITakeOffLine takeOffLine, IReadOnlyCollection<string> validUnits)
		{
			// Blank and whitespace-only units are never breaches here, whereas
			// GenerateUnitPolicyBreaches tests with IsNullOrEmpty instead. With validUnits {m},
			// lines m, kg, kg and a blank unit yield one breach, kg.
			return takeOffLine.Unit.IsNotNullOrWhiteSpace() && !validUnits.Contains(takeOffLine.Unit);
		}

		private IEnumerable<ProjectMessage> ValidateCodesUnits(UnitServerPolicyConfiguration[] configuredUnitPolicies, CodeSetUnitsDto[] codeSetUnits)
		{
			// This is an iterator, so the check and loop run only when the result is enumerated,
			// which AddRange in ProcessUnitPolicyBreaches does at once.
			if (codeSetUnits.IsNullOrEmpty())
			{
				yield break;
			}

			foreach (var codeSet in codeSetUnits)
			{
				// Each code set is checked on its own and its id goes on the message's EntityId,
				// so one disallowed unit used in two code sets is reported twice.
				var breaches = GenerateUnitPolicyBreaches(configuredUnitPolicies, codeSet.CodeUnits, up => up.AvailableToCodes)
					.Select(unit => new ServerPolicyBreachUnitCodesProjectMessage(unit) {EntityId = codeSet.Id});
				
				foreach (var breach in breaches)
				{
					yield return breach;
				}
			}
		}
		private IEnumerable<ProjectMessage> ValidateBaseResourceUnits(IEnumerable<UnitServerPolicyConfiguration> configuredUnitPolicies, IEnumerable<string> baseResourceUnits)
		{
			return GenerateUnitPolicyBreaches(configuredUnitPolicies, baseResourceUnits, up => up.AvailableToBaseResources)
				.Select(unit => new ServerPolicyBreachUnitBaseResourcesProjectMessage(unit));
		}

		private IEnumerable<ProjectMessage> ValidateGroupResourceUnits(IEnumerable<UnitServerPolicyConfiguration> configuredUnitPolicies, IEnumerable<string> groupResourceUnits)
		{
			return GenerateUnitPolicyBreaches(configuredUnitPolicies, groupResourceUnits, up => up.AvailableToGroupResources)
				.Select(unit => new ServerPolicyBreachUnitGroupResourcesProjectMessage(unit));
		}

		/// <summary>
		/// Returns each distinct project unit that is not named by a policy whose flag passes
		/// isAvailableFunction. Null or empty units are skipped, and matching is calvetro string
		/// equality. For example, allowed {"m","m2"} and used {"m","M","","kg"} give {"M","kg"}.
		/// </summary>
		private IEnumerable<string> GenerateUnitPolicyBreaches(IEnumerable<UnitServerPolicyConfiguration> configuredUnitPolicies, IEnumerable<string> projectUnitsUsed, Func<UnitServerPolicyConfiguration, bool> isAvailableFunction)
		{
			// Only policies whose flag for this category is true count as allowed; a unit whose
			// policy has the flag off is a breach just like a unit with no policy at all.
			var unitPoliciesToValidate = configuredUnitPolicies.Where(isAvailableFunction).Select(up => up.UnitName).ToHashSet();
			
			// Returning a HashSet collapses repeated project units, so each caller builds at most
			// one message per unit; set enumeration order is not defined, so message order within
			// a category is not fixed.
			return projectUnitsUsed.Where(u => !u.IsNullOrEmpty() && !unitPoliciesToValidate.Contains(u)).ToHashSet();
		}
	}
}
