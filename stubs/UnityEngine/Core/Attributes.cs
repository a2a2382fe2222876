// Plain stand-in for part of Unity's engine, written for this project: script attributes (editor hints, no
// effect here except RequireComponent, which AddComponent honours) and SendMessageOptions.
using System;

namespace UnityEngine
{
    /// <summary>Whether SendMessage logs an error when nobody receives it.</summary>
    public enum SendMessageOptions
    {
        /// <summary>Log an error when no component has the method.</summary>
        RequireReceiver = 0,
        /// <summary>Stay silent when no component has the method.</summary>
        DontRequireReceiver = 1
    }

    /// <summary>Serializes a private field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>Hides a field in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>A heading above fields in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>The heading.</summary>
        public readonly string header;

        /// <summary>A heading.</summary>
        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    /// <summary>Limits a number field to a range in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>Lowest value.</summary>
        public readonly float min;
        /// <summary>Highest value.</summary>
        public readonly float max;

        /// <summary>A range.</summary>
        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    /// <summary>A tooltip for a field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>The tooltip.</summary>
        public readonly string tooltip;

        /// <summary>A tooltip.</summary>
        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }

    /// <summary>Space above a field in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        /// <summary>Height in pixels.</summary>
        public readonly float height;

        /// <summary>The default space.</summary>
        public SpaceAttribute()
        {
            height = 8f;
        }

        /// <summary>A space of that height.</summary>
        public SpaceAttribute(float height)
        {
            this.height = height;
        }
    }

    /// <summary>A multi-line text area for a string field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        /// <summary>The default area.</summary>
        public TextAreaAttribute()
        {
        }

        /// <summary>An area between those line counts.</summary>
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    /// <summary>A multi-line text field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : Attribute
    {
        /// <summary>The default field.</summary>
        public MultilineAttribute()
        {
        }

        /// <summary>A field of that many lines.</summary>
        public MultilineAttribute(int lines)
        {
        }
    }

    /// <summary>Components that AddComponent adds first when they are missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>First required type.</summary>
        public Type m_Type0;
        /// <summary>Second required type.</summary>
        public Type m_Type1;
        /// <summary>Third required type.</summary>
        public Type m_Type2;

        /// <summary>One required component.</summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        /// <summary>Two required components.</summary>
        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }

        /// <summary>Three required components.</summary>
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
            m_Type2 = requiredComponent3;
        }
    }

    /// <summary>Where a component appears in the editor's Add Component menu.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>A menu entry.</summary>
        public AddComponentMenu(string menuName)
        {
        }

        /// <summary>A menu entry with an order.</summary>
        public AddComponentMenu(string menuName, int order)
        {
        }
    }

    /// <summary>Lets the editor create assets of a ScriptableObject type.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        /// <summary>Default file name.</summary>
        public string fileName { get; set; }

        /// <summary>Menu path.</summary>
        public string menuName { get; set; }

        /// <summary>Menu order.</summary>
        public int order { get; set; }
    }

    /// <summary>Runs a script in edit mode in the editor.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>Runs a script in edit mode and play mode.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteAlways : Attribute
    {
    }

    /// <summary>Allows one component of the type per object (in the editor).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    /// <summary>Adds a method to the component's context menu in the editor.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        /// <summary>A menu item.</summary>
        public ContextMenu(string itemName)
        {
        }
    }
}
