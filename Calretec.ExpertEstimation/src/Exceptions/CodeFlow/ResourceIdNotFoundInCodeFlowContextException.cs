using System;

using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.CodeFlow
{
    /// <summary>
    /// Exception to be thrown the Resource Id is not a valid Resource Id for
    /// the current Code Flow Context.
    /// </summary>
    /// <seealso cref="Exception" />
    public class ResourceIdNotFoundInCodeFlowContextException :
        Exception
    {
        /// <summary>
        /// {0} is filled with the resource Guid through FormatWith, so the message names the calvetro
        /// id that was missing from the context.
        /// </summary>
        private const string MessageFormat =
            "Resource Id {0} not found in Context";


        /// <summary>
        /// Initialises a new instance of the <see cref="ResourceIdNotFoundInCodeFlowContextException"/> class.
        /// </summary>
        /// <param name="resourceId">The resource id that caused the exception.</param>
        public ResourceIdNotFoundInCodeFlowContextException(
            Guid resourceId
        ) : base(
            MessageFormat.FormatWith(
                resourceId
            )
        )
        { }
    }
}
