/*
 * Builds a fingerprint of the current machine and user by hashing the baseboard and disk serials,
 * the processor id, the user and machine names and the Windows product id, each with the same Hash
 * extension.
 */
using System;
using Calretec.InterApp.SystemInformation;
using Calretec.InterApp.Utility;

namespace Calretec.InterApp.Licensing
{
    public static class LicenceComputerInfo
    {
        public static ComputerSystemHash GetCurrent() => new ComputerSystemHash
        {
            BaseboardHash = ComputerInfoHelper.GetBaseboardSerialNumber().Hash(),
            ProcessorHash = ComputerInfoHelper.GetProcessorId().Hash(),
            DiskDriveHash = ComputerInfoHelper.GetDiskDriveSerialNumber().Hash(),
            UserNameHash = Environment.UserName.Hash(),
            MachineNameHash = Environment.MachineName.Hash(),
            WindowsProductIdHash = ComputerInfoHelper.GetWindowsProductId().Hash()
        };
    }
}
