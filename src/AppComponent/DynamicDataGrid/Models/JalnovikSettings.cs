/*
 * Root settings record that groups the appearance and notification sections, each rendered as a
 * nested form, and is keyed by a new version 7 Guid for each instance.
 */
using System.ComponentModel.DataAnnotations;
using Jalnovik.JalnovikBlazor.Inputs.DynamicForms;

namespace Jalnovik.AppComponent.DynamicDataGrid.Models;

[RenderObject]
public record JalnovikSettings()
{
  [Key]
  public Guid Id
  {
    get;
    set;
  } = Guid.CreateVersion7();

  [Display(Name = "Appearance")]
  [SRichRenderForm]
  public AppearanceSettings AppearanceSettings
  {
    get;
    set;
  } = new();

  [Display(Name = "Notifications")]
  [SRichRenderForm]
  public NotificationSettings NotificationSettings
  {
    get;
    set;
  } = new();
}
