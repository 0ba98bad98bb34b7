// Stand-in for MAUI Controls' bindable objects, element tree and bindings (MAUI Controls is not served here).
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;

namespace Microsoft.Maui.Controls
{
    /// <summary>Names a CLR property that a binding made in code writes.</summary>
    public sealed class BindableProperty
    {
        /// <summary>
        /// In this stub a bindable property holds only a CLR property name, and a binding writes
        /// that property by reflection; in MAUI a bindable property keeps its own value store,
        /// default value and change callbacks.
        /// </summary>
        internal BindableProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    public abstract class BindingBase
    {
        public string? StringFormat { get; set; }
    }

    public sealed class Binding : BindingBase
    {
        public Binding()
        {
        }

        public Binding(string path, string? stringFormat = null)
        {
            Path = path;
            StringFormat = stringFormat;
        }

        public string Path { get; set; } = ".";
        public object? Source { get; set; }
    }

    public sealed class RelativeSource
    {
        public Type? AncestorType { get; set; }
    }

    public class BindableObject
    {
        object? _bindingContext;
        bool _contextSet;
        readonly List<BindingExpression> _bindings = new();

        /// <summary>Attributes that only style (fonts, colours, options...): kept and ignored.</summary>
        public Dictionary<string, object?> Styling { get; } = new();

        public object? BindingContext
        {
            get => _contextSet ? _bindingContext : InheritedBindingContext;
            set
            {
                _bindingContext = value;
                _contextSet = true;
                OnBindingContextChanged();
            }
        }

        internal virtual object? InheritedBindingContext => null;

        internal virtual void OnBindingContextChanged()
        {
            foreach (var b in _bindings)
            {
                b.Apply();
            }
        }

        internal virtual void Detach()
        {
            foreach (var b in _bindings)
            {
                b.Unsubscribe();
            }
        }

        public void SetBinding(BindableProperty property, string path) => SetBinding(property, new Binding(path));

        public void SetBinding(BindableProperty property, BindingBase binding)
        {
            var info = GetType().GetProperty(property.PropertyName)!;
            AddBinding((Binding)binding, info.DeclaringType!.Name + "." + info.Name, v => ValueConverter.SetProperty(this, info, v));
        }

        internal void AddBinding(Binding binding, string targetName, Action<object?> setter)
        {
            var expression = new BindingExpression(this, binding, targetName, setter);
            _bindings.Add(expression);
            expression.Apply();
        }
    }

    /// <summary>One binding at work: reads its path on the source, formats it, writes the target, follows changes.</summary>
    sealed class BindingExpression
    {
        static readonly HashSet<string> Warned = new();
        readonly BindableObject _target;
        readonly Binding _binding;
        readonly string _targetName;
        readonly Action<object?> _setter;
        INotifyPropertyChanged? _subscribed;

        public BindingExpression(BindableObject target, Binding binding, string targetName, Action<object?> setter)
        {
            _target = target;
            _binding = binding;
            _targetName = targetName;
            _setter = setter;
        }

        object? Source()
        {
            if (_binding.Source is RelativeSource relative)
            {
                for (var e = (_target as Element)?.Parent; e != null; e = e.Parent)
                {
                    // In this stub only each ancestor's BindingContext is tested against
                    // AncestorType; in MAUI, when AncestorType is an Element type, the ancestor
                    // element itself is matched instead.
                    if (relative.AncestorType!.IsInstanceOfType(e.BindingContext))
                    {
                        return e.BindingContext;
                    }
                }
                return null;
            }
            return _binding.Source ?? _target.BindingContext;
        }

        public void Apply()
        {
            var source = Source();
            Unsubscribe();
            if (source == null)
            {
                return;
            }
            if (source is INotifyPropertyChanged npc)
            {
                _subscribed = npc;
                npc.PropertyChanged += OnSourceChanged;
            }
            Update(source);
        }

        public void Unsubscribe()
        {
            if (_subscribed != null)
            {
                _subscribed.PropertyChanged -= OnSourceChanged;
                _subscribed = null;
            }
        }

        void OnSourceChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _binding.Path)
            {
                Update(sender!);
            }
        }

        void Update(object source)
        {
            object? value = source;
            if (_binding.Path != "." && _binding.Path != "")
            {
                // The path is read as one public property name here, so a dotted path such as
                // "A.B" or an indexer finds nothing and only logs a warning; MAUI walks dotted
                // paths and indexers.
                var property = source.GetType().GetProperty(_binding.Path, BindingFlags.Public | BindingFlags.Instance);
                if (property == null)
                {
                    var warning = $"Binding: '{_binding.Path}' property not found on '{source.GetType().FullName}', target property: '{_targetName}'";
                    lock (Warned)
                    {
                        if (Warned.Add(warning))
                        {
                            Console.Error.WriteLine(warning);
                        }
                    }
                    return;
                }
                value = property.GetValue(source);
            }
            if (_binding.StringFormat != null)
            {
                value = string.Format(_binding.StringFormat, value);
            }
            // In this stub values go only from source to target; MAUI bindings can also write back
            // to the source in TwoWay and OneWayToSource modes.
            _setter(value);
        }
    }

    public class Element : BindableObject
    {
        Element? _parent;

        public Element? Parent
        {
            get => _parent;
            set
            {
                if (value == null && _parent != null)
                {
                    DetachTree();
                }
                _parent = value;
                if (value != null)
                {
                    OnBindingContextChanged();
                }
            }
        }

        internal override object? InheritedBindingContext => Parent?.BindingContext;

        internal virtual IEnumerable<Element> LogicalChildren => Enumerable.Empty<Element>();

        internal override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var child in LogicalChildren.ToList())
            {
                child.OnBindingContextChanged();
            }
        }

        void DetachTree()
        {
            Detach();
            foreach (var child in LogicalChildren)
            {
                child.DetachTree();
            }
        }

        internal Dictionary<string, object>? NameScope { get; set; }

        internal void SetChild<T>(ref T? field, T? value) where T : Element
        {
            if (field != null)
            {
                field.Parent = null;
            }
            field = value;
            if (value != null)
            {
                value.Parent = this;
            }
        }
    }

    /// <summary>A list of child elements: each one added gets this owner as parent.</summary>
    public sealed class ElementCollection<T> : Collection<T> where T : Element
    {
        readonly Element _owner;

        internal ElementCollection(Element owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.Parent = _owner;
        }

        protected override void SetItem(int index, T item)
        {
            this[index].Parent = null;
            base.SetItem(index, item);
            item.Parent = _owner;
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                item.Parent = null;
            }
            base.ClearItems();
        }
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name)
        {
            for (var e = element; e != null; e = e.Parent)
            {
                if (e.NameScope != null && e.NameScope.TryGetValue(name, out var found))
                {
                    return (T)found;
                }
            }
            return default!;
        }
    }

    /// <summary>Follows an items source and its template: remakes the item views on every change.</summary>
    sealed class ItemsFollower
    {
        readonly Action<List<View>> _replace;
        IEnumerable? _source;
        DataTemplate? _template;

        public ItemsFollower(Action<List<View>> replace)
        {
            _replace = replace;
        }

        public IEnumerable? Source
        {
            get => _source;
            set
            {
                if (ReferenceEquals(value, _source))
                {
                    return;
                }
                if (_source is INotifyCollectionChanged oldSource)
                {
                    oldSource.CollectionChanged -= OnChanged;
                }
                _source = value;
                if (value is INotifyCollectionChanged newSource)
                {
                    newSource.CollectionChanged += OnChanged;
                }
                Rebuild();
            }
        }

        public DataTemplate? Template
        {
            get => _template;
            set
            {
                _template = value;
                Rebuild();
            }
        }

        /// <summary>
        /// Every change, of any kind, remakes all item views here; MAUI's BindableLayout adds,
        /// removes or moves just the affected children.
        /// </summary>
        void OnChanged(object? sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        void Rebuild()
        {
            var views = new List<View>();
            if (_source != null && _template != null)
            {
                foreach (var item in _source.Cast<object>().ToList())
                {
                    var view = (View)_template.CreateContent();
                    view.BindingContext = item;
                    views.Add(view);
                }
            }
            _replace(views);
        }
    }
}
