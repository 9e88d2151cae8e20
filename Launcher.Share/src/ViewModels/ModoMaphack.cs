/*
 * Plain enums numbered from zero in declaration order, so simples and janela are the default
 * values.
 */
namespace Launcher.Share.ViewModels
{
    public enum ModoMaphack
    {
        simples,
        avancado,
        personalizado
    }

    public enum ModoExibicao
    {
        janela,
        telacheia
    }
}
