/* Stands in for Xamarin.Android's Java.Lang and Java.IO: the Java object base (with its int
   conversions), Runnable, Exception and File. */
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
        }

        internal Object(object value)
        {
            Value = value;
        }

        /// <summary>The .NET value this object wraps (an int from the implicit conversion, an adapter item).</summary>
        internal object Value { get; }

        /// <summary>
        /// Does nothing in this stub; in Xamarin.Android, Dispose releases the Java reference the
        /// object holds.
        /// </summary>
        public void Dispose()
        {
        }

        public override string ToString() => Value?.ToString() ?? GetType().FullName;

        public static implicit operator Object(int value) => new Object(value);

        public static explicit operator int(Object value) =>
            value?.Value is int number ? number : throw new InvalidCastException("The Java object is not an Integer.");
    }

    public interface IRunnable
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        private readonly Action _handler;

        public Runnable(Action handler)
        {
            _handler = handler;
        }

        public void Run() => _handler();
    }

    public class Exception : System.Exception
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
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public File(File parent, string child) : this(System.IO.Path.Combine(parent.AbsolutePath, child))
        {
        }

        public string AbsolutePath { get; }

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);

        public bool Mkdirs()
        {
            if (Exists())
            {
                return false;
            }
            // A directory that cannot be made throws here, whereas Java's mkdirs returns false.
            System.IO.Directory.CreateDirectory(AbsolutePath);
            return true;
        }
    }
}
