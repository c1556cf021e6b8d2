// Stand-in for an inspector attribute that hides a field unless another field is set: the editor reads
// it, the game does not.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class ConditionalHideAttribute : Attribute
{
    public ConditionalHideAttribute(string conditionalSourceField, bool hideInInspector) { }
}
