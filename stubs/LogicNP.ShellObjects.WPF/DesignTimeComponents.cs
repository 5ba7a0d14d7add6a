// Stand-ins for the vendor's shell components that only the design-time add-in (part 009) names
// and no sample uses: plain, with no members. ShellLinkWPF carries the add-in's menu actions.
using System.Windows;

namespace LogicNP.ShellObjects
{
    public class SystemHookWPF : FrameworkElement { }
    public class TaskSchedulerWPF : FrameworkElement { }
    public class SingleInstanceComponentWPF : FrameworkElement { }
    public class ShellUtilsWPF : FrameworkElement { }
    public class SystemHotKeyWPF : FrameworkElement { }
    public class TaskDialogWPF : FrameworkElement { }
    public class PreviewPaneWPF : FrameworkElement { }
}

namespace LogicNP.ShellObjects.WPF
{
    public class ShellLinkWPF : LogicNP.DesignTime.DesignTimeControl<ShellLinkWPF> { }
}
