/*
 * Serializable key and value pair whose properties Unity fills through their backing fields and
 * callers can only read.
 */
using System;

namespace MVVM.Utils
{
    [Serializable]
    public class KeyValueData<TKey, TValue> 
    {
        [field: UnityEngine.SerializeField]
        public TKey Key { get; private set; }
        
        [field: UnityEngine.SerializeField]
        public TValue Value { get; private set; }
    }
}
