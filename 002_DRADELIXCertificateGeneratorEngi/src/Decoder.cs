/*
 * Validates a key/value map against a stored check entry and then converts its string values into
 * typed properties. The constructor sorts the values of all keys that do not start with "~", joins
 * them, and compares the string's hash with "~CHK1" and the Crc32 logger hash with "~CHK2". A
 * match on either one is enough, and only then is the map stored for PopulateClass and GetValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using DRADELIX.Certificate.Generator.Engine.Utilities;

namespace DRADELIX.Certificate.Generator.Engine
{
    public class Decoder
    {
        private Dictionary<string, string> _data;

        public Decoder(Dictionary<string, string> data)
        {
            const string CHECK_1 = "~CHK1";
            const string CHECK_2 = "~CHK2";

            List<string> lines = new List<string>();
            foreach (var entry in data)
            {
                if (!entry.Key.StartsWith("~"))
                    lines.Add(entry.Value);
            }
            // Sorting makes the joined string independent of dictionary order. Values are sorted,
            // not keys, so the values "b" and "a" join as "ab".
            lines.Sort();
            var joinedLines = string.Join("", lines);
            bool isOk = false;
            string chkValue;
            if( data.TryGetValue(CHECK_1, out chkValue))
            {
                if( chkValue == joinedLines.GetHashCode().ToString())
                {
                    isOk = true;
                }
            }
            if(data.TryGetValue(CHECK_2, out chkValue))
            {
                var crc = new Crc32();
                if( chkValue == crc.ComputeLoggerHash(joinedLines).ToString())
                {
                    isOk = true;
                }
            }
            // If neither check matches, _data stays null.
            if( isOk)
            {
                _data = data;
                return;
            }
        }


        /// <summary>
        /// For each public property of T, looks up "className.PropertyName", or just the property
        /// name when className is empty. The text is converted with the invariant culture, so "1.5"
        /// parses as 1.5 in any locale, and properties without a key keep their current value. T is
        /// the static type, so passing an object as a base type sees only that type's properties.
        /// </summary>
        public void PopulateClass<T>(string className, T value)
        {
            var props = typeof(T).GetProperties();
            foreach (var prop in props)
            {
                var propName = string.IsNullOrEmpty(className) ? prop.Name : $"{className}.{prop.Name}";
                if (_data.ContainsKey(propName))
                {
                    prop.SetValue(value, System.Convert.ChangeType(_data[propName], prop.PropertyType, CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Returns default(T) when the key is absent, for example 0.0 for double. Present values
        /// are converted with the invariant culture.
        /// </summary>
        public T GetValue<T>(string lookupName)
        {
            return _data.ContainsKey(lookupName)
                ? (T) System.Convert.ChangeType(_data[lookupName], typeof(T), CultureInfo.InvariantCulture)
                : default(T);
        }
    }
}
