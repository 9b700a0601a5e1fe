namespace Qframework.BackEnd.Pipeline.Properties {
    
    
    /// <summary>
    ///   Uma classe de recurso fortemente tipado para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retorna a instância ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Qframework.BackEnd.Pipeline.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipada.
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
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Configuração não encontrada para ação {0}.
        /// </summary>
        public static string ActionConfigNotFound {
            get {
                return ResourceManager.GetString("ActionConfigNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ação especificada não existe no serviço..
        /// </summary>
        public static string ActionNotFound {
            get {
                return ResourceManager.GetString("ActionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a A configuração {0} {1} é inválida. Verifique na documentação o formato de configuração para o que está sendo inicializado com esta configuração.
        /// </summary>
        public static string BadConfigSignature {
            get {
                return ResourceManager.GetString("BadConfigSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O manipulador {0} foi definido com um modo de ativação errado. Os handlers devem ser AFTER, BEFORE, BEFORE_AND_AFTER ou STATEFULL, e fazer designação dos seus  campos de nome exatamente da maneira apresentada no modificador.
        /// </summary>
        public static string BadHandlerActivationMode {
            get {
                return ResourceManager.GetString("BadHandlerActivationMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O manipulador {0}, do tipo {1}, não é um manipulador válido. Esta classe deve ser derivada de uma das interfaces apropriadas de manipuladores (BEFORE, AFTER, BEFORE/AFTER ou STATEFULL).
        /// </summary>
        public static string BadHandlerType {
            get {
                return ResourceManager.GetString("BadHandlerType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a o manipulador {0} nao implementa a interface corretapara a etapa de pipeline onde é definido; leia a documentação para mais informações..
        /// </summary>
        public static string BadInterfaceHandler {
            get {
                return ResourceManager.GetString("BadInterfaceHandler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ocorreu algum problema no pipeline (/qframework/ service-actions/pipeline). Leia mais na documentação..
        /// </summary>
        public static string BadPipelineConfigured {
            get {
                return ResourceManager.GetString("BadPipelineConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O cache de itens cacheáveis não foi inicializado..
        /// </summary>
        public static string CacheableItemNotInitialized {
            get {
                return ResourceManager.GetString("CacheableItemNotInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Configuração não contém entradas para ações a serem executadas pelo serviço..
        /// </summary>
        public static string ConfigNoActions {
            get {
                return ResourceManager.GetString("ConfigNoActions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Configuração não encontrada..
        /// </summary>
        public static string ConfigNotFound {
            get {
                return ResourceManager.GetString("ConfigNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ocorreu um erro ao executar a ação {0}..
        /// </summary>
        public static string ErrorExecutingAction {
            get {
                return ResourceManager.GetString("ErrorExecutingAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O manipulador não foi inicializado..
        /// </summary>
        public static string NotInitialized {
            get {
                return ResourceManager.GetString("NotInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Receptores do pipeline não configurados..
        /// </summary>
        public static string ReceiversNotConfigured {
            get {
                return ResourceManager.GetString("ReceiversNotConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não foi possível criar o tipo {0}. O mesmo deve ser configurado na seção &lt;business-action&gt; da configuração do QFramework..
        /// </summary>
        public static string UnableToCreateActionTypeLB {
            get {
                return ResourceManager.GetString("UnableToCreateActionTypeLB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não foi possível inicializar o manipulador {0}. Verifique na documentação o formato de configuração para o mesmo..
        /// </summary>
        public static string UnableToInitializeHandler {
            get {
                return ResourceManager.GetString("UnableToInitializeHandler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não foi possível carregar o manipulador {0}, do tipo {1}. Verifique que o tipo esteja correto na Configuração..
        /// </summary>
        public static string UnableToLoadHandler {
            get {
                return ResourceManager.GetString("UnableToLoadHandler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não foi possível preparar um contexto de despacho da ação. Verifique nos logs os componentes da infraestrutura..
        /// </summary>
        public static string UnableToPrepareDispatchingContext {
            get {
                return ResourceManager.GetString("UnableToPrepareDispatchingContext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Manipulador {0} desconhecido..
        /// </summary>
        public static string UnExistentHandler {
            get {
                return ResourceManager.GetString("UnExistentHandler", resourceCulture);
            }
        }
            public static string ActionError {
            get {
                return ResourceManager.GetString("ActionError", resourceCulture);
            }
        }

        public static string NoActionsDefined {
            get {
                return ResourceManager.GetString("NoActionsDefined", resourceCulture);
            }
        }

        public static string CannotLoadBusinessAction {
            get {
                return ResourceManager.GetString("CannotLoadBusinessAction", resourceCulture);
            }
        }

        public static string CannotGetMethodInfo {
            get {
                return ResourceManager.GetString("CannotGetMethodInfo", resourceCulture);
            }
        }
    }
}
