using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions;

/// <summary>
/// Base class for easing the process of creation new actions. An action is a plain ribbon button
/// unless it also takes another kind (check, colour, combo box, drop-down, split button ...).
/// </summary>
public abstract class ActionBase : PropertyChangedBaseEx, IActionWithTooltip, Ribbon.Abstracts.IButtonAction
{
    /// <summary>
    /// Attribute lookups are cached on first access, so overrides of the Get...Attributes methods
    /// are consulted only once per instance.
    /// </summary>
    private IEnumerable<PrivilegeAttribute>? _actionPrivileges;
    private IEnumerable<MinimumProductEditionAttribute>? _minimumProductEdition;
    protected IRibbonActionStateContext? RibbonActionStateContext;

    private bool _isAvailable;
    private bool _canExecute;
    private bool _currentHasAccess;
    private bool _executeFailedReasonsCompleted;
    private bool _ignore;
    private readonly object _evaluation = new();

    /// <summary>
    /// Cached list of CanExecuteFailedReasons
    /// </summary>
    private ICollection<string> _cachedCanExecuteFailedReasons = new List<string>();

    private bool _overrideIsAvailable = true;


    protected ActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
    {
        SecurityProvider = securityProvider;
        ProductEditionProvider = productEditionProvider;
    }

    protected IEnumerable<PrivilegeAttribute> ActionPrivileges => _actionPrivileges ??= GetActionPrivilegeAttributes();

    /// <summary>
    /// Overridable so an action can supply privileges other than its own class attributes.
    /// </summary>
    protected virtual IEnumerable<PrivilegeAttribute> GetActionPrivilegeAttributes() => GetType().GetCustomAttributes<PrivilegeAttribute>();

    /// <summary>
    /// <see cref="List{T}"/> of <see cref="MinimumProductEditionAttribute"/> of the derived action
    /// </summary>
    protected IEnumerable<MinimumProductEditionAttribute> MinimumProductEditions => _minimumProductEdition ??= GetActionMinimumProductEditionAttributes();

    /// <summary>
    /// Returns a <see cref="List{T}"/> of <see cref="MinimumProductEditionAttribute"/>
    /// </summary>
    /// <returns>A <see cref="List{T}"/> or <see cref="MinimumProductEditionAttribute"/> of the underlying item</returns>
    protected virtual IEnumerable<MinimumProductEditionAttribute> GetActionMinimumProductEditionAttributes()
    {
        var minProductEditionAttribute = GetType().GetCustomAttributes<MinimumProductEditionAttribute>();

        return minProductEditionAttribute;
    }

    /// <summary>
    /// Checks if the <see cref="MinimumProductEditionAttribute"/> is available and compares
    /// them with the licenced<see cref="Editions"/>
    /// </summary>
    /// <returns>Returns a boolean indicating if the <see cref="MinimumProductEditionAttribute"/> is
    /// available</returns>
    private bool IsAvailableByLicencedProductEdition()
    {
        var minimumProductEditions = MinimumProductEditions;

        // No edition attribute means no licence restriction. Otherwise every attribute's edition
        // must be met by the licensed edition.
        if (minimumProductEditions == null
            || minimumProductEditions.None())
        {
            return true;
        }

        if (minimumProductEditions
            .Select(minEdition => minEdition.Edition)
            .All(edition => ProductEditionProvider.GetEdition().IsAtLeast(edition)))
        {
            return true;
        }

        // When the edition is insufficient, the override decides whether the action still counts
        // as available.
        return IgnoreAvailableByLicencedProductEdition;
    }

    /// <summary>
    /// Allows to check the <see cref="CanExecute"/> once and then ignore future re-evaluations of it
    /// </summary>
    /// <param name="ignore">True if re-evaluations should be prevented, else false</param>
    public void IgnoreCanExecute(bool ignore)
    {
        _ignore = ignore;
    }

    public void SetRibbonActionStateContext(IRibbonActionStateContext context)
    {
        RibbonActionStateContext = context;
    }

    /// <summary>
    /// Gets a value indicating if the ribbon action is to be marked as disabled if its minimum product edition
    /// is not sufficient.
    /// </summary>
    protected virtual bool IgnoreAvailableByLicencedProductEdition => false;

    /// <summary>
    /// Check to see if the user has access to this type of action
    /// </summary>
    /// <returns>True if the user has access to the Action Type, otherwise False</returns>
    private bool DoesHasAccess()
    {
        // No privilege attribute means unrestricted. Otherwise every type of every attribute must
        // be granted for the current project.
        if (!ActionPrivileges.Any())
        {
            return true;
        }

        return ActionPrivileges.SelectMany(privileges => privileges.Types.Select(t => SecurityProvider.HasAccessForCurrentProject(t)))
                               .All(hasAccess => hasAccess);
    }


    /// <summary>
    /// The <see cref="IProductEditionProvider"/>
    /// </summary>
    protected IProductEditionProvider ProductEditionProvider { get; }

    /// <summary>
    /// The <see cref="ISecurityProvider"/>
    /// </summary>
    protected ISecurityProvider SecurityProvider { get; }

    /// <summary>
    /// Readonly <see cref="string"/> for all <see cref="CanExecuteFailedReasons"/>
    /// extracted from <see cref="_cachedCanExecuteFailedReasons"/>
    /// </summary>
    public virtual string FormattedCanExecuteFailedReasons
    {
        get
        {
            string reasons = string.Empty;
            // Duplicates are removed and a leading newline is added so the text can be appended
            // after a tooltip, e.g. reasons "A", "A", "B" give newline, "A", newline, "B".
            string[] reasonsToDisplay = _cachedCanExecuteFailedReasons.Distinct().ToArray();

            if (reasonsToDisplay.Any())
            {
                reasons += Environment.NewLine;
                reasons += string.Join(Environment.NewLine, reasonsToDisplay);
            }

            return reasons;
        }
    }

    public virtual string ToolTip
    {
        get
        {
            return this.ExtractToolTip();
        }
    }

    /// <summary>
    /// Setting this to false makes the action unavailable and adds the FeatureNotAvailable reason
    /// on the next reevaluation.
    /// </summary>
    public void SetOverrideIsAvailable(bool overrideIsAvailable)
    {
        _overrideIsAvailable = overrideIsAvailable;
    }

    public bool IsAvailable
    {
        get => _isAvailable;
    }

    /// <summary>
    /// Evaluates if this action is available, i.e. privileges etc are matching
    /// </summary>
    /// <returns>True if the user has access to this action, otherwise False</returns>
    public virtual bool EvaluateIsAvailable() =>
            _overrideIsAvailable
            && _currentHasAccess
            && IsAvailableByLicencedProductEdition();

    /// <summary>
    /// Gets <see cref="CanExecute"/>
    /// </summary>
    public bool CanExecute
    {
        get => _canExecute;
    }

    /// <summary>
    /// Checks if something is false and fills a <see cref="IEnumerable{string}"/> with it
    /// </summary>
    /// <returns><see cref="IEnumerable{string}"/></returns>
    public virtual IEnumerable<string> CanExecuteFailedReasons
    {
        get
        {
            // Note: do not check _IsAvailable here, because there is the method EvaluateIsAvailable that takes
            // the parameter overrideIsAvailable into account!

            if (!_overrideIsAvailable)
            {
                yield return Resources.FeatureNotAvailable;
            }

            if (!_currentHasAccess)
            {
                yield return Resources.NoSecurityPrivileges;
            }

            if (!IsAvailableByLicencedProductEdition() && !IgnoreAvailableByLicencedProductEdition)
            {
                yield return Resources.NoProductEditionLicence;
            }

            // Only reached when the sequence is enumerated to the end, as ToArray in
            // NotifyCanExecuteChanged does.
            _executeFailedReasonsCompleted = true;
        }
    }

    /// <summary>
    /// Checks if something has changed
    /// </summary>
    /// <param name="forceNotify">Forces an INPC</param>
    /// <returns>Bool if a notify was triggered</returns>
    protected virtual bool NotifyCanExecuteChanged(bool forceNotify = false)
    {
        // While ignored, the stored state is frozen and no notification is raised.
        if (_ignore)
        {
            return false;
        }

        bool notify = forceNotify;

        // Message handlers evaluate at once on background threads: one evaluation at a time, so
        // the last one reads every update made before it and no older result overwrites a newer
        // one.
        lock (_evaluation)
        {
            // Notifications are suppressed while the fields are updated, so listeners see only the
            // final consistent state.
            IsNotifying = false;

            // Access must be stored first, because EvaluateIsAvailable and CanExecuteFailedReasons
            // both read _currentHasAccess.
            bool has_access = DoesHasAccess();
            if (_currentHasAccess != has_access)
            {
                _currentHasAccess = has_access;
                notify = true;
            }

            bool is_available = EvaluateIsAvailable();
            if (is_available != IsAvailable)
            {
                _isAvailable = is_available;
                notify = true;
            }

            _cachedCanExecuteFailedReasons = CanExecuteFailedReasons.ToArray();
            // CanExecute is true exactly when no failure reason was produced.
            bool can_execute = _cachedCanExecuteFailedReasons.Count == 0;
            if (can_execute != _canExecute)
            {
                _canExecute = can_execute;
                notify = true;
            }

            IsNotifying = true;
        }

        if (!notify)
            return false;

        // A null property name signals that all properties changed, including ToolTip and
        // FormattedCanExecuteFailedReasons.
        DispatcherHelper.NotifyOfPropertyChange(this, null);
        return true;
    }

    public bool ReevaluateRibbonActionCanExecute(bool forceNotification, IRibbonActionStateContext? ribbonActionStateContextPreviousState = null)
    {
        // Without an explicit previous state, the current context is passed in its place.
        var customReevaluationResult = PerformCustomReevaluation(ribbonActionStateContextPreviousState ?? RibbonActionStateContext);
        var result = NotifyCanExecuteChanged(customReevaluationResult.ReevaluationResult || forceNotification);

        // After-notify actions run only once CanExecute has been updated. Actions enqueued while
        // the loop runs are executed as well.
        while (!customReevaluationResult.AfterNotifyActions.IsNullOrEmpty())
        {
            customReevaluationResult.AfterNotifyActions.Dequeue()();
        }

        return result;
    }

    /// <summary>
    /// Default performs no custom check and never forces a notification.
    /// </summary>
    protected virtual CustomReevaluationResult PerformCustomReevaluation(IRibbonActionStateContext? ribbonActionStateContextPreviousState)
    {
        return new CustomReevaluationResult
               {
                   ReevaluationResult = false
               };
    }

    public bool CanExecuteFailedReasonsCompleted()
    {
        return _executeFailedReasonsCompleted;
    }
}
