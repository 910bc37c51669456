/*
 * Marks a class, method, property or field with the edition it is supported in; the parameterless
 * constructor chains to Editions.All.
 */
using System;

namespace Calretec.ExpertEstimation.FeatureToggling
{
    /// <summary>
    /// AllowMultiple is left at its default of false, so each target can carry this attribute only
    /// once.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class
        | AttributeTargets.Method
        | AttributeTargets.Property
        | AttributeTargets.Field)]
    public sealed class SupportedInEditionsAttribute : Attribute
    {
        private readonly Editions _edition;

        /// <summary>
        /// Without an edition the target is available in all editions.
        /// </summary>
        public SupportedInEditionsAttribute() : this(Editions.All)
        {
        }

        public SupportedInEditionsAttribute(Editions edition)
        {
            _edition = edition;
        }

        public Editions Edition => _edition;
    }
}
