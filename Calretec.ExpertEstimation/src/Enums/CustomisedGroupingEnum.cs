/*
 * Choices for custom grouping, implicitly numbered 0 to 6, each with a caption. None is 0 and so
 * the default, and it displays as <None>; UserDefines displays as User Defined Column.
 */
using System;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CustomisedGroupingEnum
    {
        [Description("<None>")] None,
        [Description("User Defined Column")]UserDefines,
        [Description("Schedule Item")] ScheduleItem,
        [Description("Resource Type")] ResourceType,
        [Description("Resource Type Category")] ResourceTypeCategory,
        [Description("Base Resource")] BaseResource,
        [Description("Code Set")] CodeSet

    }
}
