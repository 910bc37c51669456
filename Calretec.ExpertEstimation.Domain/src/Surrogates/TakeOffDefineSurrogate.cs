/*
 * Converts one take-off define, a named decimal value with a description, to and from a
 * protobuf-net contract. Null converts to null.
 */
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TakeOffDefineSurrogate
    {
        public TakeOffDefineSurrogate()
        {
        }

        public TakeOffDefineSurrogate(string name, string description, decimal value)
        {
            Name = name;
            Description = description;
            Value = value;
        }
        /// <summary>
        /// Tags 1 to 3 set how name, description and value are stored. Renumbering any of them
        /// breaks reading earlier data.
        /// </summary>
        [ProtoMember(1)]
        public string Name { get; }
        [ProtoMember(2)]
        public string Description { get; }
        [ProtoMember(3)]
        public decimal Value { get; }

        public static implicit operator TakeOffDefineSurrogate(TakeOffDefine value)
        {
            if (value != null)
            {
                return new TakeOffDefineSurrogate(value.Name, value.Description, value.Value);
            }

            return null;
        }

        public static implicit operator TakeOffDefine(TakeOffDefineSurrogate value)
        {
            if (value != null)
            {
                // The domain define is rebuilt from the same three values, so a round trip keeps
                // the name, description and value unchanged.
                return new TakeOffDefine(value.Name, value.Description, value.Value);
            }

            return null;
        }
    }
}
