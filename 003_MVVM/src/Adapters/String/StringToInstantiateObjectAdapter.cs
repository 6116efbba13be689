/*
 * Keeps one instance of the prefab whose name matches the incoming string, placed under a root
 * transform. A matching name destroys the previous instance and spawns the new one. An unknown
 * name leaves the scene as it is.
 */
using System;
using System.Collections.Generic;
using MVVM.Adapters.Core;
using Object = UnityEngine.Object;

namespace MVVM.Adapters.String
{
    [Serializable]
    public class StringToInstantiateObjectAdapter : IAdapter<string>
    {
        [UnityEngine.SerializeField] private UnityEngine.Transform _root;
        [UnityEngine.SerializeField] private System.Collections.Generic.List<UnityEngine.GameObject> _prefabs;
        private UnityEngine.GameObject _currentPrefab;

        public void OnValueChanged(string value)
        {
            UnityEngine.GameObject prefab = GetPrefab(value);
            if (prefab != null)
            {
                if (_currentPrefab != null)
                {
                    // Object.Destroy takes effect at the end of the frame, so the old and new
                    // instances coexist briefly.
                    UnityEngine.Object.Destroy(_currentPrefab.gameObject);
                }

                _currentPrefab = UnityEngine.Object.Instantiate(prefab, _root);
                return;
            }
        }

        private UnityEngine.GameObject GetPrefab(string value)
        {
            // Returns the first prefab with exactly this name, or null when none matches; name
            // comparison is case-sensitive.
            return _prefabs.Find(x => x.name == value);
        }
    }
}
