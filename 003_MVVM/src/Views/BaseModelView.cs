/*
 * Base for components that display one model given through SetModel.
 */
using UnityEngine;

namespace MVVM.Views
{
    public abstract class BaseModelView<T> : MonoBehaviour
    {
        public abstract void SetModel(T model);
    }
}
