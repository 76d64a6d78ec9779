using System;
using System.Net.Mail;

namespace MailToPath
{
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    internal sealed class mail
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public static string sendMail(string LogMessage, string ErrorString)
        {
            string retVal = "";
            try
            {
                //MAIL CONFIGURATION
                string fromMail = My.MyProject.Computer.Name.ToString() + "-" + My.MyProject.Application.Info.AssemblyName.ToString() + "@company.example";
                string toMail = main.owneMailAddress;
                string mailSubject = My.MyProject.Application.Info.AssemblyName + ":" + ErrorString;
                string mailBody = LogMessage;

                using (MailMessage mailMessage = new MailMessage(fromMail, toMail, mailSubject, mailBody))
                using (SmtpClient smtp = new SmtpClient())
                {
                    smtp.Send(mailMessage);
                }
            }
            catch (Exception ex)
            {
                log.writeLog(ex.Message.ToString(), "[ERROR]");
            }

            return retVal;
        }
    }
}
