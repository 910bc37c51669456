/*
 * Keeps an in-memory list of project attachments and keeps it in step with server messages about
 * added or removed attachments, named-cell updates, comments and numeric-only import flags. Load
 * fills the list from the query service, and Spreadsheets loads it on first use and returns only
 * attachments whose MIME type is in the Excel set, wrapped as spreadsheet models. Every read and
 * write of the list happens under one lock. After changing the list, each handler publishes a
 * client message so listeners can refresh. Setting IsLoaded to true also publishes a loaded
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectAttachments;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreadsheets;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Messages.ManagedDefines;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectAttachments;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <inheritdoc cref="IProjectAttachmentsProvider" />
    public class ProjectAttachmentsProvider : IProjectAttachmentsProvider,
        IHandle<ProjectAttachmentAddedMessage>,
        IHandle<ProjectAttachmentsRemovedMessage>,
        IHandle<NamedCellUpdateMessage>,
        IHandle<ProjectAttachmentsCommentsChangedMessage>,
        IHandle<ProjectAttachmentsImportNumericNamedCellsOnlyChangedMessage>,
        IHandle<ManagedDefinesUpdatedMessage>
    {
        #region Fields

        #region Injected

        private readonly IProjectAttachmentsQueryService _queryService;

        private readonly IClientEventBroker _clientEventBroker;

        #endregion


        #region Private

        /// <summary>
        /// Shared by callers and message handlers, including one that runs in the background, so it
        /// is only touched inside a lock on _lockHandle.
        /// </summary>
        private readonly List<ProjectAttachmentDataModel> _attachments = new List<ProjectAttachmentDataModel>();

        private readonly Object _lockHandle = new Object();

        #endregion
        #endregion


        #region Constructor

        public ProjectAttachmentsProvider(IProjectAttachmentsQueryService queryService,
            IClientEventBroker clientEventBroker)
        {
            _queryService = queryService;
            _clientEventBroker = clientEventBroker;
        }

        #endregion

        #region Implementation of IProjectModelDataProvider

        private bool _isLoaded;
        /// <inheritdoc />
        public bool IsLoaded
        {
            get => _isLoaded;
            // Only a change to true publishes the loaded message; Clear sets false and publishes
            // nothing.
            private set
            {
                _isLoaded = value;
                if (_isLoaded)
                {
                    _clientEventBroker.PublishClientMessage(new ProjectAttachementsLoadedClientMessage());
                }
            }
        }

        /// <inheritdoc />
        public void Clear()
        {
            lock (_lockHandle)
            {
                _attachments.Clear();
            }
            IsLoaded = false;
        }

        /// <inheritdoc />
        public void Load(CancellationToken cancelToken)
        {
            // Clearing first means a cancelled load leaves an empty, unloaded list instead of
            // stale data.
            Clear();
            if (cancelToken.IsCancellationRequested)
            {
                return;
            }
            // The service call runs outside the lock, so readers of the list are not blocked while
            // it waits.
            var result = _queryService.GetAttachments(new Dtos.ProjectAttachments.Query.GetAllAttachmentsRequest());
            if (cancelToken.IsCancellationRequested)
            {
                return;
            }
            lock (_lockHandle)
            {
                // Cleared again because a handler may have added entries between the first Clear
                // and this point, and those would otherwise sit next to the fresh results.
                _attachments.Clear();
                _attachments.AddRange(result.Attachments.Select(i => new ProjectAttachmentDataModel(i)).ToArray());
            }
            // Set only after the list is filled, so anyone reacting to the loaded message sees the
            // new contents.
            IsLoaded = true;
        }
        #endregion

        #region Implementation of IProjectAttachmentsProvider

        /// <inheritdoc />
        public IEnumerable<SpreadsheetDataModel> Spreadsheets
        {
            get
            {
                if (!IsLoaded)
                {
                    // A token that is never cancelled lets the load run to the end.
                    Load(new CancellationToken(false));
                }
                lock (_lockHandle)
                {
                   // ToArray runs inside the lock, so the caller gets a snapshot that later
                   // changes cannot alter. Each call builds new SpreadsheetDataModel wrappers.
                   return _attachments.Where(attachment => MimeTypes.ExcelTypes.Contains(attachment.MimeType))
                        .Select(attachment => new SpreadsheetDataModel(attachment))
                        .ToArray();
                }
            }
        }

        /// <inheritdoc />
        public SpreadsheetDataModel GetSpreadsheet(Guid spreadsheetId)
        {
            // Does not trigger a load and does not filter by MIME type. It returns null when the
            // id is absent, including before any load.
            lock (_lockHandle)
            {
                var attachment = _attachments.FirstOrDefault(i => i.Id == spreadsheetId);
                if (attachment == null)
                {
                    return null;
                }
                return new SpreadsheetDataModel(attachment);
            }
            
        }

        #endregion

        #region Implementation of IHandle<T>
        /// <inheritdoc />
        public void Handle(ProjectAttachmentAddedMessage message)
        {
            lock (_lockHandle)
            {
                foreach (var added in message.Added)
                {
                    _attachments.Add(new ProjectAttachmentDataModel(added));
                }
            }
            // Published even when message.Added is empty.
            _clientEventBroker.PublishClientMessage(new SpreadsheetAddedClientMessage());
        }

        /// <inheritdoc />
        [HandleInBackground]
        public void Handle(ProjectAttachmentsRemovedMessage message)
        {
            lock (_lockHandle)
            {
                // Ids not in the list are skipped. Only the first entry with a given id is
                // removed.
                foreach (var id in message.ProjectAttachmentIds)
                {
                    var attachment = _attachments.FirstOrDefault(t => t.Id == id);
                    if (attachment != null)
                    {
                        _attachments.Remove(attachment);
                    }
                }
            }
            _clientEventBroker.PublishClientMessage(new SpreadsheetRemovedClientMessage());
        }

        /// <inheritdoc />
        public void Handle(NamedCellUpdateMessage message)
        {
            // Only the lookup is locked. The named-cell update below runs on the model itself,
            // outside the lock.
            ProjectAttachmentDataModel attachment;
            lock (_lockHandle)
            {
                attachment = _attachments.FirstOrDefault(i => i.Id == message.SpreadsheetId);
            }
            if (attachment == null)
            {
                return;
            }
            attachment.UpdateNameCells(message.SpreadsheetDefines);
            // Reached only when the spreadsheet was found, so unknown ids raise no notification.
            _clientEventBroker.PublishClientMessage(new SpreadsheetDefinesUpdateClientMessage() { UpdatedSpreadsheetIds = new[] { message.SpreadsheetId } });
        }

        /// <inheritdoc />
        public void Handle(ProjectAttachmentsCommentsChangedMessage message)
        {
            lock (_lockHandle)
            {
                // The matching entries are copied to an array before they are updated.
                foreach (var attachment in _attachments.Where(a => message.CommentsByAttachmentId.ContainsKey(a.Id))
                             .ToArray())
                {
                    attachment.UpdateComment(message.CommentsByAttachmentId[attachment.Id]);
                }
            }

            // Lists every key in the message, including ids that matched no attachment here.
            this._clientEventBroker.PublishClientMessage(new SpreadsheetDefinesUpdateClientMessage()
            {
                UpdatedSpreadsheetIds = message.CommentsByAttachmentId.Keys.ToArray()
            });
        }

        /// <inheritdoc />
        public void Handle(ProjectAttachmentsImportNumericNamedCellsOnlyChangedMessage message)
        {
            lock (_lockHandle)
            {
                foreach (var attachment in _attachments.Where(s =>
                                 message.ImportNumericNamedCellsOnlyByAttachmentId.ContainsKey(s.Id))
                             .ToArray())
                {
                    // For example, an entry of true for an attachment id sets that attachment's
                    // ShowNumericNamedCellsOnly to true. Ids with no matching attachment are
                    // ignored.
                    attachment.ShowNumericNamedCellsOnly =
                        message.ImportNumericNamedCellsOnlyByAttachmentId[attachment.Id];
                }
            }
            // As with comments, every key in the message is reported as updated, whether or not it
            // matched.
            this._clientEventBroker.PublishClientMessage(new SpreadsheetDefinesUpdateClientMessage()
            {
                UpdatedSpreadsheetIds = message.ImportNumericNamedCellsOnlyByAttachmentId.Keys.ToArray()
            });
        }

        public void Handle(ManagedDefinesUpdatedMessage message)
        {
            // No attachment changes here. The update is passed on as a client message so define
            // usage in spreadsheets can be refreshed.
            _clientEventBroker.PublishClientMessage(new UpdateSpreadsheetDefineUsageClientMessage());
        }

        #endregion
    }
}
