extern alias wasapi;
using System;
using NAudio.CoreAudioApi.Interfaces;
using System.Runtime.InteropServices;
using PropertyKey = wasapi::NAudio.CoreAudioApi.PropertyKey;
using PropVariant = wasapi::NAudio.CoreAudioApi.Interfaces.PropVariant;

namespace NAudio.CoreAudioApi
{
    /// <summary>
    /// Property Store.
    /// Gives access to the devices properties. This includes the "friendly name"
    /// of the device which is the date displayed in tools such as the 
    /// Windows Control Panel Sound applet. 
    /// Wraps the IPropertyStore
    /// </summary>
    public class PropertyStore
    {
        private IPropertyStore storeInterface;

        /// <summary>
        /// Number of properties in this store
        /// </summary>
        public int Count
        {
            get
            {
                int propCount;
                // Each read asks the native store again, so loops that test Count every pass make
                // one extra native call per step. A failing HRESULT is thrown as an exception.
                Marshal.ThrowExceptionForHR(storeInterface.GetCount(out propCount));
                return propCount;
            }
        }
        /// <summary>
        /// Properites in this Property store
        /// </summary>
        /// <param name="index">the property index</param>
        /// <returns>The property at the index specified</returns>
        public PropertyStoreProperty this[int index]
        {
            get {
                PropVariant result;
                // Reading by index takes two native calls: the key at that index, then the value
                // for that key.
                PropertyKey key = Get(index);
                Marshal.ThrowExceptionForHR(storeInterface.GetValue(ref key, out result));

                return new PropertyStoreProperty(key, result);                
            }
        }

        /// <summary>
        /// Compares only formatId and ignores the property id, so any property in that format set
        /// counts as a match.
        /// </summary>
        public bool Contains(Guid guid)
        {
            bool hasKey = false;
            for (int index = 0; index < Count; index++)
            {
                if (Get(index).formatId == guid)
                {
                    hasKey = true;
                    break;
                }
            }
            return hasKey;
        }

        /// <summary>
        /// Returns the first property whose formatId matches, ignoring the property id, or null
        /// when none matches.
        /// </summary>
        public PropertyStoreProperty this[Guid guid]
        {
            get
            {
                PropertyStoreProperty result = null;
                for (int index = 0; index < Count; index++)
                {
                    
                    PropVariant propVar;
                    PropertyKey key = Get(index);
                    if (key.formatId == guid)
                    {
                        Marshal.ThrowExceptionForHR(storeInterface.GetValue(ref key, out propVar));
                        result = new PropertyStoreProperty(key, propVar);
                        break;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Gets by index for the property key
        /// </summary>
        /// <param name="index">Property index</param>
        /// <returns>Property Key</returns>
        public PropertyKey Get(int index)
        {
            PropertyKey key;
            Marshal.ThrowExceptionForHR(storeInterface.GetAt(index, out key));
            return key;
        }

        /// <summary>
        /// Gets by index for the property value
        /// </summary>
        /// <param name="index">Property index</param>
        /// <returns>Property value</returns>
        public PropVariant GetValue(int index)
        {
            PropVariant result;
            PropertyKey key = Get(index);
            Marshal.ThrowExceptionForHR(storeInterface.GetValue(ref key, out result));
            return result;
        }

        /// <summary>
        /// Gets by key for the property value
        /// </summary>
        /// <param name="key">Property key</param>
        /// <returns>Property value</returns>
        public PropVariant GetValue(PropertyKey key)
        {
            PropVariant result;
            Marshal.ThrowExceptionForHR(storeInterface.GetValue(ref key, out result));
            return result;
        }

        /// <summary>
        /// Wraps the given interface as is; it is not checked for null here.
        /// </summary>
        internal PropertyStore(IPropertyStore store)
        {
            storeInterface = store;
        }
    }

    /// <summary>
    /// Holds the key and value as they were when read. Later changes in the store are not
    /// reflected.
    /// </summary>
    public class PropertyStoreProperty
    {
        #region Variables
        private PropertyKey propertyKey;
        private PropVariant propertyValue;
        #endregion

        #region Constructors
        internal PropertyStoreProperty(PropertyKey key, PropVariant value)
        {
            propertyKey = key;
            propertyValue = value;
        }
        #endregion

        #region Properties
        public PropertyKey Key
        {
            get
            {
                return propertyKey;
            }
        }
        public object Value
        {
            get
            {
                return propertyValue.Value;
                
            }
        }
        #endregion
    }
}
