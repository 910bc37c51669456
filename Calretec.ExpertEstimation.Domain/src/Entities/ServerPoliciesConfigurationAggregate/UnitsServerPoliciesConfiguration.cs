/*
 * Server-wide unit policies: a list of per-unit policy entries plus one enforce flag per area. The
 * list is held privately and replaced only through UpdateUnitsPolicies, which rejects two entries
 * for the same unit name. The JSON constructor appends restored entries as given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(UnitServerPoliciesConfigurationSurrogate))]
    public class UnitsServerPoliciesConfiguration : IGetPersisted
    {
        private List<UnitServerPolicyConfiguration> _unitPolicies;

        public UnitsServerPoliciesConfiguration()
        {
            // Goes through the private setter, which wraps the empty sequence in a new List, so
            // _unitPolicies is non-null before the JSON constructor's AddRange runs via this().
            UnitPolicies = Enumerable.Empty<UnitServerPolicyConfiguration>();
        }

        [JsonConstructor]
        public UnitsServerPoliciesConfiguration(
            IEnumerable<UnitServerPolicyConfiguration> unitPolicies,
            bool enforceDirectScheduleServerUnitPolicies,
            bool enforceOverheadScheduleServerUnitPolicies,
            bool enforceBaseResourceServerUnitPolicies,
            bool enforceGroupResourceServerUnitPolicies,
            bool enforceMatricesServerUnitPolicies,
            bool enforceCodesServerUnitPolicies,
            bool enforceTakeOffServerUnitPolicies
        )
            : this()
        {
            if (unitPolicies != null)
            {
                _unitPolicies.AddRange(unitPolicies);
            }

            EnforceDirectScheduleServerUnitPolicies = enforceDirectScheduleServerUnitPolicies;
            EnforceOverheadScheduleServerUnitPolicies = enforceOverheadScheduleServerUnitPolicies;
            EnforceBaseResourceServerUnitPolicies = enforceBaseResourceServerUnitPolicies;
            EnforceGroupResourceServerUnitPolicies = enforceGroupResourceServerUnitPolicies;
            EnforceMatricesServerUnitPolicies = enforceMatricesServerUnitPolicies;
            EnforceCodesServerUnitPolicies = enforceCodesServerUnitPolicies;
            EnforceTakeOffServerUnitPolicies = enforceTakeOffServerUnitPolicies;
        }

        public IEnumerable<UnitServerPolicyConfiguration> UnitPolicies
        {
            get => _unitPolicies;
            // Copies the given sequence into a new list, so later changes to the caller's
            // collection do not show up here. A null value would throw from the List constructor.
            private set => _unitPolicies = new List<UnitServerPolicyConfiguration>(value);
        }

        public bool EnforceDirectScheduleServerUnitPolicies { get; set; }

        public bool EnforceOverheadScheduleServerUnitPolicies { get; set; }

        public bool EnforceBaseResourceServerUnitPolicies { get; set; }

        public bool EnforceGroupResourceServerUnitPolicies { get; set; }

        public bool EnforceMatricesServerUnitPolicies { get; set; }

        public bool EnforceCodesServerUnitPolicies { get; set; }

        public bool EnforceTakeOffServerUnitPolicies { get; set; }

        public bool UpdateUnitsPolicies(IEnumerable<UnitServerPolicyConfiguration> unitPolicies)
        {
            // Null is treated as an empty sequence, which clears all unit policies.
            if (unitPolicies == null)
            {
                unitPolicies = Enumerable.Empty<UnitServerPolicyConfiguration>();
            }

            // Entries are grouped by UnitName. For example, two entries both named m form one
            // group of 2 and throw, leaving the current list untouched.
            if (unitPolicies.GroupBy(u => u.UnitName).Any(g => g.Count() > 1))
            {
                throw new ArgumentException("More than Unit Policy has been declared for the same unit.");
            }

            UnitPolicies = unitPolicies;

            // Returns true for every accepted call, even when the new list matches the old one.
            return true;
        }
    }
}
