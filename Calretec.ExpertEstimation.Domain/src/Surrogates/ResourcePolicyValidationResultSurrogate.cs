/*
 * Maps one resource's policy validation outcome to and from a protobuf-net contract. The outcome
 * holds the resource's identity, name, unit, resource type, folder and its list of validation
 * messages. Nothing here converts through another surrogate. The messages are plain strings,
 * handed over as a list in one direction and as an enumerable in the other.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ResourcePolicyValidationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public string Unit { get; }

        [ProtoMember(4)]
        public ResourceType ResourceType { get; }

        [ProtoMember(5)]
        public Guid FolderId { get; }

        [ProtoMember(6)]
        public List<string> PolicyValidationMessages { get; }

        /// <summary>
        /// Starts with an empty message list so the property is not null for an object built
        /// without arguments.
        /// </summary>
        public ResourcePolicyValidationResultSurrogate()
        {
            PolicyValidationMessages = new List<string>();
        }

        public ResourcePolicyValidationResultSurrogate(Guid id, string name, string unit,
            ResourceType resourceType, Guid folderId, List<string> policyValidationMessages)
        {
            this.Id = id;
            this.Name = name;
            this.Unit = unit;
            this.ResourceType = resourceType;
            this.FolderId = folderId;
            this.PolicyValidationMessages = policyValidationMessages;
        }

        public static implicit operator ResourcePolicyValidationResultSurrogate(ResourcePolicyValidationResult value)
        {
            // The messages are cast to List<string>, which throws InvalidCastException if the
            // domain object holds them in any other collection type. A null result gives null.
            return value == null
                ? (ResourcePolicyValidationResultSurrogate)null
                : new ResourcePolicyValidationResultSurrogate(value.Id, value.Name, value.Unit, value.ResourceType, value.FolderId, (List<string>)value.PolicyValidationMessages);
        }

        public static implicit operator ResourcePolicyValidationResult(ResourcePolicyValidationResultSurrogate value)
        {
            // The list is widened to IEnumerable<string> for the domain constructor, so any list,
            // including an empty one, is accepted as is.
            return value == null
                ? (ResourcePolicyValidationResult)null
                : new ResourcePolicyValidationResult(value.Id, value.Name, value.Unit, value.ResourceType, value.FolderId, (IEnumerable<string>)value.PolicyValidationMessages);
        }
    }
}
