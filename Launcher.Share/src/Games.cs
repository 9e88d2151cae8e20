/*
 * Enums for games, languages and game status. Game descriptions serve as display names and
 * language descriptions are culture codes; @default has no description.
 */
using System.ComponentModel;

namespace Launcher.Share
{
    public enum Games
    {
        @default,
        [Description("Diablo II")]
        diablo2,
        [Description("Lineage II")]
        lineage2,
    }

    public enum Linguagem
    {
        [Description("pt-BR")]
        Português,
        [Description("en-US")]
        English,
        [Description("es-ES")]
        Spanish
    }

    public enum Status
    {
        play,
        update,
        install,
        installing
    }
}
