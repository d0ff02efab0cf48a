// Stand-in for Mono.Android: the java.io and java.util classes the program uses, and android.net.Uri.
using System;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);

        public bool Mkdir()
        {
            if (Exists()) return false;
            System.IO.Directory.CreateDirectory(Path);
            return true;
        }
    }

    public class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(string path)
        {
            Path = path;
        }

        /// <summary>The file it was opened from.</summary>
        internal string Path { get; }
    }

    public class IOException : Exception
    {
        public IOException(string message) : base(message)
        {
        }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}

namespace Java.Util
{
    /// <summary>The stand-in device is a Japanese phone.</summary>
    public class Locale : Java.Lang.Object
    {
        public static Locale Default { get; } = new Locale("ja", "JP");

        public Locale(string language, string country)
        {
            Language = language;
            Country = country;
        }

        public string Language { get; }
        public string Country { get; }

        public override string ToString() => $"{Language}_{Country}";
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public string Path => new System.Uri(text).AbsolutePath;

        public override string ToString() => text;
    }
}
