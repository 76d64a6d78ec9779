// Stand-in for Outlook (Microsoft.Office.Interop.Outlook): Outlook is a host program that these
// machines lack. Only what MailToPath calls, on a mailbox kept as folders on disk: OUTLOOK_STORE
// names it, its subfolder Inbox is the inbox; a subfolder holding mail.xml is one mail, the other
// files beside mail.xml are its attachments; a subfolder without mail.xml is a mail folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderInbox = 6
    }

    public interface _Application
    {
        NameSpace Session { get; }
    }

    public class Application : _Application
    {
        public NameSpace Session
        {
            get { return new NameSpace(Environment.GetEnvironmentVariable("OUTLOOK_STORE")); }
        }
    }

    public class NameSpace
    {
        private readonly string store;

        internal NameSpace(string store)
        {
            this.store = store;
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return new MAPIFolder(Path.Combine(store, "Inbox"));
        }
    }

    public class MAPIFolder
    {
        internal readonly string FolderPath;

        internal MAPIFolder(string path)
        {
            FolderPath = path;
        }

        public string Name
        {
            get { return Path.GetFileName(FolderPath); }
        }

        public Items Items
        {
            get { return new Items(SubFolders(true).Select(dir => new MailItem(dir))); }
        }

        public Folders Folders
        {
            get { return new Folders(this); }
        }

        internal IEnumerable<string> SubFolders(bool mails)
        {
            return Directory.GetDirectories(FolderPath).Where(dir => File.Exists(Path.Combine(dir, "mail.xml")) == mails).OrderBy(dir => dir, StringComparer.Ordinal);
        }
    }

    public class Folders
    {
        private readonly MAPIFolder parent;

        internal Folders(MAPIFolder parent)
        {
            this.parent = parent;
        }

        public MAPIFolder this[string name]
        {
            get { return new MAPIFolder(parent.SubFolders(false).Single(dir => Path.GetFileName(dir) == name)); }
        }
    }

    public class Items
    {
        private readonly List<object> items;

        internal Items(IEnumerable<object> items)
        {
            this.items = items.ToList();
        }

        public int Count
        {
            get { return items.Count; }
        }

        public object this[int index]
        {
            get { return items[index - 1]; }
        }
    }

    public interface _MailItem
    {
        string SenderEmailAddress { get; }
        string SenderName { get; }
        string Subject { get; }
        DateTime ReceivedTime { get; }
        bool UnRead { get; }
        Attachments Attachments { get; }
        void Move(MAPIFolder DestFldr);
    }

    public class MailItem : _MailItem
    {
        private string folder;
        private readonly XElement mail;

        internal MailItem(string folder)
        {
            this.folder = folder;
            mail = XElement.Load(Path.Combine(folder, "mail.xml"));
        }

        public string SenderEmailAddress { get { return (string)mail.Element("SenderEmailAddress"); } }
        public string SenderName { get { return (string)mail.Element("SenderName"); } }
        public string Subject { get { return (string)mail.Element("Subject"); } }
        public DateTime ReceivedTime { get { return (DateTime)mail.Element("ReceivedTime"); } }
        public bool UnRead { get { return (bool)mail.Element("UnRead"); } }

        public Attachments Attachments
        {
            get { return new Attachments(Directory.GetFiles(folder).Where(file => Path.GetFileName(file) != "mail.xml").OrderBy(file => file, StringComparer.Ordinal).Select(file => new Attachment(file)).ToList()); }
        }

        public void Move(MAPIFolder DestFldr)
        {
            string target = Path.Combine(DestFldr.FolderPath, Path.GetFileName(folder));
            if (Path.GetFullPath(target) != Path.GetFullPath(folder))
            {
                Directory.Move(folder, target);
                folder = target;
            }
        }
    }

    public class Attachments
    {
        private readonly List<Attachment> attachments;

        internal Attachments(List<Attachment> attachments)
        {
            this.attachments = attachments;
        }

        public int Count
        {
            get { return attachments.Count; }
        }

        public Attachment this[int index]
        {
            get { return attachments[index - 1]; }
        }
    }

    public class Attachment
    {
        private readonly string file;

        internal Attachment(string file)
        {
            this.file = file;
        }

        public string FileName
        {
            get { return Path.GetFileName(file); }
        }

        public void SaveAsFile(string Path)
        {
            File.Copy(file, Path);
        }
    }
}
