/*
 * Contract that fetches a component's installer as a byte array while reporting progress. It
 * either locates the installer from a product, component and source path, or downloads it from a
 * given URI.
 */
using Calretec.ProductSelector.Contracts;

namespace Calretec.ProductSelector.Core.Engine;

public interface IComponentInstallerLocator
{
    Task<byte[]> LocateAndDownloadAsync(
        ProductDescription product,
        ComponentDescription component,
        string sourcePath,
        IProgressReporter progressReporter);

    Task<byte[]> DownloadAsync(
        ComponentDescription component,
        string downloadUri,
        IProgressReporter progressReporter);}
