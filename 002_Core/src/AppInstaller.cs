/*
 * On Awake, keeps the registrator's root object alive across scene loads, then runs all
 * registration.
 */
using ServiceLocator.Core;
using UnityEngine;

public class AppInstaller : MonoBehaviour
{
    [SerializeField] private MonoServicesRegistrator _monoServicesRegistrator;
    
    private void Awake()
    {
        DontDestroyOnLoad(_monoServicesRegistrator.transform.root.gameObject);
        _monoServicesRegistrator.Register();
    }
}
