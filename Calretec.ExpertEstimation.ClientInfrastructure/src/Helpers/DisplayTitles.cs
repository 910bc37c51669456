/*
 * Holds an editable display title for the Other resource type and raises change notifications so
 * bound views update. The default comes from ResourceType.Other.ToDescription(), and setting null
 * or empty restores it.
 */
using System;
using System.Linq.Expressions;

using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

public class DisplayTitles : PropertyChangedBaseEx
{
    private readonly string _defaultOtherResourceTypeTitle;

    private string _otherResourceTypeTitle;

    public DisplayTitles()
    {
        _defaultOtherResourceTypeTitle = ResourceType.Other.ToDescription();
        OtherResourceTypeTitle = _defaultOtherResourceTypeTitle;
    }

    public string OtherResourceTypeTitle
    {
        get => _otherResourceTypeTitle;

        set
        {
            // Ordinal comparison with the stored text, so assigning the same text raises no
            // notifications.
            if (string.Equals(_otherResourceTypeTitle, value, StringComparison.Ordinal))
            {
                return;
            }

            _otherResourceTypeTitle = value.IsNullOrEmpty() ? _defaultOtherResourceTypeTitle : value;

            // IsDefaultOtherResourceTypeTitle is computed from the title, so it is announced
            // together with it.
            NotifyOfPropertyChange(nameof(IsDefaultOtherResourceTypeTitle));
            NotifyOfPropertyChange(nameof(OtherResourceTypeTitle));
            NotifyOfPropertyChange(() => OtherResourceTypeTitle);
        }
    }

    /// <summary>
    /// True only when the title text equals ResourceType.Other.ToString().
    /// </summary>
    public bool IsDefaultOtherResourceTypeTitle =>
        OtherResourceTypeTitle == ResourceType.Other.ToString();
}
