using System.Windows;

namespace AccountApplication
{
    public partial class App : Application
    {
    }
}
