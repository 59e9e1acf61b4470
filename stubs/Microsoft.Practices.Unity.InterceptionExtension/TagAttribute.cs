// Stand-in for Unity's interception tag: marks a member with a tag that interception policies
// match on. No interception runs in this host, so the tag is only kept.
using System;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class TagAttribute : Attribute
    {
        public TagAttribute(string tag)
        {
            Tag = tag;
        }

        public string Tag { get; }
    }
}
