/*
 * Records, for one unit name, a set of independent boolean flags, one for each area the flags are
 * named after: direct cost, overhead cost, base resources, group resources, matrices, codes and
 * take-off. One constructor builds an empty entry, one an entry with only a name, and one a full
 * entry from JSON where every flag is passed explicitly. All properties stay publicly settable
 * afterwards.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(UnitServerPolicyConfigurationSurrogate))]
    public class UnitServerPolicyConfiguration : IGetPersisted
    {
        public UnitServerPolicyConfiguration() 
        {
            // An empty string rather than null, so code that compares or displays UnitName on a
            // default instance gets a string.
            UnitName = string.Empty;
        }

        /// <summary>
        /// Only the name is set, so every AvailableTo flag keeps bool's default of false until it
        /// is set through its property.
        /// </summary>
        public UnitServerPolicyConfiguration(string unitName)
        {
            UnitName = unitName;
        }

        /// <summary>
        /// Json.NET binds stored JSON values to these parameters by name, so renaming a parameter
        /// changes which stored value it receives.
        /// </summary>
        [JsonConstructor]
        public UnitServerPolicyConfiguration(
            string unitName, 
            bool availableToDirectCost, 
            bool availableToOverheadCost, 
            bool availableToBaseResources,
            bool availableToGroupResources,
            bool availableToMatrices, 
            bool availableToCodes, 
            bool availableToTakeOff) 
        {
            UnitName = unitName;
            AvailableToDirectCost = availableToDirectCost;
            AvailableToOverheadCost = availableToOverheadCost;
            AvailableToBaseResources = availableToBaseResources;
            AvailableToGroupResources = availableToGroupResources;
            AvailableToMatrices = availableToMatrices;
            AvailableToCodes = availableToCodes;
            AvailableToTakeOff = availableToTakeOff;
        }

        /// <summary>
        /// Publicly settable, so the name can change after construction. Nothing in this class
        /// checks it for null or uniqueness.
        /// </summary>
        public string UnitName { get; set; }
        public bool AvailableToDirectCost { get; set; }
        public bool AvailableToOverheadCost { get; set; }
        public bool AvailableToBaseResources { get; set; }
        public bool AvailableToGroupResources { get; set; }
        public bool AvailableToMatrices { get; set; }
        public bool AvailableToCodes { get; set; }
        public bool AvailableToTakeOff { get; set; }
    }
}
