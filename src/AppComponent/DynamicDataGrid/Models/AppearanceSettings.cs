/*
 * A settings record with no members, marked RenderObject for the dynamic form renderer.
 */
using Jalnovik.JalnovikBlazor.Inputs.DynamicForms;

namespace Jalnovik.AppComponent.DynamicDataGrid.Models;

[RenderObject]
public record AppearanceSettings();
