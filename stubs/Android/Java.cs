// Stand-in for the Java.Lang / Java.IO types that Xamarin's bindings hand out.
namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    public class Object
    {
        internal readonly object Value;

        public Object() { }

        internal Object(object value) { Value = value; }

        public static explicit operator int(Object o) { return (int)o.Value; }

        public override string ToString() { return Value != null ? Value.ToString() : base.ToString(); }
    }

    public class String : Object, ICharSequence
    {
        readonly string text;

        public String(string text) { this.text = text; }

        public override string ToString() { return text; }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = path;
            System.IO.Directory.CreateDirectory(path);
        }

        public string AbsolutePath { get; }
    }
}
