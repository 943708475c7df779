/*
 * Resolves a textual member expression such as "Order.Lines[0].Name" against a type and a
 * component object. The result is an ExpressionProperty or ExpressionMethod wrapper, or null when
 * nothing matches. DecipherExpression walks every dotted prefix and rewrites type, expression and
 * component by reference, so only the last segment is left to resolve, against the object that
 * owns it. Callers must therefore use the updated component. Property lookup tries reflection,
 * then MemberUtility descriptors for plain names. For dynamic objects that expose the name, it
 * falls back to getters and setters built on C# runtime-binder call sites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using Extensions.Linq;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;

namespace Extensions.Web.ViewModel.Expression
{
    internal class TypeExpressionMember
    {
        /// <summary>
        /// For an indexed last segment, the result wraps the innermost indexer resolved. In that
        /// case component is the collection it applies to and index holds the converted arguments.
        /// For "Items[2]" on a List&lt;int&gt; property, the result wraps List.Item, component is
        /// the list and index is {2}. Otherwise index is null.
        /// </summary>
        public static ExpressionProperty GetProperty(Type type, string expression, ref object component, out object[] index)
        {
            DecipherExpression(ref type, ref expression, ref component);
            if ((expression.Contains("[")) && (expression.Contains("]")))
            {
                string indexString = expression.Substring(expression.IndexOf("[") + 1);
                // Because "][" and "||" have the same length, positions still line up, and IndexOf
                // finds the final bracket. For "Items[0][1]" the substring is "0][1]", the
                // replaced string is "0||1]", the index is 4, and the result is "0][1".
                indexString = indexString.Remove(indexString.Replace("][", "||").IndexOf("]"));
                expression = expression.Remove(expression.IndexOf("["));

                // Only public properties are looked up here. DecipherExpression also accepts
                // non-public ones.
                PropertyInfo propertyInfo = type.GetProperty(expression, BindingFlags.Instance | BindingFlags.Public);
                if ((propertyInfo != null) && (indexString != ""))
                {
                    PropertyInfo headPropertyInfo = propertyInfo;
                    index = null;
                    // Each bracket group moves one level down through the Item indexer of the
                    // current property's type.
                    foreach (string indexElement in indexString.Split(new string[] { "][" }, StringSplitOptions.None))
                    {
                        PropertyInfo defaultIndexer = headPropertyInfo.PropertyType.GetProperty("Item", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        if (defaultIndexer != null)
                        {
                            ParameterInfo[] indexParameters = defaultIndexer.GetIndexParameters();
                            if (indexParameters.Length > 0)
                            {
                                component = headPropertyInfo.GetValue(component, index);

                                string[] values = indexElement.Split(',');
                                index = new object[indexParameters.Length];
                                for (int p = 0; p < indexParameters.Length; p++)
                                {
                                    ParameterInfo indexParameter = indexParameters[p];
                                    // Each comma-separated value fills one indexer parameter in
                                    // order. It is trimmed of spaces, then of quotes, so ["key"]
                                    // and ['key'] both give key. It is then converted with
                                    // Convert.ChangeType to the parameter's type.
                                    index[p] = Convert.ChangeType(values[p].Trim().Trim(new char[] { '"', '\'' }), indexParameter.ParameterType);
                                }
                                headPropertyInfo = defaultIndexer;
                            }
                            else
                            {
                                // The loop stops when the type has no indexer or a parameterless
                                // Item. headPropertyInfo stays at the last level resolved.
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    return GetProperty(headPropertyInfo, type, expression, component);
                }

                // Reached when the property is missing or the brackets are empty, as in "Items[]".
                // The bare name without brackets then goes to the dynamic check.
                index = null;
                return GetProperty(propertyInfo, type, expression, component);
            }
            else
            {
                // With no brackets, a descriptor found for the name takes priority over any
                // dynamic member.
                PropertyDescriptor descriptor = MemberUtility.GetEntryPropertyDescriptor(type, expression);
                index = null;
                if (descriptor != null)
                {
                    return new DescriptorExpressionProperty(descriptor);
                }
                else if (CheckDynamicMember(component, expression))
                {
                    Getter<object, object> getter = GetDynamicMemberGetter(type, expression);
                    Setter<object, object> setter = GetDynamicMemberSetter(type, expression);
                    return new DynamicExpressionProperty(getter, setter);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Shared fallback: reflection first, then a dynamic getter/setter pair, else null.
        /// </summary>
        private static ExpressionProperty GetProperty(PropertyInfo propertyInfo, Type type, string expression, object component)
        {
            if (propertyInfo != null)
            {
                return new ReflectionExpressionProperty(propertyInfo);
            }
            else if (CheckDynamicMember(component, expression))
            {
                Getter<object, object> getter = GetDynamicMemberGetter(type, expression);
                Setter<object, object> setter = GetDynamicMemberSetter(type, expression);
                return new DynamicExpressionProperty(getter, setter);
            }
            else
                return null;
        }

        public static ExpressionMethod GetMethod(Type type, string expression, ref object component)
        {
            DecipherExpression(ref type, ref expression, ref component);
            // Name-only lookup over public and non-public instance methods. Type.GetMethod throws
            // AmbiguousMatchException when the name is overloaded.
            MethodInfo methodInfo = type.GetMethod(expression, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return GetMethod(methodInfo, type, expression, component);
        }

        public static ExpressionMethod GetMethod(Type type, string expression, Type[] types, ref object component)
        {
            DecipherExpression(ref type, ref expression, ref component);
            // This overload selects by parameter types, but Type.GetMethod(string, Type[])
            // searches only public methods.
            MethodInfo methodInfo = type.GetMethod(expression, types);
            return GetMethod(methodInfo, type, expression, component);
        }

        private static ExpressionMethod GetMethod(MethodInfo methodInfo, Type type, string expression, object component)
        {
            if (methodInfo != null)
            {
                return new ReflectionExpressionMethod(methodInfo);
            }
            else if (CheckDynamicMember(component, expression))
            {
                Getter<object, object> getter = GetDynamicMemberGetter(type, expression);
                // A dynamic method gets only a getter. The member value is read through the binder
                // and handed to DynamicExpressionMethod.
                return new DynamicExpressionMethod(getter);
            }
            else
                return null;
        }

        /// <summary>
        /// Each pass takes the text before the first dot, reads that property from component, and
        /// drops the segment from expression. It then retargets type at the value's runtime type.
        /// For "Customer.Address.City" it ends with component = the Address value and expression =
        /// "City".
        /// </summary>
        private static void DecipherExpression(ref Type type, ref string expression, ref object component)
        {
            while (expression.Contains("."))
            {
                string access = expression.Remove(expression.IndexOf("."));
                string indexString = "";
                if ((access.Contains("[")) && (access.Contains("]")))
                {
                    indexString = access.Substring(access.IndexOf("[") + 1);
                    indexString = indexString.Remove(indexString.Replace("][", "||").IndexOf("]"));
                    access = access.Remove(access.IndexOf("["));
                }

                // Unlike the final-segment lookup, this also accepts non-public properties.
                PropertyInfo propertyInfo = type.GetProperty(access, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);                
                if (propertyInfo != null)
                {
                    expression = expression.Substring(expression.IndexOf(".") + 1);
                    if (indexString != "")
                    {
                        PropertyInfo headPropertyInfo = propertyInfo;
                        object[] index = null;
                        foreach (string item in indexString.Split(new string[] { "][" }, StringSplitOptions.None))
                        {
                            PropertyInfo defaultIndexer = headPropertyInfo.PropertyType.GetProperty("Item", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                            if (defaultIndexer != null)
                            {
                                ParameterInfo[] indexParameters = defaultIndexer.GetIndexParameters();
                                if (indexParameters.Length > 0)
                                {
                                    if (index == null) // later passes: component is already indexed
                                        component = headPropertyInfo.GetValue(component, index);

                                    string[] values = item.Split(',');
                                    index = new object[indexParameters.Length];
                                    for (int p = 0; p < indexParameters.Length; p++)
                                    {
                                        var indexParameter = indexParameters[p];
                                        index[p] = Convert.ChangeType(values[p].Trim().Trim(new char[] { '"', '\'' }), indexParameter.ParameterType);
                                    }

                                    // Indexers chain: for "Grid[1][2].X", the first pass reads
                                    // Grid, then takes Grid[1]. The second pass uses the element
                                    // type's Item indexer to take that element's [2].
                                    component = defaultIndexer.GetValue(component, index);
                                    headPropertyInfo = defaultIndexer;
                                }
                                else
                                {
                                    // Without a usable indexer, the head property is read without
                                    // arguments and the remaining brackets are ignored.
                                    component = headPropertyInfo.GetValue(component, null);
                                    break;
                                }
                            }
                            else
                            {
                                component = headPropertyInfo.GetValue(component, null);
                                break;
                            }
                        }
                    }
                    else
                    {
                        component = propertyInfo.GetValue(component, null);
                    }

                    if (component == null)
                    {
                        // a null part: the rest of the expression names nothing
                        expression = string.Empty;
                        return;
                    }
                    // Uses the runtime type, not the declared property type, so later segments can
                    // reach members that exist only on a derived type.
                    type = component.GetType();
                }
                else
                {
                    // An unknown segment ends the walk. The rest of the expression, dots included,
                    // is then treated by the caller as one member name.
                    return;
                }
            }
        }

        /// <summary>
        /// True only when component implements IDynamicMetaObjectProvider and is one of the listed
        /// dictionary kinds or a DynamicObject. An ExpandoObject, for example, passes through its
        /// IDictionary&lt;string, object&gt; view. A non-generic IDictionary is matched by
        /// comparing each key's ToString() to the name.
        /// </summary>
        private static bool CheckDynamicMember(object component, string member)
        {
            if (component is IDynamicMetaObjectProvider)
            {
                if (component is IDictionary<string, object>)
                {
                    return ((IDictionary<string, object>)component).ContainsKey(member);
                }
                else if (component is IDictionary<object, object>)
                {
                    return ((IDictionary<object, object>)component).ContainsKey(member);
                }
                else if (component is IDictionary)
                {
                    return ((IDictionary)component).Keys.Cast<object>().Where(a => a.ToString() == member).Any();
                }
                else if (component is DynamicObject)
                {
                    return ((DynamicObject)component).GetDynamicMemberNames().Contains(member);
                }
            }
            return false;
        }

        private static Getter<object, object> GetDynamicMemberGetter(Type type, string member)
        {
            // The binder resolves the member name at run time with type as the calling context.
            // The single argument info describes the receiver.
            var binder = Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, member, type, new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) });
            // The call site is created once here and reused by every call of the returned getter.
            var site = CallSite<Func<CallSite, object, object>>.Create(binder);
            var getter = new Getter<object, object>(delegate(object obj)
            {
                return site.Target(site, obj);
            });
            return getter;
        }

        private static Setter<object, object> GetDynamicMemberSetter(Type type, string member)
        {
            // Two argument infos are used: the receiver object and the value to assign.
            var binder = Microsoft.CSharp.RuntimeBinder.Binder.SetMember(CSharpBinderFlags.None, member, type, new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) });
            var site = CallSite<Func<CallSite, object, object, object>>.Create(binder);
            var setter = new Setter<object, object>(delegate(object obj, object value)
            {
                site.Target(site, obj, value);
            });
            return setter;
        }
    }
}
