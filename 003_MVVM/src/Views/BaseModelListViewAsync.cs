/*
 * Builds one view per model under a root transform, creating instances with Unity's asynchronous
 * InstantiateAsync. Add, AddRange and Insert start an operation and count it as spawning; its
 * completion handler records the view, resets its local transform and hands it the model. Clear,
 * RemoveAt and Replace act only on views already created, so an operation still pending adds its
 * view afterwards. Subclasses can pick a template per model and change how views are destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace MVVM.Views
{
    public abstract class BaseModelListViewAsync<TModel, TView> : MonoBehaviour where TView : BaseModelView<TModel>
    {
        [SerializeField]
        protected TView _template;

        [SerializeField]
        protected Transform _root;

        /// <summary>
        /// Add appends when its operation completes, so views from separate Add calls are ordered
        /// by completion, not by call.
        /// </summary>
        [SerializeField]
        protected List<TView> _views = new List<TView>();
        
        private int _spawningCount;
        
        /// <summary>
        /// True while any started operation has not completed.
        /// </summary>
        public bool IsSpawning => _spawningCount > 0;

        public void Add(TModel model)
        {
            _spawningCount++;
            var op = Object.InstantiateAsync(GetTemplate(model), _root);
            op.completed += (x =>
            {
                _spawningCount--;
                var view = op.Result[0];
                _views.Add(view);
                                
                OnViewInstantiated(view, model);
            });
        }
        
        public void AddRange(IReadOnlyList<TModel> models)
        {
            var modelsCount = models.Count;
            if(modelsCount == 0)
            {
                return;
            }
            
            // Reserves room for the whole batch before it arrives.
            _views.Capacity = _views.Count + modelsCount;
            _spawningCount++;
            // One template, chosen from the first model, is used for every instance in the batch.
            var op = Object.InstantiateAsync(GetTemplate(models[0]), modelsCount, _root);
            op.completed += (x =>
            {
                _spawningCount--;
                for(int i = 0; i < modelsCount; i++)
                {
                    var view = op.Result[i];
                    _views.Add(view);
                    
                    // models is read when the operation completes, so the list must still hold the
                    // same models by then.
                    OnViewInstantiated(view, models[i]);
                }                
            });
        }
        
        /// <summary>
        /// The index is taken at call time and must not exceed the list count when the operation
        /// completes, or List.Insert throws.
        /// </summary>
        public void Insert(int index, TModel model)
        {
            _spawningCount++;
            var op = Object.InstantiateAsync(GetTemplate(model), _root);
            op.completed += (x =>
            {
                _spawningCount--;
                var view = op.Result[0];
                _views.Insert(index, view);
                
                OnViewInstantiated(view, model);
                
                // Keeps the hierarchy order in line with the list, since a new child is placed
                // last under the root.
                view.transform.SetSiblingIndex(index);
            });
        }
        
        protected virtual TView GetTemplate(TModel model) => _template;

        public void Clear()
        {
            _views.ForEach(DestroyView);
            _views.Clear();
        }
        
        public void RemoveAt(int index)
        {
            DestroyView(_views[index]);
            _views.RemoveAt(index);
        }
        
        /// <summary>
        /// Reuses the existing view by giving it the new model; nothing is instantiated.
        /// </summary>
        public void Replace(int index, TModel item)
        {
            _views[index].SetModel(item);
        }

        /// <summary>
        /// Resets local position, scale and rotation so the template's own transform does not
        /// offset the instance.
        /// </summary>
        private void OnViewInstantiated(TView view, TModel model)
        {
            view.transform.localPosition = Vector3.zero;
            view.transform.localScale    = Vector3.one;
            view.transform.localRotation = Quaternion.identity;
            
            view.SetModel(model);
        }
        
        protected virtual void DestroyView(TView view)
        {
            Destroy(view.gameObject);
        }

        protected virtual void OnValidate()
        {
            if(_root == null)
            {
                _root = transform;
            }
        }

        /// <summary>
        /// Linear search for the first match; returns -1 and false when none matches.
        /// </summary>
        public bool TryGetIndex(Predicate<TView> match, out int index)
        {
            for(int i = 0, count = _views.Count; i < count; i++)
            {
                if(match.Invoke(_views[i]))
                {
                    index = i;
                    return true;
                }
            }
            
            index = -1;
            return false;
        }
        
        public bool TryGetView(Predicate<TView> match, out TView view)
        {
            for(int i = 0, count = _views.Count; i < count; i++)
            {
                view = _views[i];
                
                if(match.Invoke(view))
                {
                    return true;
                }
            }

            view = default;
            return false;
        }

        public int GetItemsCountInRow()
        {
            // Without a GridLayoutGroup on the root, each row holds one item.
            if(_root.TryGetComponent(out GridLayoutGroup layout))
            {
                if(layout.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
                {
                    return layout.constraintCount;
                }
                else
                {
                    // For a 500-wide root with 10 padding on each side, 100-wide cells and 20
                    // spacing: (500 - 20) / 120 floors to 4 per row; FixedRowCount also takes this
                    // path.
                    var size = layout.GetComponent<RectTransform>().rect.width - layout.padding.left - layout.padding.right;
                    var itemSize = layout.cellSize.x + layout.spacing.x;
                    return Mathf.FloorToInt(size / itemSize);
                }
            }
            
            return 1;
        }
    }
}
