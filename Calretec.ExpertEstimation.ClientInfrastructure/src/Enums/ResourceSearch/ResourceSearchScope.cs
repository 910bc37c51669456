/*
 * Limits a resource search to this project or widens it to the current project and its linked
 * projects.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ResourceSearch
{
    public enum ResourceSearchScope
    {
        [Description("This Project")]
        Project,
        [Description("Current and Linked Projects")]
        Linked
    }
}
