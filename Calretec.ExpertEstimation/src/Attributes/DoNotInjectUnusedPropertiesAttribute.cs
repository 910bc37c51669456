using System;

namespace Calretec.ExpertEstimation.Attributes
{
    /// <summary>
    /// Marks a view model whose public settable properties are its own state, not services: the
    /// container must not fill them by property injection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DoNotInjectUnusedPropertiesAttribute : Attribute
    {
    }
}
