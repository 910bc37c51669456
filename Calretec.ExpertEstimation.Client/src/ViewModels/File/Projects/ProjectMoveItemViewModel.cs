/*
 * One row in a list of projects to move. Id, Name and FolderId are read live from the wrapped
 * ProjectInfoDataModel, so later changes to it show through, while CurrentFolderPath is fixed at
 * construction. The row also holds settable state: line number, move access, and an initial error
 * with its reason. Each setter raises a change notification only when the value actually changes.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    public sealed class ProjectMoveItemViewModel : PropertyChangedBaseEx
    {
        private readonly ProjectInfoDataModel _projectInfoDataModel;
        /// <summary>
        /// Starts as true; a row counts as movable until it is set otherwise.
        /// </summary>
        private bool _hasMoveAccess = true;
        private bool _hasInitialError;
        private string _initialErrorReason;
        /// <summary>
        /// Stays 0 until a line number is assigned.
        /// </summary>
        private int _lineNumber;

        public ProjectMoveItemViewModel(ProjectInfoDataModel project, string currentFolderPath)
        {
            _projectInfoDataModel = project;
            // Captured once, so it does not follow later changes to the project's FolderId.
            CurrentFolderPath = currentFolderPath;
        }

        public Guid Id => _projectInfoDataModel.Id;

        public string Name => _projectInfoDataModel.Name;

        public Guid FolderId => _projectInfoDataModel.FolderId;

        public string CurrentFolderPath { get; }

        public int LineNumber
        {
            get => _lineNumber;
            set
            {
                if (Equals(_lineNumber, value))
                {
                    return;
                }

                _lineNumber = value;
                NotifyOfPropertyChange(nameof(LineNumber));
            }
        }

        /// <summary>
        /// Whether the target move folder matches the current project folder. In this case do not show the item in the grid.
        /// </summary>
        public bool HasMoveAccess
        {
            get => _hasMoveAccess;
            set
            {
                if (Equals(_hasMoveAccess, value))
                {
                    return;
                }
                _hasMoveAccess = value;
                NotifyOfPropertyChange(nameof(HasMoveAccess));
                NotifyOfPropertyChange(() => HasMoveAccess);
            }
        }

        /// <summary>
        /// Has error from start of new project.
        /// </summary>
        public bool HasInitialError
        {
            get => _hasInitialError;
            set
            {
                if (Equals(_hasInitialError, value))
                {
                    return;
                }

                _hasInitialError = value;
                NotifyOfPropertyChange(nameof(HasInitialError));
                NotifyOfPropertyChange(() => HasInitialError);
            }
        }

        /// <summary>
        /// The initial error reason if item cannot be moved.
        /// </summary>
        public string InitialErrorReason
        {
            get => _initialErrorReason;
            set
            {
                // Ordinal comparison, so a change only in letter case still counts as a change,
                // and null equals null.
                if (string.Equals(_initialErrorReason, value, StringComparison.Ordinal))
                {
                    return;
                }

                _initialErrorReason = value;

                NotifyOfPropertyChange(nameof(InitialErrorReason));
                NotifyOfPropertyChange(() => InitialErrorReason);
            }
        }
    }
}
