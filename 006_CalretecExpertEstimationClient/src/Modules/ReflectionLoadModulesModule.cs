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
        // The folder keeps its trailing backslash. For example, "C:\App\Client.dll" gives
        // "C:\App\".
        var dll = Assembly.GetExecutingAssembly().Location;
        var path = dll.Substring(0, dll.LastIndexOf("\\", StringComparison.Ordinal) + 1);
        var moduleDlls = Directory.GetFiles(path, "Calretec.ExpertEstimation.Modules.*.dll");
        foreach (var dll1 in moduleDlls)
        {
            // Every Autofac module in each matching file is added. With no matches, nothing is
            // registered.
            builder.RegisterAssemblyModules(Assembly.LoadFrom(dll1));
        }
    }
}
