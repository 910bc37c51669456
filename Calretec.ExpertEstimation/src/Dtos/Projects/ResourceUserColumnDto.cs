/*
 * Adds no members to ProjectUserColumnDto, and its three constructors pass straight to the base
 * ones. The base type's ProtoInclude makes protobuf-net keep this subtype when serializing through
 * the base type.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class ResourceUserColumnDto : ProjectUserColumnDto
    {
        public ResourceUserColumnDto()
        {
        }

        public ResourceUserColumnDto(IUserColumn column) : base(column)
        {
        }

        public ResourceUserColumnDto(Guid id, string name, string description, string reference) : base(id, name, description, reference)
        {
        }
    }
}
