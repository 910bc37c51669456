/*
 * Wraps the five values of a carbon factor in a read-only object that DataContract, binary and
 * protobuf-net serialization can all carry; Create copies them from any ICarbonFactor.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ReInsert
{
    [DataContract(Name = "CarbonFactorReInsert", Namespace = "http://calretec.com.au/ExpertEstimation")]
    [Serializable, ProtoContract]
    public sealed class CarbonFactorReInsertModel : ICarbonFactor
    {
        /// <summary>
        /// Parameterless constructor kept private so serializers can build an instance, while other
        /// code must supply every value.
        /// </summary>
        private CarbonFactorReInsertModel()
        {
        }

        public CarbonFactorReInsertModel(Guid id, string name, string description, string unit, string grouping)
        {
            Id = id;
            Name = name;
            Description = description;
            Unit = unit;
            Grouping = grouping;
        }

        [DataMember, ProtoMember(1)]
        public Guid Id { get; private set; }

        [DataMember, ProtoMember(2)]
        public string Name { get; private set; }

        [DataMember, ProtoMember(3)]
        public string Description { get; private set; }

        [DataMember, ProtoMember(4)]
        public string Unit { get; private set; }

        [DataMember, ProtoMember(5)]
        public string Grouping { get; private set; }

        /// <summary>
        /// Copies the values field by field into a new snapshot; a null factor throws
        /// ArgumentNullException before any member is read.
        /// </summary>
        public static CarbonFactorReInsertModel Create(ICarbonFactor factor)
        {
            if (factor == null)
            {
                throw new ArgumentNullException(nameof(factor));
            }

            return new CarbonFactorReInsertModel(factor.Id, factor.Name, factor.Description, factor.Unit, factor.Grouping);
        }
    }
}
