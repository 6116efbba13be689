/*
 * Compares an incoming float with a configured threshold, incoming value on the left, so Greater
 * with a threshold of 0.5 is true for 0.7.
 */
using MVVM.Adapters.Core;
using UnityEngine;

namespace MVVM.Views.Conditions
{
    [System.Serializable]
    public class FloatValueCondition : IValueCondition<float>
    {
        [SerializeField] private CompareType _compareType;
        [SerializeField] private float _value;

        public bool Check(float value)
        {
            switch (_compareType)
            {
                case CompareType.Equal:
                    // Exact comparison; NaN is unequal to everything, so it satisfies only
                    // NotEqual.
                    return value == _value;
			
                case CompareType.Greater:
                    return value > _value;
			
                case CompareType.Less:
                    return value < _value;
			
                case CompareType.NotEqual:
                    return value != _value;
			
                case CompareType.GreaterAndEqual:
                    return value >= _value;
                
                case CompareType.LessAndEqual:
                    return value <= _value;
            }

            // A compare type not handled above yields false.
            return false;
        }
    }
}
