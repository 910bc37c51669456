/*
 * Margin is applied at Project (0) or Item (1) level, each with a matching label.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum ApplyMarginToItemType
    {
        [Description("Project")]
        Project,

        [Description("Item")]
        Item
    }
}
