// Plain stand-in for the PST part of the Aspose.Email library (no package writes PST files):
// it keeps the folder tree in memory and writes no file. Only ConvertToPst calls it, and nothing
// calls ConvertToPst.
using System;
using System.Collections.Generic;
using Aspose.Email.Outlook;

namespace Aspose.Email.Outlook.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        Inbox
    }

    public class PersonalStorage : IDisposable
    {
        readonly Dictionary<StandardIpmFolder, FolderInfo> predefinedFolders = new Dictionary<StandardIpmFolder, FolderInfo>();

        public MessageStore Store { get; } = new MessageStore();

        public FolderInfo RootFolder { get; } = new FolderInfo(string.Empty);

        /// <summary>
        /// The path and version are ignored here, while Aspose.Email creates the PST file at that
        /// path in that format.
        /// </summary>
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            return new PersonalStorage();
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            return predefinedFolders[folder] = RootFolder.AddSubFolder(name);
        }

        public FolderInfo GetPredefinedFolder(StandardIpmFolder folder)
        {
            return predefinedFolders[folder];
        }

        /// <summary>
        /// Empty in this stub, whereas the library's Dispose releases the open PST file.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class MessageStore
    {
        public string DisplayName { get; private set; }

        public void ChangeDisplayName(string name)
        {
            DisplayName = name;
        }
    }

    public class FolderInfo
    {
        readonly List<FolderInfo> subFolders = new List<FolderInfo>();
        readonly List<MapiMessage> messages = new List<MapiMessage>();

        internal FolderInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public FolderInfo GetSubFolder(string name)
        {
            return subFolders.Find(folder => folder.Name == name);
        }

        public FolderInfo AddSubFolder(string name)
        {
            FolderInfo folder = new FolderInfo(name);
            subFolders.Add(folder);
            return folder;
        }

        public void AddMessage(MapiMessage message)
        {
            messages.Add(message);
        }
    }
}
