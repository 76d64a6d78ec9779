#pragma warning disable 1591

namespace MailToPath.My {
    
    
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    internal sealed class MyProject {
        
        private static readonly MyComputer m_Computer = new MyComputer();
        
        private static readonly MyApplication m_Application = new MyApplication();
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Computer")]
        internal static MyComputer Computer {
            get {
                return m_Computer;
            }
        }
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Application")]
        internal static MyApplication Application {
            get {
                return m_Application;
            }
        }
    }
}

#pragma warning restore 1591
