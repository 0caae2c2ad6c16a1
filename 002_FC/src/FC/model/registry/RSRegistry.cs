/*
 * Static helpers over Microsoft.Win32.Registry that read or write one value, named by an
 * RSRegistryKey's key name and value name.
 */
using System;
using Microsoft;
using Microsoft.Win32;

namespace FC.model.registry
{
    public class RSRegistry
    {
        public static void write(RSRegistryKey aRSRegistryKey, Object aValue)
        {
            Registry.SetValue(aRSRegistryKey.getKeyName(), aRSRegistryKey.getValueName(), aValue);
        }
        public static Object read(RSRegistryKey aRSRegistryKey)
        {
            return Registry.GetValue(aRSRegistryKey.getKeyName(), aRSRegistryKey.getValueName(), null);
        }
        /// <summary>
        /// The empty default means a value name missing under an existing key reads as an empty
        /// string; a missing key, for which GetValue gives null, reads as an empty string too.
        /// </summary>
        public static String readText(RSRegistryKey aRSRegistryKey)
        {
            Object theObj = Registry.GetValue(aRSRegistryKey.getKeyName(), aRSRegistryKey.getValueName(), "");
            return (theObj == null) ? "" : theObj.ToString();
        }
    }
}
