/*
 * An empty marker for fields and properties; MeansImplicitUse stops JetBrains tools flagging them
 * unused.
 */
using JetBrains.Annotations;
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
[MeansImplicitUse]
public class InjectAttribute : Attribute
{
}
