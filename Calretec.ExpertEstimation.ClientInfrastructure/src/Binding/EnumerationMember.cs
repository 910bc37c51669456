using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Binding
{
    /// <summary>
    /// One choice of an enum-backed combo box: the value and the text shown for it.
    /// </summary>
    public class EnumerationMember
    {
        public EnumerationMember()
        {
        }

        /// <summary>
        /// The choice for an enum value, shown by its description.
        /// </summary>
        public EnumerationMember(Enum value)
        {
            Value = value;
            Description = value.ToDescription();
        }

        public string Description { get; set; }

        public object Value { get; set; }

        public override string ToString() => Description;
    }
}
