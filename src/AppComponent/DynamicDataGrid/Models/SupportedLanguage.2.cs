using System.ComponentModel.DataAnnotations;

namespace Jalnovik.AppComponent.DynamicDataGrid.Models;

/// <summary>
/// Each member's Display name is the language's own native name, so users recognise their language
/// regardless of the current interface language.
/// </summary>
public enum SupportedLanguage
{
    [Display(Name = "English")]    English,
    [Display(Name = "العربية")]    Arabic,
    [Display(Name = "简体中文")]    ChineseSimplified,
    [Display(Name = "Français")]  French,
    [Display(Name = "Русский")]   Russian,
    [Display(Name = "Español")]   Spanish
    }
