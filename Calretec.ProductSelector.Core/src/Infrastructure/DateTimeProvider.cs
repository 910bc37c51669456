/*
 * Exposes local machine time through IDateTimeProvider; each read returns the current moment.
 */
using System;

namespace Calretec.ProductSelector.Core.Infrastructure;

public class DateTimeProvider : IDateTimeProvider
{
  public DateTime Now => DateTime.Now;
}
