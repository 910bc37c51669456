/*
 * Carries the component that could not be served and an error text. The text is stored in
 * ErrorMessage and not passed to the base Exception, so Message holds the default text.
 */
using System;
using Calretec.ProductSelector.Contracts;

namespace Calretec.ProductSelector.Core.Services
{
    public class ComponentServiceUnavailableException : Exception
    {
        public ComponentServiceUnavailableException(ComponentDescription component, string errorMessage)
        {
            Component = component;
            ErrorMessage = errorMessage;
        }

        public ComponentDescription Component { get; }
        public string ErrorMessage { get; }
    }
}
