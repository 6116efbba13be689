/*
 * Groups the registrators assigned in the inspector and runs each one's Register in array order,
 * so it acts as one registrator.
 */
using UnityEngine;

namespace ServiceLocator.Core
{
    public class MonoServicesRegistrator : MonoBehaviour, IRegistrator
    {
        [SerializeField] private BaseMonoServicesRegistrator[] _registrators;

        public void Register()
        {
            Register(_registrators);
        }

        /// <summary>
        /// Array covariance lets the serialized base-class array pass as IRegistrator[]; a null
        /// element throws when reached.
        /// </summary>
        private void Register(IRegistrator[] registrators)
        {
            for(int i = 0; i < registrators.Length; i++)
            {
                registrators[i].Register();
            }
        }
    }
}
