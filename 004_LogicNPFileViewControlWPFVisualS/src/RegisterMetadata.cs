/*
 * Registers the context menu with the designer by attaching a FeatureAttribute naming
 * DesignTimeContextMenuProvider to FileViewWPF. A fresh attribute table is built on every read.
 */
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;

namespace LogicNP.FileViewControl.WPF.VisualStudio.Design
{
	internal class RegisterMetadata : IProvideAttributeTable
	{
		public AttributeTable AttributeTable
		{
			get
			{
				AttributeTableBuilder builder = new AttributeTableBuilder();
				builder.AddCustomAttributes(typeof(FileViewWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
                return builder.CreateTable();
			}
		}
	}
}
