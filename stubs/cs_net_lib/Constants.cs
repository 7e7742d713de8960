// Replacement for cs_net_lib's constants: the version shown on the About tab.
using System.Reflection;
using System.Runtime.CompilerServices;

namespace cs_net_lib
{
    public class Constants
    {
        /// <summary>
        /// The version of the program that calls this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetProtectedVersion()
        {
            return Assembly.GetCallingAssembly().GetName().Version.ToString();
        }
    }
}
