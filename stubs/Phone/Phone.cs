// Stand-in for the Android phone: makes the [Application] with a handle and calls its OnCreate(), starts the
// MainLauncher activity, all on the UI thread; then prints the screen and does what a finger does.
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Android.App;
using Android.Runtime;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;

namespace TalleRex.Phone
{
    public sealed class Phone
    {
        readonly UiThread _ui = new();
        readonly List<(string what, Element element, Action tap)> _tappables = new();

        /// <summary>Starts the app in the assembly: its Application, then its main activity.</summary>
        public static Phone Start(Assembly app)
        {
            var phone = new Phone();
            phone._ui.Run(() =>
            {
                var application = app.GetTypes().Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
                var main = (MauiApplication)Activator.CreateInstance(application, IntPtr.Zero, JniHandleOwnership.DoNotTransfer)!;
                main.OnCreate();
                var activity = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                ((MauiAppCompatActivity)Activator.CreateInstance(activity)!).Create();
            });
            return phone;
        }

        /// <summary>The page shown: the main page, or in a Shell the top of the current tab.</summary>
        public Page? Shown => Application.Current?.MainPage is Shell shell ? shell.CurrentPage : Application.Current?.MainPage;

        /// <summary>The tappable things of the last screen, in the order they were numbered.</summary>
        public IReadOnlyList<string> Tappables => _tappables.Select(t => t.what).ToList();

        /// <summary>The screen: the page's type, its visible labels, buttons and images, each tappable thing numbered.</summary>
        public string Screen()
        {
            _tappables.Clear();
            var text = new StringBuilder();
            text.AppendLine($"=== {Shown?.GetType().FullName} ===");
            Describe(Shown, text, "");
            if (Application.Current?.MainPage is Shell { CurrentTabBar: { } tabs })
            {
                foreach (var tab in tabs.Items)
                {
                    Add(text, "", $"tab {Describe(tab.Icon)}{(tab == tabs.CurrentItem ? " (shown)" : "")}", tab, () => tabs.CurrentItem = tab);
                }
            }
            return text.ToString();
        }

        /// <summary>Taps the thing numbered n on the last screen, then runs the UI thread until idle.</summary>
        public void Tap(int n)
        {
            var tap = _tappables[n - 1].tap;
            _ui.Run(tap);
        }

        /// <summary>Taps the one thing on the screen, as described and as an element, that fits.</summary>
        public void Tap(Func<string, Element, bool> which)
        {
            Screen();
            var tap = _tappables.Single(t => which(t.what, t.element)).tap;
            _ui.Run(tap);
        }

        void Add(StringBuilder text, string indent, string what, Element element, Action tap)
        {
            _tappables.Add((what, element, tap));
            text.AppendLine($"{indent}[{_tappables.Count}] {what}");
        }

        void Describe(Element? element, StringBuilder text, string indent)
        {
            switch (element)
            {
                case null:
                case VisualElement { IsVisible: false }:
                    return;
                case Label label when !string.IsNullOrEmpty(label.Text):
                    text.AppendLine($"{indent}{label.Text}");
                    return;
                case Button button:
                    Add(text, indent, $"button \"{button.Text}\"", button, button.SendClicked);
                    return;
                case Image image:
                    var taps = image.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                    if (taps.Count == 0)
                    {
                        text.AppendLine($"{indent}image {Describe(image.Source)}");
                    }
                    else
                    {
                        Add(text, indent, $"image {Describe(image.Source)}", image, () => taps.ForEach(t => t.SendTapped(image)));
                    }
                    return;
                case CollectionView list when list.SelectionMode != SelectionMode.None:
                    foreach (var view in list.ItemViews)
                    {
                        Add(text, indent, "item", view, () => list.SelectedItem = view.BindingContext);
                        Describe(view, text, indent + "    ");
                    }
                    return;
            }
            foreach (var child in element.LogicalChildren)
            {
                Describe(child, text, indent);
            }
        }

        /// <summary>A file name, a URI, or for a stream image the path of the PNG file written from it.</summary>
        static string Describe(ImageSource? source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    return uri.Uri?.ToString() ?? "";
                case StreamImageSource { Stream: { } stream }:
                    using (var memory = new MemoryStream())
                    {
                        stream().CopyTo(memory);
                        var bytes = memory.ToArray();
                        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tallerex-phone")).FullName;
                        var path = Path.Combine(folder, Convert.ToHexString(SHA256.HashData(bytes))[..16].ToLowerInvariant() + ".png");
                        File.WriteAllBytes(path, bytes);
                        return path;
                    }
                default:
                    return "(none)";
            }
        }
    }
}
