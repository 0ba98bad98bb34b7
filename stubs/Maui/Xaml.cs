// Stand-in for MAUI Controls' XAML loader (MAUI Controls is not served here): builds the object tree of a
// .xaml file embedded in the app, with its markup extensions, bindings, resources and event handlers.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace Microsoft.Maui.Controls
{
    /// <summary>Turns XAML text and bound values into the type of the property they are written to.</summary>
    static class ValueConverter
    {
        public static bool TryConvert(string text, Type type, out object? value)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                value = Convert(text, type);
                return true;
            }
            catch (Exception e) when (e is FormatException or NotSupportedException or ArgumentException or OverflowException)
            {
                value = null;
                return false;
            }
        }

        public static object? Convert(string text, Type type)
        {
            var inv = CultureInfo.InvariantCulture;
            if (type == typeof(string) || type == typeof(object))
            {
                return text;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }
            if (type == typeof(ImageSource))
            {
                return (ImageSource)text;
            }
            if (type == typeof(Uri))
            {
                return new Uri(text, UriKind.RelativeOrAbsolute);
            }
            if (type == typeof(Thickness))
            {
                var n = text.Split(',').Select(p => double.Parse(p, inv)).ToArray();
                return n.Length switch
                {
                    1 => new Thickness(n[0], n[0], n[0], n[0]),
                    2 => new Thickness(n[0], n[1], n[0], n[1]),
                    4 => new Thickness(n[0], n[1], n[2], n[3]),
                    _ => throw new FormatException(text),
                };
            }
            if (type == typeof(RowDefinitionCollection))
            {
                var rows = new RowDefinitionCollection();
                rows.AddRange(text.Split(',').Select(p => new RowDefinition { Height = GridLengths.Parse(p) }));
                return rows;
            }
            if (type == typeof(ColumnDefinitionCollection))
            {
                var columns = new ColumnDefinitionCollection();
                columns.AddRange(text.Split(',').Select(p => new ColumnDefinition { Width = GridLengths.Parse(p) }));
                return columns;
            }
            if (type == typeof(Color))
            {
                return Color.Parse(text);
            }
            if (type == typeof(GridLength))
            {
                return GridLengths.Parse(text);
            }
            if (type.IsPrimitive)
            {
                return System.Convert.ChangeType(text, type, inv);
            }
            // This stub converts only the types listed above. Any other type throws here,
            // including those that MAUI converts through a TypeConverter on the type or property.
            throw new NotSupportedException(type.Name);
        }

        public static void SetProperty(object target, PropertyInfo property, object? value)
        {
            var type = property.PropertyType;
            if (value != null && !type.IsInstanceOfType(value))
            {
                value = type == typeof(string) ? value.ToString()
                    : value is string s ? Convert(s, type)
                    : System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
            }
            property.SetValue(target, value);
        }
    }
}

namespace Microsoft.Maui.Controls.Xaml
{
    public sealed class XamlParseException : Exception
    {
        /// <summary>
        /// This stub keeps only the message. MAUI's XamlParseException also carries the XML line
        /// position (XmlInfo) of the faulty node.
        /// </summary>
        public XamlParseException(string message)
            : base(message)
        {
        }
    }

    public static class Extensions
    {
        /// <summary>Loads the XAML embedded in the view's assembly under that path into the view.</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, string resourcePath) where TXaml : notnull
        {
            // This stub reads the string as the name of a manifest resource in the view's assembly
            // and loads that. MAUI's LoadFromXaml(string) takes the XAML markup itself.
            new XamlLoader(view.GetType().Assembly, resourcePath, view).Load();
            return view;
        }
    }

    sealed class XamlLoader
    {
        const string MauiNs = "http://schemas.microsoft.com/dotnet/2021/maui";
        const string XNs = "http://schemas.microsoft.com/winfx/2009/xaml";

        readonly Assembly _assembly;
        readonly string _path;
        readonly object _root;
        readonly Dictionary<string, object> _names = new();

        public XamlLoader(Assembly assembly, string path, object root)
        {
            _assembly = assembly;
            _path = path;
            _root = root;
        }

        public void Load()
        {
            using var stream = _assembly.GetManifestResourceStream(_path)
                ?? throw new XamlParseException($"No XAML resource '{_path}'");
            var element = XDocument.Load(stream).Root!;
            Fill(_root, element, new List<object>(), inTemplate: false);
            if (_root is Element e)
            {
                e.NameScope = _names;
            }
        }

        Type ResolveType(XName name)
        {
            var ns = name.NamespaceName;
            var fullName = ns == MauiNs
                ? "Microsoft.Maui.Controls." + name.LocalName
                : ns.Substring(ns.IndexOf(':') + 1).Split(';')[0] + "." + name.LocalName;
            // This stub drops the assembly= part of a clr-namespace xmlns and searches only the
            // app's assembly and the Controls assembly. MAUI resolves the type in the assembly
            // that the xmlns names.
            return _assembly.GetType(fullName) ?? typeof(Element).Assembly.GetType(fullName)
                ?? (ns == MauiNs ? typeof(Color).Assembly.GetType("Microsoft.Maui.Graphics." + name.LocalName) : null)
                ?? throw new XamlParseException($"Type {name.LocalName} not found in xmlns {ns} ({_path})");
        }

        Type ResolveType(XElement context, string prefixed)
        {
            var parts = prefixed.Split(':');
            var ns = parts.Length == 2 ? context.GetNamespaceOfPrefix(parts[0]) : context.GetDefaultNamespace();
            return ResolveType((ns ?? throw new XamlParseException($"Undeclared prefix in {prefixed} ({_path})")) + parts[^1]);
        }

        object Create(XElement element, List<object> ancestors, bool inTemplate)
        {
            var type = ResolveType(element.Name);
            if (type == typeof(DataTemplate))
            {
                var content = element.Elements().Single();
                var snapshot = ancestors.ToList();
                return new DataTemplate(() => Create(content, snapshot, inTemplate: true));
            }
            if (!element.HasElements && element.Value.Trim().Length > 0)
            {
                return ValueConverter.Convert(element.Value.Trim(), type)!;
            }
            var instance = Activator.CreateInstance(type)!;
            Fill(instance, element, ancestors, inTemplate);
            return instance;
        }

        void Fill(object target, XElement element, List<object> ancestors, bool inTemplate)
        {
            ancestors = ancestors.Append(target).ToList();
            var type = target.GetType();
            foreach (var attribute in element.Attributes())
            {
                var name = attribute.Name;
                if (attribute.IsNamespaceDeclaration)
                {
                    continue;
                }
                if (name.NamespaceName == XNs)
                {
                    // In this stub, x:Name inside a DataTemplate is simply skipped. MAUI gives
                    // each created template its own name scope, where such names are registered.
                    if (name.LocalName == "Name" && !inTemplate)
                    {
                        _names[attribute.Value] = target;
                    }
                    continue;
                }
                if (name.LocalName == "Source" && target is ResourceDictionary dictionary)
                {
                    var folder = _path.Contains('/') ? _path.Substring(0, _path.LastIndexOf('/') + 1) : "";
                    new XamlLoader(_assembly, Path.GetFullPath("/" + folder + attribute.Value).TrimStart('/'), dictionary).Load();
                    continue;
                }
                SetMember(target, element, name.LocalName, attribute.Value, ancestors);
            }
            foreach (var child in element.Elements())
            {
                var local = child.Name.LocalName;
                int dot = local.IndexOf('.');
                if (dot > 0)
                {
                    var values = child.Elements().Select(c => Create(c, ancestors, inTemplate)).ToList();
                    var owner = local.Substring(0, dot);
                    var member = local.Substring(dot + 1);
                    var property = type.GetProperty(member);
                    if (property != null && ResolveType(child.Name.Namespace + owner).IsAssignableFrom(type))
                    {
                        AddOrSet(target, property, values);
                    }
                    else
                    {
                        SetAttached(target, child.Name.Namespace + owner, member, values.Single());
                    }
                    continue;
                }
                var value = Create(child, ancestors, inTemplate);
                if (target is ResourceDictionary resources)
                {
                    var key = (string?)child.Attribute(XName.Get("Key", XNs)) ?? (value as Style)?.TargetType
                        ?? throw new XamlParseException($"Resource without x:Key ({_path})");
                    resources[key] = value;
                    continue;
                }
                var content = type.GetCustomAttribute<ContentPropertyAttribute>()
                    ?? throw new XamlParseException($"{type.Name} takes no content ({_path})");
                AddOrSet(target, type.GetProperty(content.Name)!, new List<object> { value });
            }
        }

        static void AddOrSet(object target, PropertyInfo property, List<object> values)
        {
            if (property.CanWrite && values.Count == 1 && property.PropertyType.IsInstanceOfType(values[0]))
            {
                property.SetValue(target, values[0]);
                return;
            }
            var list = (IList)property.GetValue(target)!;
            foreach (var value in values)
            {
                list.Add(value);
            }
        }

        void SetMember(object target, XElement element, string name, string text, List<object> ancestors)
        {
            var type = target.GetType();
            int dot = name.IndexOf('.');
            if (dot > 0)
            {
                var owner = element.GetDefaultNamespace() + name.Substring(0, dot);
                SetAttached(target, owner, name.Substring(dot + 1), Evaluate(element, text, ancestors));
                return;
            }
            var eventInfo = type.GetEvent(name);
            if (eventInfo != null)
            {
                BindEvent(target, eventInfo, text);
                return;
            }
            var property = type.GetProperty(name);
            var value = Evaluate(element, text, ancestors);
            if (value is Missing)
            {
                return;
            }
            if (value is Binding binding)
            {
                Action<object?> setter = property != null && property.CanWrite
                    ? v => ValueConverter.SetProperty(target, property, v)
                    : v => ((BindableObject)target).Styling[name] = v;
                ((BindableObject)target).AddBinding(binding, type.Name + "." + name, setter);
                return;
            }
            if (property != null && property.CanWrite)
            {
                if (value is not string s)
                {
                    property.SetValue(target, value);
                    return;
                }
                if (ValueConverter.TryConvert(s, property.PropertyType, out var converted))
                {
                    property.SetValue(target, converted);
                    return;
                }
            }
            if (target is BindableObject bindable)
            {
                bindable.Styling[name] = value;
            }
        }

        /// <summary>Owner.Member: a static SetMember on the owner where it has one; else only styling.</summary>
        void SetAttached(object target, XName owner, string member, object? value)
        {
            var ownerType = owner.NamespaceName == MauiNs ? typeof(Element).Assembly.GetType("Microsoft.Maui.Controls." + owner.LocalName) : ResolveType(owner);
            var setter = ownerType?.GetMethod("Set" + member, BindingFlags.Public | BindingFlags.Static);
            var bindable = (BindableObject)target;
            Action<object?> set = setter == null
                ? v => bindable.Styling[owner.LocalName + "." + member] = v
                : v => setter.Invoke(null, new[] { target, v is string s ? ValueConverter.Convert(s, setter.GetParameters()[1].ParameterType) : v });
            if (value is Binding binding)
            {
                bindable.AddBinding(binding, owner.LocalName + "." + member, set);
            }
            else if (value is not Missing)
            {
                set(value);
            }
        }

        /// <summary>The first method of that name on the x:Class, in declaration order, whose signature fits the event.</summary>
        void BindEvent(object target, EventInfo eventInfo, string methodName)
        {
            var argsType = eventInfo.EventHandlerType!.GetMethod("Invoke")!.GetParameters()[1].ParameterType;
            var method = _root.GetType()
                .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == methodName && m.ReturnType == typeof(void)
                    && m.GetParameters() is { Length: 2 } p
                    && p[0].ParameterType == typeof(object) && p[1].ParameterType.IsAssignableFrom(argsType))
                ?? throw new XamlParseException($"No method {methodName} with correct signature found on type {_root.GetType()} ({_path})");
            eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, _root, method));
        }

        sealed class Missing
        {
            public static readonly Missing Value = new();
        }

        /// <summary>A plain string, or the value of a markup extension: {Binding}, {StaticResource}, {DynamicResource}, {x:Type}, {RelativeSource}, {DataTemplate}.</summary>
        object? Evaluate(XElement element, string text, List<object> ancestors)
        {
            if (!text.StartsWith('{') || text.StartsWith("{}"))
            {
                return text.StartsWith("{}") ? text.Substring(2) : text;
            }
            var inner = text.Trim().Substring(1, text.Trim().Length - 2).Trim();
            int space = inner.IndexOfAny(new[] { ' ', ',' });
            var extension = space < 0 ? inner : inner.Substring(0, space);
            var (positional, named) = SplitArguments(space < 0 ? "" : inner.Substring(space + 1));
            switch (extension)
            {
                case "Binding":
                    if (named.TryGetValue("Converter", out var converter))
                    {
                        Evaluate(element, converter, ancestors);
                        // MAUI applies a Binding's Converter to the bound value. Here, any
                        // Converter argument ends in a XamlParseException once its own value has
                        // been evaluated.
                        throw new XamlParseException($"Binding converters are not part of the stand-in ({_path})");
                    }
                    return new Binding
                    {
                        Path = positional ?? (named.TryGetValue("Path", out var path) ? path : "."),
                        StringFormat = named.TryGetValue("StringFormat", out var format) ? format : null,
                        Source = named.TryGetValue("Source", out var source) ? Evaluate(element, source, ancestors) : null,
                    };
                case "StaticResource":
                    return FindResource(positional!, ancestors, out var resource)
                        ? resource
                        : throw new XamlParseException($"StaticResource not found for key {positional} ({_path})");
                case "DynamicResource":
                    // This stub looks the key up once: if it is not found, the property is left
                    // unset, and later changes to the dictionary never reach it. MAUI keeps a
                    // DynamicResource linked and updates the property when the resource is added
                    // or replaced.
                    return FindResource(positional!, ancestors, out var dynamicResource) ? dynamicResource : Missing.Value;
                case "x:Type":
                    return ResolveType(element, positional ?? named["TypeName"]);
                case "RelativeSource":
                    return new RelativeSource { AncestorType = (Type?)Evaluate(element, named["AncestorType"], ancestors) };
                case "DataTemplate":
                    return new DataTemplate(ResolveType(element, positional!));
                default:
                    // Markup extensions beyond the cases above, such as x:Static, OnPlatform,
                    // TemplateBinding or custom IMarkupExtension classes, which MAUI evaluates,
                    // all throw here.
                    throw new XamlParseException($"Unknown markup extension {extension} ({_path})");
            }
        }

        static bool FindResource(string key, List<object> ancestors, out object? value)
        {
            foreach (var ancestor in Enumerable.Reverse(ancestors))
            {
                var dictionary = ancestor as ResourceDictionary ?? (ancestor as VisualElement)?.Resources ?? (ancestor as Application)?.Resources;
                if (dictionary != null && dictionary.TryFind(key, out value))
                {
                    return true;
                }
            }
            value = null;
            return Application.Current != null && Application.Current.Resources.TryFind(key, out value);
        }

        /// <summary>Splits "a, K=V, K2='x, y', K3={E ...}" at the commas outside quotes and braces.</summary>
        static (string? positional, Dictionary<string, string> named) SplitArguments(string text)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\'' && depth == 0)
                {
                    quoted = !quoted;
                }
                else if (!quoted && c == '{')
                {
                    depth++;
                }
                else if (!quoted && c == '}')
                {
                    depth--;
                }
                else if (!quoted && depth == 0 && c == ',')
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(text.Substring(start));
            string? positional = null;
            var named = new Dictionary<string, string>();
            foreach (var part in parts.Select(p => p.Trim()).Where(p => p.Length > 0))
            {
                int eq = part.IndexOf('=');
                int brace = part.IndexOf('{');
                int quote = part.IndexOf('\'');
                if (eq > 0 && (brace < 0 || eq < brace) && (quote < 0 || eq < quote))
                {
                    named[part.Substring(0, eq).Trim()] = Unquote(part.Substring(eq + 1).Trim());
                }
                else
                {
                    positional = Unquote(part);
                }
            }
            return (positional, named);
        }

        static string Unquote(string s) => s.Length >= 2 && s[0] == '\'' && s[^1] == '\'' ? s.Substring(1, s.Length - 2) : s;
    }
}
