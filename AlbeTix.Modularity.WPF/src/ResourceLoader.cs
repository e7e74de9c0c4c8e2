/*
 * Merges the compiled resources.xaml dictionary of selected feature assemblies into the running
 * WPF application's resources. LoadResources hands each assembly to LoadAssemblyResources, which
 * filters by name, finds the assembly's .g.resources stream and merges the dictionary when that
 * stream holds a resources.baml entry. Every exception is swallowed, so an assembly that fails is
 * skipped without stopping the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;
using AlbeTix.Common;



namespace AlbeTix.Modularity.WPF;

public class ResourceLoader : IResourceLoader
{
    public void LoadAssemblyResources(Assembly assembly)
    {
        try
        {
            // Only names starting with one of the two feature prefixes go further; this test
            // ignores case, but the Interop and Test checks below are case-sensitive.
            if(!assembly.FullName.StartsWith("AlbeTix.Features.", StringComparison.InvariantCultureIgnoreCase)
               && !assembly.FullName.StartsWith("BrideTo.Features.", StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            if(assembly.FullName.Contains(".Interop")) return;
            if(assembly.FullName.Contains(".Test")) return;

            var availableResources = assembly.GetManifestResourceNames();
            var assemblyFile = new FileInfo(assembly.Location);
            var localResourceDictionary = new ResourceDictionary();

            // The file name without extension, e.g. "AlbeTix.Features.Orders.dll" gives
            // "AlbeTix.Features.Orders", which names both the .g.resources stream and the pack
            // URI component.
            var assemblyName = assemblyFile.Name.Replace(assemblyFile.Extension, "");
            var assemblyResourceFileName = $"{assemblyName}.g.resources";
            // If the stream is absent, for example when the file name differs from the embedded
            // resource prefix, nothing is merged.
            if(availableResources.Contains(assemblyResourceFileName))
            {
                using (var resStream = new ResourceReader(assembly.GetManifestResourceStream(assemblyResourceFileName)!))
                {
                    foreach (System.Collections.DictionaryEntry resEntry in resStream)
                    {
                        // Keys are upper-cased before comparing, so "resources.baml" matches in
                        // any casing.
                        if(resEntry.Key.ToString()?.ToUpper() == "RESOURCES.BAML")
                        {
                            // Location of the compiled XAML resources with baml extension.
                            // READ as: {assembly-name}/resources.xaml
                            
                            string resourceLocation = $"pack://application:,,,/{assemblyName};component/resources.xaml";
                            
                            // Configure a new Resource dictionary.
                            localResourceDictionary.Source = new Uri(resourceLocation);

                            // Add the Resource dictionary containing control styles to the 
                            // application. 
                            Application.Current?.Resources.MergedDictionaries.Add(localResourceDictionary);
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
            // ignore
        }
    }

    public void LoadResources(IEnumerable<Assembly> assemblies)
    {
        foreach (var a in assemblies)
        {
            // Assemblies are processed in enumeration order, so later merged dictionaries take
            // precedence for duplicate keys.
            LoadAssemblyResources(a);
        }
    }
}
