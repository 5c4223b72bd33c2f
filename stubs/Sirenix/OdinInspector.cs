// Stand-in for Odin Inspector (Sirenix.OdinInspector): the inspector attributes and enums the game
// names. They only decorate fields and methods; nothing reads them here.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes { Small, Medium, Large, Gigantic }

    public enum InfoMessageType { None, Info, Warning, Error }

    /// <summary>
    /// Every constructor in this stub drops its arguments and keeps nothing, whereas Odin's
    /// attributes store their group names, conditions, labels and colors in members that its
    /// inspector reads.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class BoxGroupAttribute : Attribute { public BoxGroupAttribute(string group, bool showLabel = true) { } }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class FoldoutGroupAttribute : Attribute { public FoldoutGroupAttribute(string groupName, bool expanded = false) { } }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class VerticalGroupAttribute : Attribute
    {
        public VerticalGroupAttribute(string groupId) { }
        public float PaddingTop { get; set; }
        public float PaddingBottom { get; set; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class HorizontalGroupAttribute : Attribute
    {
        public HorizontalGroupAttribute(string group, float width = 0) { }
        public float PaddingLeft { get; set; }
        public float PaddingRight { get; set; }
    }

    public sealed class ListDrawerSettingsAttribute : Attribute
    {
        public bool Expanded { get; set; }
        public bool ShowIndexLabels { get; set; }
        public bool DraggableItems { get; set; }
        public bool ShowPaging { get; set; }
        public int NumberOfItemsPerPage { get; set; }
        public string ListElementLabelName { get; set; }
    }

    public sealed class ShowIfAttribute : Attribute { public ShowIfAttribute(string condition, object optionalValue = null) { } }

    public sealed class HideIfAttribute : Attribute { public HideIfAttribute(string condition, object optionalValue = null) { } }

    public sealed class EnableIfAttribute : Attribute { public EnableIfAttribute(string condition) { } }

    public sealed class DisableIfAttribute : Attribute { public DisableIfAttribute(string condition) { } }

    public sealed class LabelTextAttribute : Attribute { public LabelTextAttribute(string text) { } }

    public sealed class LabelWidthAttribute : Attribute { public LabelWidthAttribute(float width) { } }

    public sealed class OnValueChangedAttribute : Attribute { public OnValueChangedAttribute(string methodName) { } }

    /// <summary>
    /// Only the name-and-size constructor exists here; Odin's ButtonAttribute also has other
    /// overloads, including a parameterless one.
    /// </summary>
    public sealed class ButtonAttribute : Attribute { public ButtonAttribute(string name, ButtonSizes buttonSize) { } }

    public sealed class GUIColorAttribute : Attribute { public GUIColorAttribute(float r, float g, float b, float a = 1) { } }

    public sealed class ValidateInputAttribute : Attribute { public ValidateInputAttribute(string condition, string defaultMessage, InfoMessageType messageType) { } }

    public sealed class InfoBoxAttribute : Attribute { public InfoBoxAttribute(string message, InfoMessageType infoMessageType, string visibleIfMemberName) { } }

    public sealed class MultiLinePropertyAttribute : Attribute { public MultiLinePropertyAttribute(int lines) { } }

    public sealed class ReadOnlyAttribute : Attribute { }

    public sealed class TableListAttribute : Attribute { }

    public sealed class OnInspectorGUIAttribute : Attribute { }

    public sealed class HideMonoScriptAttribute : Attribute { }

    public sealed class DisplayAsStringAttribute : Attribute { }
}
