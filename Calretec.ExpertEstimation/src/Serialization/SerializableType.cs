using System;

namespace Calretec.ExpertEstimation.Serialization
{
    /// <summary>
    /// A type kept as its assembly-qualified name so that it can be stored and resolved again.
    /// </summary>
    [Serializable]
    public sealed class SerializableType
    {
        [NonSerialized]
        private Type _type;

        public SerializableType(Type type)
        {
            _type = type ?? throw new ArgumentNullException(nameof(type));
            TypeString = type.AssemblyQualifiedName;
        }

        // The constructor JSON stores (exports, documents) are read back through.
        [Newtonsoft.Json.JsonConstructor]
        public SerializableType(string typeString)
        {
            TypeString = typeString;
        }

        public string TypeString { get; }

        /// <summary>
        /// Resolves the type on first use; throws when the stored name cannot be resolved.
        /// </summary>
        public Type Type => _type ?? (_type = Type.GetType(TypeString, true));

        public override string ToString() => TypeString;
    }
}
