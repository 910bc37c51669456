using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Base of the grid clipboard contexts: holds the lock scope of the grid it serves; the
    /// subclasses copy, paste rows and paste into cells.
    /// </summary>
    public abstract class PasteCellClipboardContextBase<TItemViewModel, TClipboardModel> : IClipboardContext<TItemViewModel, TClipboardModel>
    {
        protected PasteCellClipboardContextBase(IClientEventBroker clientEventBroker, IClipboardManager clipboardManager)
        {
            EventBroker = clientEventBroker;
            ClipboardManager = clipboardManager;
        }

        protected IClientEventBroker EventBroker { get; }

        protected IClipboardManager ClipboardManager { get; }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public abstract void Copy(IEnumerable<TItemViewModel> source, Action onCompleted = null);

        public abstract bool CanPaste(PasteData<TItemViewModel> pasteData);

        public abstract void Paste(PasteData<TItemViewModel> pasteData);

        public abstract bool CanPasteCell(PasteData<TItemViewModel> pasteData);

        public abstract void PasteCell(PasteData<TItemViewModel> pasteData);

        /// <summary>
        /// The strategies registered for this grid's PasteData type whose format is among the
        /// pasted formats, in registration order.
        /// </summary>
        protected static IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> GetPasteStrategies(
            IEnumerable<Meta<IPasteStrategy, IPasteMetadata>> pasteStrategies, PasteData<TItemViewModel> pasteData)
        {
            return pasteStrategies.Where(p =>
                p.Metadata.PasteDataType == typeof(PasteData<TItemViewModel>) &&
                (p.Metadata.Format & pasteData.Format) != 0);
        }
    }
}
