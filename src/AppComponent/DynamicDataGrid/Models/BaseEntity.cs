/*
 * Gives each derived record a time-ordered version 7 Guid and a UTC creation time, both assigned
 * in the protected constructor.
 */
namespace Jalnovik.AppComponent.DynamicDataGrid.Models;

[System.Diagnostics.DebuggerDisplay("BaseEntity BaseId: {BaseId}")]
public abstract record BaseEntity
{
    public Guid BaseId { get; set; }
    public DateTimeOffset CreatedAt { get; set; }

    protected BaseEntity()
    {
        BaseId = Guid.CreateVersion7();
        CreatedAt = DateTimeOffset.UtcNow;
    }
}
