/*
 * Describes global-define usage as a flat list of tree nodes. Each use links a NodeId to a
 * ParentNodeId and carries display data: a description, a use count and a leaf flag. It can also
 * carry optional activator data, made up of a message source, a parent Guid, an optional child
 * Guid and two string ids. The nodes form a tree only because ParentNodeId refers to another
 * node's NodeId. Nothing here checks that the parent is actually in the list or that the links
 * contain no cycle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines
{
    [ProtoContract]
    [DataContract]
    public class GlobalDefineAnalysisDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<GlobalDefineUseDto> Usages { get; set; } = new List<GlobalDefineUseDto>();
    }

    [ProtoContract]
    [DataContract]
    public class GlobalDefineUseDto
    {
        /// <summary>
        /// Leaves NodeInfo and ActivatorInfo null. A parameterless constructor is what protobuf-net
        /// uses to create an instance when reading.
        /// </summary>
        public GlobalDefineUseDto()
        {
        }

        /// <summary>
        /// isLeafNode defaults to true, so callers building an interior node must pass false. This
        /// constructor never sets ActivatorInfo, so it stays null.
        /// </summary>
        public GlobalDefineUseDto(System.Guid nodeId, System.Guid parentId, string description, int totalUse, bool isLeafNode = true)
        {
            this.NodeId = nodeId;
            this.ParentNodeId = parentId;
            // Each use gets its own NodeInfoDto instance, so changing one node's counts affects no
            // other node.
            this.NodeInfo = new NodeInfoDto(description, totalUse, isLeafNode);
        }

        [ProtoMember(1)]
        [DataMember]
        public System.Guid NodeId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public System.Guid ParentNodeId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public NodeInfoDto NodeInfo { get; set; }

        /// <summary>
        /// Optional: it is null unless a caller assigns it after construction.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public ActivatorInfoDto ActivatorInfo { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class ActivatorInfoDto
    {
        public ActivatorInfoDto()
        {
        }

        /// <summary>
        /// Copies the five arguments straight into the properties, without checking any of them.
        /// </summary>
        public ActivatorInfoDto(ProjectMessageSource source, System.Guid parentId, Guid? childId, string oldParentId, string oldChildId)
        {
            Source = source;
            ParentId = parentId;
            ChildId = childId;
            OldParentId = oldParentId;
            OldChildId = oldChildId;
        }

        [ProtoMember(1)]
        [DataMember]
        public ProjectMessageSource Source { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public System.Guid ParentId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public Guid? ChildId { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string OldParentId { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string OldChildId { get; set; }

        /// <summary>
        /// Shallow copy built through the five-argument constructor. A property added later must be
        /// passed here as well, or clones will silently drop it.
        /// </summary>
        public ActivatorInfoDto Clone()
        {
            return new ActivatorInfoDto(Source, ParentId, ChildId, OldParentId, OldChildId);
        }
    }

    [ProtoContract]
    [DataContract]
    public class NodeInfoDto
    {
        public NodeInfoDto()
        {
        }

        /// <summary>
        /// isLeafNode defaults to true, matching the default in GlobalDefineUseDto's constructor,
        /// which forwards its own flag here.
        /// </summary>
        public NodeInfoDto(string description, int totalUse, bool isLeafNode = true)
        {
            this.Description = description;
            this.TotalUse = totalUse;
            this.IsLeafNode = isLeafNode;
        }

        [ProtoMember(1)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int TotalUse { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public bool IsLeafNode { get; set; }
    }
}
