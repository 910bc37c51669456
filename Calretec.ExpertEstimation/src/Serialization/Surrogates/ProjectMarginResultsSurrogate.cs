using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    /// <summary>
    /// Protobuf-net surrogate for ProjectMarginResults. Member numbers 1 to 8 are the wire contract
    /// and must stay stable.
    /// </summary>
    [ProtoContract]
    public class ProjectMarginResultsSurrogate
    {
        /// <summary>
        /// The Total Amount of the Project Total including Escalation and Anticipated Justments but NOT including tax.
        /// </summary>
        [ProtoMember(1)]
        public decimal BasicContractValue { get; set; }

        /// <summary>
        /// The total amount of value added tax (VAT) applied to the project not including escalation or anticipated costs.
        /// </summary>
        [ProtoMember(2)]
        public decimal TaxAmount { get; set; }

        /// <summary>
        /// The grand total of the project not including escalation or anticipated costs.
        /// </summary>
        [ProtoMember(3)]
        public decimal ProjectTotal { get; set; }

        /// <summary>
        /// The total sell amounts for each Resource Type not including escalation or anticipated costs.
        /// </summary>
        [ProtoMember(4)]
        public Dictionary<ResourceType, ResourceTypeMarginCalculationResultSurrogate> ResourceTypeMarginResults { get; set; }

        /// <summary>
        /// The grand total of the project including escalation but not anticipated costs.
        /// </summary>
        [ProtoMember(5)]
        public decimal ProjectTotalWithEscalation { get; set; }

        /// <summary>
        /// The total amount of value added tax (VAT) applied to the project including escalation but not anticipated costs.
        /// </summary>
        [ProtoMember(6)]
        public decimal TaxAmountWithEscalation { get; set; }

        /// <summary>
        /// The grand total of the project including anticipated costs but not escalation.
        /// </summary>
        [ProtoMember(7)]
        public decimal ProjectTotalWithAnticipated { get; set; }

        /// <summary>
        /// The grand total of the project including anticipated costs and escalation.
        /// </summary>
        [ProtoMember(8)]
        public decimal ProjectTotalWithAnticipatedAndEscalation { get; set; }

        /// <summary>
        /// Starts with an empty margin results map so a message without entries deserializes to an
        /// empty dictionary rather than null.
        /// </summary>
        public ProjectMarginResultsSurrogate() 
        {
            ResourceTypeMarginResults = new Dictionary<ResourceType, ResourceTypeMarginCalculationResultSurrogate>();
        }

        /// <summary>
        /// Parameters follow the ProjectMarginResults constructor order, not the member numbers.
        /// TaxAmountWithEscalation comes third, before ProjectTotal.
        /// </summary>
        public ProjectMarginResultsSurrogate(
            decimal basicContractValue, 
            decimal taxAmount, 
            decimal taxAmountWithEscalation,
            decimal projectTotal,
            decimal projectTotalWithEscalation,
            decimal projectTotalWithAnticipated,
            decimal projectTotalWithAnticipatedAndEscalation,
            Dictionary<ResourceType, ResourceTypeMarginCalculationResultSurrogate> resourceTypeMarginResults)
        {
            BasicContractValue = basicContractValue;
            TaxAmount = taxAmount;
            TaxAmountWithEscalation = taxAmountWithEscalation;
            ProjectTotal = projectTotal;
            ProjectTotalWithEscalation = projectTotalWithEscalation;
            ProjectTotalWithAnticipated = projectTotalWithAnticipated;
            ProjectTotalWithAnticipatedAndEscalation = projectTotalWithAnticipatedAndEscalation;
            ResourceTypeMarginResults = resourceTypeMarginResults;
        }

        /// <summary>
        /// Each value is cast first to the concrete ResourceTypeMarginCalculationResult and then to
        /// its surrogate. A value of any other implementation of the interface fails the cast.
        /// </summary>
        public static implicit operator ProjectMarginResultsSurrogate(ProjectMarginResults value)
        {
            return value == null ? null : new ProjectMarginResultsSurrogate(
                value.BasicContractValue,
                value.TaxAmount,
                value.TaxAmountWithEscalation,
                value.ProjectTotal,
                value.ProjectTotalWithEscalation,
                value.ProjectTotalWithAnticipated,
                value.ProjectTotalWithAnticipatedAndEscalation,
                value.ResourceTypeMarginResults.ToDictionaryWithCapacity(i => i.Key, i =>(ResourceTypeMarginCalculationResultSurrogate)(ResourceTypeMarginCalculationResult)i.Value));
        }

        /// <summary>
        /// The values are converted back through the concrete result type and then exposed as
        /// IResourceTypeMarginCalculationResult, which the ProjectMarginResults constructor takes.
        /// </summary>
        public static implicit operator ProjectMarginResults(ProjectMarginResultsSurrogate value)
        {
            // Arguments are positional and must match the order used when converting to the
            // surrogate, or the totals end up in the wrong fields.
            return value == null ? null : new ProjectMarginResults(
               value.BasicContractValue,
               value.TaxAmount,
               value.TaxAmountWithEscalation,
               value.ProjectTotal,                
               value.ProjectTotalWithEscalation,
               value.ProjectTotalWithAnticipated,
               value.ProjectTotalWithAnticipatedAndEscalation,
               value.ResourceTypeMarginResults.ToDictionaryWithCapacity(i => i.Key, i => (IResourceTypeMarginCalculationResult)(ResourceTypeMarginCalculationResult)i.Value));
        }
    }

}
