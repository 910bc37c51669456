/*
 * Records one resource's identity and unit, along with the policy validation messages reported for
 * it. Messages keep the order in which they were first seen, and a message added later is skipped
 * when an equal string is already present.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourcePolicyValidationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(ResourcePolicyValidationResultSurrogate))]
    public class ResourcePolicyValidationResult : IResourcePolicyValidationResult
    {
        /// <summary>
        /// PolicyValidationMessages exposes this same list as an IEnumerable.
        /// </summary>
        private readonly List<string> _policyValidationMessages = new List<string>();

        public ResourcePolicyValidationResult()
        {
        }

        public ResourcePolicyValidationResult(Guid id, string name, string unit, ResourceType resourceType, Guid folderId)
        {
            Id = id;
            Name = name;
            Unit = unit;
            ResourceType = resourceType;
            FolderId = folderId;
        }

        [JsonConstructor]
        public ResourcePolicyValidationResult(Guid id, string name, string unit, ResourceType resourceType, Guid folderId, IEnumerable<string> policyValidationMessages)
            : this(id, name, unit, resourceType, folderId)
        {
            // Copies the given messages as they are, duplicates included. A null sequence makes
            // the List constructor throw.
            _policyValidationMessages = new List<string>(policyValidationMessages);
        }

        public Guid Id { get; private set; }

        public string Name { get; private set; }

        public string Unit { get; private set; }

        public ResourceType ResourceType { get; private set; }

        public Guid FolderId { get; private set; }

        public IEnumerable<string> PolicyValidationMessages => _policyValidationMessages;

        public void AddValidationMessages(IEnumerable<string> messages)
        {
            foreach (var message in messages)
            {
                // The comparison is ordinal and case-sensitive, so "Error" and "error" are both
                // kept. Repeats within one messages batch are filtered too, because each added
                // message is seen by the next check.
                if (!_policyValidationMessages.Contains(message))
                {
                    _policyValidationMessages.Add(message);
                }
            }
        }
    }
}
