using System;

namespace Calretec.ExpertEstimation.Domain.Attributes
{
    /// <summary>
    ///     Marks a command handler as a type that will create an aggregate of the given type in the first event for the given aggregate ID.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class AggregateCreatorAttribute : Attribute
    {
        private readonly Type _aggregateType;

        /// <summary>
        ///     Sets the aggregate root type to create the first event for.
        /// </summary>
        public AggregateCreatorAttribute(Type aggregateType)
        {
            _aggregateType = aggregateType;
        }

        public Type AggregateType => _aggregateType;
    }
}
