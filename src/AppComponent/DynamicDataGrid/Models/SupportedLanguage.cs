/*
 * Lists the offered languages, each with a display name in its own script and a description; the
 * helper maps each member to a culture.
 */
using System.ComponentModel.DataAnnotations;
using MudBlazor;

namespace Jalnovik.AppComponent.DynamicDataGrid.Models;

public enum SupportedLanguage
{
  /// <summary>
  /// Declaration order sets the underlying values, so Arabic is 0 and Spanish is 5.
  /// </summary>
  [Display(Name = "العربية", Description="Translating to Arabic")]
  Arabic,

  [Display(Name = "中文（简体）", Description = "Translating to Chinese (Simplified)")]
  ChineseSimplified,

  [Display(Name = "English", Description = "Translating to English")]
  English,

  [Display(Name = "Français", Description = "Translating to French")]
  French,

  [Display(Name = "Русский", Description = "Translating to Russian")]
  Russian,

  [Display(Name = "Español", Description = "Translating to Spanish")]
  Spanish
}
