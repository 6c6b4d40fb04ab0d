using System;

/// <summary>
/// Marks a menu whose texts are localized.
/// </summary>
public class LanguageAttribute : Attribute
{
}
