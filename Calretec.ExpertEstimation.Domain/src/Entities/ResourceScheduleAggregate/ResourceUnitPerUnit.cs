/*
 * Describes how many of one unit a resource takes per unit, with an optional comment, and changes
 * these values on behalf of an owning resource. Each setter does nothing when the new value equals
 * the current one. Otherwise it stores the value, raises a shard-changed fact for the resource,
 * and then raises a fact specific to the changed field.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate
{
    [ProtoContract(Surrogate = typeof(ResourceUnitPerUnitSurrogate))]
    public class ResourceUnitPerUnit : Entity, IResourceUnitPerUnit
    {
        public ResourceUnitPerUnit()
        {
        }

        /// <summary>
        /// The id goes through the base constructor. The unit and multiplier are stored without
        /// checks.
        /// </summary>
        [JsonConstructor]
        public ResourceUnitPerUnit(Guid id, string unit, decimal unitMultiplier, string comment) : base(id)
        {
            Unit = unit;
            UnitMultiplier = unitMultiplier;
            Comment = comment;
        }

        [JsonProperty("U")]
        public string Unit { get; private set; }

        [JsonProperty("UM")]
        public decimal UnitMultiplier { get; private set; }

        [JsonProperty("C")]
        public string Comment { get; private set; }

        public void SetUnit(Guid projectId, IBaseResource resource, string unit)
        {
            // Blank units are ignored rather than rejected, so this method cannot clear the unit
            // and the caller gets no error.
            if (Unit == unit || string.IsNullOrWhiteSpace(unit))
            {
                return;
            }

            Unit = unit;

            // In all three setters the shard fact is raised before the field-specific fact.
            DomainFacts.Raise(new ShardChanged(resource));
            DomainFacts.Raise(new ResourceUnitPerUnitChanged(projectId, resource, this));
        }

        public void SetMultiplier(Guid projectId, IBaseResource resource, decimal unitMultiplier)
        {
            // Calvetro decimal comparison: 1.0 and 1.00 are equal here, so rescaling alone raises
            // nothing.
            if (UnitMultiplier == unitMultiplier)
            {
                return;
            }

            // Any multiplier is accepted, including zero and negative values.
            UnitMultiplier = unitMultiplier;

            DomainFacts.Raise(new ShardChanged(resource));
            DomainFacts.Raise(new ResourceUnitPerUnitMultiplierChanged(projectId, resource, this));
        }

        public void SetComment(Guid projectId, IBaseResource resource, string comment)
        {
            // Unlike SetUnit, this stores null or blank comments, so a comment can be cleared.
            if (Comment == comment)
            {
                return;
            }

            Comment = comment;

            DomainFacts.Raise(new ShardChanged(resource));
            DomainFacts.Raise(new ResourceUnitPerUnitCommentChanged(projectId, resource, this));
        }
    }
}
