// Stand-in for the Lotus Notes client's COM classes (namespace Domino), which these machines
// lack: only the members the form calls. Each NSF database is a readable text file that records
// what the program writes into it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Domino
{
    public enum ACLLEVEL
    {
        ACLLEVEL_READER
    }

    public enum EMBED_TYPE
    {
        EMBED_ATTACHMENT
    }

    public enum MIME_ENCODING
    {
        ENC_NONE
    }

    public class NotesSession
    {
        /// <summary>
        /// A fixed string in this stub, unlike the Notes client, which reports the release that is
        /// actually installed.
        /// </summary>
        public string NotesVersion => "Release 9.0.1";

        public bool ConvertMime { get; set; }

        /// <summary>
        /// Empty here, so any password is accepted; the Notes client checks it against the user ID
        /// and throws when the check fails.
        /// </summary>
        public void Initialize(string password)
        {
        }

        /// <summary>
        /// A relative path is taken from the Notes data directory, which for the stand-in is the
        /// program's own folder.
        /// </summary>
        public NotesDatabase GetDatabase(string server, string path, bool createOnFail)
        {
            NotesDatabase database = new NotesDatabase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
            if (createOnFail && !File.Exists(database.FilePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(database.FilePath));
                database.Write("Database " + path + "\n");
            }
            return database;
        }

        public NotesStream CreateStream()
        {
            return new NotesStream();
        }
    }

    public class NotesDatabase
    {
        internal readonly string FilePath;
        int documentCount;

        internal NotesDatabase(string filePath)
        {
            FilePath = filePath;
        }

        internal void Write(string text)
        {
            File.AppendAllText(FilePath, text);
        }

        public NotesDatabase CreateFromTemplate(string server, string fileName, bool inherit)
        {
            // Writes fileName as a path of its own, relative to the working directory, and ignores
            // server; Notes creates the new database on that server and takes a relative name from
            // the data directory.
            File.WriteAllText(fileName, "Database " + fileName + "\nTemplate " + FilePath + (inherit ? " (design inherited)" : "") + "\n");
            return new NotesDatabase(fileName);
        }

        public void GrantAccess(string name, ACLLEVEL level)
        {
            Write("ACL " + name + ": " + level + "\n");
        }

        public NotesDocument CreateDocument()
        {
            return new NotesDocument(this, ++documentCount);
        }
    }

    /// <summary>
    /// Save appends the document's items to its database file, each as its name and value.
    /// </summary>
    public class NotesDocument
    {
        readonly NotesDatabase database;
        readonly int noteId;
        readonly Dictionary<string, object> items = new Dictionary<string, object>();

        internal NotesDocument(NotesDatabase database, int noteId)
        {
            this.database = database;
            this.noteId = noteId;
        }

        public NotesItem ReplaceItemValue(string name, object value)
        {
            items[name] = value;
            return new NotesItem();
        }

        public NotesMIMEEntity CreateMIMEEntity(string name)
        {
            NotesMIMEEntity entity = new NotesMIMEEntity();
            items[name] = entity;
            return entity;
        }

        public NotesRichTextItem CreateRichTextItem(string name)
        {
            NotesRichTextItem richText = new NotesRichTextItem();
            items[name] = richText;
            return richText;
        }

        /// <summary>
        /// Always returns true and ignores its three flags, whereas Notes can refuse a save and
        /// then returns false.
        /// </summary>
        public bool Save(bool force, bool makeResponse, bool markRead)
        {
            StringBuilder text = new StringBuilder("\nDocument " + noteId + "\n");
            foreach (KeyValuePair<string, object> item in items)
            {
                text.Append("  " + item.Key + ": " + Convert.ToString(item.Value, CultureInfo.InvariantCulture) + "\n");
            }
            database.Write(text.ToString());
            return true;
        }

        public void PutInFolder(string folder, bool createOnFail)
        {
            database.Write("Folder " + folder + ": document " + noteId + "\n");
        }
    }

    public class NotesItem
    {
    }

    public class NotesMIMEHeader
    {
        internal readonly string Name;
        internal string Value;

        internal NotesMIMEHeader(string name)
        {
            Name = name;
        }

        public bool SetHeaderVal(string value)
        {
            Value = value;
            return true;
        }
    }

    public class NotesMIMEEntity
    {
        readonly List<NotesMIMEHeader> headers = new List<NotesMIMEHeader>();
        string contentType;
        byte[] content;

        public NotesMIMEHeader CreateHeader(string name)
        {
            NotesMIMEHeader header = new NotesMIMEHeader(name);
            headers.Add(header);
            return header;
        }

        public void SetContentFromBytes(NotesStream stream, string contentType, MIME_ENCODING encoding)
        {
            this.contentType = contentType;
            content = stream.Bytes;
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder("MIME\n");
            foreach (NotesMIMEHeader header in headers)
            {
                text.Append("    " + header.Name + ": " + header.Value + "\n");
            }
            return text.Append("    Content-Type: " + contentType + "\n" + Encoding.UTF8.GetString(content)).ToString();
        }
    }

    public class NotesStream
    {
        internal byte[] Bytes;

        public bool Open(string path, string charset)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            Bytes = File.ReadAllBytes(path);
            return true;
        }

        public void Close()
        {
            Bytes = null;
        }
    }

    public class NotesEmbeddedObject
    {
        internal string Name;
        internal byte[] Content;
    }

    /// <summary>
    /// EmbedObject copies the source file at once; its text is each embedded file's name and size.
    /// </summary>
    public class NotesRichTextItem
    {
        readonly List<NotesEmbeddedObject> embeddedObjects = new List<NotesEmbeddedObject>();

        public NotesEmbeddedObject EmbedObject(EMBED_TYPE type, string className, string source, string name)
        {
            NotesEmbeddedObject embeddedObject = new NotesEmbeddedObject { Name = Path.GetFileName(source), Content = File.ReadAllBytes(source) };
            embeddedObjects.Add(embeddedObject);
            return embeddedObject;
        }

        public override string ToString()
        {
            return string.Join(", ", embeddedObjects.ConvertAll(embedded => embedded.Name + " (" + embedded.Content.Length + " bytes)"));
        }
    }
}
