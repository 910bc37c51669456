/*
 * Describes a user-defined column by name, description, reference and Guid. An instance can be
 * built empty, from an IUserColumn, or from the four values. ResourceUserColumnDto derives from
 * this class, and ProtoInclude tag 10001 lets protobuf-net write and read that subtype through
 * this base type.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [ProtoInclude(10001, typeof(ResourceUserColumnDto))]
    [DataContract]
    public class ProjectUserColumnDto
    {
        public ProjectUserColumnDto()
        {
        }

        /// <summary>
        /// Reads the four members from column without a null check, so a null column throws
        /// NullReferenceException.
        /// </summary>
        public ProjectUserColumnDto(IUserColumn column)
        {
            Name = column.Name;
            Description = column.Description;
            Reference = column.Reference;
            Id = column.Id;
        }

        public ProjectUserColumnDto(Guid id, string name, string description, string reference)
        {
            Name = name;
            Description = description;
            Reference = reference;
            Id = id;
        }

        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Reference { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public Guid Id { get; set; }
    }
}
