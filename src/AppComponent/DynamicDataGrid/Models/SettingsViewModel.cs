/*
 * Describes generic settings entries: a titled group of items, each with a kind from the enum, a
 * binding key, a default value, optional numeric bounds, select options and action buttons colored
 * with a MudBlazor color.
 */
using MudBlazor;

namespace Jalnovik.AppComponent.DynamicDataGrid.Models;

public class DynamicSetting
{

  public string Title { get; set; } = string.Empty;
  public IReadOnlyCollection<SettingItem> Items { get; } = [];

}

public class SettingItem
{
  public SettingItemType Type { get; set; }
  public string Description { get; set; }
  /// <summary>
  /// Options and Actions have no setters, so callers add to the existing lists instead of replacing
  /// them.
  /// </summary>
  public ICollection<SelectOption> Options { get; } = new List<SelectOption>();
  public ICollection<SettingAction> Actions { get; } = new List<SettingAction>();
  public string Label { get; set; } = string.Empty;

  /// <summary>
  /// Key used to bind the setting to the application state
  /// </summary>
  public string BindingKey { get; set; }

  /// <summary>
  /// The default value of the setting
  /// </summary>
  public object DefaultValue { get; set; }

  // Number
  public int? Min { get; set; }
  public int? Max { get; set; }

  // Visual
  public string Icon { get; set; }
  public string Suffix { get; set; }
  public bool IsMultiline { get; set; }
}

public enum SettingItemType
{
  Label,
  Divider,
  Switch,
  Select,
  Text,
  Number,
  TextArea,
  Slider,
  ButtonGroup,
  Button
}

public class SettingAction
{
  public string Label { get; set; } = string.Empty;
  public Color Color { get; set; } = Color.Primary;
  public string Icon { get; set; }
  public string BindingKey { get; set; }
}
