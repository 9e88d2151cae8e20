/*
 * Settings shared by every game and by the launcher. Idioma defaults to the member name
 * "Português", not its pt-BR description. ModoDebug, Versao and Patch raise PropertyChanged and
 * the others do not. GameViewModel matches Patch by name and writes the selected patch's version
 * to Versao.
 */
using System.ComponentModel;

namespace Launcher.Share.ViewModels
{
    public class SettingsViewModel : INotifyPropertyChanged
    {
        public string Diretorio { get; set; }
        public string CodigoBeta { get; set; }
        public string Idioma { get; set; } = nameof(Launcher.Share.Linguagem.Português);

        private bool modoDebug;
        public bool ModoDebug
        {
            get { return modoDebug; }
            set
            {
                modoDebug = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ModoDebug)));
            }
        }
        private string versao;
        public string Versao
        {
            get { return versao; }
            set
            {
                versao = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Versao)));
            }
        }

        private string patch;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Patch
        {
            get { return patch; }
            set
            {
                patch = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Patch)));
            }
        }
    }
}
