/*
 * Holds notification preferences for a rendered form; each setter stores the new value and then
 * invokes its optional callback, so a subscriber can react to edits made through the switch and
 * the select.
 */
using System.ComponentModel.DataAnnotations;
using Jalnovik.JalnovikBlazor.Inputs.DynamicForms;

namespace Jalnovik.AppComponent.DynamicDataGrid.Models;

[RenderObject]
public record NotificationSettings()
{
  private bool enableNotifications = true;

  [Display(Name = "Enable Notifications", Prompt = "Turn on or off application notifications.")]
  [RenderSRichSwitch]
  public bool EnableNotifications
  {
    get => enableNotifications;
    // Fires on every assignment, even when the value is unchanged, and skips the call when no
    // callback is set.
    set
    {
      enableNotifications = value;
      EnableNotificationsChanged?.Invoke(value);
    }
  }
  public System.Action<bool>? EnableNotificationsChanged
  {
    get;
    set;
  }

  /// <summary>
  /// Starts as InApp, which is the value of the first select item; the setter does not check that a
  /// value is one of the listed items.
  /// </summary>
  private string deliveryMethod = "InApp";

  [Display(Name = "Notification Delivery", Prompt = "Choose how you want to receive notifications.")]
  [RenderSRichSelect]
  [RenderSRichSelectItem("In-App", "InApp", Icon = "<path d=\"M12 22c1.1 0 2-.9 2-2h-4c0 1.1.89 2 2 2zm6-6v-5c0-3.07-1.64-5.64-4.5-6.32V4c0-.83-.67-1.5-1.5-1.5s-1.5.67-1.5 1.5v.68C7.63 5.36 6 7.92 6 11v5l-2 2v1h16v-1l-2-2z\"/>")]
  [RenderSRichSelectItem("Email", "Email", Icon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 4H4c-1.1 0-1.99.9-1.99 2L2 18c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2zm0 4l-8 5-8-5V6l8 5 8-5v2z\"/>")]
  public string DeliveryMethod
  {
    get => deliveryMethod;
    set
    {
      deliveryMethod = value;
      DeliveryMethodChanged?.Invoke(value);
    }
  }
  public System.Action<string>? DeliveryMethodChanged
  {
    get;
    set;
  }

}
