/*
 * Reads the fileLoaders list of the thinServer config section. Each add element carries a required
 * invariant name and a required type string, and the collection keys its elements by invariant
 * name.
 */
using System.Configuration;

namespace ThinServer.Config
{
    /// <summary>
    /// &lt;fileLoaders&gt; of the thinServer config section
    /// </summary>
    [ConfigurationCollection(typeof(FileLoaderElement))]
    public class FileLoaderElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new FileLoaderElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // The key is the invariant name, the attribute that is also marked IsKey on the
            // element.
            return ((FileLoaderElement)element).InvariantName;
        }
    }

    /// <summary>
    /// &lt;add invariantName="..." type="Namespace.Class, Assembly" /&gt;
    /// </summary>
    public class FileLoaderElement : ConfigurationElement
    {
        [ConfigurationProperty("invariantName", IsRequired = true, IsKey = true)]
        public string InvariantName
        {
            get { return (string)this["invariantName"]; }
        }

        [ConfigurationProperty("type", IsRequired = true)]
        public string Type
        {
            // The type is kept as the raw string from the config; nothing here loads it.
            get { return (string)this["type"]; }
        }
    }
}
