// Stand-in for MAUI Controls' pages, Shell navigation, Application and resources (MAUI Controls is not served here).
using System.Reflection;
using Microsoft.Maui.Controls.PlatformConfiguration;

namespace Microsoft.Maui.Controls
{
    public interface INavigation
    {
        Task<Page?> PopModalAsync();
    }

    public class Page : VisualElement
    {
        public string? Title { get; set; }

        public INavigation Navigation { get; } = new ShellNavigation();

        /// <summary>
        /// Pages get no OnDisappearing in this stub, while MAUI calls it when a page stops being
        /// shown.
        /// </summary>
        protected virtual void OnAppearing()
        {
        }

        internal void SendAppearing() => OnAppearing();

        public IPlatformElementConfiguration<T, Page> On<T>() where T : IConfigPlatform => new PlatformElementConfiguration<T, Page>(this);

        sealed class ShellNavigation : INavigation
        {
            /// <summary>
            /// Pops the current Shell tab's stack rather than a separate modal stack as in MAUI;
            /// with only the root page left, nothing is popped, yet that page is still returned.
            /// </summary>
            public async Task<Page?> PopModalAsync()
            {
                var shell = Shell.Current!;
                var page = shell.CurrentPage;
                await shell.GoToAsync("..");
                return page;
            }
        }
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : Page
    {
        View? _content;

        public View? Content
        {
            get => _content;
            set => SetChild(ref _content, value);
        }

        internal override IEnumerable<Element> LogicalChildren =>
            _content == null ? Enumerable.Empty<Element>() : new Element[] { _content };
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class QueryPropertyAttribute : Attribute
    {
        public QueryPropertyAttribute(string name, string queryId)
        {
            Name = name;
            QueryId = queryId;
        }

        public string Name { get; }
        public string QueryId { get; }
    }

    public static class Routing
    {
        static readonly Dictionary<string, Type> Routes = new();

        public static void RegisterRoute(string route, Type type) => Routes[route] = type;

        internal static Page Create(string route) =>
            Routes.TryGetValue(route, out var type)
                ? (Page)Activator.CreateInstance(type)!
                : throw new ArgumentException($"unable to figure out route for: {route}", nameof(route));
    }

    /// <summary>A tab: its page, made from ContentTemplate when first shown, and the pages pushed on it.</summary>
    public class ShellContent : Element
    {
        readonly List<Page> _stack = new();

        public DataTemplate? ContentTemplate { get; set; }
        public ImageSource? Icon { get; set; }

        internal IReadOnlyList<Page> Stack
        {
            get
            {
                if (_stack.Count == 0 && ContentTemplate != null)
                {
                    Push((Page)ContentTemplate.CreateContent());
                }
                return _stack;
            }
        }

        internal Page Top => Stack[^1];

        internal void Push(Page page)
        {
            _stack.Add(page);
            page.Parent = this;
        }

        internal void Pop()
        {
            if (Stack.Count > 1)
            {
                _stack[^1].Parent = null;
                _stack.RemoveAt(_stack.Count - 1);
            }
        }

        internal override IEnumerable<Element> LogicalChildren => _stack;
    }

    [ContentProperty(nameof(Items))]
    public class TabBar : Element
    {
        ShellContent? _currentItem;

        public TabBar()
        {
            Items = new ElementCollection<ShellContent>(this);
        }

        public IList<ShellContent> Items { get; }

        public ShellContent? CurrentItem
        {
            get => _currentItem ?? Items.FirstOrDefault();
            set
            {
                if (value == CurrentItem)
                {
                    return;
                }
                _currentItem = value;
                (Parent as Shell)?.ShowCurrent();
            }
        }

        internal override IEnumerable<Element> LogicalChildren => Items;
    }

    [ContentProperty(nameof(Items))]
    public class Shell : Page
    {
        public Shell()
        {
            Items = new ElementCollection<TabBar>(this);
        }

        public static Shell? Current => Application.Current?.MainPage as Shell;

        public IList<TabBar> Items { get; }

        /// <summary>
        /// In this stub this is always the first TabBar; MAUI's Shell follows its settable
        /// CurrentItem among several items.
        /// </summary>
        internal TabBar? CurrentTabBar => Items.FirstOrDefault();

        /// <summary>The page shown: the top of the current tab's stack.</summary>
        internal Page? CurrentPage => CurrentTabBar?.CurrentItem?.Top;

        internal override IEnumerable<Element> LogicalChildren => Items;

        internal void ShowCurrent()
        {
            if (Application.Current?.MainPage == this && Application.Current.IsShown)
            {
                CurrentPage?.SendAppearing();
            }
        }

        /// <summary>"Route?K=V" pushes a registered page on the current tab; ".." pops one ('\' separates like '/').</summary>
        public Task GoToAsync(string state)
        {
            var tab = CurrentTabBar!.CurrentItem!;
            var parts = state.Split('?', 2);
            Page? pushed = null;
            // Empty segments are dropped, so "//route" pushes onto the current tab here instead of
            // resetting the navigation stack to that absolute route as MAUI does.
            foreach (var segment in parts[0].Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (segment == "..")
                {
                    tab.Pop();
                }
                else
                {
                    pushed = Routing.Create(segment);
                    tab.Push(pushed);
                }
            }
            if (pushed != null && parts.Length > 1)
            {
                var query = parts[1].Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Split('=', 2))
                    .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p.Length > 1 ? p[1] : ""));
                ApplyQuery(pushed, query);
                ApplyQuery(pushed.BindingContext, query);
            }
            ShowCurrent();
            return Task.CompletedTask;
        }

        static void ApplyQuery(object? target, Dictionary<string, string> query)
        {
            if (target == null)
            {
                return;
            }
            // Only QueryProperty attributes are applied in this stub; MAUI also calls
            // ApplyQueryAttributes on a page or binding context that implements
            // IQueryAttributable.
            foreach (var attribute in target.GetType().GetCustomAttributes<QueryPropertyAttribute>())
            {
                if (query.TryGetValue(attribute.QueryId, out var value))
                {
                    var property = target.GetType().GetProperty(attribute.Name)!;
                    property.SetValue(target, ValueConverter.Convert(value, property.PropertyType));
                }
            }
        }
    }

    public class Application : Element
    {
        Page? _mainPage;

        public Application()
        {
            Current = this;
        }

        public static Application? Current { get; set; }

        public ResourceDictionary Resources { get; set; } = new();

        internal bool IsShown { get; private set; }

        public Page? MainPage
        {
            get => _mainPage;
            set
            {
                SetChild(ref _mainPage, value);
                Show();
            }
        }

        internal override IEnumerable<Element> LogicalChildren =>
            _mainPage == null ? Enumerable.Empty<Element>() : new Element[] { _mainPage };

        protected virtual void OnStart()
        {
        }

        /// <summary>The window is made: the main page shows, then OnStart runs.</summary>
        internal void CreateWindow()
        {
            IsShown = true;
            Show();
            OnStart();
        }

        void Show()
        {
            if (!IsShown)
            {
                return;
            }
            if (_mainPage is Shell shell)
            {
                shell.ShowCurrent();
            }
            else
            {
                _mainPage?.SendAppearing();
            }
        }
    }

    [ContentProperty(nameof(Setters))]
    public sealed class Style
    {
        public string? TargetType { get; set; }
        public Style? BasedOn { get; set; }
        public IList<Setter> Setters { get; } = new List<Setter>();
    }

    public sealed class Setter
    {
        public string? Property { get; set; }
        public object? Value { get; set; }
    }

    public class ResourceDictionary : Dictionary<string, object>
    {
        public ICollection<ResourceDictionary> MergedDictionaries { get; } = new List<ResourceDictionary>();

        internal bool TryFind(string key, out object? value)
        {
            if (TryGetValue(key, out var found))
            {
                value = found;
                return true;
            }
            foreach (var merged in MergedDictionaries.Reverse())
            {
                if (merged.TryFind(key, out value))
                {
                    return true;
                }
            }
            value = null;
            return false;
        }
    }
}

namespace Microsoft.Maui.Controls.PlatformConfiguration
{
    public interface IConfigPlatform
    {
    }

    public sealed class iOS : IConfigPlatform
    {
    }

    public interface IPlatformElementConfiguration<out TPlatform, out TElement> where TPlatform : IConfigPlatform
    {
        TElement Element { get; }
    }

    sealed class PlatformElementConfiguration<TPlatform, TElement> : IPlatformElementConfiguration<TPlatform, TElement> where TPlatform : IConfigPlatform
    {
        public PlatformElementConfiguration(TElement element)
        {
            Element = element;
        }

        public TElement Element { get; }
    }
}

namespace Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific
{
    public static class Page
    {
        /// <summary>iOS only: nothing to do on Android.</summary>
        public static IPlatformElementConfiguration<iOS, Controls.Page> SetUseSafeArea(this IPlatformElementConfiguration<iOS, Controls.Page> config, bool value) => config;
    }
}
