/*
 * Defines an announcement entity whose attributes supply grid, form and validation metadata, with
 * label and prompt text looked up by key in AnnouncementResource. The Display Order values set
 * field order independently of declaration order. Start and end times are stored as two separate
 * properties, and AnnouncementPeriod exposes them together as one range for a range picker. Both
 * edit paths write the same underlying values.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.AspNetCore.Components.Forms;
using Jalnovik.AppComponent.DynamicDataGrid.Resources;
using Jalnovik.JalnovikBlazor.ComponentModel;
using Jalnovik.JalnovikBlazor.ComponentModel.Models;
using Jalnovik.JalnovikBlazor.Inputs;
using Jalnovik.JalnovikBlazor.Inputs.DynamicForms;

namespace Jalnovik.AppComponent.DynamicDataGrid.Models;

[Obsolete("Please use Utilities.Domain instead.")]
[RenderObject]
[RenderValidationSummary]
[RenderDataAnnotationsValidator]
public record Announcement : BaseEntity, IValidatableObject
{
    [Key]
    public Guid Id { get; set; }

    /// <summary>
    /// Order 1 puts Title first, ahead of content (2) and image (3), even though Image is declared
    /// before ContentMarkdown.
    /// </summary>
    [Display(ResourceType = typeof(AnnouncementResource), Name = "Title_Name", Prompt = "Title_Prompt", Order = 1)]
    [Required]
    [RenderDataGrid()]
    [RenderMudTextField]
    public string? Title { get; set; }

    [Display(ResourceType = typeof(AnnouncementResource), Name = "Image_Name", Prompt = "Image_Prompt", Order = 3)]
    [RenderMudUploadImageField<IBrowserFile>(AcceptFileType = ".jpg, .jpeg, .png, .bmp, .webp, .gif")]
    public string? Image { get; set; }

    [Display(ResourceType = typeof(AnnouncementResource), Name = "Content_Name", Prompt = "Content_Prompt", Order = 2)]
    [Required]
    [RenderMudTextFieldMarkdown]
    public string? ContentMarkdown { get; set; }

    /// <summary>
    /// Holds the key value for the AnnouncementExperience navigation property declared below.
    /// </summary>
    [ForeignKey(nameof(AnnouncementExperience))]
    public Guid AnnouncementExperienceId { get; set; }
    [Display(ResourceType = typeof(AnnouncementResource), Name = "AnnouncementExperience_Name", Prompt = "AnnouncementExperience_Prompt")]
    [SRichRenderForm]
    public AnnouncementExperience AnnouncementExperience { get; set; } = new();

    /// <summary>
    /// Adds no errors of its own, so validation failures come only from attributes such as
    /// Required.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext) => [];

    private string TestPrivateProperty { get; set; }
    protected string TestProtectedProperty { get; set; }
    public static string TestMethod() => "Test";

    public string BasePropertyB { get; set; }

    [Display(ResourceType = typeof(AnnouncementResource), Name = "AnnouncementStartDateTime_Name", Prompt = "AnnouncementStartDateTime_Prompt", Order = 4)]
    [RenderDataGrid()]
    public DateTimeOffset AnnouncementStartDateTime { get; set; }
    [Display(ResourceType = typeof(AnnouncementResource), Name = "AnnouncementEndDateTime_Name", Prompt = "AnnouncementEndDateTime_Prompt", Order = 5)]
    [RenderDataGrid()]
    public DateTimeOffset AnnouncementEndDateTime { get; set; }

    /// <summary>
    /// Reuses the end-date Display keys and Order 5 from AnnouncementEndDateTime.
    /// </summary>
    [Display(ResourceType = typeof(AnnouncementResource), Name = "AnnouncementEndDateTime_Name", Prompt = "AnnouncementEndDateTime_Prompt", Order = 5)]
    [RenderMudDateTimeOffsetRangePicker(Label = "Announcement Period", ShowTimeZoneSelector = true)]
    public DateTimeOffsetRange AnnouncementPeriod
    {
        get
        {
            // Each read builds a new range, so changing Start or End on the returned object does
            // not touch the stored dates; assign a whole range back instead.
            return new DateTimeOffsetRange()
            {
                Start = AnnouncementStartDateTime,
                End = AnnouncementEndDateTime,
            };
        }

        set
        {
            // A null assignment is ignored and both dates stay as they were.
            if (value != null)
            {
                // Setting a range with Start 09:00 and End 17:00 writes 09:00 to
                // AnnouncementStartDateTime and 17:00 to AnnouncementEndDateTime.
                AnnouncementStartDateTime = value.Start;
                AnnouncementEndDateTime = value.End;
            }
        }
    }
}
