using System.Linq;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    /// <summary>
    /// Stands in for SerializableType during protobuf serialization, which writes only the type
    /// string.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class SerializableTypeSurrogate
    {
        #region Properties
        /// <summary>
        /// Field number 1 is the wire identity; changing it breaks reading of previously serialized
        /// data.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public string TypeString { get; set; } 
        #endregion

        #region Operators
        /// <summary>
        /// Performs an implicit conversion from <see cref="SerializableType"/> to <see cref="SerializableTypeSurrogate"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator SerializableTypeSurrogate(SerializableType value)
        {
            // Null maps to null; otherwise only TypeString is carried across.
            return value == null ? null : new SerializableTypeSurrogate(){TypeString = value.TypeString};
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="SerializableTypeSurrogate"/> to <see cref="SerializableType"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator SerializableType(SerializableTypeSurrogate value)
        {
            // Null maps to null; the type is rebuilt from the stored string alone.
            return value == null ? null : new SerializableType(value.TypeString);
        }
        #endregion
    }
}
