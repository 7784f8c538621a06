namespace Jalnovik.AppComponent.DynamicDataGrid.Models;

/// <summary>
/// One choice of a Select setting item.
/// </summary>
public class SelectOption;
