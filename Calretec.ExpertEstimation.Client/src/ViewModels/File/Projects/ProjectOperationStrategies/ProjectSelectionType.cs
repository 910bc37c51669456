/*
 * Flag values, so Single | Multiple (3) marks support for both.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies
{
    [Flags]
    public enum ProjectSelectionType
    {
        Single = 1,
        Multiple = 2
    }
}
