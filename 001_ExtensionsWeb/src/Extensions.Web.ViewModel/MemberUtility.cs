/*
 * Provides reflection helpers for binding: a process-wide cache of property and event descriptors
 * per control type, a formatter that writes Type objects as C# source names, and EqualsObject,
 * which compares values by serialized bytes. The lookups taking a BoundPropertyEntry rescan the
 * type and replace cached entries. The lookups taking a type and a name read the cache first and
 * scan, without replacing, only on a miss. Cache keys are the descriptor's exact Name, while scans
 * match case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.UI;
using System.Linq;
using System.CodeDom;
using System.Resources;
using System.ComponentModel;

namespace Extensions.Web.ViewModel
{
    class MemberUtility
    {
        /// <summary>
        /// Shared by all lookups; per-type entries are created on first access and never removed.
        /// </summary>
        static TypeDescriptorDictionary types = new TypeDescriptorDictionary();

        /// <summary>
        /// Property descriptors are stored wrapped in ExpressionPropertyDescriptor, and event
        /// descriptors are stored as found.
        /// </summary>
        class TypeMemberDictionary
        {
            public Dictionary<string, PropertyDescriptor> Propertys = new Dictionary<string, PropertyDescriptor>();

            public Dictionary<string, EventDescriptor> Events = new Dictionary<string, EventDescriptor>();
        }

        class TypeDescriptorDictionary
        {
            private Dictionary<Type, TypeMemberDictionary> types = new Dictionary<Type, TypeMemberDictionary>();

            /// <summary>
            /// Always returns an entry, creating and caching an empty one for an unseen type while
            /// holding the lock on the outer dictionary.
            /// </summary>
            public TypeMemberDictionary this[Type key]
            {
                get
                {
                    lock (types)
                    {
                        TypeMemberDictionary value;
                        if (!types.TryGetValue(key, out value))
                        {
                            value = new TypeMemberDictionary();
                            try { types.Add(key, value); }
                            catch { }
                        }
                        return value;
                    }
                }
            }
        }

        /// <summary>
        /// Passing true overwrites any cached descriptor with a fresh wrapper for this entry's
        /// property.
        /// </summary>
        internal static PropertyDescriptor GetEntryPropertyDescriptor(BoundPropertyEntry entry)
        {
            return FindEntryPropertyDescriptor(entry.ControlType, entry.Name , true);
        }

        internal static EventDescriptor GetEntryEventDescriptor(BoundPropertyEntry entry)
        {
            return FindEntryEventDescriptor(entry.ControlType, entry.Name , true);
        }

        /// <summary>
        /// A cache hit needs the exact-case name, so "text" misses even when "Text" is cached; the
        /// scan then finds Text case-insensitively and returns the cached entry without replacing
        /// it. The result is null when the type has no such property. The scan runs while this
        /// thread holds the dictionary lock, and because C# locks are reentrant the nested lock in
        /// Find does not block.
        /// </summary>
        internal static PropertyDescriptor GetEntryPropertyDescriptor(Type controlType, string propertyName)
        {
            Dictionary<string, PropertyDescriptor> dic = types[controlType].Propertys;

            PropertyDescriptor pd;

            lock (dic)
            {
                if (!dic.TryGetValue(propertyName, out pd))
                {
                    return FindEntryPropertyDescriptor(controlType,propertyName,false);
                }
            }

            return pd;
        }

        /// <summary>
        /// The cache is keyed by the plain event name, such as "Click", while the scan expects the
        /// "On" form, so the prefix is added on a miss.
        /// </summary>
        internal static EventDescriptor GetEntryEventDescriptor(Type controlType, string eventName)
        {
            Dictionary<string, EventDescriptor> dic = types[controlType].Events;

            EventDescriptor ed;

            lock (dic)
            {
                if (!dic.TryGetValue(eventName, out ed))
                {
                    return FindEntryEventDescriptor(controlType, "On" + eventName , false);
                }
            }

            return ed;
        }




        /// <summary>
        /// Scans the TypeDescriptor properties case-insensitively and takes the first match. With
        /// replase false an existing cache entry is returned unchanged; with true it is overwritten
        /// by a new wrapper. Returns null when no property matches.
        /// </summary>
        private static PropertyDescriptor FindEntryPropertyDescriptor(Type controlType, string propertyName , bool replase)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(controlType))
            {
                if (property.Name.ToLower() == propertyName.ToLower())
                {
                    Dictionary<string, PropertyDescriptor> dic = types[controlType].Propertys;

                    PropertyDescriptor pd;
                    lock (dic)
                    {
                        if (!dic.TryGetValue(property.Name, out pd))
                        {
                            pd = new ExpressionPropertyDescriptor(property);
                            try
                            {
                                dic.Add(property.Name, pd);
                            }
                            catch { }
                        }
                        else if (replase)
                        {
                            pd = new ExpressionPropertyDescriptor(property);
                            dic[property.Name] = pd;
                        }
                    }

                    return pd;
                }
            }


            return null;
        }

        /// <summary>
        /// Mirrors the property search for events: "OnClick" or "onclick" matches the Click event,
        /// which is cached under "Click" without wrapping.
        /// </summary>
        private static EventDescriptor FindEntryEventDescriptor(Type controlType, string eventName, bool replase)
        {
            foreach (EventDescriptor eventDescriptor in TypeDescriptor.GetEvents(controlType))
            {
                if (("On" + eventDescriptor.Name).ToLower() == eventName.ToLower())
                {

                    Dictionary<string, EventDescriptor> dic = types[controlType].Events;

                    EventDescriptor ed;
                    lock (dic)
                    {
                        if (!dic.TryGetValue(eventDescriptor.Name, out ed))
                        {
                            ed = eventDescriptor;
                            try
                            {
                                dic.Add(eventDescriptor.Name, ed);
                            }
                            catch { }
                        }
                        else if (replase)
                        {
                            ed = eventDescriptor;
                            dic[eventDescriptor.Name] = ed;
                        }
                    }

                    return ed;
                }
            }

            
            return null;
        }


        /// <summary>
        /// Writes a type as namespace-qualified C# source and recurses into generic arguments, so
        /// Dictionary&lt;string, List&lt;int&gt;&gt; becomes
        /// System.Collections.Generic.Dictionary&lt;System.String,
        /// System.Collections.Generic.List&lt;System.Int32&gt;&gt;, and int becomes System.Int32.
        /// </summary>
        internal static string TypeGenericNameHandle(Type type)
        {
            String name = type.Name;
            int i = name.IndexOf("`");
            if (i < 0)
            {
                return type.Namespace + "." + name;
            }
            else
            {
                string fullName = ""; 
                fullName += type.Namespace + "." + name.Substring(0, i);
                fullName += "<";
                bool isFirst = true;
                foreach (Type arg in type.GetGenericArguments())
                {
                    if (!isFirst)
                    {
                        fullName += ", ";
                    }
                    fullName += TypeGenericNameHandle(arg);
                    isFirst = false;
                }
                fullName += ">";
                return fullName;
            }
        }

    }

    /// <summary>
    /// Holds a value and, when its runtime type is ISerializable or marked [Serializable], a
    /// BinaryFormatter snapshot taken at wrap time, so equality compares the state as it was when
    /// the value was wrapped.
    /// </summary>
    class EqualsObject<T>
    {
        private byte[] _bytes;

        private T _original;

        /// <summary>
        /// True only when a snapshot exists; null and non-serializable values have none.
        /// </summary>
        public bool IsSerially
        {
            get
            {
                return _bytes != null;
            }
        }

        public T Value
        {
            get
            {
                return _original;
            }
        }

        protected EqualsObject() { }

        /// <summary>
        /// Wrapping serializes at once, so any serialization exception surfaces at the conversion.
        /// </summary>
        public static implicit operator EqualsObject<T>(T value)
        {
            EqualsObject<T> obj = new EqualsObject<T>();
            if (value != null && IsSerializable(value))
            {
                obj._bytes = GetObjectByte(value);
            }
            else
            {
                obj._bytes = null;
            }
            obj._original = value;
            return obj;
        }

        public static explicit operator T(EqualsObject<T> obj)
        {
            return obj._original;
        }

        static bool IsSerializable(object obj)
        {
            // The attribute is checked on the runtime type, not on T.
            return (obj is System.Runtime.Serialization.ISerializable) || Attribute.IsDefined(obj.GetType(), typeof(SerializableAttribute));
        }

        static byte[] GetObjectByte(object obj)
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.Serialize(stream, obj);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Two distinct serializable objects compare equal when their serialized bytes match, even
        /// though object.Equals would compare them by reference.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument equals only a wrapper around null.
            if (obj == null)
            {
                return object.Equals(_original, obj);
            }

            EqualsObject<object> eObj;
            // This matches only wrappers whose type argument is exactly object.
            if (obj is EqualsObject<object>)
            {
                eObj = (EqualsObject<object>)obj;
            }
            else if (obj is EqualsObject<T>)
            {
                // Another wrapper of the same T is unwrapped and compared through the raw-value
                // path below, which serializes its value again.
                return Equals(((EqualsObject<T>)obj)._original);
            }
            else
            {
                eObj = new EqualsObject<object>();
                if (IsSerializable(obj))
                {
                    eObj._bytes = GetObjectByte(obj);
                }
                eObj._original = obj;
            }

            // The byte comparison needs both sides serialized; otherwise the code falls back to
            // object.Equals on the raw values.
            if (_original != null && eObj._original != null && IsSerially && eObj.IsSerially)
            {
                return _bytes.SequenceEqual(eObj._bytes);
            }

            return object.Equals(_original, eObj._original);
        }

        public static bool operator ==(EqualsObject<T> left, object right)
        {
            // object.Equals avoids re-entering this operator; a null left operand equals only a
            // null right operand.
            return object.Equals(left, null) ? (right == null) : left.Equals(right);
        }

        public static bool operator !=(EqualsObject<T> left, object right)
        {
            return !(left == right);
        }
    }
}
