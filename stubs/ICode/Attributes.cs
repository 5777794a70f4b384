// Stand-in for ICode (Unitycoding) editor attributes: Category, Tooltip, HelpUrl, Shared, SharedPersistent, NotRequired, ParameterType. They only carry their values.
using System;

namespace ICode
{
    public enum Category
    {
        MoJing,
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field, Inherited = true)]
    public class CategoryAttribute : Attribute
    {
        public CategoryAttribute(Category category)
        {
            Category = category.ToString();
        }

        public CategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field, Inherited = true)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class HelpUrlAttribute : Attribute
    {
        public HelpUrlAttribute(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }
    }

    // The field may be bound to a variable of the state machine.
    [AttributeUsage(AttributeTargets.Field)]
    public class SharedAttribute : Attribute
    {
    }

    // The field must be bound to a variable of the state machine.
    [AttributeUsage(AttributeTargets.Field)]
    public class SharedPersistentAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class NotRequiredAttribute : Attribute
    {
    }

    // The field takes a variable of any type.
    [AttributeUsage(AttributeTargets.Field)]
    public class ParameterTypeAttribute : Attribute
    {
    }
}
