/*
 * A read-only view over a ProjectAttachmentDataModel for displaying a spreadsheet. Every property
 * reads through to the wrapped model on each access, so later changes made by UpdateNameCells or
 * UpdateComment show here without rebuilding the view. The model's name-to-value dictionary of
 * named cells is turned into NamedCellDataModel objects tagged with the attachment Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments
{
    /// <summary>
    /// Data Model for displaying a spreadsheet and it's named cells
    /// </summary>
    public class SpreadsheetDataModel
    {
        private readonly ProjectAttachmentDataModel _model;

        public SpreadsheetDataModel(ProjectAttachmentDataModel dataModel)
        {
            _model = dataModel;
        }

        public Guid Id => _model.Id;

        public Guid AttachmentId => _model.AttachmentId;

        public string MimeType => _model.MimeType;

        public string Name => _model.Name;

        public string Comment => _model.Comment;

        public bool ShowNumericNamedCellsOnly => _model.ShowNumericNamedCellsOnly;

        /// <summary>
        /// A new list is built on every read, so setting Value on one of these objects does not
        /// change the wrapped dictionary.
        /// </summary>
        public IEnumerable<NamedCellDataModel> NamedCells => GetNamedCells();

        private IEnumerable<NamedCellDataModel> GetNamedCells()
        {
            return _model.NamedCells
                .Select(kvp => new NamedCellDataModel(_model.Id, kvp.Key, kvp.Value))
                .ToList();
        }
    }
}
