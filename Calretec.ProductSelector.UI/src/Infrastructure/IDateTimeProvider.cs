/*
 * Supplies the current time through an interface instead of reading the clock directly.
 */
using System;

namespace Calretec.ProductSelector.UI.Infrastructure
{
    public interface IDateTimeProvider
    {
        DateTime Now { get; }
    }
}
