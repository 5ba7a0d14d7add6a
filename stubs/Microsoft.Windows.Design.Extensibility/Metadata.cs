// Stand-in for the metadata types of Visual Studio's WPF designer, which is not served: a table of
// design-time attributes by type, which the metadata store hands to System.ComponentModel's
// TypeDescriptor, where the designer reads them.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Microsoft.Windows.Design.Metadata
{
    public sealed class AttributeTable
    {
        internal readonly Dictionary<Type, List<Attribute>> Attributes;

        internal AttributeTable(Dictionary<Type, List<Attribute>> attributes)
        {
            Attributes = attributes;
        }
    }

    public class AttributeTableBuilder
    {
        readonly Dictionary<Type, List<Attribute>> attributes = new Dictionary<Type, List<Attribute>>();

        public void AddCustomAttributes(Type type, params Attribute[] added)
        {
            List<Attribute> list;
            if (!attributes.TryGetValue(type, out list))
                attributes[type] = list = new List<Attribute>();
            list.AddRange(added);
        }

        public AttributeTable CreateTable()
        {
            return new AttributeTable(new Dictionary<Type, List<Attribute>>(attributes));
        }
    }

    public static class MetadataStore
    {
        /// <summary>
        /// From here on, TypeDescriptor.GetAttributes(type) gives the table's attributes of each
        /// type too.
        /// </summary>
        public static void AddAttributeTable(AttributeTable table)
        {
            foreach (KeyValuePair<Type, List<Attribute>> entry in table.Attributes)
                TypeDescriptor.AddAttributes(entry.Key, entry.Value.ToArray());
        }
    }

    /// <summary>
    /// A class that the designer creates to register metadata into the store itself.
    /// </summary>
    public interface IRegisterMetadata
    {
        void Register();
    }

    /// <summary>
    /// A class that the designer creates to take its attribute table into the store.
    /// </summary>
    public interface IProvideAttributeTable
    {
        AttributeTable AttributeTable { get; }
    }
}

namespace Microsoft.Windows.Design.Features
{
    /// <summary>
    /// Names the feature provider that the designer creates for the type that carries it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FeatureAttribute : Attribute
    {
        public FeatureAttribute(Type featureProviderType)
        {
            FeatureProviderType = featureProviderType;
        }

        public Type FeatureProviderType { get; }
    }
}
