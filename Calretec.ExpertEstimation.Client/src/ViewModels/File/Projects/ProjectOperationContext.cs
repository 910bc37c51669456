/*
 * Carries the inputs and results of one project operation through its strategies. The constructor
 * fixes the operation type, the focused and selected projects, permission flags, the strategy
 * list, an export path and an optional callback to run on success. OperationSuccess,
 * ProjectIdToOpen and ExportPath stay writable, as does a map of named boolean variables that
 * strategies can set and read while the operation runs.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.ProjectOperationStrategies;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    public class ProjectOperationContext : IProjectOperationContext
    {
        /// <summary>
        /// Holds only the variables that have been set. A missing key is reported as null, which
        /// tells "never set" apart from false.
        /// </summary>
        private readonly IDictionary<ProjectOperationVariables, bool> _projectOperationVariables =
            new Dictionary<ProjectOperationVariables, bool>();

        public ProjectOperationContext(
            ProjectOperationType projectOperationType,
            ProjectInfoViewModel? focusedProject, 
            ProjectInfoViewModel[] selectedProjects,
            bool canExportProjects,
            bool canExportToEmail,
            bool canDeleteProject, 
            bool canCopyProject,
            IEnumerable<IProjectOperationStrategy> projectOperationStrategies,
            string exportPath = "",
            Func<IProjectOperationContext, IEnumerable<Caliburn.Micro.IResult>>? executeOnSuccess = null)
        {
            ProjectOperationType = projectOperationType;
            // May be null when no project has focus.
            FocusedProject = focusedProject;
            SelectedProjects = selectedProjects;
            CanExportProjects = canExportProjects;
            CanExportToEmail = canExportToEmail;
            CanDeleteProject = canDeleteProject;
            CanCopyProject = canCopyProject;
            ProjectOperationStrategies = projectOperationStrategies;
            // Defaults to an empty string; it can be changed later through the setter.
            ExportPath = exportPath;
            // May be null, in which case there is no success callback.
            ExecuteOnSuccess = executeOnSuccess;
        }

        public bool CanDeleteProjects { get; }

        public ProjectInfoViewModel? FocusedProject { get; }

        public ProjectInfoViewModel[] SelectedProjects { get; }

        public bool CanExportProjects { get; }

        public bool CanExportToEmail { get; }

        public bool CanDeleteProject { get; }

        public bool CanCopyProject { get; }

        public bool OperationSuccess { get; set; }

        public ProjectOperationType ProjectOperationType { get; }

        public bool? GetVariableValue(ProjectOperationVariables variable)
        {
            // Example: before any SetVariableValue call, this returns null; after setting the
            // variable to false, it returns false.
            return _projectOperationVariables.TryGetValue(variable, out var result) ? result : null;
        }

        public void SetVariableValue(ProjectOperationVariables variable, bool value)
        {
            // Assigns through the indexer, so setting a variable again replaces its value; the
            // last write wins.
            _projectOperationVariables[variable] = value;
        }

        public Func<IProjectOperationContext, IEnumerable<Caliburn.Micro.IResult>>? ExecuteOnSuccess { get; }

        /// <summary>
        /// Guid.Empty until a strategy sets it.
        /// </summary>
        public Guid ProjectIdToOpen { get; set; }

        public IEnumerable<IProjectOperationStrategy> ProjectOperationStrategies { get; }

        public string ExportPath { get; set; }
    }
}
