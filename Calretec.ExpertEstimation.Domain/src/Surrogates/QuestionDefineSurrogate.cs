/*
 * Serializes a list of question definitions, and each definition, with protobuf-net. The list
 * wrapper converts its elements one by one through the single-definition surrogate's operators.
 * Those operators copy eight values positionally into and out of the QuestionDefine entity. Null
 * input yields null at both levels.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class QuestionDefinesSurrogate
    {
        [ProtoMember(1)]
        public List<QuestionDefineSurrogate> Defines { get; }

        /// <summary>
        /// Creates an empty list, so Defines is not null on an instance built without arguments.
        /// </summary>
        public QuestionDefinesSurrogate()
        {
            Defines = new List<QuestionDefineSurrogate>();
        }

        public QuestionDefinesSurrogate(List<QuestionDefineSurrogate> defines)
        {
            Defines = defines;
        }

        /// <summary>
        /// Each element is cast to QuestionDefine first, which is the type the surrogate's implicit
        /// operator accepts. Defines must not be null, since Select throws on a null source.
        /// </summary>
        public static implicit operator QuestionDefinesSurrogate(Entities.QuestionDefines.QuestionDefines value)
        {
            return value is null
                ? null
                : new QuestionDefinesSurrogate(value.Defines.Select(i => (QuestionDefineSurrogate)(Entities.QuestionDefines.QuestionDefine)i).ToList());
        }

        /// <summary>
        /// Builds a new entity list from converted elements, so a null element becomes a null entry
        /// rather than an exception.
        /// </summary>
        public static implicit operator Entities.QuestionDefines.QuestionDefines(QuestionDefinesSurrogate value)
        {
            return value is null
                ? null
                : new Entities.QuestionDefines.QuestionDefines(value.Defines.Select(i => (Entities.QuestionDefines.QuestionDefine)i).ToList());
        }
    }

    /// <summary>
    /// One definition with an order number, name and question text. It holds a nullable current
    /// Value beside a non-nullable DefaultValue, plus optional decimal places and bounds.
    /// </summary>
    [ProtoContract]
    public class QuestionDefineSurrogate
    {
        [ProtoMember(1)]
        public int OrderNumber { get; }

        [ProtoMember(2)]
        public string Name { get; }

        /// <summary>
        /// Nullable, so a definition can be stored without a current value while DefaultValue
        /// always has one, zero when never set.
        /// </summary>
        [ProtoMember(3)]
        public decimal? Value { get; }

        [ProtoMember(4)]
        public decimal DefaultValue { get; }

        [ProtoMember(5)]
        public string Question { get; }

        /// <summary>
        /// Null means no decimal-place setting was given, which is distinct from zero places.
        /// </summary>
        [ProtoMember(6)]
        public int? DecimalPlaces { get; }

        /// <summary>
        /// MinValue and MaxValue are nullable independently, so either bound can be absent on its
        /// own.
        /// </summary>
        [ProtoMember(7)]
        public decimal? MinValue { get; }

        [ProtoMember(8)]
        public decimal? MaxValue { get; }

        /// <summary>
        /// Leaves every property at its default: zero order number and default value, and null for
        /// the strings and nullable numbers.
        /// </summary>
        public QuestionDefineSurrogate()
        {
        }

        /// <summary>
        /// The arguments are positional, and value, minValue and maxValue share the type decimal?,
        /// so swapping them still compiles. Both operators below pass them in exactly this order.
        /// </summary>
        public QuestionDefineSurrogate(int orderNumber, string name, decimal? value, decimal defaultValue, string question, int? decimalPlaces, decimal? minValue, decimal? maxValue)
        {
            OrderNumber = orderNumber;
            Name = name;
            Value = value;
            DefaultValue = defaultValue;
            Question = question;
            DecimalPlaces = decimalPlaces;
            MinValue = minValue;
            MaxValue = maxValue;
        }

        /// <summary>
        /// Null maps to null. Otherwise the entity's eight values are passed positionally in the
        /// constructor's order.
        /// </summary>
        public static implicit operator QuestionDefineSurrogate(Entities.QuestionDefines.QuestionDefine value)
        {
            return value is null
                ? null
                : new QuestionDefineSurrogate(
                    value.OrderNumber,
                    value.Name,
                    value.Value,
                    value.DefaultValue,
                    value.Question,
                    value.DecimalPlaces,
                    value.MinValue,
                    value.MaxValue);
        }

        /// <summary>
        /// Passes the values in the same order to the QuestionDefine constructor, which must accept
        /// them in this sequence for the round trip to keep each value in its place.
        /// </summary>
        public static implicit operator Entities.QuestionDefines.QuestionDefine(QuestionDefineSurrogate value)
        {
            return value is null
                ? null
                : new Entities.QuestionDefines.QuestionDefine(
                    value.OrderNumber,
                    value.Name,
                    value.Value,
                    value.DefaultValue,
                    value.Question,
                    value.DecimalPlaces,
                    value.MinValue,
                    value.MaxValue);
        }
    }
}
