using System;
using System.IO;

namespace MailToPath
{
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    internal sealed class log
    {
        public static void writeLog(string LogMessage, string LogLevel)
        {
            DateTime ct = DateTime.Now;
            try
            {
                File.AppendAllText(My.MyProject.Application.Info.DirectoryPath + "\\log\\" + ct.ToString("yyyyMMdd") + ".log", ct.ToString("yyyy-MM-dd HH:mm:ss") + " " + LogLevel + " " + LogMessage + Environment.NewLine);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToString());
            }
        }
    }
}
