namespace Ixriren.Framework.Services.Configuration.ExceptionResources {
    
    
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Configuration {
        
		private static global::System.Resources.ResourceManager resourceMan;
        
		private static global::System.Globalization.CultureInfo resourceCulture;
        
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Configuration() {
		}
        
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixriren.Framework.Services.Properties.Configuration", typeof(Configuration).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
        
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}   
		internal static string EX_INVALID_ATTRIBUTE_VALUE_CAUSE_Cause {
			get {
				return ResourceManager.GetString("EX_INVALID_ATTRIBUTE_VALUE_CAUSE_Cause", resourceCulture);
			}
		}
        
		internal static string EX_INVALID_ATTRIBUTE_VALUE_CAUSE_ToDo {
			get {
				return ResourceManager.GetString("EX_INVALID_ATTRIBUTE_VALUE_CAUSE_ToDo", resourceCulture);
			}
		}
	}
}
