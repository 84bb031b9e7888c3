// Stand-in for the NVelocity template engine, which no package registry serves here. It holds only
// what SendMailHelper calls: a file loader rooted at "file.resource.loader.path" and the
// replacement of $Name.Member and ${Name.Member} by that member of the object stored under Name.
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using NVelocity.Context;

namespace NVelocity.Context
{
    public interface IContext
    {
        object Get(string key);
    }
}

namespace NVelocity
{
    public class VelocityContext : IContext
    {
        private readonly Hashtable values;

        public VelocityContext(Hashtable values)
        {
            this.values = values;
        }

        public object Get(string key)
        {
            return values[key];
        }
    }

    public class Template
    {
        private static readonly Regex Reference = new Regex(@"\$(\{)?(\w+)\.(\w+)(?(1)\})");
        private readonly string text;

        internal Template(string text)
        {
            this.text = text;
        }

        public void Merge(IContext context, TextWriter writer)
        {
            writer.Write(Reference.Replace(text, m =>
            {
                object target = context.Get(m.Groups[2].Value);
                var property = target == null ? null : target.GetType().GetProperty(m.Groups[3].Value);
                return property == null ? m.Value : System.Convert.ToString(property.GetValue(target, null));
            }));
        }
    }
}

namespace NVelocity.App
{
    public class VelocityEngine
    {
        private readonly Hashtable properties = new Hashtable();

        public void SetProperty(string key, object value)
        {
            properties[key] = value;
        }

        public void Init()
        {
        }

        public Template GetTemplate(string name)
        {
            string folder = (string)properties["file.resource.loader.path"] ?? "";
            return new Template(File.ReadAllText(Path.Combine(folder, name)));
        }
    }
}
