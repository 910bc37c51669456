/*
 * Works out and toggles per-line text styles for the selected cost-estimate lines. The shared base
 * reads the checked state from the selection through the abstract HasStyle test, and it asks
 * bindings to read that state again when the selection changes or a formatting message for its own
 * scope arrives. The bold, italics and underline variants invert that state and give each selected
 * line the result. The highlight variant works with a nullable colour instead, where null clears
 * the highlight.
 */
using System.Linq;
using System.Windows.Media;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Toggle for one line style: checked when every selected line has it; running it sets the
    /// opposite state on all selected lines.
    /// </summary>
    public abstract class LineStyleToggleActionBase : CostEstimateLinesActionBase, IHandle<FormattingUpdatedClientMessage>, ICheckButtonAction
    {
        protected LineStyleToggleActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        /// <summary>
        /// IsChecked runs this test over every selected line with All. Highlight counts as present
        /// for any colour, whatever its value.
        /// </summary>
        protected abstract bool HasStyle(CostEstimateLineViewModel line);

        public bool IsChecked
        {
            // An empty selection gives false rather than the true that All returns for an empty
            // sequence, so with nothing selected the button shows as unchecked.
            get => SelectedLines.Length > 0 && SelectedLines.All(HasStyle);
            // The state always comes from the selected lines; the setter only makes bindings read it again.
            set => NotifyOfPropertyChange(nameof(IsChecked));
        }

        /// <summary>
        /// A new selection changes what the getter returns, so bindings are told to read it again.
        /// </summary>
        protected override void OnSelectionChanged() => NotifyOfPropertyChange(nameof(IsChecked));

        public void Handle(FormattingUpdatedClientMessage message)
        {
            // Only messages carrying this action's LockScope refresh the button; messages with any
            // other scope id are ignored.
            if (message.ScopeId == LockScope)
            {
                NotifyOfPropertyChange(nameof(IsChecked));
            }
        }
    }

    public abstract class IsBoldActionBase : LineStyleToggleActionBase
    {
        private readonly SetLineBoldOperation.Factory _operationFactory;

        protected IsBoldActionBase(IClientEventBroker clientEventBroker, SetLineBoldOperation.Factory operationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            _operationFactory = operationFactory;
        }

        protected override bool HasStyle(CostEstimateLineViewModel line) => line.IsBold;

        public override void OnExecute()
        {
            var value = !IsChecked;
            // Each selected line is a key mapped to that value, and the factory turns the map and
            // LockScope into one operation for ExecuteOperation.
            ExecuteOperation(_operationFactory(LockScope, SelectedLines.ToDictionaryWithCapacity(l => l, l => value)));
        }
    }

    public abstract class IsItalicsActionBase : LineStyleToggleActionBase
    {
        private readonly SetLineItalicsOperation.Factory _operationFactory;

        protected IsItalicsActionBase(IClientEventBroker clientEventBroker, SetLineItalicsOperation.Factory operationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            _operationFactory = operationFactory;
        }

        protected override bool HasStyle(CostEstimateLineViewModel line) => line.IsItalics;

        public override void OnExecute()
        {
            var value = !IsChecked;
            ExecuteOperation(_operationFactory(LockScope, SelectedLines.ToDictionaryWithCapacity(l => l, l => value)));
        }
    }

    public abstract class IsUnderlinedActionBase : LineStyleToggleActionBase
    {
        private readonly SetLineUnderlineOperation.Factory _operationFactory;

        protected IsUnderlinedActionBase(IClientEventBroker clientEventBroker, SetLineUnderlineOperation.Factory operationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            _operationFactory = operationFactory;
        }

        protected override bool HasStyle(CostEstimateLineViewModel line) => line.IsUnderlined;

        public override void OnExecute()
        {
            var value = !IsChecked;
            ExecuteOperation(_operationFactory(LockScope, SelectedLines.ToDictionaryWithCapacity(l => l, l => value)));
        }
    }

    /// <summary>
    /// Checked when every selected line is highlighted. Running it clears the highlight when
    /// checked, else applies Highlight to all selected lines; a new Highlight colour is pushed to
    /// the selected lines that already have one.
    /// </summary>
    public abstract class IsHighlightActionBase : LineStyleToggleActionBase, IColorEditAction
    {
        private readonly SetLineHighlightOperation.Factory _operationFactory;
        /// <summary>
        /// Starts as yellow, like DefaultHighlight, and OnExecute applies this colour rather than
        /// DefaultHighlight.
        /// </summary>
        private Color _highlight = Colors.Yellow;

        protected IsHighlightActionBase(IClientEventBroker clientEventBroker, SetLineHighlightOperation.Factory operationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            _operationFactory = operationFactory;
        }

        public Color Highlight
        {
            get => _highlight;
            set
            {
                // Setting the same colour again returns before notifying or running an operation.
                if (_highlight == value)
                {
                    return;
                }

                _highlight = value;
                NotifyOfPropertyChange();

                // Only selected lines that already have a colour take the new one, and lines
                // without a highlight stay clear. With three lines selected and one highlighted,
                // picking a new colour recolours just that line.
                var highlighted = SelectedLines.Where(l => l.Highlight.HasValue).ToArray();
                // When no selected line is highlighted, or CanExecute is false, no operation runs.
                // The stored colour still changes and is used by the next OnExecute.
                if (highlighted.Length > 0 && CanExecute)
                {
                    ExecuteOperation(_operationFactory(LockScope, highlighted.ToDictionaryWithCapacity(l => l, l => (Color?)value)));
                }
            }
        }

        /// <summary>
        /// The colour the ribbon's colour chooser offers as its default.
        /// </summary>
        public Color DefaultHighlight { get; set; } = Colors.Yellow;

        protected override bool HasStyle(CostEstimateLineViewModel line) => line.Highlight.HasValue;

        public override void OnExecute()
        {
            // When checked, every selected line has a colour, so null clears them all. Otherwise
            // every selected line takes the current Highlight, including lines that already have a
            // different colour.
            var value = IsChecked ? default(Color?) : Highlight;
            ExecuteOperation(_operationFactory(LockScope, SelectedLines.ToDictionaryWithCapacity(l => l, l => value)));
        }
    }
}
