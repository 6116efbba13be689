/*
 * Compares an incoming int with a configured threshold, incoming value on the left: LessAndEqual
 * with 10 is true for 10 and 3, false for 11.
 */
using MVVM.Adapters.Core;
using UnityEngine;

namespace MVVM.Views.Conditions
{
    [System.Serializable]
    public class IntValueCondition : IValueCondition<int>
    {
        [SerializeField] private CompareType _compareType;
        [SerializeField] private int _value;

        public bool Check(int value)
        {
            switch (_compareType)
            {
                case CompareType.Equal:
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

            // A compare type matched by no case returns false rather than throwing.
            return false;
        }
    }
}
