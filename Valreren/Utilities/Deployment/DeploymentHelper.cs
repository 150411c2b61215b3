using System;
using System.IO;
using System.Reflection;
using Microsoft.Build.Tasks.Deployment.ManifestUtilities;

namespace Valreren.Utilities.Deployment
{
    public class DeploymentHelper
    {
        public static string GetManifestVersion(string path) 
        {
            Manifest man = ManifestReader.ReadManifest(path, false);
            return man.AssemblyIdentity.Version;
        }

        public static string GetManifestVersion(Assembly assembly) 
        {
            string path = assembly.Location;
            if (Path.GetExtension(path) == ".manifest")
                path = GetManifestVersion(path);
            else 
            {
                path += ".manifest";
                if (File.Exists(path))
                    path = GetManifestVersion(path);
                else 
                    path = AssemblyIdentity.FromManagedAssembly(assembly.Location).Version;
            }
            
            return path;
        }
    }
}
