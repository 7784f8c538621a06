/*
 * Holds the display options of an announcement dialog in a record with three on/off flags (full
 * screen, close button, remember checkbox) and two optional labels. Each property's
 * DisplayAttribute gives Name and Prompt as resource keys, which are looked up on
 * AnnouncementResource, so the shown name and prompt come from that resource and not from the
 * property name. Flags are tagged RenderSRichSwitch and labels RenderSRichTextField. As a record,
 * two instances with the same five values compare equal. A new instance starts with every flag
 * false and both labels null.
 */
#pragma warning disable 1591
using System;
using System.ComponentModel.DataAnnotations;
using Jalnovik.AppComponent.DynamicDataGrid.Resources;
using Jalnovik.JalnovikBlazor.Inputs.DynamicForms;

namespace Jalnovik.JalnovikBlazor.ComponentModel.Models
{
    /// <summary>
    /// None of the properties carries a standard data-annotation rule such as Required or
    /// StringLength, so a null or empty label is accepted as it is.
    /// </summary>
    [Jalnovik.JalnovikBlazor.Inputs.DynamicForms.RenderObject]
    [Jalnovik.JalnovikBlazor.Inputs.DynamicForms.RenderValidationSummary]
    [Jalnovik.JalnovikBlazor.Inputs.DynamicForms.RenderDataAnnotationsValidator]
    public record AnnouncementExperience
    {
        /// <summary>
        /// Full Screen configuration.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Jalnovik.AppComponent.DynamicDataGrid.Resources.AnnouncementResource), Name="FullScreen_Name", Prompt="FullScreen_Prompt")]
        [global::Jalnovik.JalnovikBlazor.Inputs.DynamicForms.RenderSRichSwitch]
        public Boolean FullScreen { get; set; }

        /// <summary>
        /// Close Button configuration.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Jalnovik.AppComponent.DynamicDataGrid.Resources.AnnouncementResource), Name="Close_Button_Name", Prompt="Close_Button_Prompt")]
        [global::Jalnovik.JalnovikBlazor.Inputs.DynamicForms.RenderSRichSwitch]
        public Boolean CloseButton { get; set; }

        /// <summary>
        /// Close Button Label configuration.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Jalnovik.AppComponent.DynamicDataGrid.Resources.AnnouncementResource), Name="Close_Button_Label_Name", Prompt="Close_Button_Label_Prompt")]
        [global::Jalnovik.JalnovikBlazor.Inputs.DynamicForms.RenderSRichTextField]
        public String? CloseButtonLabel { get; set; }

        /// <summary>
        /// Don't show again checkbox configuration.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Jalnovik.AppComponent.DynamicDataGrid.Resources.AnnouncementResource), Name="Remembered_Checkbox_Name", Prompt="Remembered_Checkbox_Prompt")]
        [global::Jalnovik.JalnovikBlazor.Inputs.DynamicForms.RenderSRichSwitch]
        public Boolean RememberedCheckbox { get; set; }

        /// <summary>
        /// Don't show again checkbox label configuration.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.DisplayAttribute(ResourceType=typeof(global::Jalnovik.AppComponent.DynamicDataGrid.Resources.AnnouncementResource), Name="Remembered_Checkbox_Label_Name", Prompt="Remembered_Checkbox_Label_Prompt")]
        [global::Jalnovik.JalnovikBlazor.Inputs.DynamicForms.RenderSRichTextField]
        public String? RememberedCheckboxLabel { get; set; }
    }
}
#pragma warning restore 1591
