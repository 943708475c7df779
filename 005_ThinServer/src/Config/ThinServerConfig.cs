/*
 * Maps loader names to FileLoader subclasses and creates instances on demand. GetFileLoader looks
 * the name up in a static dictionary. On a miss, it fills the dictionary from the "thinServer"
 * config section and then from every FileLoader subclass in the executing assembly, and throws if
 * the name is still absent. Config entries go in first, so a config name wins over a reflected
 * name that matches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Reflection;
using System.Security;
using ThinServer.Common;

namespace ThinServer.Config
{
    /// <summary>
    /// ThinServer config file's element reader
    /// </summary>
    public class ThinServerConfigSection : ConfigurationSection
    {
        private const string sectionName = "thinServer";

        [ConfigurationProperty("fileLoaders", IsRequired = true)]
        public FileLoaderElementCollection FileLoaders
        {
            get { return (FileLoaderElementCollection)this["fileLoaders"]; }
        }

        /// <summary>
        /// Name-to-type cache shared by all callers; the shown code only adds entries and never
        /// removes them.
        /// </summary>
        private static Dictionary<string, Type> fileLoaderDictionary;

        #region Dictionary Initialize
        private static Dictionary<string, Type> FileLoaderDictionary
        {
            get
            {
                if (fileLoaderDictionary == null)
                {
                    fileLoaderDictionary = new Dictionary<string, Type>();
                }

                return fileLoaderDictionary;
            }
        }

        private static void ConfigSettingSaveToFileLoadersDictionary()
        {
            ThinServerConfigSection ConfigSection = (ThinServerConfigSection)ConfigurationManager.GetSection(sectionName);

            Type type;
            if (ConfigSection != null)
            {
                foreach (FileLoaderElement item in ConfigSection.FileLoaders)
                {
                    // An existing key is kept, so the first entry for a name wins. A type string
                    // that does not resolve, or that is not a FileLoader subclass, is skipped
                    // silently.
                    if (!FileLoaderDictionary.ContainsKey(item.InvariantName))
                    {
                        type = Type.GetType(item.Type);
                        if (type != null && type.IsSubclassOf(typeof(FileLoader)))
                        {
                            FileLoaderDictionary.Add(item.InvariantName, type);
                        }
                    }
                }
            }

            string typeName;
            var typeArray = Assembly.GetExecutingAssembly().GetTypes().Where(a => a.IsSubclassOf(typeof(FileLoader)));

            foreach (Type typeItem in typeArray)
            {
                type = typeItem;
                typeName = type.Name;

                // Derives the key from the class name by cutting off the last "FileLoader" suffix,
                // e.g. "ZipFileLoader" gives "Zip"; a name without that suffix is used as is.
                if (typeName.EndsWith(typeof(FileLoader).Name))
                {
                    typeName = typeName.Remove(typeName.LastIndexOf(typeof(FileLoader).Name));
                }

                if (!FileLoaderDictionary.ContainsKey(typeName))
                {
                    FileLoaderDictionary.Add(typeName, type);
                }
            }
        }
        #endregion Dictionary Initialize

        internal static FileLoader GetFileLoader(string invariantName, object[] args)
        {
            Type type;
            if (!FileLoaderDictionary.TryGetValue(invariantName, out type))
            {
                // A miss triggers a full reload from both sources, then one more lookup.
                ConfigSettingSaveToFileLoadersDictionary();

                if (!FileLoaderDictionary.TryGetValue(invariantName, out type))
                {
                    throw new NotSupportedException("FileLoader: " + invariantName);
                }
            }

            // args must match a constructor of the found type, or Activator.CreateInstance throws.
            return (FileLoader)Activator.CreateInstance(type, args);
        }
    }
}
