// Stand-in for MAUI Controls' views, layouts, images and gestures (MAUI Controls is not served here).
using System.Collections;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui
{
    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }
    }

    public enum GridUnitType
    {
        Absolute,
        Star,
        Auto
    }

    public struct GridLength
    {
        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }
        public GridUnitType GridUnitType { get; }
    }
}

namespace Microsoft.Maui.Layouts
{
    /// <summary>Reads the lengths of a Grid's rows or columns: "Auto", "*", "2*", "100".</summary>
    public static class GridLengths
    {
        public static GridLength Parse(string text)
        {
            text = text.Trim();
            if (text.Equals("Auto", StringComparison.OrdinalIgnoreCase))
            {
                return new GridLength(1, GridUnitType.Auto);
            }
            if (text.EndsWith('*'))
            {
                var factor = text.TrimEnd('*');
                return new GridLength(factor.Length == 0 ? 1 : double.Parse(factor, System.Globalization.CultureInfo.InvariantCulture), GridUnitType.Star);
            }
            return new GridLength(double.Parse(text, System.Globalization.CultureInfo.InvariantCulture), GridUnitType.Absolute);
        }
    }
}

namespace Microsoft.Maui.Controls
{
    /// <summary>The property that a XAML element's children fill.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public struct LayoutOptions
    {
        readonly string _name;

        LayoutOptions(string name)
        {
            _name = name;
        }

        public static LayoutOptions Center { get; } = new("Center");
        public static LayoutOptions StartAndExpand { get; } = new("StartAndExpand");

        public override string ToString() => _name;
    }

    public enum NamedSize
    {
        Body
    }

    public static class Device
    {
        /// <summary>
        /// Returns 16 for every size and element type in this stub; in MAUI the value depends on
        /// the platform and the named size.
        /// </summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType) => 16;
    }

    /// <summary>
    /// Empty in this stub, whereas MAUI's Command implements ICommand, running an Execute delegate
    /// and reporting CanExecute.
    /// </summary>
    public sealed class Command
    {
    }

    public class VisualElement : Element
    {
        public static readonly BindableProperty IsVisibleProperty = new BindableProperty(nameof(IsVisible));

        public bool IsVisible { get; set; } = true;
        public Color? BackgroundColor { get; set; }
        public ResourceDictionary Resources { get; set; } = new();
    }

    public class View : VisualElement
    {
        public View()
        {
            GestureRecognizers = new ElementCollection<GestureRecognizer>(this);
        }

        public Thickness Margin { get; set; }
        public LayoutOptions VerticalOptions { get; set; }
        public IList<GestureRecognizer> GestureRecognizers { get; }

        internal override IEnumerable<Element> LogicalChildren => GestureRecognizers;
    }

    [ContentProperty(nameof(Children))]
    public class Layout : View
    {
        public Layout()
        {
            Children = new ElementCollection<View>(this);
            Items = new ItemsFollower(views =>
            {
                Children.Clear();
                views.ForEach(Children.Add);
            });
        }

        public IList<View> Children { get; }

        /// <summary>BindableLayout's items source and template: the children are made from them.</summary>
        internal ItemsFollower Items { get; }

        internal override IEnumerable<Element> LogicalChildren => base.LogicalChildren.Concat(Children);
    }

    public class StackLayout : Layout
    {
    }

    public sealed class RowDefinition
    {
        public GridLength Height { get; set; }
    }

    public sealed class ColumnDefinition
    {
        public GridLength Width { get; set; }
    }

    public sealed class RowDefinitionCollection : List<RowDefinition>
    {
    }

    public sealed class ColumnDefinitionCollection : List<ColumnDefinition>
    {
    }

    public class Grid : Layout
    {
        public RowDefinitionCollection RowDefinitions { get; set; } = new();
        public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new();

        /// <summary>
        /// In this stub the row and column are only stored among the styling attributes; MAUI sets
        /// attached bindable properties that Grid reads to place the child.
        /// </summary>
        public static void SetRow(BindableObject view, int row) => view.Styling["Grid.Row"] = row;
        public static void SetColumn(BindableObject view, int column) => view.Styling["Grid.Column"] = column;
    }

    /// <summary>BindableLayout's attached properties: a layout's children made from a template, one per item.</summary>
    public static class BindableLayout
    {
        public static void SetItemsSource(BindableObject layout, IEnumerable? itemsSource) => ((Layout)layout).Items.Source = itemsSource;
        public static void SetItemTemplate(BindableObject layout, DataTemplate? template) => ((Layout)layout).Items.Template = template;
    }

    [ContentProperty(nameof(Content))]
    public class ContentView : View
    {
        View? _content;

        public View? Content
        {
            get => _content;
            set => SetChild(ref _content, value);
        }

        internal override IEnumerable<Element> LogicalChildren =>
            _content == null ? base.LogicalChildren : base.LogicalChildren.Append(_content);
    }

    public class ScrollView : ContentView
    {
    }

    public class Frame : ContentView
    {
    }

    public class BoxView : View
    {
    }

    public class Label : View
    {
        public static readonly BindableProperty TextProperty = new BindableProperty(nameof(Text));

        public string? Text { get; set; }
        public double FontSize { get; set; }
        public Color? TextColor { get; set; }
        public string? FontFamily { get; set; }
    }

    public class Button : View
    {
        public string? Text { get; set; }

        public event EventHandler? Clicked;

        internal void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty = new BindableProperty(nameof(Source));
        ImageSource? _source;

        public ImageSource? Source
        {
            get => _source;
            set => SetChild(ref _source, value);
        }

        internal override IEnumerable<Element> LogicalChildren =>
            _source == null ? base.LogicalChildren : base.LogicalChildren.Append(_source);
    }

    public abstract class ImageSource : Element
    {
        public static ImageSource FromFile(string file) => new FileImageSource { File = file };

        public static ImageSource FromStream(Func<Stream> stream) => new StreamImageSource { Stream = stream };

        public static implicit operator ImageSource(string source) =>
            Uri.TryCreate(source, UriKind.Absolute, out var uri) && uri.Scheme.StartsWith("http")
                ? new UriImageSource { Uri = uri }
                : FromFile(source);
    }

    public sealed class FileImageSource : ImageSource
    {
        public string File { get; set; } = "";
    }

    public sealed class StreamImageSource : ImageSource
    {
        public Func<Stream>? Stream { get; set; }
    }

    public sealed class UriImageSource : ImageSource
    {
        public Uri? Uri { get; set; }
        public bool CachingEnabled { get; set; } = true;
    }

    public abstract class GestureRecognizer : Element
    {
    }

    public sealed class TappedEventArgs : EventArgs
    {
        public TappedEventArgs(object? parameter)
        {
            Parameter = parameter;
        }

        public object? Parameter { get; }
    }

    public sealed class TapGestureRecognizer : GestureRecognizer
    {
        public static readonly BindableProperty CommandParameterProperty = new BindableProperty(nameof(CommandParameter));

        public object? CommandParameter { get; set; }
        public int NumberOfTapsRequired { get; set; } = 1;

        public event EventHandler<TappedEventArgs>? Tapped;

        internal void SendTapped(View sender) => Tapped?.Invoke(sender, new TappedEventArgs(CommandParameter));
    }

    public enum SelectionMode
    {
        None,
        Single,
        Multiple
    }

    public sealed class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(object? previous, object? current)
        {
            // Each list holds at most one item here, the single previous or current selection; in
            // MAUI's Multiple selection mode the lists hold every selected item.
            PreviousSelection = previous == null ? new List<object>() : new List<object> { previous };
            CurrentSelection = current == null ? new List<object>() : new List<object> { current };
        }

        public IReadOnlyList<object> PreviousSelection { get; }
        public IReadOnlyList<object> CurrentSelection { get; }
    }

    public sealed class CheckedChangedEventArgs : EventArgs
    {
        public CheckedChangedEventArgs(bool value)
        {
            Value = value;
        }

        public bool Value { get; }
    }

    public class CollectionView : View
    {
        readonly ItemsFollower _items;
        List<View> _itemViews = new();
        object? _selectedItem;

        public CollectionView()
        {
            // In this stub a view is made and parented for every item at once; MAUI's
            // CollectionView creates views only for items scrolled into sight and reuses them.
            _items = new ItemsFollower(views =>
            {
                _itemViews.ForEach(v => v.Parent = null);
                _itemViews = views;
                views.ForEach(v => v.Parent = this);
            });
        }

        public IEnumerable? ItemsSource
        {
            get => _items.Source;
            set => _items.Source = value;
        }

        public DataTemplate? ItemTemplate
        {
            get => _items.Template;
            set => _items.Template = value;
        }

        public SelectionMode SelectionMode { get; set; }

        public object? SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(value, _selectedItem))
                {
                    return;
                }
                var previous = _selectedItem;
                _selectedItem = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(previous, value));
            }
        }

        public event EventHandler<SelectionChangedEventArgs>? SelectionChanged;

        /// <summary>The item views, one per item of ItemsSource.</summary>
        internal IReadOnlyList<View> ItemViews => _itemViews;

        internal override IEnumerable<Element> LogicalChildren => base.LogicalChildren.Concat(_itemViews);
    }

    public class DataTemplate
    {
        readonly Func<object> _create;

        public DataTemplate(Func<object> loadTemplate)
        {
            _create = loadTemplate;
        }

        public DataTemplate(Type type)
            : this(() => Activator.CreateInstance(type)!)
        {
        }

        public object CreateContent() => _create();
    }
}
