using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace VelroDex.Services;

/// <summary>
/// An ObservableCollection that also reports a property change inside one of its items, as a
/// Replace of that item at its index, so a list bound to it shows the item's new values.
/// </summary>
public class TrulyObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
{
    protected override void InsertItem(int index, T item)
    {
        base.InsertItem(index, item);
        item.PropertyChanged += ItemPropertyChanged;
    }

    protected override void RemoveItem(int index)
    {
        this[index].PropertyChanged -= ItemPropertyChanged;
        base.RemoveItem(index);
    }

    protected override void SetItem(int index, T item)
    {
        this[index].PropertyChanged -= ItemPropertyChanged;
        base.SetItem(index, item);
        item.PropertyChanged += ItemPropertyChanged;
    }

    protected override void ClearItems()
    {
        foreach (var item in this)
            item.PropertyChanged -= ItemPropertyChanged;
        base.ClearItems();
    }

    void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        var item = (T)sender;
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, item, IndexOf(item)));
    }
}
