namespace Launcher.Core.Resources {
    
    
    /// <summary>
    ///   Uma classe de recurso com tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Language() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Launcher.Core.Resources.Language", typeof(Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo de alta segurança.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string adicionado {
            get {
                return ResourceManager.GetString("adicionado", resourceCulture);
            }
        }
        
        public static string adicionar {
            get {
                return ResourceManager.GetString("adicionar", resourceCulture);
            }
        }
        
        public static string ajuste_audio {
            get {
                return ResourceManager.GetString("ajuste_audio", resourceCulture);
            }
        }
        
        public static string ativar {
            get {
                return ResourceManager.GetString("ativar", resourceCulture);
            }
        }
        
        public static string ativar_maphack {
            get {
                return ResourceManager.GetString("ativar_maphack", resourceCulture);
            }
        }
        
        public static string atualizar {
            get {
                return ResourceManager.GetString("atualizar", resourceCulture);
            }
        }
        
        public static string avancado {
            get {
                return ResourceManager.GetString("avancado", resourceCulture);
            }
        }
        
        public static string bloquear_cursor {
            get {
                return ResourceManager.GetString("bloquear_cursor", resourceCulture);
            }
        }
        
        public static string clique_aqui {
            get {
                return ResourceManager.GetString("clique_aqui", resourceCulture);
            }
        }
        
        public static string codigo_avaliacao {
            get {
                return ResourceManager.GetString("codigo_avaliacao", resourceCulture);
            }
        }
        
        public static string codigo_avaliacao_beta {
            get {
                return ResourceManager.GetString("codigo_avaliacao_beta", resourceCulture);
            }
        }
        
        public static string codigo_avaliacao_beta_texto {
            get {
                return ResourceManager.GetString("codigo_avaliacao_beta_texto", resourceCulture);
            }
        }
        
        public static string codigo_avaliacao_texto {
            get {
                return ResourceManager.GetString("codigo_avaliacao_texto", resourceCulture);
            }
        }
        
        public static string configuracao_jogo {
            get {
                return ResourceManager.GetString("configuracao_jogo", resourceCulture);
            }
        }
        
        public static string configuracao_maphack {
            get {
                return ResourceManager.GetString("configuracao_maphack", resourceCulture);
            }
        }
        
        public static string configuracao_som {
            get {
                return ResourceManager.GetString("configuracao_som", resourceCulture);
            }
        }
        
        public static string configuracao_video {
            get {
                return ResourceManager.GetString("configuracao_video", resourceCulture);
            }
        }
        
        public static string deletar_jogo {
            get {
                return ResourceManager.GetString("deletar_jogo", resourceCulture);
            }
        }
        
        public static string deletar_jogo_erro {
            get {
                return ResourceManager.GetString("deletar_jogo_erro", resourceCulture);
            }
        }
        
        public static string deletar_jogo_mensagem {
            get {
                return ResourceManager.GetString("deletar_jogo_mensagem", resourceCulture);
            }
        }
        
        public static string descricao_diablo2 {
            get {
                return ResourceManager.GetString("descricao_diablo2", resourceCulture);
            }
        }
        
        public static string descricao_lineage2 {
            get {
                return ResourceManager.GetString("descricao_lineage2", resourceCulture);
            }
        }
        
        public static string diretorio_instalacao {
            get {
                return ResourceManager.GetString("diretorio_instalacao", resourceCulture);
            }
        }
        
        public static string editar_configuracoes {
            get {
                return ResourceManager.GetString("editar_configuracoes", resourceCulture);
            }
        }
        
        public static string editar_configuracoes_erro {
            get {
                return ResourceManager.GetString("editar_configuracoes_erro", resourceCulture);
            }
        }
        
        public static string editar_configuracoes_vazia {
            get {
                return ResourceManager.GetString("editar_configuracoes_vazia", resourceCulture);
            }
        }
        
        public static string erro_dep {
            get {
                return ResourceManager.GetString("erro_dep", resourceCulture);
            }
        }
        
        public static string erro_dep_mensagem {
            get {
                return ResourceManager.GetString("erro_dep_mensagem", resourceCulture);
            }
        }
        
        public static string extrair_logs {
            get {
                return ResourceManager.GetString("extrair_logs", resourceCulture);
            }
        }
        
        public static string foruns {
            get {
                return ResourceManager.GetString("foruns", resourceCulture);
            }
        }
        
        public static string idioma {
            get {
                return ResourceManager.GetString("idioma", resourceCulture);
            }
        }
        
        public static string instalando {
            get {
                return ResourceManager.GetString("instalando", resourceCulture);
            }
        }
        
        public static string instalar {
            get {
                return ResourceManager.GetString("instalar", resourceCulture);
            }
        }
        
        public static string item_shop {
            get {
                return ResourceManager.GetString("item_shop", resourceCulture);
            }
        }
        
        public static string jogar {
            get {
                return ResourceManager.GetString("jogar", resourceCulture);
            }
        }
        
        public static string jogo_favorito {
            get {
                return ResourceManager.GetString("jogo_favorito", resourceCulture);
            }
        }
        
        public static string manual_maphack {
            get {
                return ResourceManager.GetString("manual_maphack", resourceCulture);
            }
        }
        
        public static string melhores_graficos {
            get {
                return ResourceManager.GetString("melhores_graficos", resourceCulture);
            }
        }
        
        public static string modo_compatibilidade_win_xp {
            get {
                return ResourceManager.GetString("modo_compatibilidade_win_xp", resourceCulture);
            }
        }
        
        public static string modo_debug {
            get {
                return ResourceManager.GetString("modo_debug", resourceCulture);
            }
        }
        
        public static string modo_exibicao {
            get {
                return ResourceManager.GetString("modo_exibicao", resourceCulture);
            }
        }
        
        public static string modo_janela {
            get {
                return ResourceManager.GetString("modo_janela", resourceCulture);
            }
        }
        
        public static string modo_tela_cheia {
            get {
                return ResourceManager.GetString("modo_tela_cheia", resourceCulture);
            }
        }
        
        public static string notas_patch {
            get {
                return ResourceManager.GetString("notas_patch", resourceCulture);
            }
        }
        
        public static string novo {
            get {
                return ResourceManager.GetString("novo", resourceCulture);
            }
        }
        
        public static string observacao_audio {
            get {
                return ResourceManager.GetString("observacao_audio", resourceCulture);
            }
        }
        
        public static string observacao_maphack {
            get {
                return ResourceManager.GetString("observacao_maphack", resourceCulture);
            }
        }
        
        public static string opcoes {
            get {
                return ResourceManager.GetString("opcoes", resourceCulture);
            }
        }
        
        public static string personalizado {
            get {
                return ResourceManager.GetString("personalizado", resourceCulture);
            }
        }
        
        public static string personalizado_texto {
            get {
                return ResourceManager.GetString("personalizado_texto", resourceCulture);
            }
        }
        
        public static string registrar_conta {
            get {
                return ResourceManager.GetString("registrar_conta", resourceCulture);
            }
        }
        
        public static string remover {
            get {
                return ResourceManager.GetString("remover", resourceCulture);
            }
        }
        
        public static string salvar {
            get {
                return ResourceManager.GetString("salvar", resourceCulture);
            }
        }
        
        public static string simples {
            get {
                return ResourceManager.GetString("simples", resourceCulture);
            }
        }
        
        public static string site {
            get {
                return ResourceManager.GetString("site", resourceCulture);
            }
        }
        
        public static string versao {
            get {
                return ResourceManager.GetString("versao", resourceCulture);
            }
        }
        
        public static string voltar {
            get {
                return ResourceManager.GetString("voltar", resourceCulture);
            }
        }
    }
}
