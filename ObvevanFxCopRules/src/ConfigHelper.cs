using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Obvevan.Util.Setting
{
    public static class ConfigHelper
    {
        /// <summary>
        /// The appSettings section of the config file beside a class's assembly (Name.dll.config).
        /// </summary>
        public static class AppSettings
        {
            /// <summary>
            /// Sets each static field whose name is a key to that key's value. A field with no key,
            /// or a class with no config file, keeps its defaults.
            /// </summary>
            public static void InitClass(Type type)
            {
                string path = type.Assembly.Location + ".config";
                if (!File.Exists(path))
                {
                    return;
                }

                foreach (XElement add in XDocument.Load(path).Root.Elements("appSettings").Elements("add"))
                {
                    FieldInfo field = type.GetField((string)add.Attribute("key"), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                    if (field != null)
                    {
                        field.SetValue(null, Convert.ChangeType((string)add.Attribute("value"), field.FieldType, CultureInfo.InvariantCulture));
                    }
                }
            }
        }
    }
}
