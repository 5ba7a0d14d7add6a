using System.Windows;

namespace Basic
{
    public partial class App : System.Windows.Application
    {
    }
}
