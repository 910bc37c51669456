using System;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Binding
{
    public static class EnumerationMemberExtensions
    {
        /// <summary>
        /// The members of the enum type that the edition supports (members marked ignored left
        /// out), as bindable items showing each member's description.
        /// </summary>
        public static EnumerationMember[] GetMembersAvailableIn(this Type enumType, Editions currentEdition)
        {
            return enumType.GetEnumsAvailableIn(currentEdition)
                .Select(value => new EnumerationMember(value))
                .ToArray();
        }
    }
}
