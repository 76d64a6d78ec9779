using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using netDumbster.smtp;
using Xunit;

namespace MailToPath.Tests;

// Runs the built MailToPath.exe under Mono, from a copy of the build's output, on a mailbox on disk.
public class MailToPathTests : IDisposable
{
    static readonly string AppDir = typeof(MailToPathTests).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "AppDir").Value!;
    readonly string root = Directory.CreateTempSubdirectory("mailtopath").FullName;
    string App => Path.Combine(root, "app");
    string Inbox => Path.Combine(root, "store", "Inbox");
    string Export => Path.Combine(root, "export");

    public MailToPathTests()
    {
        foreach (var file in Directory.GetFiles(AppDir, "*", SearchOption.AllDirectories))
        {
            var copy = Path.Combine(App, Path.GetRelativePath(AppDir, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy)!);
            File.Copy(file, copy);
        }
        Directory.CreateDirectory(Path.Combine(App, "log"));
        Directory.CreateDirectory(Path.Combine(Inbox, "Processed"));
        Directory.CreateDirectory(Export);
        WriteConfig(Export);
        new XElement("TrustedSenders", new XElement("Sender", "orders@company.example"), new XElement("Sender", "Jane Roe"))
            .Save(Path.Combine(App, "conf", "wl.xml"));
    }

    public void Dispose() => Directory.Delete(root, true);

    void WriteConfig(string outputPath, string fileType2 = "csv") =>
        new XElement("config", new XElement("OutputPath", outputPath), new XElement("NotificationMail", "admin@company.example"),
            new XElement("MoveFolderName", "Processed"), new XElement("FileType1", "pdf"), new XElement("FileType2", fileType2))
            .Save(Path.Combine(App, "conf", "config.xml"));

    void AddMail(string name, string address, string sender, bool unread, params string[] attachments)
    {
        var dir = Path.Combine(Inbox, name);
        Directory.CreateDirectory(dir);
        new XElement("mail", new XElement("SenderEmailAddress", address), new XElement("SenderName", sender), new XElement("Subject", "Mail " + name),
            new XElement("ReceivedTime", "2026-12-01T10:00:00"), new XElement("UnRead", unread ? "true" : "false")).Save(Path.Combine(dir, "mail.xml"));
        foreach (var attachment in attachments)
            File.WriteAllText(Path.Combine(dir, attachment), attachment);
    }

    string Run()
    {
        var start = new ProcessStartInfo("mono", "MailToPath.exe") { WorkingDirectory = App, RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["MONO_IOMAP"] = "all";
        start.Environment["OUTLOOK_STORE"] = Path.Combine(root, "store");
        using var process = Process.Start(start)!;
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEndAsync();
        Assert.True(process.WaitForExit(120_000), "MailToPath did not end");
        return output.Result;
    }

    string[] Names(string dir) => Directory.GetFileSystemEntries(dir).Select(Path.GetFileName).Order().ToArray()!;

    string Log() => File.ReadAllText(Directory.GetFiles(Path.Combine(App, "log")).Single());

    [Fact]
    public void MissingWhitelistStopsTheRunAtTheEnvironmentCheck()
    {
        File.Delete(Path.Combine(App, "conf", "wl.xml"));
        AddMail("1", "orders@company.example", "Orders", true, "invoice.pdf");

        var output = Run();

        Assert.Contains("Missing File: wl.xml", output);
        Assert.Contains("Error in Environment Check's", output);
        Assert.Empty(Names(Path.Combine(App, "log")));
        Assert.Empty(Names(Export));
        Assert.Equal(new[] { "1", "Processed" }, Names(Inbox));
    }

    [Fact]
    public void ExportsTheTypedAttachmentsOfTrustedUnreadMailsAndMovesThem()
    {
        AddMail("1", "orders@company.example", "Orders", true, "invoice.pdf", "list.csv", "notes.txt");
        AddMail("2", "jane@other.example", "Jane Roe", true, "scan.pdf");
        AddMail("3", "stranger@other.example", "Stranger", true, "offer.pdf");
        AddMail("4", "orders@company.example", "Orders", false, "old.pdf");

        var output = Run();

        var exported = Names(Export);
        Assert.All(exported, name => Assert.Matches(@"^\d{8}_\d{6}_\d_", name));
        Assert.Equal(new[] { "1_invoice.pdf", "1_list.csv", "2_scan.pdf" }, exported.Select(name => name[16..]));
        Assert.Equal("scan.pdf", File.ReadAllText(Path.Combine(Export, exported[2])));
        Assert.Equal(new[] { "1", "2" }, Names(Path.Combine(Inbox, "Processed")));
        Assert.Equal(new[] { "3", "4", "Processed" }, Names(Inbox));
        Assert.Equal(2, Regex.Matches(output, "MoveToFolder:Processed").Count);
        Assert.Matches(@"S T A R T[\s\S]*Write to Path[\s\S]*E N D", Log());
    }

    [Fact]
    public void MovesAMailWhoseOtherAttachmentHasNoTypeWhenFileType2IsNotDefined()
    {
        WriteConfig(Export, "nothing");
        AddMail("1", "orders@company.example", "Orders", true, "invoice.pdf", "logo.png");

        Run();

        Assert.Single(Names(Export));
        Assert.Equal(new[] { "1" }, Names(Path.Combine(Inbox, "Processed")));
    }

    [Fact]
    public void FailedRunLogsTheErrorAndMailsTheNotification()
    {
        WriteConfig(Path.Combine(root, "missing"));
        AddMail("1", "orders@company.example", "Orders", true, "invoice.pdf");
        using var smtp = Configuration.Configure().WithAddress(System.Net.IPAddress.Loopback).WithRandomPort().Build();
        var config = XDocument.Load(Path.Combine(App, "MailToPath.exe.config"));
        var network = config.Descendants("network").Single();
        network.SetAttributeValue("host", "127.0.0.1");
        network.SetAttributeValue("port", smtp.Configuration.Port);
        config.Save(Path.Combine(App, "MailToPath.exe.config"));

        Run();

        var error = Regex.Match(Log(), @"^\S+ \S+ ERROR (.+?)\r?$", RegexOptions.Multiline).Groups[1].Value;
        Assert.Contains("missing", error);
        var notification = Assert.Single(smtp.ReceivedEmail);
        Assert.Equal("admin@company.example", Assert.Single(notification.ToAddresses).Address);
        Assert.Equal("MailToPath:ERROR", notification.Subject);
        Assert.Contains(error, notification.MessageParts[0].BodyData);
    }
}
