/*
 * Translator returns localized strings by key from an XML dictionary, building a static cache for
 * the current culture on first lookup. GetString(key) calls GetResourceDictionary, which loads the
 * document, walks every top-level group whose Product attribute is "All" or the product name, and
 * stores each entry's text for the Lang matching Culture. Setting Culture discards the cache, so
 * the next lookup rebuilds it in the new language. The dict and culture fields are shared by all
 * callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Melsatix.Translation
{
    public static class Translator
    {
        #region Constants

        /// <summary>
        /// Resolved once at type initialization, for example to &lt;base
        /// directory&gt;/Resources/Dictionary.xml.
        /// </summary>
        private static string DictionaryPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Dictionary.xml");
        private const string ProductName = "Melsatix";
        #endregion

        #region Static Fields

        /// <summary>
        /// A null value means the cache has not been built for the current culture.
        /// </summary>
        private static IDictionary<string, string> dict;

        private static string culture;

        #endregion

        #region Static Properties

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        /// <value>The culture.</value>
        /// <Modified>20.04.2015</Modified>
        public static string Culture
        {
            get
            {
                // Falls back to "BG" and stores it on the first read when no culture has been set.
                return culture ?? (culture = "BG");
            }

            set
            {
                culture = value;
                // Clearing the cache forces GetResourceDictionary to reload entries in the new
                // culture.
                dict = null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the resource dictionary.
        /// </summary>
        /// <returns>IDictionary&lt;System.String, System.String&gt;.</returns>
        /// <Modified>20.04.2015</Modified>
        private static IDictionary<string, string> GetResourceDictionary()
        {
            if (dict == null)
            {
                // Assigned before loading because GetData adds to this field directly. If loading
                // fails, the empty or partly filled cache stays in place until Culture is set
                // again.
                dict = new Dictionary<string, string>();
                GetResource();
            }

            return dict;
        }

        /// <summary>
        /// Gets the resource.
        /// </summary>
        /// <Modified>20.04.2015</Modified>
        private static void GetResource()
        {
            // This call sits outside the try, so load errors other than a missing file reach the
            // caller.
            XmlNode root = GetRoot();

            try
            {
                // When the file is missing, root is null and this throws. The empty catch then
                // leaves the cache empty.
                GetChild(root);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the child.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <Modified>20.04.2015</Modified>
        private static void GetChild(XmlNode root)
        {
            bool match = false;
            foreach (XmlNode child in root.SelectNodes("*"))
            {
                // Reset for each group, so a match never carries over to the next sibling.
                match = false;
                foreach (XmlAttribute att in child.Attributes)
                {
                    if (att.Name == "Product")
                    {
                        // A group tagged Product="All" or Product="Melsatix" is read, and any
                        // other group is skipped.
                        if (att.Value == "All" || att.Value == ProductName)
                        {
                            match = true;
                            break;
                        }
                    }
                }

                if (match == true)
                {
                    GetData(child);
                }
            }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <Modified>20.04.2015</Modified>
        private static void GetData(XmlNode root)
        {
            string key;
            string value;

            foreach (XmlNode node in root.SelectNodes("*"))
            {
                // Language list elements hold no entries and are skipped.
                if (node.Name == "Languages")
                {
                    continue;
                }

                foreach (XmlAttribute att in node.Attributes)
                {
                    if (att.Name != "Key")
                    {
                        continue;
                    }

                    key = att.Value;

                    value = GetString(node);

                    // An entry with no text for the current culture is left out, so lookups for it
                    // fall back to the key.
                    if (string.IsNullOrEmpty(value))
                    {
                        break;
                    }

                    // A key that appears again, even in a later group, overwrites the earlier
                    // value.
                    if (!dict.ContainsKey(key))
                    {
                        dict.Add(new KeyValuePair<string, string>(key, value));
                    }
                    else
                    {
                        dict[key] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <returns>System.String.</returns>
        /// <Modified>20.04.2015</Modified>
        private static string GetString(XmlNode root)
        {
            // Searches grandchildren of the entry and returns the InnerText of the first one whose
            // Lang equals Culture.
            foreach (XmlNode langNode in root.ChildNodes)
            {
                foreach (XmlNode node in langNode.SelectNodes("*"))
                {
                    foreach (XmlAttribute att in node.Attributes)
                    {
                        if (att.Name != "Lang" || att.Value != Culture)
                        {
                            continue;
                        }

                        return node.InnerText;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the root.
        /// </summary>
        /// <returns>XmlElement.</returns>
        /// <Modified>20.04.2015</Modified>
        private static XmlElement GetRoot()
        {
            var xmlDocument = LoadDocument();
            var root = xmlDocument.DocumentElement;

            return root;
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>System.String.</returns>
        /// <Modified>20.04.2015</Modified>
        public static string GetString(string key)
        {
            try
            {
                // The indexer throws KeyNotFoundException for an absent key, which the catch below
                // turns into a fallback.
                return GetResourceDictionary()[key];
            }
            catch (KeyNotFoundException)
            {
                // For example, GetString("Save") returns "Save" when no translation was loaded.
                return key;
            }
        }

        /// <summary>
        /// Loads the xml document.
        /// </summary>
        /// <returns>XmlDocument.</returns>
        private static XmlDocument LoadDocument()
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.PreserveWhitespace = false;

            try
            {
                xmlDocument.Load(DictionaryPath);
            }
            catch (FileNotFoundException ex)
            {
                // The exception is swallowed. The empty document then has a null DocumentElement,
                // and GetChild fails inside its try.
                ex.ToString();
            }

            return xmlDocument;
        }

        /// <summary>
        /// Gets the resource path.
        /// </summary>
        /// <returns>System.String.</returns>
        /// <Modified>20.04.2015</Modified>
        private static string GetResourcePath()
        {
            // Returns the folder of this assembly's file. DictionaryPath is built from the
            // AppDomain base directory instead.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        #endregion
    }
}
