/*
 * Pairs an id with a name, with no change notification.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeSetResource;

public class CodeSetSummaryModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }
}
