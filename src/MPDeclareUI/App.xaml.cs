using System.Windows;

namespace MPDeclareUI
{
    public partial class App : Application
    {
    }
}
