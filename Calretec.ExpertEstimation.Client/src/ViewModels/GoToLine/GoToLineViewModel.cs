using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.GoToLine
{
    /// <summary>
    /// Dialog asking for the number of the line to go to. The number must be one of the lines the
    /// screen has: 1 to the last line number, or one of the given line numbers.
    /// </summary>
    public sealed class GoToLineViewModel : PopupViewModel
    {
        private HashSet<int> _lineNumbers = new HashSet<int>();
        private int? _lineNumberToGoTo;

        public GoToLineViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            DisplayName = "Go To Line";
        }

        /// <summary>
        /// The lines are numbered 1 to lastLineNumber.
        /// </summary>
        public void Initialize(int lastLineNumber)
        {
            Initialize(Enumerable.Range(1, System.Math.Max(0, lastLineNumber)).ToArray());
        }

        /// <summary>
        /// The lines have these numbers; the first of them is offered.
        /// </summary>
        public void Initialize(IReadOnlyCollection<int> lineNumbers)
        {
            _lineNumbers = new HashSet<int>(lineNumbers ?? new int[0]);
            LineNumberToGoTo = _lineNumbers.Count == 0 ? (int?)null : _lineNumbers.Min();
            IsReady = true;
        }

        [CustomValidation(typeof(GoToLineViewModel), nameof(ValidateLineNumber))]
        public int? LineNumberToGoTo
        {
            get => _lineNumberToGoTo;
            set
            {
                if (_lineNumberToGoTo == value) return;
                _lineNumberToGoTo = value;
                NotifyOfPropertyChange(nameof(LineNumberToGoTo));
                NotifyOfPropertyChange(nameof(CanGoTo));
            }
        }

        public bool CanGoTo => IsValid();

        public static ValidationResult ValidateLineNumber(int? lineNumber, ValidationContext context)
        {
            var screen = (GoToLineViewModel)context.ObjectInstance;
            if (lineNumber.HasValue && screen._lineNumbers.Contains(lineNumber.Value))
            {
                return ValidationResult.Success;
            }

            return screen._lineNumbers.Count == 0
                ? new ValidationResult("There are no lines to go to")
                : new ValidationResult(string.Format("Please enter a valid line number between {0} and {1}", screen._lineNumbers.Min(), screen._lineNumbers.Max()));
        }

        public IResult GoTo()
        {
            // Set before closing so the caller reads a successful result with the chosen number.
            CompletedSuccessfully = true;
            return Close.Screen(this);
        }
    }
}
