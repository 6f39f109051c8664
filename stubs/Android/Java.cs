// Stand-in for the Java.Lang / Java.IO types that Xamarin's bindings hand out.
namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    public class Object
    {
        /// <summary>
        /// Nothing in the app boxes an int into a Java object, so no object holds one.
        /// </summary>
        public static explicit operator int(Object o) { throw new System.InvalidCastException(); }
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
