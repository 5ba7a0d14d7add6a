/*
 * Attaches the same design-time context menu provider to sixteen component types and publishes the
 * result to the designer. Register fills an AttributeTableBuilder with a FeatureAttribute for each
 * type, turns it into a table and adds that table to MetadataStore. The menu therefore applies
 * only to the types listed here.
 */
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design;

using LogicNP.ShellObjects.WPF;

namespace LogicNP.ShellObjects.WPF.VisualStudio.Design
{
	/// <summary>
	/// Implementing IRegisterMetadata lets the WPF designer find this class and call Register.
	/// </summary>
	class Metadata : IRegisterMetadata
	{
		public void Register()
		{
			// Attributes added to the builder have no effect until the table is created and
			// stored.
			AttributeTableBuilder builder = new AttributeTableBuilder();

			// Each line ties one component type to DesignTimeContextMenuProvider. A new component
			// needs its own line here, or it gets no menu.
			builder.AddCustomAttributes(typeof(ShellAppBarWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(SystemHookWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(ShellTaskBarWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(TaskSchedulerWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(ShellNotifyIconWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(ShellProgressDialogWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(ShellFileOperationWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(SingleInstanceComponentWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(SystemIdleTimerWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(ShellUtilsWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(SystemHotKeyWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(ShellPopupNotificationWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(ShellLinkWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(UrlLinkWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(TaskDialogWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
			builder.AddCustomAttributes(typeof(PreviewPaneWPF), new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));
							
			// This step must come after every AddCustomAttributes call. Attributes added to the
			// builder after CreateTable are not in the stored table.
			MetadataStore.AddAttributeTable(builder.CreateTable());
		}
	}
}
