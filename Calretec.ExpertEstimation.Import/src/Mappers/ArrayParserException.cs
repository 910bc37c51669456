/*
 * Declares a serializable exception type whose constructors pass the optional message, inner
 * exception or serialized data straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    [Serializable]
    public class ArrayParserException : Exception
    {
        public ArrayParserException()
        {
        }

        public ArrayParserException(string message) : base(message)
        {
        }

        public ArrayParserException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor: the base class restores all state, since this type adds no
        /// fields.
        /// </summary>
        protected ArrayParserException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
