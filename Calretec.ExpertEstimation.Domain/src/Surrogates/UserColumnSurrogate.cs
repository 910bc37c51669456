/*
 * Holds a user column's id, name, description and reference as a protobuf contract and converts it
 * to and from the UserColumn entity field by field, mapping null to null.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class UserColumnSurrogate
    {
        /// <summary>
        /// Tags 1 to 4 mark the fields in stored data; keep them stable when adding members.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public string Description { get; }

        [ProtoMember(4)]
        public string Reference { get; }

        /// <summary>
        /// Parameterless constructor for the serializer; all members stay at their defaults.
        /// </summary>
        public UserColumnSurrogate() { }

        public UserColumnSurrogate(Guid id, string name,
        string description, string reference)
        {
            Id = id;
            Name = name;
            Description = description;
            Reference = reference;
        }

        public static implicit operator UserColumnSurrogate(UserColumn value) =>
            value == null ?
                null
                : new UserColumnSurrogate(value.Id, value.Name,
                    value.Description, value.Reference);

        public static implicit operator UserColumn(UserColumnSurrogate value) =>
            value == null
                ? null
                : new UserColumn(value.Id, value.Name,
                    value.Description, value.Reference);
    }
}
