// Plain stand-in for part of Unity's engine, written for this project: script attributes (editor hints, no
// effect here except RequireComponent, which AddComponent honours) and SendMessageOptions.
using System;

namespace UnityEngine
{
    /// <summary>Whether SendMessage logs an error when nobody receives it.</summary>
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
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
        public readonly string header;

        public HeaderAttribute(string header) => this.header = header;
    }

    /// <summary>Space above a field in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public readonly float height;

        public SpaceAttribute() => height = 8f;
    }

    /// <summary>Components that AddComponent adds first when they are missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    /// <summary>Where a component appears in the editor's Add Component menu.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    /// <summary>Lets the editor create assets of a ScriptableObject type.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }

        public int order { get; set; }
    }

    /// <summary>Runs a script in edit mode in the editor.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
