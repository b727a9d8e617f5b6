/*
 * Base for layouts whose children can be declared directly or generated from data. Children is the
 * content property. The three items properties forward each new value to a DXItemsSourceConnector,
 * and that connector works on the same Children collection. The connector is created in
 * OnBeforeCtor. The property callbacks reach it only through a getter that calls EnsureCtor first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Core {
    [ContentProperty(nameof(Children))]
    public abstract class DXLayoutBase : DXViewBase, IBindableLayout {
        public static readonly BindableProperty ItemsSourceProperty = new BPRegistrar<DXLayoutBase>().Create<IEnumerable>(nameof(ItemsSource), null, (x, ov, nv) => x.ItemsSourceConnector.ItemsSource = nv);
        public static readonly BindableProperty ItemTemplateProperty = new BPRegistrar<DXLayoutBase>().Create<DataTemplate>(nameof(ItemTemplate), null, (x, ov, nv) => x.ItemsSourceConnector.ItemTemplate = nv);
        public static readonly BindableProperty ItemTemplateSelectorProperty = new BPRegistrar<DXLayoutBase>().Create<DataTemplateSelector>(nameof(ItemTemplateSelector), null, (x, ov, nv) => x.ItemsSourceConnector.ItemTemplateSelector = nv);
        DXItemsSourceConnector<VisualElement> itemsSourceConnector;
        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplateSelector ItemTemplateSelector { get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); set => SetValue(ItemTemplateSelectorProperty, value); }
        public ObservableCollection<VisualElement> Children { get => VisualChildrenCore; }
        /// <summary>
        /// The Where query is rebuilt lazily, so each enumeration reflects the current IsVisible
        /// values rather than a snapshot.
        /// </summary>
        protected IEnumerable<VisualElement> VisibleChildren { get => Children.Where(x => x.IsVisible); }
        /// <summary>
        /// Exposes the same Children collection through the non-generic IList that IBindableLayout
        /// expects.
        /// </summary>
        IList IBindableLayout.Children { get => Children; }
        /// <summary>
        /// Every callback above goes through this getter, and the getter calls EnsureCtor before
        /// reading the field that OnBeforeCtor assigns.
        /// </summary>
        DXItemsSourceConnector<VisualElement> ItemsSourceConnector { get { EnsureCtor(); return itemsSourceConnector; } }
        protected override void OnBeforeCtor() {
            base.OnBeforeCtor();
            // Children is handed over as the collection the connector works on. The lambda turns
            // an item into a horizontally centered Label showing the item's ToString text.
            itemsSourceConnector = new DXItemsSourceConnector<VisualElement>(this, x => new Label() { Text = x.ToString(), HorizontalTextAlignment = TextAlignment.Center }, null, Children);
        }
    }
}
