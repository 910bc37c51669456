/*
 * Shared state that project operation strategies read and update: the focused and selected
 * projects, the export path, capability flags, per-operation boolean variables and a project id to
 * open.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    public interface IProjectOperationContext
    {
        ProjectInfoViewModel FocusedProject { get; }

        ProjectInfoViewModel[] SelectedProjects { get; }

        string ExportPath { get; set; }

        bool CanExportProjects { get; }

        bool CanExportToEmail { get; }

        bool CanDeleteProject { get; }

        bool CanCopyProject { get; }

        ProjectOperationType ProjectOperationType { get; }

        /// <summary>
        /// The getter returns bool? while the setter takes bool, so null can mark a variable that
        /// was never set.
        /// </summary>
        bool? GetVariableValue(ProjectOperationVariables variable);

        void SetVariableValue(ProjectOperationVariables variable, bool value);

        /// <summary>
        /// Builds a follow-up sequence of Caliburn.Micro results from this context.
        /// </summary>
        Func<IProjectOperationContext, IEnumerable<IResult>> ExecuteOnSuccess { get; }

        Guid ProjectIdToOpen { get; set; }

        IEnumerable<IProjectOperationStrategy> ProjectOperationStrategies { get; }
    }
}
