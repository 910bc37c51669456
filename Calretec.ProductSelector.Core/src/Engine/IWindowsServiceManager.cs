/*
 * Contract for managing a Windows service: creating and deleting it, reading its status and
 * executable path, rewriting that path, installing a certificate, and starting or stopping it. The
 * synchronous operations return a ProcessResult. Start and stop return a result enum paired with
 * an error message and take an optional progress reporter.
 */
using System.ServiceProcess;
using Calretec.ProductSelector.Core.Engine.Models;
using Calretec.ProductSelector.Core.Enums;

namespace Calretec.ProductSelector.Core.Engine;

public interface IWindowsServiceManager
{
    ProcessResult CreateService(
        string serviceName,
        string servicePath);

    ProcessResult DeleteService(
        string serviceName);

    ProcessResult DeleteService(
        string serviceName, string? servicePath);

    bool TryGetWindowsServiceStatus(
        string serviceName,
        out ServiceControllerStatus status);

    bool TryGetWindowsServicePath(
        string serviceName,
        out string path);

    ProcessResult TrySetWindowsServicePath(
        string serviceName,
        string path);
    
    ProcessResult TryInstallCertificate(
        string servicePath);

    Task<(ServiceStartResult Result, string ErrorMessage)> StartWindowsServiceAsync(
        string serviceName,
        IProgressReporter? progressReporter = null);

    Task<(ServiceStopResult Result, string ErrorMessage)> StopWindowsServiceAsync(
        string serviceName,
        IProgressReporter? progressReporter = null);
}
