#pragma warning disable 1591

namespace MailToPath.My {
    
    
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class MySettingsProperty {
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
        internal static global::MailToPath.My.MySettings Settings {
            get {
                return global::MailToPath.My.MySettings.Default;
            }
        }
    }
}

#pragma warning restore 1591
