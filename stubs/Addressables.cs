// Stand-in for Unity's Addressables package: an AssetReference loads, by its GUID, the asset that the catalog
// holds, completing in the next frame step, as a content build and its catalog would serve it.
using System;
using System.Collections.Generic;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityStandIn;

namespace UnityEngine.AddressableAssets
{
    /// <summary>What a content build puts in the catalog: each asset under its GUID.</summary>
    public static class AddressablesCatalog
    {
        internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static void Add(string guid, Object asset) => Assets[guid] = asset;
    }

    public class AssetReference
    {
        private readonly string _guid;
        private AsyncOperationHandle _handle;

        public AssetReference(string guid)
        {
            _guid = guid;
        }

        /// <summary>The asset as the editor loads it, without Addressables.</summary>
        public Object editorAsset => AddressablesCatalog.Assets.GetValueOrDefault(_guid);

        /// <summary>True while a loaded asset is not released.</summary>
        public bool IsValid() => _handle.IsValid();

        public AsyncOperationHandle<T> LoadAssetAsync<T>() where T : Object
        {
            var operation = new AsyncOperationHandle.Operation();
            Engine.NextFrame(() =>
            {
                if (AddressablesCatalog.Assets.TryGetValue(_guid, out var asset) && asset is T)
                {
                    operation.Complete(asset, null);
                }
                else
                {
                    operation.Complete(null, new InvalidKeyException($"No {typeof(T).Name} under {_guid}"));
                }
            });
            _handle = new AsyncOperationHandle(operation);
            return new AsyncOperationHandle<T>(operation);
        }

        public void ReleaseAsset()
        {
            _handle.Release();
            _handle = default;
        }
    }

    public class InvalidKeyException : Exception
    {
        public InvalidKeyException(string message) : base(message) { }
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    public struct AsyncOperationHandle
    {
        internal sealed class Operation
        {
            public object Result;
            public Exception Exception;
            public bool IsDone, Released;
            public event Action Completed;

            public void Complete(object result, Exception exception)
            {
                Result = result;
                Exception = exception;
                IsDone = true;
                Completed?.Invoke();
            }
        }

        private readonly Operation _operation;

        internal AsyncOperationHandle(Operation operation)
        {
            _operation = operation;
        }

        public bool IsDone => _operation.IsDone;
        public object Result => _operation.Result;
        /// <summary>
        /// Progress is only 0 until done, then 1, in this stub; Addressables reports the loading
        /// progress in between.
        /// </summary>
        public float PercentComplete => IsDone ? 1 : 0;
        public Exception OperationException => _operation.Exception;
        public AsyncOperationStatus Status => !IsDone ? AsyncOperationStatus.None : OperationException == null ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
        public bool IsValid() => _operation != null && !_operation.Released;

        public event Action<AsyncOperationHandle> Completed
        {
            add
            {
                var handle = this;
                // A handler added after the operation has completed is never called in this stub,
                // whereas Addressables still calls it.
                _operation.Completed += () => value(handle);
            }
            // Removing a handler does nothing in this stub; in Addressables it unsubscribes the
            // handler.
            remove { }
        }

        internal void Release()
        {
            if (_operation != null)
            {
                // Release only marks the handle invalid in this stub; Addressables also drops a
                // reference count and can unload the asset.
                _operation.Released = true;
            }
        }
    }

    public struct AsyncOperationHandle<TObject>
    {
        private readonly AsyncOperationHandle _handle;

        internal AsyncOperationHandle(AsyncOperationHandle.Operation operation)
        {
            _handle = new AsyncOperationHandle(operation);
        }

        public bool IsDone => _handle.IsDone;
        public TObject Result => (TObject)_handle.Result;
        public float PercentComplete => _handle.PercentComplete;
        public Exception OperationException => _handle.OperationException;
        public AsyncOperationStatus Status => _handle.Status;
        public bool IsValid() => _handle.IsValid();

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add
            {
                var handle = this;
                _handle.Completed += _ => value(handle);
            }
            remove { }
        }
    }
}
