namespace Calretec.ExpertEstimation.Client.Modules;

using System;
using System.IO;
using System.Reflection;
using Autofac;

/// <summary>
/// Registers the Autofac modules of every module assembly found beside the client assembly.
/// </summary>
public class ReflectionLoadModulesModule : Autofac.Module
{
    protected override void Load(ContainerBuilder builder)
    {
        // The folder of the client assembly, whatever the platform's directory separator.
        var dll = Assembly.GetExecutingAssembly().Location;
        var path = Path.GetDirectoryName(dll);
        var moduleDlls = Directory.GetFiles(path, "Calretec.ExpertEstimation.Modules.*.dll");
        foreach (var moduleDll in moduleDlls)
        {
            // Every Autofac module in each matching file is added. With no matches, nothing is
            // registered.
            builder.RegisterAssemblyModules(Assembly.LoadFrom(moduleDll));
        }
    }
}
