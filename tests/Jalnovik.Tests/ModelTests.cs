/*
 * Checks the grid's models and resources without rendering: mapping between cultures and
 * SupportedLanguage, the announcement period built from two timestamps, callbacks of the
 * notification settings, the ids and creation time of a new entity, and that resource classes
 * return text. Resources and Translations are aliases for two namespaces that each hold an
 * AnnouncementResource class.
 */
using System.Globalization;
using System.Reflection;
using Jalnovik.AppComponent.DynamicDataGrid.Models;
using Jalnovik.JalnovikBlazor.Inputs;
using Resources = Jalnovik.AppComponent.DynamicDataGrid.Resources;
using Translations = Jalnovik.AppComponent.DynamicDataGrid.Translations;

namespace Jalnovik.Tests;

public class ModelTests
{
    /// <summary>
    /// fr-CA and zh-Hans cover a region and a script variant; the empty name is the invariant
    /// culture, which maps to English.
    /// </summary>
    [Theory]
    [InlineData("fr-CA", SupportedLanguage.French)]
    [InlineData("zh-Hans", SupportedLanguage.ChineseSimplified)]
    [InlineData("", SupportedLanguage.English)]
    public void Culture_maps_to_its_language_by_name_or_two_letter_code_else_English(string culture, SupportedLanguage expected)
    {
        Assert.Equal(expected, SupportedLanguageHelper.ToSupportedLanguage(new CultureInfo(culture)));
    }

    [Fact]
    public void Language_maps_to_its_culture_and_an_unmapped_value_to_en_US()
    {
        Assert.Equal("ar", SupportedLanguageHelper.ToCultureInfo(SupportedLanguage.Arabic).Name);
        // A cast value that the mapping does not cover falls back to en-US instead of throwing.
        Assert.Equal("en-US", SupportedLanguageHelper.ToCultureInfo((SupportedLanguage)99).Name);
    }

    [Fact]
    public void Announcement_period_reads_and_writes_both_timestamps_and_ignores_null()
    {
        var start = new DateTimeOffset(2026, 12, 1, 8, 0, 0, TimeSpan.FromHours(1));
        var end = start.AddDays(3);
        // Setting the period writes both timestamps, so the start and end properties read back the
        // range's values.
        var announcement = new Announcement { AnnouncementPeriod = new DateTimeOffsetRange { Start = start, End = end } };

        Assert.Equal((start, end), (announcement.AnnouncementStartDateTime, announcement.AnnouncementEndDateTime));

        // The getter builds a new range from the two timestamps, so changing the returned range's
        // Start leaves the announcement's start as it was.
        announcement.AnnouncementPeriod.Start = end.AddDays(1);
        // Assigning null is ignored, so the period still reads the original start and end.
        announcement.AnnouncementPeriod = null!;

        Assert.Equal(start, announcement.AnnouncementPeriod.Start);
        Assert.Equal(end, announcement.AnnouncementPeriod.End);
    }

    [Fact]
    public void Notification_settings_call_back_on_every_assignment()
    {
        var enabled = new List<bool>();
        var methods = new List<string>();
        // Each setter calls its callback on every assignment, so the same value set twice is
        // reported twice.
        var settings = new NotificationSettings { EnableNotificationsChanged = enabled.Add, DeliveryMethodChanged = methods.Add };

        settings.EnableNotifications = true;
        settings.EnableNotifications = false;
        settings.DeliveryMethod = "Email";
        settings.DeliveryMethod = "Email";

        Assert.Equal([true, false], enabled);
        Assert.Equal(["Email", "Email"], methods);
        Assert.False(settings.EnableNotifications);
    }

    [Fact]
    public void Base_entity_gets_a_time_ordered_id_and_creation_time_apart_from_the_key()
    {
        var before = DateTimeOffset.UtcNow;
        var first = new Announcement();

        // BaseId is a version 7 Guid, which is time-ordered; Id stays Guid.Empty, so the key is
        // set apart from it.
        Assert.Equal(7, first.BaseId.Version);
        Assert.InRange(first.CreatedAt, before, DateTimeOffset.UtcNow);
        Assert.Equal(Guid.Empty, first.Id);
    }

    [Theory]
    [InlineData(typeof(Resources.AnnouncementResource))]
    [InlineData(typeof(Translations.AnnouncementResource))]
    [InlineData(typeof(Resources.AnnouncementResource), "Jalnovik.AppComponent.DynamicDataGrid.Resources.SharedResource")]
    public void Every_resource_entry_returns_its_text(Type sibling, string? typeName = null)
    {
        // The third case looks SharedResource up by name in the sibling's assembly; throwOnError
        // makes a missing type fail at GetType.
        var resource = typeName is null ? sibling : sibling.Assembly.GetType(typeName, throwOnError: true)!;
        // NonPublic is included so internal designer properties count too; the string filter drops
        // non-text properties such as ResourceManager and Culture.
        var entries = resource.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(p => p.PropertyType == typeof(string)).ToList();

        Assert.NotEmpty(entries);
        Assert.All(entries, entry => Assert.False(string.IsNullOrWhiteSpace((string?)entry.GetValue(null)), entry.Name));
    }

    [Fact]
    public void Announcement_resource_texts_are_the_designer_values()
    {
        // Pins exact texts, so a changed resource value fails here and in the grid header test.
        Assert.Equal("Start date and time", Translations.AnnouncementResource.AnnouncementStartDateTime_Name);
        Assert.Equal("Remember user's selection", Resources.AnnouncementResource.Remembered_Checkbox_Prompt);
    }
}
