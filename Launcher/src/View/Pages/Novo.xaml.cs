using System.Windows.Controls;

namespace Launcher.View.Pages
{
    /// <summary>
    /// Interação lógica para Novo.xam
    /// </summary>
    public partial class Novo : System.Windows.Controls.Page
    {
        public Novo()
        {
            InitializeComponent();
        }
    }
}
