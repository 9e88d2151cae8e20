/*
 * Holds a code text box and makes its current text the control's DataContext, replacing it on
 * every edit.
 */
using System.Windows.Controls;

namespace Launcher.View.UC
{
    public partial class Bloqueio : UserControl
    {
        public Bloqueio()
        {
            InitializeComponent();
        }

        private void TextBoxCodigoTextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox txt) DataContext = txt.Text;
        }
    }
}
