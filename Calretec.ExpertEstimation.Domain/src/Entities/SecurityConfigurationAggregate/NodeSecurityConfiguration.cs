/*
 * Security settings for a single project or folder node, built on SecurityConfiguration's group
 * privileges. It adds two flags: whether the node inherits its settings and whether it is a
 * container. Project nodes start as inherited non-containers and folder nodes as inherited
 * containers. SetIsInherited raises NodeInheritanceChangedFact only on a real change, and
 * ClearGroupsAndPrivileges resets the node to inheriting through it. UpdateNodeConfiguration
 * copies another node's state without raising any fact.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(NodeSecurityConfigurationSurrogate))]
    public class NodeSecurityConfiguration : SecurityConfiguration, INodeSecurityConfiguration
    {
        public NodeSecurityConfiguration()
        {
            GroupPrivileges = new Dictionary<Guid, ISet<Guid>>();
        }

        public NodeSecurityConfiguration(Guid id, bool isInherited, bool isContainerNode) : base(id)
        {
            IsInherited = isInherited;
            IsContainerNode = isContainerNode;
        }

        [JsonConstructor]
        public NodeSecurityConfiguration(Guid id, IDictionary<Guid, ISet<Guid>> groupPrivileges, bool isInherited,
            bool isContainerNode) : base(id, groupPrivileges)
        {
            IsInherited = isInherited;
            IsContainerNode = isContainerNode;
        }

        public bool IsInherited { get; private set; }
        
        public bool IsContainerNode { get; private set; }

        public void SetIsInherited(bool isInherited)
        {
            if (IsInherited == isInherited)
            {
                return;
            }

            IsInherited = isInherited;

            DomainFacts.Raise(new NodeInheritanceChangedFact(this));
        }

        /// <summary>
        /// Copying from itself is skipped, because clearing GroupPrivileges first would also empty
        /// the source. The privilege sets are added by reference, so afterwards both nodes hold the
        /// same ISet instances.
        /// </summary>
        public void UpdateNodeConfiguration(NodeSecurityConfiguration node)
        {
            if (ReferenceEquals(node, this))
            {
                return;
            }

            Id = node.Id;
            IsInherited = node.IsInherited;
            IsContainerNode = node.IsContainerNode;
            GroupPrivileges.Clear();
            foreach (var item in node.GroupPrivileges)
            {
                GroupPrivileges.Add(item.Key, item.Value);
            }
        }

        public override bool ClearGroupsAndPrivileges()
        {
            // The base call sits on the left of the OR, so it always runs. changed is true if the
            // base reported a change or the node was not yet inheriting, e.g. base false and
            // IsInherited false gives true.
            var changed = base.ClearGroupsAndPrivileges() || !IsInherited;

            SetIsInherited(true);

            return changed;
        }

        public static NodeSecurityConfiguration CreateForProject(Guid projectId)
        {
            return new NodeSecurityConfiguration(projectId, true, false);
        }

        public static NodeSecurityConfiguration CreateForFolder(Guid folderId)
        {
            return new NodeSecurityConfiguration(folderId, true, true);
        }
    }
}
