/*
 * Loads the project's properties in an async task and, when they hold an enabled, non-blank
 * opening note, shows it in a modal popup that the injected factory builds from the project name
 * and the note text.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.OpeningNote;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.Shell.StartRoutineStrategies
{
    /// <summary>
    /// Opening a project: when the project has an opening note (its properties' note, switched
    /// on), the note is shown in a popup before the user works in the project.
    /// </summary>
    public class ShowOpeningNoteStrategy : IStartRoutineStrategy
    {
        private readonly IProjectQueryService _projectQueryService;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly OpeningNotePopupViewModel.Factory _openingNoteFactory;

        public ShowOpeningNoteStrategy(IProjectQueryService projectQueryService, IModalDialogProvider modalDialogProvider,
            OpeningNotePopupViewModel.Factory openingNoteFactory)
        {
            _projectQueryService = projectQueryService;
            _modalDialogProvider = modalDialogProvider;
            _openingNoteFactory = openingNoteFactory;
        }

        public StartRoutineStrategyStep Step => StartRoutineStrategyStep.ShowOpeningNote;

        public IEnumerable<IResult> Execute(IStartRoutineStrategyContext context)
        {
            // Skipped once the opening is cancelled, so no properties are fetched and no popup
            // appears.
            if (context.CancellationTokenSource.IsCancellationRequested)
            {
                yield break;
            }

            // Filled by the task and read after the yield, so the note is seen only if the routine
            // resumes after that task has finished.
            ProjectPropertiesDto properties = null;
            yield return AsyncTask.For(() =>
            {
                properties = _projectQueryService.GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties;
            }, false);

            var note = properties?.OpeningNote;
            // Three cases yield nothing: no properties or no note, a note that is switched off, or
            // note text that is null, empty or whitespace. Example: HasOpeningNote true with text
            // "   " shows no popup.
            if (note == null || !note.HasOpeningNote || string.IsNullOrWhiteSpace(note.OpeningNote))
            {
                yield break;
            }

            yield return UIThread.Execute(() => _modalDialogProvider.ShowModal(_openingNoteFactory(properties.Details?.Name, note.OpeningNote)));
        }
    }
}
