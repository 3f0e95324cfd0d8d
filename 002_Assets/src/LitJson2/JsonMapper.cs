/*
 * Reading starts at ToObject, whose ReadValue branches to ReadArray for arrays and lists,
 * ReadObject for dictionaries and classes, and the importers table for scalars; writing is
 * WriteValue walking the object recursively. Both directions take a type's public instance fields
 * and properties from GetMembers, which builds them once per type into memberCache under a lock.
 * JSON members with no matching assignable member are skipped with SkipValue instead of failing
 * the read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace LitJson2
{
    // Turns JSON text into objects of the game's data classes and back.
    public static class JsonMapper
    {
        /// <summary>
        /// Entries are added per type on first use and never removed; reads and writes share it.
        /// </summary>
        private static readonly Dictionary<Type, Dictionary<string, PropertyMetadata>> memberCache =
            new Dictionary<Type, Dictionary<string, PropertyMetadata>>();

        // Converts a JSON scalar (int, long, double, string, bool) into the wanted type.
        private static readonly Dictionary<Type, ImporterFunc<object, object>> importers = MakeImporters();

        /// <summary>
        /// Every ReadValue call expects the reader already on the value's first token, hence the
        /// first Read; the second Read's result is not used.
        /// </summary>
        public static T ToObject<T>(string json)
        {
            var reader = new JsonReader(json);
            reader.Read();
            object result = ReadValue(typeof(T), reader);
            reader.Read();
            return (T)result;
        }

        public static string ToJson(object obj)
        {
            var writer = new JsonWriter();
            WriteValue(obj, writer);
            return writer.ToString();
        }

        /// <summary>
        /// Each scalar type gets the same converter, Convert.ChangeType with the invariant culture:
        /// a long 3 becomes byte 3, a string "1.5" becomes double 1.5 whatever the device locale,
        /// and a long 300 into byte throws OverflowException, which ReadValue wraps.
        /// </summary>
        private static Dictionary<Type, ImporterFunc<object, object>> MakeImporters()
        {
            var table = new Dictionary<Type, ImporterFunc<object, object>>();
            Type[] types =
            {
                typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
                typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal),
                typeof(string), typeof(bool), typeof(DateTime)
            };
            foreach (Type t in types)
            {
                Type target = t;
                table[t] = value => Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            return table;
        }

        private static object ReadValue(Type type, JsonReader reader)
        {
            Type underlying = Nullable.GetUnderlyingType(type);
            switch (reader.Token)
            {
                case JsonToken.Null:
                    // JSON null is refused only for non-nullable value types; classes, strings and
                    // Nullable<T> get null, and Nullable<T> scalars are otherwise read as T.
                    if (type.IsValueType && underlying == null)
                        throw new JsonException("Can't assign null to " + type);
                    return null;
                case JsonToken.ArrayStart:
                    return ReadArray(type, reader);
                case JsonToken.ObjectStart:
                    return ReadObject(type, reader);
            }

            if (underlying != null)
                type = underlying;
            object value = reader.Value;
            // A value already of the target type, such as a string into string, is returned
            // without conversion.
            if (type.IsInstanceOfType(value))
                return value;
            try
            {
                // Enums accept a member name through Enum.Parse or a number through Enum.ToObject,
                // which yields that value even when no member declares it.
                if (type.IsEnum)
                {
                    string name = value as string;
                    return name != null ? Enum.Parse(type, name) : Enum.ToObject(type, value);
                }
                ImporterFunc<object, object> importer;
                if (importers.TryGetValue(type, out importer))
                    return importer(value);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException ||
                                      e is OverflowException || e is ArgumentException)
            {
                // Only conversion failures are wrapped, keeping the original as InnerException; a
                // scalar into a type with no importer reaches the throw below.
                throw new JsonException("Can't convert '" + value + "' to " + type, e);
            }
            throw new JsonException("Can't read a JSON " + reader.Token + " into " + type);
        }

        private static object ReadArray(Type type, JsonReader reader)
        {
            // Non-array targets must implement IList and a generic IList<T>, else the array is
            // refused.
            Type elementType = type.IsArray ? type.GetElementType() : ListElementType(type);
            if (elementType == null)
                throw new JsonException("Can't read a JSON array into " + type);

            // An array's length isn't known until ArrayEnd, so elements go into a List<T> first
            // and are copied into an array of exactly that size.
            IList list = type.IsArray
                ? (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType))
                : (IList)Activator.CreateInstance(type);
            // ReadValue ends on a value's last token (the scalar, or its closing bracket), so each
            // Read lands on the next element or on ArrayEnd.
            while (reader.Read() && reader.Token != JsonToken.ArrayEnd)
                list.Add(ReadValue(elementType, reader));

            if (!type.IsArray)
                return list;
            Array array = Array.CreateInstance(elementType, list.Count);
            list.CopyTo(array, 0);
            return array;
        }

        /// <summary>
        /// A non-generic IList such as ArrayList has no IList&lt;T&gt; and yields null.
        /// </summary>
        private static Type ListElementType(Type type)
        {
            if (!typeof(IList).IsAssignableFrom(type))
                return null;
            foreach (Type i in type.GetInterfaces())
            {
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))
                    return i.GetGenericArguments()[0];
            }
            return null;
        }

        private static object ReadObject(Type type, JsonReader reader)
        {
            // Each property name becomes the key as a string; values are read as the second type
            // argument.
            if (typeof(IDictionary).IsAssignableFrom(type) && type.IsGenericType)
            {
                Type valueType = type.GetGenericArguments()[1];
                var dict = (IDictionary)Activator.CreateInstance(type);
                while (reader.Read() && reader.Token != JsonToken.ObjectEnd)
                {
                    string key = (string)reader.Value;
                    reader.Read();
                    dict[key] = ReadValue(valueType, reader);
                }
                return dict;
            }

            // Other classes need a public parameterless constructor for Activator.CreateInstance.
            if (type.IsPrimitive || type == typeof(string) || type.IsArray || type.IsAbstract)
                throw new JsonException("Can't read a JSON object into " + type);

            object obj = Activator.CreateInstance(type);
            Dictionary<string, PropertyMetadata> members = GetMembers(type);
            while (reader.Read() && reader.Token != JsonToken.ObjectEnd)
            {
                string name = (string)reader.Value;
                reader.Read();

                PropertyMetadata member;
                // Names match exactly, case included; unknown names, readonly fields and
                // setter-less properties have their value skipped so extra JSON members don't fail
                // the read.
                if (!members.TryGetValue(name, out member) || !CanAssign(member))
                {
                    SkipValue(reader);
                    continue;
                }
                object value = ReadValue(member.Type, reader);
                if (member.IsField)
                    ((FieldInfo)member.Info).SetValue(obj, value);
                else
                    ((PropertyInfo)member.Info).SetValue(obj, value, null);
            }
            return obj;
        }

        /// <summary>
        /// Starts on a value's first token and stops on its last: a scalar leaves at once with
        /// depth 0, while {"a":[1]} counts 1, 2, 1, 0 and stops on the closing brace.
        /// </summary>
        private static void SkipValue(JsonReader reader)
        {
            int depth = 0;
            do
            {
                if (reader.Token == JsonToken.ObjectStart || reader.Token == JsonToken.ArrayStart)
                    depth++;
                else if (reader.Token == JsonToken.ObjectEnd || reader.Token == JsonToken.ArrayEnd)
                    depth--;
            }
            while (depth > 0 && reader.Read());
        }

        private static void WriteValue(object obj, JsonWriter writer)
        {
            // Order matters: string comes before IEnumerable and DateTime and Enum before
            // IFormattable, since each also matches the later test.
            if (obj == null)
            {
                writer.WriteNull();
                return;
            }
            if (obj is string || obj is char)
            {
                writer.Write(obj.ToString());
                return;
            }
            if (obj is bool)
            {
                writer.Write((bool)obj);
                return;
            }
            if (obj is DateTime)
            {
                writer.Write(((DateTime)obj).ToString("o", CultureInfo.InvariantCulture));
                return;
            }
            if (obj is Enum)
            {
                // Enums are written as their underlying number, never their name; ReadValue
                // accepts either form.
                writer.WriteNumber((IFormattable)Convert.ChangeType(obj, Enum.GetUnderlyingType(obj.GetType())));
                return;
            }
            if (obj is IFormattable)
            {
                writer.WriteNumber((IFormattable)obj);
                return;
            }

            IDictionary dict = obj as IDictionary;
            if (dict != null)
            {
                writer.WriteObjectStart();
                foreach (DictionaryEntry entry in dict)
                {
                    // Keys become strings through invariant Convert.ToString, so an int key 5 is
                    // written as "5".
                    writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                    WriteValue(entry.Value, writer);
                }
                writer.WriteObjectEnd();
                return;
            }

            IEnumerable items = obj as IEnumerable;
            // Dictionaries are enumerable too, which is why this comes after the dictionary check.
            if (items != null)
            {
                writer.WriteArrayStart();
                foreach (object item in items)
                    WriteValue(item, writer);
                writer.WriteArrayEnd();
                return;
            }

            Type type = obj.GetType();
            // DontSerializeReadonlyFieldsInClass on the type or a base class leaves out readonly
            // fields and setter-less properties, the ones ReadObject couldn't assign back.
            bool skipReadonly = type.IsDefined(typeof(DontSerializeReadonlyFieldsInClass), true);
            writer.WriteObjectStart();
            foreach (KeyValuePair<string, PropertyMetadata> pair in GetMembers(type))
            {
                PropertyMetadata member = pair.Value;
                if (skipReadonly && !CanAssign(member))
                    continue;
                object value;
                if (member.IsField)
                {
                    value = ((FieldInfo)member.Info).GetValue(obj);
                }
                else
                {
                    var property = (PropertyInfo)member.Info;
                    if (property.GetGetMethod() == null)
                        continue;
                    value = property.GetValue(obj, null);
                }
                writer.WritePropertyName(pair.Key);
                WriteValue(value, writer);
            }
            writer.WriteObjectEnd();
        }

        private static bool CanAssign(PropertyMetadata member)
        {
            if (member.IsField)
                return !((FieldInfo)member.Info).IsInitOnly;
            return ((PropertyInfo)member.Info).GetSetMethod() != null;
        }

        // Public instance fields and properties of a type, by name (declared order, fields first).
        private static Dictionary<string, PropertyMetadata> GetMembers(Type type)
        {
            // Lookup and building share one lock, so concurrent first calls for a type build its
            // table once.
            lock (memberCache)
            {
                Dictionary<string, PropertyMetadata> members;
                if (memberCache.TryGetValue(type, out members))
                    return members;

                members = new Dictionary<string, PropertyMetadata>();
                // Fields go first, so a property can't displace a field of the same name, and
                // among duplicate names only the first seen is kept.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!members.ContainsKey(field.Name))
                        members.Add(field.Name, new PropertyMetadata { Info = field, IsField = true, Type = field.FieldType });
                }
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.GetIndexParameters().Length == 0 && !members.ContainsKey(property.Name))
                        members.Add(property.Name, new PropertyMetadata { Info = property, IsField = false, Type = property.PropertyType });
                }
                memberCache[type] = members;
                return members;
            }
        }
    }
}
