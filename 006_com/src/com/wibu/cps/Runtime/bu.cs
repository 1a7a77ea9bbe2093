using System.Collections.Generic;
using System.Reflection;

namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Maps each method of the module that carries a part of a hidden blob to its key. The parts
    /// are the protection runtime's hidden data, which is not read here: the map is empty, so a
    /// blob whose head lies in the module ends in BlobAssembler's "Failed to collect blob parts".
    /// </summary>
    internal static class bu
    {
        internal static Dictionary<int, MethodBase> uo59PnnlmArYv0hr4Gxe1Hc7mrkib(Module module)
        {
            return new Dictionary<int, MethodBase>();
        }
    }
}
