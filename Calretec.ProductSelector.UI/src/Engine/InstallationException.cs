/*
 * Exception raised when an install or uninstall step fails.
 */
namespace Calretec.ProductSelector.UI.Engine
{
    using System;

    [Serializable]
    public class InstallationException : Exception
    {
        public InstallationException(string message)
            : base(message)
        {
        }
    }
}
