/*
 * Helper that merges one string dictionary into another.
 */
using System.Collections.Generic;
using System.Linq;

namespace CylaVan.Objects.DeviceWorkflow
{
    public class Common
    {
        /// <summary>
        /// When parameters has entries, it is changed in place and returned, and extra values
        /// overwrite matching keys: {a:1} plus {a:2,b:3} gives {a:2,b:3}. When parameters is null
        /// or empty, it returns a new copy of extraParams, or null if extraParams is null, even if
        /// parameters was a non-null empty dictionary.
        /// </summary>
        public static Dictionary<string, string> UpdateParameters(Dictionary<string, string> parameters,
            IReadOnlyDictionary<string, string> extraParams)
        {
            if (parameters == null || parameters.Count == 0)
            {
                return extraParams?.ToDictionary(i => i.Key, i => i.Value);
            }

            if (extraParams == null)
            {
                return parameters;
            }

            foreach (var pair in extraParams)
            {
                parameters[pair.Key] = pair.Value;
            }

            return parameters;
        }
    }
}
