/*
 * Modes that decide whether code set items inherit allocations. Each mode's caption, short name,
 * description and order come from the DataAnnotations Display attribute rather than Description,
 * and Independent is 0 and so the default.
 */
using System.ComponentModel.DataAnnotations;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CodeSetInheritAllocationsMode
    {
        [Display(Name = "Independent Allocations", ShortName = "Independent", Description = "Default. Each Item must have it's own allocations.", Order = 0)]
        Independent,

        [Display(Name = "Allocations inherit from Parent", ShortName = "Parent to Child", Description = "Child Items without their own specific allocations will inherit the Parent Item allocations", Order = 1)]
        ParentToChild
    }
}
