using System;
using System.Runtime.Serialization;

using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    /// <summary>
    /// Defines a Subcontractor for internal communication
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorDto
    {
        /// <summary>
        /// Gets the id of the <see cref="SubcontractorDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the name of the <see cref="SubcontractorDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public string Name { get; private set; } = string.Empty;

        /// <summary>
        /// Gets the notes of the <see cref="SubcontractorDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public string Notes { get; private set; } = string.Empty;

        /// <summary>
        /// Gets whether or not the <see cref="SubcontractorDto"/> is selected
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public bool IsSelectedSubcontractor { get; private set; }

        /// <summary>
        /// Gets whether or not the <see cref="SubcontractorDto"/> is selected as self performing
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public bool IsSelfPerformingSubcontractor { get; private set; }

        /// <summary>
        /// Gets whether or not the <see cref="SubcontractorDto"/> is proportioned automatically
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public bool IsAutomaticProportioned { get; private set; }

        /// <summary>
        /// Gets the Factor value of the <see cref="SubcontractorDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(8)]
        public decimal Factor { get; private set; }

        /// <summary>
        /// Gets the result of the <see cref="SubcontractorDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(9)]
        public SubcontractorResultDto Result { get; private set; }

        /// <summary>
        /// Gets whether is the subcontractor is excluded or not
        /// </summary>
        [DataMember]
        [ProtoMember(10)]
        public bool IsExcluded { get; private set; }

        /// <summary>
        /// Initialize the <see cref="SubcontractorDto"/>
        /// </summary>
        public SubcontractorDto() { }

        /// <summary>
        /// Initialize a new Instance of the <see cref="SubcontractorDto"/>
        /// </summary>
        /// <param name="name">
        /// The name of the <see cref="SubcontractorDto"/>
        /// </param>
        public SubcontractorDto(string name)
        {
            // These assignments repeat the property initialisers for Notes, and they also set
            // Factor to 1 so that a subcontractor made by name alone is neutral to any factor it
            // multiplies. The parameterless constructor leaves Factor at 0, and the Id stays
            // Guid.Empty in both constructors.
            Name = name;
            // Notes is set again even though it has an initialiser. This keeps the name-only
            // constructor from ever yielding a null Notes value.
            Notes = string.Empty;
            Factor = 1m;
        }

        /// <summary>
        /// Initialize a new <see cref="SubcontractorDto"/> with the specified values
        /// </summary>
        /// <param name="id">
        /// The <see cref="Guid"/> representing the id of this <see cref="SubcontractorDto"/>
        /// </param>
        /// <param name="name">
        /// The name of the <see cref="SubcontractorDto"/>
        /// </param>
        /// <param name="notes">
        /// The notes of the <see cref="SubcontractorDto"/>
        /// </param>
        /// <param name="items">
        /// The array of <see cref="SubcontractorItemDto"/> that represents the items of this <see cref="SubcontractorDto"/>
        /// </param>
        /// <param name="isSelectedSubcontractor">
        /// The <see cref="bool"/> that defines whether or not the <see cref="SubcontractorDto"/> is selected
        /// </param>
        /// <param name="isSelfPerformingSubcontractor">
        /// The <see cref="bool"/> that defines whether or not the <see cref="SubcontractorDto"/> is selected as self performing
        /// </param>
        /// <param name="isAutomaticProportioned">
        /// The <see cref="bool"/> that defines whether or not the <see cref="SubcontractorDto"/> is automatically proportioned
        /// </param>
        /// <param name="factor">
        /// The <see cref="decimal"/> that represents the factor of this <see cref="SubcontractorDto"/>
        /// </param>
        /// <param name="result">
        /// The <see cref="SubcontractorResultDto"/> that represents the result of this <see cref="SubcontractorDto"/>
        /// </param>
        /// <param name="isExcluded">
        /// The <see cref="bool"/> that defines whether is the subcontractor is excluded or not
        /// </param>
        public SubcontractorDto(Guid id,
                                string name,
                                string notes,
                                SubcontractorItemDto[] items,
                                bool isSelectedSubcontractor,
                                bool isSelfPerformingSubcontractor,
                                bool isAutomaticProportioned,
                                decimal factor,
                                SubcontractorResultDto result,
                                bool isExcluded = false)
        {
            // Tag 4 belongs to Items, which is declared after the constructors. Tags 1 to 10 are
            // all in use, so any new member needs tag 11 or higher.
            Id = id;
            Name = name;
            Notes = notes;
            // The items array is stored by reference, and a null argument replaces the empty-array
            // default. With OverwriteList on tag 4, deserialization replaces the array and does
            // not append to the default.
            Items = items;
            IsSelectedSubcontractor = isSelectedSubcontractor;
            IsSelfPerformingSubcontractor = isSelfPerformingSubcontractor;
            IsAutomaticProportioned = isAutomaticProportioned;
            Factor = factor;
            // Result may be null. In that case nothing is written for tag 9 and the receiver sees
            // a null Result.
            Result = result;
            // IsExcluded is optional and defaults to false, so callers that predate exclusion keep
            // compiling and every subcontractor they build counts as included.
            IsExcluded = isExcluded;
        }

        /// <summary>
        /// Gets an array of <see cref="SubcontractorItemDto"/> representing the items of the <see cref="SubcontractorDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(4, OverwriteList = true)]
        public SubcontractorItemDto[] Items { get; private set; } = Array.Empty<SubcontractorItemDto>();
    }
}
