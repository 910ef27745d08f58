using System;
using System.Reflection;

namespace I1UserInterface
{
    public static class AssemblyUtilities
    {
        /// <summary>
        /// Makes Assembly.GetEntryAssembly() return the given assembly when the process was started by an
        /// unmanaged (COM) host and has no entry assembly: sets it on a new AppDomainManager of the current
        /// domain. Where the runtime keeps these fields under other names, nothing is changed.
        /// </summary>
        public static void SetEntryAssembly(Assembly assembly)
        {
            AppDomainManager manager = new AppDomainManager();
            FieldInfo entryAssemblyField = manager.GetType().GetField("m_entryAssembly", BindingFlags.Instance | BindingFlags.NonPublic);
            FieldInfo domainManagerField = AppDomain.CurrentDomain.GetType().GetField("_domainManager", BindingFlags.Instance | BindingFlags.NonPublic);
            if (entryAssemblyField == null || domainManagerField == null)
                return;
            entryAssemblyField.SetValue(manager, assembly);
            domainManagerField.SetValue(AppDomain.CurrentDomain, manager);
        }
    }
}
