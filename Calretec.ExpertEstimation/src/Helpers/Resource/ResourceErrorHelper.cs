/*
 * Detects a resource type change into or out of Group and builds the matching error message.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Helpers.Resource
{
    public class ResourceErrorHelper
    {
        public static bool IsGroupResourceTypeChanged(
            ResourceType? fromType,
            ResourceType? toType,
            out string errorMessage)
        {
            errorMessage = string.Empty;
            // && binds tighter than ||, so a change out of Group is flagged even when the new type
            // is null. A change into Group counts only when fromType has a value, e.g. null to
            // Group returns false.
            if (fromType != toType && (fromType == ResourceType.Group || toType == ResourceType.Group && fromType.HasValue))
            {
                // A null toType formats as an empty string inside the quotes.
                errorMessage = fromType == ResourceType.Group
                    ? string.Format("Changing from 'Group' Resource Type to '{0}' is not supported", toType)
                    : string.Format("Changing to 'Group' Resource Type from '{0}' is not supported", fromType);
                return true;
            }
            return false;
        }
    }
}
