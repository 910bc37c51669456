/*
 * Defines the outcome of a contract version check and the validator interface that produces it
 * from a working directory. The outcome holds a status saying whether the check passed or which
 * side failed, plus the two versions that were compared.
 */
using System;

namespace Calretec.ProductSelector.UI.Engine
{
    public enum ContractsValidationStatus
    {
        Success,
        LocalContractFailed,
        ComponentContractFailed
    }

    public class ContractsValidationResult
    {
        public ContractsValidationResult(ContractsValidationStatus status, Version productSelectorContractsVersion, Version componentContractsVersion)
        {
            Status = status;
            ProductSelectorContractsVersion = productSelectorContractsVersion;
            ComponentContractsVersion = componentContractsVersion;
        }

        /// <summary>
        /// All three values are set once in the constructor and can't be changed from outside.
        /// </summary>
        public ContractsValidationStatus Status { get; private set; }
        public Version ProductSelectorContractsVersion { get; private set; }
        public Version ComponentContractsVersion { get; private set; }
    }
    public interface IContractsValidator
    {
        ContractsValidationResult Validate(string workingDirectory);
    }
}
