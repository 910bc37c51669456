using System;

namespace Calretec.ProductSelector.Core.Infrastructure;

/// <summary>
/// Helper interface to unit test any code that needs to get the current time. 
/// </summary>
public interface IDateTimeProvider
{
    /// <summary>
    /// Read the time through this property rather than DateTime directly, so that tests can fix the
    /// clock.
    /// </summary>
    DateTime Now { get; }
}
