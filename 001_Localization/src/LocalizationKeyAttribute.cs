/*
 * Marks a string field as a localization key and carries a colour and a text style to show it
 * with; the parameterless form uses translucent green.
 */
using System;
using UnityEngine;

namespace Localization
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class LocalizationKeyAttribute : PropertyAttribute
    {
        public readonly Color color;
        public readonly GUIStyle style;

        public LocalizationKeyAttribute() : base()
        {
            style = new GUIStyle();
            color = new Color(0, 0.8f, 0, 0.8f);
            style.normal.textColor = color;
        }
        
        public LocalizationKeyAttribute(Color color) : base()
        {
            style = new GUIStyle();
            style.normal.textColor = color;
        }
    }
}
