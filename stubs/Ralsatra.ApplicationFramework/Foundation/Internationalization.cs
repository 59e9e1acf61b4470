// Stand-in for the framework's internationalization: messages made of a resource key and
// arguments, formatted on demand in the invariant culture (for logs) or the UI culture (for users).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace Ralsatra.ApplicationFramework.Internationalization
{
    /// <summary>Names one resource text: its resource manager and its name (the numeric id is not kept).</summary>
    public class MessageKey
    {
        public MessageKey(ResourceManager resourceManager, string resourceName, int id)
        {
            ResourceManager = resourceManager;
            ResourceName = resourceName;
        }

        public ResourceManager ResourceManager { get; }

        public string ResourceName { get; }

        public string GetText(CultureInfo culture)
        {
            return ResourceManager.GetString(ResourceName, culture) ?? ResourceName;
        }
    }

    public abstract class RalsatraMessageBase
    {
        /// <summary>The text in the invariant culture, for logs and technical records.</summary>
        public abstract override string ToString();

        /// <summary>The text in the current UI culture, for users.</summary>
        public abstract string ToStringUI();
    }

    public class RalsatraMessage : RalsatraMessageBase
    {
        private readonly object[] arguments;

        public RalsatraMessage(MessageKey messageKey, params object[] arguments)
        {
            MessageKey = messageKey;
            this.arguments = arguments ?? new object[0];
        }

        public MessageKey MessageKey { get; }

        public override string ToString()
        {
            return Format(CultureInfo.InvariantCulture, false);
        }

        public override string ToStringUI()
        {
            return Format(CultureInfo.CurrentUICulture, true);
        }

        private string Format(CultureInfo culture, bool forUser)
        {
            // Nested messages are rendered in the same culture as the message that holds them.
            var values = arguments.Select(a => a is RalsatraMessageBase m ? (forUser ? m.ToStringUI() : m.ToString()) : a).ToArray();
            return StringFormatter.Format(culture, MessageKey.GetText(culture), values);
        }
    }

    /// <summary>A message whose text is already fixed, such as an exception text.</summary>
    public class FixedValueRalsatraMessage : RalsatraMessageBase
    {
        private readonly string value;

        public FixedValueRalsatraMessage(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }

        public override string ToStringUI()
        {
            return value;
        }
    }

    /// <summary>Several messages shown one per line.</summary>
    public class CompositeRalsatraMessage : RalsatraMessageBase
    {
        private readonly List<RalsatraMessageBase> messages = new List<RalsatraMessageBase>();

        public void AppendMessage(RalsatraMessageBase message)
        {
            messages.Add(message);
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, messages.Select(m => m.ToString()));
        }

        public override string ToStringUI()
        {
            return string.Join(Environment.NewLine, messages.Select(m => m.ToStringUI()));
        }
    }

    public static class StringFormatter
    {
        public static string Format(IFormatProvider provider, string format, params object[] arguments)
        {
            return string.Format(provider, format, arguments);
        }
    }

    /// <summary>An enum value with its display text.</summary>
    public class EnumTranslation<T>
    {
        public EnumTranslation(RalsatraMessageBase translation)
        {
            Translation = translation;
        }

        public RalsatraMessageBase Translation { get; }
    }

    /// <summary>
    /// Translates enum values to display texts. The stand-in has no translation tables: the text
    /// is the value's name with its words separated.
    /// </summary>
    public class EnumTranslator<T>
    {
        public EnumTranslation<T> Translate(T value)
        {
            var name = value.ToString();
            var words = string.Concat(name.Select((c, i) => i > 0 && char.IsUpper(c) && !char.IsUpper(name[i - 1]) ? " " + c : c.ToString()));
            return new EnumTranslation<T>(new FixedValueRalsatraMessage(words));
        }
    }

    /// <summary>Marks whether a string parameter must hold localized text.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        public bool Required { get; }
    }
}
