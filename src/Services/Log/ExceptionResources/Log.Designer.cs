namespace Ixriren.Framework.Services.Log.ExceptionResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder.
    // Elle a été générée par un outil, via un outil comme ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Log {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Log() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixriren.Framework.Services.Properties.Log", typeof(Log).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The explicitly referenced Listener &apos;{0}&apos; does not exist in Trace.Listeners collection.
        ///
        ///Check you {0} and {1}.
        /// </summary>
        internal static string LOG_LISTENER_NOT_FOUND_Cause {
            get {
                return ResourceManager.GetString("LOG_LISTENER_NOT_FOUND_Cause", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please correct your configuration.
        /// </summary>
        internal static string LOG_LISTENER_NOT_FOUND_ToDo {
            get {
                return ResourceManager.GetString("LOG_LISTENER_NOT_FOUND_ToDo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You cannot get the &apos;{0}&apos; reserved log source by this way, please use IHostingLogService.RootSource instead.
        /// </summary>
        internal static string LOG_ROOT_RESERVED_Cause {
            get {
                return ResourceManager.GetString("LOG_ROOT_RESERVED_Cause", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You cannot use the name &apos;{0}&apos; for log source.
        /// </summary>
        internal static string LOG_ROOT_RESERVED_ToDo {
            get {
                return ResourceManager.GetString("LOG_ROOT_RESERVED_ToDo", resourceCulture);
            }
        }
    }
}
