// Stand-in for Xamarin.Forms XAML (public API): XamlCompilation, LoadFromXaml, XamlParseException, markup extension interfaces and the built-in extensions.
using System;
using System.Xml;

namespace Xamarin.Forms.Xaml
{
    [Flags] public enum XamlCompilationOptions { Skip = 1 << 0, Compile = 1 << 1 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { XamlCompilationOptions = xamlCompilationOptions; }
        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        public XamlFilePathAttribute([System.Runtime.CompilerServices.CallerFilePath] string filePath = "") { FilePath = filePath; }
        public string FilePath { get; }
    }

    public static class Extensions
    {
        /// <summary>Loads the XAML embedded for <paramref name="callingType"/> (matched by x:Class) into <paramref name="view"/>.</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            var xaml = XamlResources.Find(callingType) ?? throw new XamlParseException($"No embedded XAML resource with x:Class=\"{callingType.FullName}\" in {callingType.Assembly.GetName().Name}");
            XamlLoader.Load(view, xaml, callingType.Assembly);
            return view;
        }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message) { }
        public XamlParseException(string message, IXmlLineInfo xmlInfo, Exception innerException = null)
            : base(xmlInfo != null && xmlInfo.HasLineInfo() ? $"Position {xmlInfo.LineNumber}:{xmlInfo.LinePosition}. {message}" : message, innerException) { XmlInfo = xmlInfo; }
        public IXmlLineInfo XmlInfo { get; }
    }

    public interface IMarkupExtension { object ProvideValue(IServiceProvider serviceProvider); }
    public interface IMarkupExtension<out T> : IMarkupExtension { new T ProvideValue(IServiceProvider serviceProvider); }
    public interface IProvideValueTarget { object TargetObject { get; } object TargetProperty { get; } }
    public interface IRootObjectProvider { object RootObject { get; } }
    public interface IXamlTypeResolver { Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null); bool TryResolve(string qualifiedTypeName, out Type type); }
    public interface IReferenceProvider { object FindByName(string name); }

    [ContentProperty(nameof(Key))]
    public sealed class StaticResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var sp = (XamlServiceProvider)serviceProvider;
            if (Key == null) throw new XamlParseException("you must specify a key in {StaticResource}", sp.LineInfo);
            return sp.Context.TryFindResource(Key, out var v) ? v : throw new XamlParseException($"StaticResource not found for key {Key}", sp.LineInfo);
        }
    }

    /// <summary>Resolved once at load time (falls back to Element.SetDynamicResource when the key is not found yet).</summary>
    [ContentProperty(nameof(Key))]
    public sealed class DynamicResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var sp = (XamlServiceProvider)serviceProvider;
            if (sp.Context.TryFindResource(Key, out var v)) return v;
            return new DynamicResourceReference(Key);
        }
    }

    [ContentProperty(nameof(Path))]
    public sealed class BindingExtension : IMarkupExtension<BindingBase>
    {
        public string Path { get; set; } = Binding.SelfPath;
        public BindingMode Mode { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public string StringFormat { get; set; }
        public object Source { get; set; }
        public string UpdateSourceEventName { get; set; }
        public object TargetNullValue { get; set; }
        public object FallbackValue { get; set; }
        public BindingBase ProvideValue(IServiceProvider serviceProvider)
            => new Binding(Path, Mode, Converter, ConverterParameter, StringFormat, Source) { UpdateSourceEventName = UpdateSourceEventName, TargetNullValue = TargetNullValue, FallbackValue = FallbackValue };
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    [ContentProperty(nameof(Member))]
    public sealed class StaticExtension : IMarkupExtension
    {
        public string Member { get; set; }
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var sp = (XamlServiceProvider)serviceProvider;
            int dot = Member?.LastIndexOf('.') ?? -1;
            if (dot < 0) throw new XamlParseException("Syntax for x:Static is [Member=][prefix:]typeName.staticMemberName", sp.LineInfo);
            var type = sp.Resolve(Member.Substring(0, dot));
            var name = Member.Substring(dot + 1);
            const System.Reflection.BindingFlags f = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy;
            var fi = type.GetField(name, f);
            if (fi != null) return fi.GetValue(null);
            var pi = type.GetProperty(name, f);
            if (pi != null) return pi.GetValue(null);
            throw new XamlParseException($"No static member found for {Member}", sp.LineInfo);
        }
    }

    [ContentProperty(nameof(TypeName))]
    public sealed class TypeExtension : IMarkupExtension<Type>
    {
        public string TypeName { get; set; }
        public Type ProvideValue(IServiceProvider serviceProvider) => ((XamlServiceProvider)serviceProvider).Resolve(TypeName);
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    public sealed class NullExtension : IMarkupExtension
    {
        public object ProvideValue(IServiceProvider serviceProvider) => null;
    }

    [ContentProperty(nameof(Name))]
    public sealed class ReferenceExtension : IMarkupExtension
    {
        public string Name { get; set; }
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var sp = (XamlServiceProvider)serviceProvider;
            return sp.Context.Scope.FindByName(Name) ?? throw new XamlParseException($"Can not find the object referenced by `{Name}`", sp.LineInfo);
        }
    }
}

namespace Xamarin.Forms.Xaml.Diagnostics
{
    /// <summary>Only here so `using Xamarin.Forms.Xaml.Diagnostics;` compiles.</summary>
    public static class VisualDiagnostics { }
}
