using System.Reflection;

namespace ZENMETRA.Common.Localization.ResourcePool
{
    public class NLanguageResourceAssemblyInfo
    {
        public string AppType { get; private set; }
        public Assembly AssemblyData { get; private set; }

        public NLanguageResourceAssemblyInfo(string appType, Assembly assemblyData)
        {
            AppType = appType;
            AssemblyData = assemblyData;
        }
    }
}
