using System;
using System.IO;

namespace MailToPath
{
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    internal sealed class check
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public static string CheckEnv()
        {
            string retVal = "";
            try
            {
                Console.ForegroundColor = ConsoleColor.Green;

                Console.WriteLine("################################");
                Console.WriteLine("# " + My.MyProject.Application.Info.ProductName.ToString() + " " + My.MyProject.Application.Info.Version.ToString());
                Console.WriteLine("#");
                Console.WriteLine("# written by Alex Sample");
                Console.WriteLine("# Email: info@company.example");
                Console.WriteLine("################################");

                Console.BackgroundColor = ConsoleColor.Black;
                Console.ForegroundColor = ConsoleColor.White;

                Console.BackgroundColor = ConsoleColor.Blue;
                Console.ForegroundColor = ConsoleColor.Green;
                Console.WriteLine("");
                Console.WriteLine("Starting Environment Check......");
                Console.WriteLine("");
                Console.ForegroundColor = ConsoleColor.Green;
                Console.BackgroundColor = ConsoleColor.Black;

                //Directory \conf
                Console.WriteLine("CHECK: If Directory \\conf exists");
                if (!Directory.Exists(My.MyProject.Application.Info.DirectoryPath + "\\conf"))
                {
                    Console.WriteLine("CHECK: If Directory \\conf exists");
                    Console.BackgroundColor = ConsoleColor.Black;
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine("Missing Directory: conf" + "\r\n" + "Path:" + My.MyProject.Application.Info.DirectoryPath);
                    retVal = "1";
                    return retVal;
                }
                else
                {
                    Console.WriteLine("Directory \\conf exists = OK");
                }
                Console.WriteLine("");

                //Directory \log
                Console.WriteLine("CHECK: If Directory \\log exists");
                if (!Directory.Exists(My.MyProject.Application.Info.DirectoryPath + "\\log"))
                {
                    Console.BackgroundColor = ConsoleColor.Black;
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine("Missing Directory: log" + "\r\n" + "Path:" + My.MyProject.Application.Info.DirectoryPath);
                    retVal = "1";
                    return retVal;
                }
                else
                {
                    Console.WriteLine("Directory \\log exists = OK");
                }
                Console.WriteLine("");

                //File \conf\wl.xml
                Console.WriteLine("CHECK: If File \\conf\\wl.xml exists");
                if (!File.Exists(My.MyProject.Application.Info.DirectoryPath + "\\conf\\wl.xml"))
                {
                    Console.BackgroundColor = ConsoleColor.Black;
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine("Missing File: wl.xml" + "\r\n" + "Path:" + My.MyProject.Application.Info.DirectoryPath);
                    retVal = "1";
                    return retVal;
                }
                else
                {
                    Console.WriteLine("File \\conf\\wl.xml exists = OK");
                }
                Console.WriteLine("");

                //File \conf\config.xml
                Console.WriteLine("CHECK: If File \\conf\\config1.xml exists");
                if (!File.Exists(My.MyProject.Application.Info.DirectoryPath + "\\conf\\config.xml"))
                {
                    Console.BackgroundColor = ConsoleColor.Black;
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine("Missing File: config.xml" + "\r\n" + "Path:" + My.MyProject.Application.Info.DirectoryPath);
                    retVal = "1";
                    return retVal;
                }
                else
                {
                    Console.WriteLine("File \\conf\\config.xml exists = OK");
                }
                Console.WriteLine("");

                retVal = "0";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToString());
            }
            return retVal;
        }
    }
}
