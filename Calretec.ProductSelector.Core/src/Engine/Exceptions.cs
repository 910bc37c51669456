/*
 * Two exception types that carry only a message: one for installation failures and one for general
 * errors.
 */
using System;

namespace Calretec.ProductSelector.Core.Engine;

[Serializable]
public class InstallationException : Exception
{
  public InstallationException(string message)
    : base(message) { }
}

[Serializable]
public class ProductSelectorGeneralException : Exception
{
  public ProductSelectorGeneralException(string message)
    : base(message) { }
}
