using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Microsoft.VisualBasic.CompilerServices;

namespace MailToPath
{
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    internal sealed class main
    {
        internal static string owneMailAddress;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        [STAThread]
        public static void Main()
        {
            //XML-CONFIG
            XNamespace XML_Root = XNamespace.Get("");
            XName XML_RootElementName = XML_Root.GetName("config");
            XName XML_ChildOutputPath = XML_Root.GetName("OutputPath");
            XName XML_ChildNotificationMail = XML_Root.GetName("NotificationMail");
            XName XML_ChildFoldername = XML_Root.GetName("MoveFolderName");
            XName XML_ChildFileType1 = XML_Root.GetName("FileType1");
            XName XML_ChildFileType2 = XML_Root.GetName("FileType2");
            //
            //XML-WHITELIST
            XName XML_ChildTrustedSenderRootElementName = XML_Root.GetName("TrustedSenders");
            XName XML_ChildSender = XML_Root.GetName("Sender");

            Console.Title = My.MyProject.Application.Info.ProductName.ToString() + " V" + My.MyProject.Application.Info.Version.ToString();

            if (Conversions.ToDouble(check.CheckEnv()) == 1)
            {
                Console.BackgroundColor = ConsoleColor.Black;
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("");
                Console.WriteLine("Error in Environment Check's");
                Console.ReadLine();
                return;
            }
            Console.WriteLine("");
            Console.WriteLine("");
            Console.BackgroundColor = ConsoleColor.Blue;
            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine("All Envivornment Checks are passed successfully!!!!");
            System.Threading.Thread.Sleep(4000);
            Console.ForegroundColor = ConsoleColor.Green;
            Console.BackgroundColor = ConsoleColor.Black;
            Console.Clear();

            XDocument xml_Doc_config;
            xml_Doc_config = XDocument.Load(My.MyProject.Application.Info.DirectoryPath + "\\conf\\config.xml");
            string OutputPath = My.InternalXmlHelper.GetValue(xml_Doc_config.Elements(XML_RootElementName).Elements(XML_ChildOutputPath));
            owneMailAddress = My.InternalXmlHelper.GetValue(xml_Doc_config.Elements(XML_RootElementName).Elements(XML_ChildNotificationMail));
            string MoveFoldername = My.InternalXmlHelper.GetValue(xml_Doc_config.Elements(XML_RootElementName).Elements(XML_ChildFoldername));
            string FileType1 = My.InternalXmlHelper.GetValue(xml_Doc_config.Elements(XML_RootElementName).Elements(XML_ChildFileType1));
            string Filetype2 = My.InternalXmlHelper.GetValue(xml_Doc_config.Elements(XML_RootElementName).Elements(XML_ChildFileType2));
            Microsoft.Office.Interop.Outlook.MAPIFolder MoveFolder;
            Microsoft.Office.Interop.Outlook._Application olApp;
            Microsoft.Office.Interop.Outlook.NameSpace ns;
            Microsoft.Office.Interop.Outlook.MAPIFolder Inbox;
            Microsoft.Office.Interop.Outlook.Items Items;

            olApp = new Microsoft.Office.Interop.Outlook.Application();
            ns = olApp.Session;
            Inbox = ns.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox);
            Items = Inbox.Items;
            MoveFolder = Inbox.Folders[MoveFoldername];

            XDocument xml_Doc_whitelist;
            xml_Doc_whitelist = XDocument.Load(My.MyProject.Application.Info.DirectoryPath + "\\conf\\wl.xml");
            int i;
            DateTime dtm = DateTime.Now;
            string CurrentDateTime = dtm.ToString("yyyyMMdd_HHmmss");

            log.writeLog("#################################################S T A R T#################################################", "[INFO]");
            log.writeLog("Total items in INBOX: " + Items.Count.ToString(), "[INFO]");

            Console.BackgroundColor = ConsoleColor.Black;
            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine("################################");
            Console.WriteLine("# " + My.MyProject.Application.Info.ProductName.ToString() + " " + My.MyProject.Application.Info.Version.ToString());
            Console.WriteLine("#");
            Console.WriteLine("# written by Alex Sample");
            Console.WriteLine("# Email: info@company.example");
            Console.WriteLine("################################");

            Console.BackgroundColor = ConsoleColor.Black;
            Console.ForegroundColor = ConsoleColor.White;


            Console.BackgroundColor = ConsoleColor.Black;
            Console.ForegroundColor = ConsoleColor.White;
            Console.WriteLine("");
            Console.BackgroundColor = ConsoleColor.Blue;
            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine("TOTAL MAILS IN INBOX:" + Items.Count.ToString());
            Console.BackgroundColor = ConsoleColor.Black;
            Console.ForegroundColor = ConsoleColor.White;
            Console.WriteLine("");
            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine("==========================================================================");
            Console.ForegroundColor = ConsoleColor.White;
            try
            {
                for (i = Items.Count; i >= 1; i--)
                {
                    if (Items[i] is Microsoft.Office.Interop.Outlook._MailItem)
                    {
                        Microsoft.Office.Interop.Outlook._MailItem objMailItem;
                        objMailItem = (Microsoft.Office.Interop.Outlook._MailItem)Items[i];
                        log.writeLog("", "[INFO]");
                        log.writeLog("<=============================================>NUMBER:" + i + "<=============================================>", "[INFO]");
                        if (objMailItem is Microsoft.Office.Interop.Outlook.MailItem)
                        {
                            log.writeLog("Item Type=MAIL", "[INFO]");
                            log.writeLog("Sender Mail Address=" + objMailItem.SenderEmailAddress?.ToString(), "[INFO]");

                            log.writeLog("Received Date/Time=" + objMailItem.ReceivedTime, "[INFO]");
                            if (objMailItem.UnRead == true)
                            {
                                log.writeLog("Item Unread=TRUE", "[INFO]");
                                //Whitelist CHECK
                                foreach (XElement ChildRootElement in xml_Doc_whitelist.Elements(XML_ChildTrustedSenderRootElementName).Elements(XML_ChildSender))
                                {
                                    if ((objMailItem.SenderEmailAddress == ChildRootElement.Value.ToString()) | (objMailItem.SenderName == ChildRootElement.Value.ToString()))
                                    {
                                        log.writeLog("Trusted Sender=TRUE", "[INFO]");
                                        log.writeLog("Trusted Sender Mail Address=" + ChildRootElement.Value.ToString(), "[INFO]");
                                        if (objMailItem.Attachments.Count >= 1)
                                        {
                                            log.writeLog("Has Attachment=TRUE", "[INFO]");


                                            log.writeLog("Sender Subject=" + objMailItem.Subject, "[INFO]");
                                            log.writeLog("Attachment Count=" + objMailItem.Attachments.Count, "[INFO]");

                                            Console.WriteLine("ITEM-NUMBER:" + i);
                                            Console.WriteLine("SENDER:" + objMailItem.SenderEmailAddress?.ToString());
                                            Console.WriteLine("WHITELIST MAIL-ADDRESS/NAME:" + ChildRootElement.Value.ToString());
                                            Console.WriteLine("RECEIVE_DATE/TIME:" + objMailItem.ReceivedTime);
                                            Console.WriteLine("ATTACHMENT-COUNT:" + objMailItem.Attachments.Count);

                                            int attachmentCount = objMailItem.Attachments.Count;

                                            for (int a = 1; a <= objMailItem.Attachments.Count; a++)
                                            {
                                                Console.WriteLine("FILENAME-" + a + ":" + objMailItem.Attachments[a].FileName.ToString());
                                                log.writeLog("FILENAME-" + a + ":" + objMailItem.Attachments[a].FileName.ToString(), "[INFO]");

                                                if (FileType1.ToString() == "nothing")
                                                {
                                                    log.writeLog("FileType1 is not defined", "[INFO]");
                                                }
                                                else
                                                {
                                                    if (objMailItem.Attachments[a].FileName.ToLower().EndsWith("." + FileType1.ToString().ToLower()))
                                                    {

                                                        attachmentCount -= 1;
                                                        Thread.Sleep(2000);
                                                        objMailItem.Attachments[a].SaveAsFile(OutputPath.ToString() + "\\" + CurrentDateTime + "_" + i + "_" + AttachmentFileName(objMailItem.Attachments[a].FileName));
                                                        Console.WriteLine("WRITE_TO_PATH-" + a + ":" + CurrentDateTime + "_" + i + "_" + AttachmentFileName(objMailItem.Attachments[a].FileName));
                                                        log.writeLog("Write to Path-" + a + ":" + OutputPath + "\\" + CurrentDateTime + "_" + i + "_" + AttachmentFileName(objMailItem.Attachments[a].FileName), "[INFO]");
                                                    }
                                                }
                                                if (Filetype2.ToString() == "nothing")
                                                {
                                                    log.writeLog("FileType2 is not defined", "[INFO]");
                                                    if (attachmentCount > objMailItem.Attachments.Count - a)
                                                    {
                                                        attachmentCount -= 1;
                                                    }
                                                }
                                                else
                                                {
                                                    if (objMailItem.Attachments[a].FileName.ToLower().EndsWith("." + Filetype2.ToString().ToLower()))
                                                    {
                                                        attachmentCount -= 1;
                                                        Thread.Sleep(2000);
                                                        objMailItem.Attachments[a].SaveAsFile(OutputPath.ToString() + "\\" + CurrentDateTime + "_" + i + "_" + AttachmentFileName(objMailItem.Attachments[a].FileName));
                                                        Console.WriteLine("WRITE_TO_PATH-" + a + ":" + CurrentDateTime + "_" + i + "_" + AttachmentFileName(objMailItem.Attachments[a].FileName));
                                                        log.writeLog("Write to Path-" + a + ":" + OutputPath + "\\" + CurrentDateTime + "_" + i + "_" + AttachmentFileName(objMailItem.Attachments[a].FileName), "[INFO]");
                                                    }
                                                    else if (attachmentCount > objMailItem.Attachments.Count - a)
                                                    {
                                                        attachmentCount -= 1;
                                                    }
                                                }
                                                if (attachmentCount == 0)
                                                {

                                                    Thread.Sleep(2000);
                                                    objMailItem.Move(MoveFolder);
                                                    Console.WriteLine("MoveToFolder:" + MoveFolder.Name.ToString());
                                                }
                                            }
                                            Console.ForegroundColor = ConsoleColor.Green;
                                            Console.WriteLine("==========================================================================");
                                            Console.ForegroundColor = ConsoleColor.White;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                System.Threading.Thread.Sleep(5000);
                log.writeLog("###################################################E N D###################################################", "[INFO]");
                log.writeLog("", "");
            }
            catch (System.Exception ex)
            {
                log.writeLog(ex.Message.ToString(), "ERROR");
                mail.sendMail(ex.Message.ToString(), "ERROR");
                log.writeLog("###################################################E N D###################################################", "[INFO]");
            }
        }

        private static string AttachmentFileName(string name)
        {
            int idx = name.LastIndexOfAny(new[] { '\\', '/', ':' });
            return idx >= 0 ? name.Substring(idx + 1) : name;
        }
    }
}

namespace MailToPath.My
{
    internal static class InternalXmlHelper
    {
        internal static string GetValue(IEnumerable<XElement> source)
        {
            XElement element = source.FirstOrDefault();
            if (element != null)
            {
                return element.Value;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
