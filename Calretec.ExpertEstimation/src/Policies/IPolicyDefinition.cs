using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Policies
{
    /// <summary>
    /// A single validation rule applied to one property.
    /// </summary>
    public interface IPolicyDefinition
    {
        /// <summary>
        /// This could be used for a display name.
        /// </summary>
        String Definition { get; }

        /// <summary>
        /// This is the name of the property. Usually the same as the field name minus any underscore prefixes.
        /// This can be c# generated code from MetaData.
        /// </summary>
        string PropertyName { get; }

        /// <summary>
        /// If the object passes this policy definition.
        /// (e.g. the Code field is not empty. Note c# evaluates empty strings AND white space strings as empty.)
        /// Important: This is not the compiled policy definition! This is per definition!
        /// </summary>
        bool PassesPolicy(object validatedObject);
    }
}
