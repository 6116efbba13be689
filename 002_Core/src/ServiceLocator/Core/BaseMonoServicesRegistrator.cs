/*
 * Abstract MonoBehaviour form of IRegistrator, so Unity can serialize arrays of registrators as
 * inspector fields.
 */
using UnityEngine;

namespace ServiceLocator.Core
{
    public abstract class BaseMonoServicesRegistrator : MonoBehaviour, IRegistrator
    {
        public abstract void Register();
    }
}
