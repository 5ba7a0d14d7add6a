/*
 * Attaches DesignTimeContextMenuProvider to ShComboBoxWPF as a designer feature, so its menu
 * appears when that control is selected.
 */
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;

using LogicNP.ShComboBoxControl.WPF;

namespace LogicNP.ShComboBoxControl.WPF.VisualStudio.Design
{
    // This class registers metadata (DesignAttributes) for a control
    internal class Metadata : IRegisterMetadata
    {
        public void Register()
        {
            AttributeTableBuilder builder = new AttributeTableBuilder();

            builder.AddCustomAttributes(typeof(ShComboBoxWPF),
                new FeatureAttribute(typeof(DesignTimeContextMenuProvider)));

            // The built table takes effect only after it is added to the MetadataStore.
            MetadataStore.AddAttributeTable(builder.CreateTable());
        }
    }
}
