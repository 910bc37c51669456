/*
 * Produces worksheet commands from a view model and an options view model, both of which must be
 * reference types.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Features.ExcelExport
{
    public interface IWriteCommands<T, U> where T : class where U : class
    {
        IEnumerable<WorksheetCommands> GetCellWrites(T viewModel, U optionsViewModel);
    }
}
