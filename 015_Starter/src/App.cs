using System.Windows;

namespace Starter {
    public partial class App : System.Windows.Application {
    }
}
