/*
 * Sections of the server policies options; Units is the only member, with display text from its
 * Description attribute.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.ServerPolicies
{
    public enum ServerPoliciesSection
    {
        [Description("Units")]
        Units,
    }
}
