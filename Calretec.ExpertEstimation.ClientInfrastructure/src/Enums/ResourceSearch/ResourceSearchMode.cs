/*
 * Whether search text must match from the start of a field or may appear anywhere in it.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ResourceSearch
{
    public enum ResourceSearchMode
    {
        [Description("Text starts with")]
        StartsWith,
        [Description("Text includes")]
        Includes
    }
}
