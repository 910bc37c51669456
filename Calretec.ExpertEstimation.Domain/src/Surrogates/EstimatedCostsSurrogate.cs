/*
 * Converts estimated costs to and from a protobuf-net contract made of the project id, the
 * project's estimated costs and a version number, with null turning into null both ways.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.EstimatedCostsAggregate;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class EstimatedCostsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }
        [ProtoMember(2)]
        public ProjectEstimatedCostsSurrogate ProjectEstimatedCosts { get; }
        [ProtoMember(3)]
        public int Version { get; }
        /// <summary>
        /// Leaves ProjectEstimatedCosts null and Version at 0.
        /// </summary>
        public EstimatedCostsSurrogate()
        {
        }
        public EstimatedCostsSurrogate(Guid projectId, ProjectEstimatedCostsSurrogate projectEstimatedCosts, int version)
        {
            ProjectId = projectId;
            ProjectEstimatedCosts = projectEstimatedCosts;
            Version = version;
        }

        public static implicit operator EstimatedCostsSurrogate(EstimatedCosts value)
        {
            if (value != null)
            {
                return new EstimatedCostsSurrogate(value.Id, value.ProjectEstimatedCosts, value.Version);
            }
            return null;
        }

        public static implicit operator EstimatedCosts(EstimatedCostsSurrogate value)
        {
            if (value != null)
            {
                // The domain constructor takes only the id and the costs, so Version is restored
                // through the object initializer; ProjectId supplies the domain Id.
                return new EstimatedCosts(value.ProjectId, value.ProjectEstimatedCosts) {Version = value.Version};
            }
            return null;
        }
    }
}
