using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Jalnovik.Blazor.BaseMvvmApps;

/// <summary>
/// View model of a list that is added to, edited and removed from one item at a time. The
/// application supplies the items in LoadDataAsync.
/// </summary>
public abstract partial class ListViewModelBase<T> : ObservableObject
{
    private ObservableCollection<T> items = [];
    private T? editingItem;

    /// <summary>
    /// The row that EditingItem replaces on save; default while a new item is being added.
    /// </summary>
    private T? editedRow;

    public ObservableCollection<T> Items
    {
        get => items;
        set => SetProperty(ref items, value);
    }

    /// <summary>
    /// The item being added or edited, set by StartAddCommand or StartEditCommand.
    /// </summary>
    public T? EditingItem
    {
        get => editingItem;
        set => SetProperty(ref editingItem, value);
    }

    public abstract Task LoadDataAsync(CancellationToken cancellationToken);

    [RelayCommand]
    private void StartAdd()
    {
        editedRow = default;
        EditingItem = Activator.CreateInstance<T>();
    }

    [RelayCommand]
    private void StartEdit(T? item)
    {
        editedRow = item;
        EditingItem = item;
    }

    /// <summary>
    /// Puts EditingItem in place of the edited row, or adds it when it is new.
    /// </summary>
    [RelayCommand]
    private void Save()
    {
        if (EditingItem is null)
            return;
        var index = editedRow is null ? -1 : Items.IndexOf(editedRow);
        if (index >= 0)
            Items[index] = EditingItem;
        else
            Items.Add(EditingItem);
        editedRow = default;
        EditingItem = default;
        OnPropertyChanged(nameof(Items));
    }

    [RelayCommand]
    private void Remove(T? item)
    {
        if (item is not null && Items.Remove(item))
            OnPropertyChanged(nameof(Items));
    }
}
