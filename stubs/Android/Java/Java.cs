// Stands in for the Java.Lang, Java.IO, Java.Nio.Channels and Java.Util bindings of Xamarin.Android.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        internal object boxed;

        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new String(value);
        }

        public static implicit operator Object(int value)
        {
            return new Object { boxed = value };
        }

        public static explicit operator int(Object value)
        {
            return Convert.ToInt32(value.boxed);
        }

        public static explicit operator string(Object value)
        {
            return value?.ToString();
        }

        public override string ToString()
        {
            return boxed != null ? boxed.ToString() : base.ToString();
        }

        public virtual void Dispose()
        {
        }
    }

    public interface ICharSequence
    {
        string ToString();
    }

    public class String : Object, ICharSequence
    {
        public String(string value)
        {
            boxed = value ?? string.Empty;
        }
    }

    public class Throwable : System.Exception
    {
        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }
    }

    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException()
        {
        }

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

    public class File : Java.Lang.Object
    {
        private readonly string path;

        public File(string pathname)
        {
            path = pathname;
        }

        public File(File parent, string child)
        {
            path = System.IO.Path.Combine(parent.path, child);
        }

        public static string Separator => "/";

        public string AbsolutePath => System.IO.Path.GetFullPath(path);

        public string Path => path;

        public bool Exists()
        {
            return System.IO.File.Exists(path) || System.IO.Directory.Exists(path);
        }

        /// <summary>
        /// Java returns false when the directories cannot be made. Here Directory.CreateDirectory
        /// throws instead, for example when a file already has this path.
        /// </summary>
        public bool Mkdirs()
        {
            if (System.IO.Directory.Exists(path))
            {
                return false;
            }
            System.IO.Directory.CreateDirectory(path);
            return true;
        }

        /// <summary>
        /// On Windows nothing is changed and the result is just whether the path exists, whereas
        /// Java can report failure.
        /// </summary>
        public bool SetReadable(bool readable, bool ownerOnly)
        {
            if (!Exists() || OperatingSystem.IsWindows())
            {
                return Exists();
            }
            var bits = ownerOnly ? System.IO.UnixFileMode.UserRead : System.IO.UnixFileMode.UserRead | System.IO.UnixFileMode.GroupRead | System.IO.UnixFileMode.OtherRead;
            var mode = System.IO.File.GetUnixFileMode(path);
            System.IO.File.SetUnixFileMode(path, readable ? mode | bits : mode & ~bits);
            return true;
        }

        /// <summary>
        /// Only existence is checked; permissions are not, unlike Java.
        /// </summary>
        public bool CanWrite()
        {
            return Exists();
        }

        public bool Delete()
        {
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
                return true;
            }
            if (System.IO.Directory.Exists(path))
            {
                // Directory.Delete throws on a non-empty directory, where Java's delete returns
                // false.
                System.IO.Directory.Delete(path);
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return path;
        }
    }

    public class FileDescriptor : Java.Lang.Object
    {
        internal string FilePath;
    }

    public abstract class OutputStream : Java.Lang.Object
    {
    }

    public class FileOutputStream : OutputStream
    {
        private readonly System.IO.FileStream stream;

        public FileOutputStream(File file)
        {
            try
            {
                stream = new System.IO.FileStream(file.Path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
            }
            catch (System.IO.IOException e)
            {
                throw new FileNotFoundException(e.Message);
            }
        }

        public Java.Nio.Channels.FileChannel Channel => new Java.Nio.Channels.StreamChannel(stream);

        public void Write(byte[] buffer)
        {
            stream.Write(buffer, 0, buffer.Length);
        }

        public void Flush()
        {
            stream.Flush();
        }

        public void Close()
        {
            stream.Dispose();
        }

        public override void Dispose()
        {
            stream.Dispose();
        }
    }

    public class FileInputStream : Java.Lang.Object
    {
        private readonly System.IO.FileStream stream;

        public FileInputStream(File file)
        {
            try
            {
                stream = new System.IO.FileStream(file.Path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
            }
            catch (System.IO.IOException e)
            {
                throw new FileNotFoundException(e.Message);
            }
        }

        public Java.Nio.Channels.FileChannel Channel => new Java.Nio.Channels.StreamChannel(stream);

        public override void Dispose()
        {
            stream.Dispose();
        }
    }

    public abstract class Reader : Java.Lang.Object
    {
        internal System.IO.TextReader text;

        public override void Dispose()
        {
            text?.Dispose();
        }
    }

    public class FileReader : Reader
    {
        public FileReader(FileDescriptor fd)
        {
            text = new System.IO.StreamReader(fd.FilePath);
        }
    }

    public class BufferedReader : Reader
    {
        public BufferedReader(Reader reader)
        {
            // No buffer of its own: both readers share one TextReader, so disposing either
            // disposes both.
            text = reader.text;
        }

        public string ReadLine()
        {
            return text.ReadLine();
        }
    }
}

namespace Java.Nio.Channels
{
    public interface IReadableByteChannel
    {
    }

    public abstract class FileChannel : Java.Lang.Object, IReadableByteChannel
    {
        public abstract long TransferFrom(IReadableByteChannel src, long position, long count);

        public abstract long Size();

        public abstract void Close();
    }

    internal class StreamChannel : FileChannel
    {
        internal readonly System.IO.Stream Stream;

        internal StreamChannel(System.IO.Stream stream)
        {
            Stream = stream;
        }

        /// <summary>
        /// The source must be a StreamChannel and is read from its current position. Unlike Java, a
        /// position beyond the current size still writes bytes here instead of transferring none.
        /// </summary>
        public override long TransferFrom(IReadableByteChannel src, long position, long count)
        {
            var from = ((StreamChannel)src).Stream;
            Stream.Position = position;
            var buffer = new byte[81920];
            long done = 0;
            int read;
            while (done < count && (read = from.Read(buffer, 0, (int)Math.Min(buffer.Length, count - done))) > 0)
            {
                Stream.Write(buffer, 0, read);
                done += read;
            }
            return done;
        }

        public override long Size()
        {
            return Stream.Length;
        }

        public override void Close()
        {
            Stream.Dispose();
        }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        /// <summary>
        /// Java takes the device locale as the default, but this stub starts at "en" until Default
        /// is set.
        /// </summary>
        private static Locale current = new Locale("en");

        public Locale(string language)
        {
            Language = language;
        }

        public static Locale Default
        {
            get { return current; }
            set { current = value; }
        }

        public string Language { get; }

        public override string ToString()
        {
            return Language;
        }
    }
}
