/*
 * Loads one project spreadsheet into the view's spreadsheet control, saves it back, and restores
 * it when the edit is cancelled. PopulateData finds the attachment through the attachments
 * provider, reads its bytes from the query service into Data, and asks ShowData to put them in the
 * control. OnViewLoaded captures the view and calls ShowData again. Population and view loading
 * can finish in either order, and whichever comes last fills the control, because ShowData does
 * nothing until a view is known. Save writes the control's Xlsx bytes through the command service.
 * Data changes only when the server accepts them, so a cancel reloads the last accepted workbook.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Views.EditSpreadsheet;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;
using DevExpress.Spreadsheet;

namespace Calretec.ExpertEstimation.Client.ViewModels.EditSpreadsheet
{
    /// <summary>
    /// Edits one spreadsheet attached to the project (opened with its id): the workbook is read
    /// from the project attachments query service into the view's spreadsheet control, and saved
    /// back through the attachment command service. Cancelling the edit restores the workbook as
    /// it was read.
    /// </summary>
    [ViewId("409538F3-ECE1-401B-B46F-BA437C989730")]
    public class EditSpreadsheetViewModel : ViewModel, IHandle<CancelSpreadsheetEditClientMessage>
    {
        private readonly IProjectAttachmentsProvider _projectAttachmentsProvider;
        private readonly IProjectAttachmentsQueryService _attachmentsQueryService;
        private readonly IProjectAttachmentCommandService _attachmentCommandService;
        private readonly IModalDialogProvider _modalDialogProvider;
        /// <summary>
        /// Stays null until OnViewLoaded runs, or when the loaded view is not an
        /// EditSpreadsheetView; Save and ShowData both check for this.
        /// </summary>
        private EditSpreadsheetView _view;

        public EditSpreadsheetViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProjectAttachmentsProvider projectAttachmentsProvider, IProjectAttachmentsQueryService attachmentsQueryService,
            IProjectAttachmentCommandService attachmentCommandService, IModalDialogProvider modalDialogProvider, Guid spreadsheetId)
            : base(clientEventBroker, securityProvider)
        {
            _projectAttachmentsProvider = projectAttachmentsProvider;
            _attachmentsQueryService = attachmentsQueryService;
            _attachmentCommandService = attachmentCommandService;
            _modalDialogProvider = modalDialogProvider;
            SpreadsheetId = spreadsheetId;
        }

        public Guid SpreadsheetId { get; }

        public string SpreadsheetName { get; private set; }

        /// <summary>
        /// The workbook as last read from or saved to the server.
        /// </summary>
        public byte[] Data { get; private set; } = new byte[0];

        public override void PopulateData()
        {
            var spreadsheet = _projectAttachmentsProvider.GetSpreadsheet(SpreadsheetId);
            // No spreadsheet with this id means the screen becomes ready with an empty Data, a
            // null SpreadsheetName and its DisplayName unchanged.
            if (spreadsheet == null)
            {
                IsReady = true;
                return;
            }

            SpreadsheetName = spreadsheet.Name;
            DisplayName = $"{spreadsheet.Name} - Edit Spreadsheet";
            var response = _attachmentsQueryService.GetAttachment(new GetAttachmentRequest { AttachmentId = spreadsheet.AttachmentId });
            // A failed request or a null payload both give an empty array, so Data is never null
            // when it reaches LoadDocument.
            Data = response.Success ? response.Data ?? new byte[0] : new byte[0];
            // The control is only touched on the UI thread; if the view is not loaded yet, this
            // call returns at once and OnViewLoaded shows the data later.
            Execute.OnUIThread(ShowData);
            IsReady = true;
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            _view = view as EditSpreadsheetView;
            ShowData();
        }

        /// <summary>
        /// Sends the workbook in the view to the server; a refused save shows the server's reasons
        /// and keeps the edits in the view.
        /// </summary>
        public bool Save()
        {
            // A read-only screen, or one with no view, sends nothing and reports that nothing was
            // saved.
            if (IsReadOnly || _view == null)
            {
                return false;
            }

            var data = _view.Spreadsheet.SaveDocument(DocumentFormat.Xlsx) ?? new byte[0];
            var response = _attachmentCommandService.UpdateSpreadsheet(new UpdateSpreadsheetRequest { Id = SpreadsheetId, Data = data });
            if (!response.Success)
            {
                // The rejection reasons go one per line into a single message box; if the server
                // sends no reasons, the box is empty.
                _modalDialogProvider.ShowMessageBox(string.Join(Environment.NewLine, response.ReasonsWhySaveWasRejected ?? Enumerable.Empty<string>()), DisplayName);
                return false;
            }

            // Data is replaced only after the server accepts the save, so a later cancel brings
            // back this saved workbook and not the one first read.
            Data = data;
            return true;
        }

        public void Handle(CancelSpreadsheetEditClientMessage message)
        {
            // Cancel messages for other edit scopes are ignored, so only the screen whose
            // LockScope matches is reset.
            if (message.ScopeId == LockScope)
            {
                ShowData();
            }
        }

        private void ShowData()
        {
            if (_view == null)
            {
                return;
            }

            _view.Spreadsheet.LoadDocument(Data, DocumentFormat.Xlsx);
            // Read-only is applied again on each load, so a reload after a cancel also picks up
            // the current IsReadOnly.
            _view.Spreadsheet.ReadOnly = IsReadOnly;
        }
    }
}
