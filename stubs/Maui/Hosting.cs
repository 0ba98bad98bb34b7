// Stand-in for MAUI's hosting, MAUI's Android base classes and the few Android types that Platforms/Android
// names (no MAUI workload nor Android here), and for the UI thread of the phone.
using Android.OS;
using Android.Runtime;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui.Hosting
{
    public interface IFontCollection
    {
        IFontCollection AddFont(string filename, string? alias = null);
    }

    public sealed class MauiAppBuilder
    {
        internal Type? ApplicationType { get; set; }
        /// <summary>The fonts by alias: they only style, so nothing reads them.</summary>
        internal Dictionary<string, string> Fonts { get; } = new();

        public MauiApp Build() => new MauiApp(ApplicationType ?? throw new InvalidOperationException("UseMauiApp<TApp>() was not called"));
    }

    public sealed class MauiApp
    {
        internal MauiApp(Type applicationType)
        {
            ApplicationType = applicationType;
        }

        internal Type ApplicationType { get; }

        public static MauiAppBuilder CreateBuilder() => new();
    }

    public static class FontsMauiAppBuilderExtensions
    {
        public static MauiAppBuilder ConfigureFonts(this MauiAppBuilder builder, Action<IFontCollection> configureDelegate)
        {
            configureDelegate(new FontCollection(builder.Fonts));
            return builder;
        }

        sealed class FontCollection : IFontCollection
        {
            readonly Dictionary<string, string> _fonts;

            public FontCollection(Dictionary<string, string> fonts)
            {
                _fonts = fonts;
            }

            public IFontCollection AddFont(string filename, string? alias = null)
            {
                _fonts[alias ?? Path.GetFileNameWithoutExtension(filename)] = filename;
                return this;
            }
        }
    }
}

namespace Microsoft.Maui.Controls.Hosting
{
    public static class AppHostBuilderExtensions
    {
        public static MauiAppBuilder UseMauiApp<TApp>(this MauiAppBuilder builder) where TApp : Application
        {
            builder.ApplicationType = typeof(TApp);
            return builder;
        }
    }
}

namespace Microsoft.Maui
{
    /// <summary>Android's application object: OnCreate builds the MauiApp and makes the Application it names.</summary>
    public abstract class MauiApplication
    {
        protected MauiApplication(IntPtr handle, JniHandleOwnership ownership)
        {
            Current = this;
        }

        public static MauiApplication? Current { get; private set; }

        public Application? Application { get; private set; }

        protected abstract MauiApp CreateMauiApp();

        public virtual void OnCreate()
        {
            var app = CreateMauiApp();
            Application = (Application)Activator.CreateInstance(app.ApplicationType)!;
        }
    }

    /// <summary>The activity Android starts: its OnCreate makes the window of the application.</summary>
    public class MauiAppCompatActivity
    {
        protected virtual void OnCreate(Bundle? savedInstanceState)
        {
            MauiApplication.Current!.Application!.CreateWindow();
        }

        internal void Create() => OnCreate(null);
    }
}

namespace Microsoft.Maui.Dispatching
{
    /// <summary>
    /// The UI thread: a single-thread SynchronizationContext on the thread that runs it. It counts the
    /// operations that async void methods start, so that it can run until nothing is queued or outstanding.
    /// </summary>
    public sealed class UiThread : SynchronizationContext
    {
        readonly System.Collections.Concurrent.BlockingCollection<(SendOrPostCallback callback, object? state)> _queue = new();
        int _outstanding;

        public override void Post(SendOrPostCallback d, object? state) => _queue.Add((d, state));

        public override SynchronizationContext CreateCopy() => this;

        public override void OperationStarted() => Interlocked.Increment(ref _outstanding);

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref _outstanding);
            _queue.Add((_ => { }, null));
        }

        /// <summary>Makes this the current thread's context, runs the action, then runs until idle.</summary>
        public void Run(Action action)
        {
            SetSynchronizationContext(this);
            action();
            RunUntilIdle();
        }

        public void RunUntilIdle()
        {
            while (true)
            {
                if (!_queue.TryTake(out var item))
                {
                    if (Volatile.Read(ref _outstanding) == 0)
                    {
                        return;
                    }
                    item = _queue.Take();
                }
                item.callback(item.state);
            }
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string? Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple,
        SingleTop,
        SingleTask,
        SingleInstance
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        Density = 0x1000
    }
}

namespace Android.OS
{
    /// <summary>The state Android hands an activity's OnCreate; the stand-in phone hands none.</summary>
    public sealed class Bundle
    {
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer,
        TransferLocalRef,
        TransferGlobalRef
    }
}

namespace _Microsoft.Android.Resource.Designer
{
    public class ResourceConstant
    {
    }
}
