using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using static Calretec.ExpertEstimation.ClientInfrastructure.ClientConstants;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class ResourceTypeExtensions
    {
        /// <summary>
        /// The name shown for a resource type: its description, except Other, which shows the
        /// project's own title for other resources.
        /// </summary>
        public static string GetDisplayName(this ResourceType resourceType)
        {
            return resourceType == ResourceType.Other
                ? PropertyDisplayTitles.OtherResourceTypeTitle
                : resourceType.ToDescription();
        }
    }
}
