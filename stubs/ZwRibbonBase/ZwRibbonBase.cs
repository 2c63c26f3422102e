// Stand-in for the CAD program's resource centre ZwRibbonBase: it loads a resource library from a language folder
// beside the program and reads its strings. The flag of CreateResourceLibrary is not used by this stand-in.
using System;
using System.IO;
using System.Reflection;
using System.Resources;

namespace ZwRibbonBase
{
    public interface IResource
    {
        string getResourceString(string id);
    }

    public class ResourceCenter
    {
        private string mResourceFilesDirectory = AppDomain.CurrentDomain.BaseDirectory;

        public void SetResourceFilesDirectory(string lang)
        {
            mResourceFilesDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, lang);
        }

        public IResource CreateResourceLibrary(string dllName, bool bLoad, string baseName)
        {
            Assembly resAssembly = Assembly.LoadFrom(Path.Combine(mResourceFilesDirectory, dllName));
            return new ResourceLibrary(new ResourceManager(baseName, resAssembly));
        }

        private class ResourceLibrary : IResource
        {
            private ResourceManager mResourceManager;

            public ResourceLibrary(ResourceManager resourceManager)
            {
                mResourceManager = resourceManager;
            }

            public string getResourceString(string id)
            {
                return mResourceManager.GetString(id);
            }
        }
    }

    public static class ZwWpfHelp
    {
        public static ResourceCenter m_ResCenter = new ResourceCenter();
    }
}
