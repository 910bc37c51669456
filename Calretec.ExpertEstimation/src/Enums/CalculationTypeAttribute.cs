using System;

namespace Calretec.ExpertEstimation.Enums
{
    /// <inheritdoc />
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class CalculationTypeAttribute :
        Attribute
    {
        /// <summary>
        /// Gets or sets a value indicating whether this calculation is deferred.
        /// </summary>
        public bool Defer { get; set; }
    }
}
