// Stand-in for the dashboard host's component attributes; the host program itself can't be had.
using System;

namespace STOPNetwork.Dashboard.Components.Attributes
{
    /// <summary>The title the host shows in the component's title strip.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ComponentTitleAttribute : Attribute
    {
        public readonly string Title;
        public ComponentTitleAttribute(string title) { Title = title; }
    }

    /// <summary>The component's height when the host first shows it.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InitialHeightAttribute : Attribute
    {
        public readonly int Height;
        public InitialHeightAttribute(int height) { Height = height; }
    }

    /// <summary>The icon file the host lists the component with.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ComponentIconAttribute : Attribute
    {
        public readonly string Icon;
        public ComponentIconAttribute(string icon) { Icon = icon; }
    }

    /// <summary>The host offers "Preferences..." in the component's menu.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class HasPrefsAttribute : Attribute { }

    /// <summary>The host offers "Suspend" and "Resume" in the component's menu.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CanSuspendAttribute : Attribute { }
}
