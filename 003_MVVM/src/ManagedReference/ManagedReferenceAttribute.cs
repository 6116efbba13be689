using System;
using UnityEngine;

namespace ManagedReference
{
    /// <summary>
    /// Marks a [SerializeReference] field for the inspector's type picker; genericType narrows generic adapters to
    /// that type argument. Inspector data only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ManagedReferenceAttribute : PropertyAttribute
    {
        public bool genericAttribute;
        public Type genericType;
    }
}
