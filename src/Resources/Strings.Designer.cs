namespace AccountApplication.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AccountApplication.Resources.Strings", typeof(Strings).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ApplicationCompleteWizardView_Button_Finish {
            get {
                return ResourceManager.GetString("ApplicationCompleteWizardView_Button_Finish", resourceCulture);
            }
        }
        
        public static string ApplicationWizardView_Button_Finish {
            get {
                return ResourceManager.GetString("ApplicationWizardView_Button_Finish", resourceCulture);
            }
        }
        
        public static string ApplicationWizardView_Button_MoveNext {
            get {
                return ResourceManager.GetString("ApplicationWizardView_Button_MoveNext", resourceCulture);
            }
        }
        
        public static string ApplicationWizardView_Button_MovePrevious {
            get {
                return ResourceManager.GetString("ApplicationWizardView_Button_MovePrevious", resourceCulture);
            }
        }
        
        public static string ApplicationWizardView_Button_Save {
            get {
                return ResourceManager.GetString("ApplicationWizardView_Button_Save", resourceCulture);
            }
        }
        
        public static string ApplicationWizardView_Header_Steps {
            get {
                return ResourceManager.GetString("ApplicationWizardView_Header_Steps", resourceCulture);
            }
        }
        
        public static string PageDisplayName_Welcome {
            get {
                return ResourceManager.GetString("PageDisplayName_Welcome", resourceCulture);
            }
        }
    }
}
