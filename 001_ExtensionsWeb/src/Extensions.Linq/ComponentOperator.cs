/*
 * Builds compiled delegates from LINQ expression trees, so that fields, properties, instance
 * methods and constructors named at run time can be called like ordinary delegates. Each builder
 * method creates parameter expressions, then a member, call or new-object body, then wraps them in
 * a lambda and compiles it. The name-based Set/Get overloads compile a fresh delegate on every
 * call, while the delegate-based overloads let a caller reuse one it already holds. Only the
 * default-value factories are cached, in a static dictionary shared by all instances and guarded
 * by a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Extensions.Linq
{
    public class ComponentOperator
    {
        /// <summary>
        /// Compiles (instance, value) =&gt; instance.field = value. Expression.Field looks the name
        /// up on TObject when the lambda is built, and throws ArgumentException if no such field
        /// exists. Expression.Assign throws if TValue cannot be assigned to the field's type.
        /// </summary>
        public Setter<TObject, TValue> GetFieldSetter<TObject, TValue>(string fieldName)
        {
            ParameterExpression paramExpressionInstance = Expression.Parameter(typeof(TObject));
            ParameterExpression paramExpressionValue = Expression.Parameter(typeof(TValue));
            MemberExpression fieldExpression = Expression.Field(paramExpressionInstance, fieldName);
            BinaryExpression assignExpression = Expression.Assign(fieldExpression, paramExpressionValue);

            Expression<Setter<TObject, TValue>> lambda = Expression.Lambda<Setter<TObject, TValue>>(assignExpression, paramExpressionInstance, paramExpressionValue);
            return lambda.Compile();
        }
        /// <summary>
        /// Compiles instance =&gt; instance.field. No Convert node is inserted, so the field's type
        /// must match TValue. For example, asking for an int field as object throws when the lambda
        /// is built.
        /// </summary>
        public Getter<TObject, TValue> GetFieldGetter<TObject, TValue>(string fieldName)
        {
            ParameterExpression paramExpressionInstance = Expression.Parameter(typeof(TObject));
            MemberExpression propertyExpression = Expression.Field(paramExpressionInstance, fieldName);

            Expression<Getter<TObject, TValue>> lambda = Expression.Lambda<Getter<TObject, TValue>>(propertyExpression, paramExpressionInstance);
            return lambda.Compile();
        }

        public void SetField<TObject, TValue>(TObject obj, Setter<TObject, TValue> setter, TValue value)
        {
            setter.Invoke(obj, value);
        }
        /// <summary>
        /// Compiles a new setter on every call. Keeping the delegate from GetFieldSetter and
        /// passing it to the overload above avoids repeating that compile.
        /// </summary>
        public void SetField<TObject, TValue>(TObject obj, string fieldName, TValue value)
        {
            SetField(obj, GetFieldSetter<TObject, TValue>(fieldName), value);
        }

        public TValue GetField<TObject, TValue>(TObject obj, Getter<TObject, TValue> getter)
        {
            return getter.Invoke(obj);
        }
        /// <summary>
        /// Same per-call compile as the name-based SetField. Pass a delegate from GetFieldGetter to
        /// reuse one.
        /// </summary>
        public TValue GetField<TObject, TValue>(TObject obj, string fieldName)
        {
            return GetField(obj, GetFieldGetter<TObject, TValue>(fieldName));
        }

        /// <summary>
        /// Expression.Assign needs a writable property, so a property without a set accessor throws
        /// here when the lambda is built, not later when the delegate is invoked.
        /// </summary>
        public Setter<TObject, TValue> GetPropertySetter<TObject, TValue>(string propertyName)
        {
            ParameterExpression paramExpressionInstance = Expression.Parameter(typeof(TObject));
            ParameterExpression paramExpressionValue = Expression.Parameter(typeof(TValue));
            MemberExpression propertyExpression = Expression.Property(paramExpressionInstance, propertyName);
            BinaryExpression assignExpression = Expression.Assign(propertyExpression, paramExpressionValue);

            Expression<Setter<TObject, TValue>> lambda = Expression.Lambda<Setter<TObject, TValue>>(assignExpression, paramExpressionInstance, paramExpressionValue);
            return lambda.Compile();
        }
        /// <summary>
        /// As with GetFieldGetter, the property type must match TValue, because no conversion is
        /// added.
        /// </summary>
        public Getter<TObject, TValue> GetPropertyGetter<TObject, TValue>(string propertyName)
        {
            ParameterExpression paramExpressionInstance = Expression.Parameter(typeof(TObject));
            MemberExpression propertyExpression = Expression.Property(paramExpressionInstance, propertyName);
            
            Expression<Getter<TObject, TValue>> lambda = Expression.Lambda<Getter<TObject, TValue>>(propertyExpression, paramExpressionInstance);
            return lambda.Compile();
        }

        public void SetProperty<TObject, TValue>(TObject obj, Setter<TObject, TValue> setter, TValue value)
        {
            setter.Invoke(obj, value);
        }
        /// <summary>
        /// Compiles a new setter on every call.
        /// </summary>
        public void SetProperty<TObject, TValue>(TObject obj, string propertyName, TValue value)
        {
            SetProperty(obj, GetPropertySetter<TObject, TValue>(propertyName), value);
        }

        public TValue GetProperty<TObject, TValue>(TObject obj, Getter<TObject, TValue> getter)
        {
            return getter.Invoke(obj);
        }
        /// <summary>
        /// Compiles a new getter on every call.
        /// </summary>
        public TValue GetProperty<TObject, TValue>(TObject obj, string propertyName)
        {
            return GetProperty(obj, GetPropertyGetter<TObject, TValue>(propertyName));
        }

        /// <summary>
        /// Turns an instance method of TObject into an open delegate whose first argument is the
        /// target and whose other arguments follow types. Non-public methods can be reached if
        /// bindingAttr includes NonPublic. For example, "OnCommand" with types { CommandEventArgs }
        /// yields (button, args) =&gt; button.OnCommand(args). TDelegate must list its parameters
        /// in exactly that order, with a matching return type.
        /// </summary>
        public TDelegate ConvertToExtensionMethod<TObject, TDelegate>(string methodName, Type[] types, BindingFlags bindingAttr)
        {
            // A null types array is treated as "no parameters", so GetMethod then selects the
            // parameterless overload.
            types = (types == null ? new Type[0] : types);

            ParameterExpression paramExpressionInstance = Expression.Parameter(typeof(TObject));
            // There is one parameter expression per entry in types, in the same order, so the
            // delegate's parameters line up with the signature passed to GetMethod.
            ParameterExpression[] paramExpressions = new ParameterExpression[types.Length];

            // 表達式参数
            for (int i = 0; i < types.Length; i++)
            {
                paramExpressions[i] = Expression.Parameter(types[i]);
            }

            // 表达式主体
            MethodCallExpression bodyExpression = Expression.Call(paramExpressionInstance,
                typeof(TObject).GetMethod(methodName, bindingAttr, null, types, null), paramExpressions);

            // 生成表达式树
            List<ParameterExpression> paramExpressionList = new List<ParameterExpression>(paramExpressions);
            // The instance parameter is put first so that the delegate's first argument becomes
            // the call target. If GetMethod found no match it returned null, and Expression.Call
            // throws before this point.
            paramExpressionList.Insert(0, paramExpressionInstance);

            Expression<TDelegate> lambda = Expression.Lambda<TDelegate>(bodyExpression, paramExpressionList.ToArray());
            return lambda.Compile();
        }
        /// <summary>
        /// Compiles a factory whose parameters are exactly the constructor arguments, with no
        /// instance parameter. For example, types { typeof(string) } gives s =&gt; new TObject(s).
        /// bindingAttr must include Instance plus Public or NonPublic for GetConstructor to find a
        /// constructor. When it finds none it returns null, and Expression.New then throws.
        /// </summary>
        public TDelegate ConvertToConstructorMethod<TObject, TDelegate>(Type[] types, BindingFlags bindingAttr)
        {
            types = (types == null ? new Type[0] : types);

            ParameterExpression[] paramExpressions = new ParameterExpression[types.Length];

            // 构造函数参数
            for (int i = 0; i < types.Length; i++)
            {
                paramExpressions[i] = Expression.Parameter(types[i]);
            }

            // 构造函数
            ConstructorInfo constructorInfo = typeof(TObject).GetConstructor(bindingAttr, Type.DefaultBinder, types, null);

            // 构造函数体
            NewExpression bodyExpression = Expression.New(constructorInfo, paramExpressions);

            // 构造 lambda 表达式树
            Expression<TDelegate> lambda = Expression.Lambda<TDelegate>(bodyExpression, paramExpressions);
            return lambda.Compile();
        }

        /// <summary>
        /// Keyed by Type and shared by every ComponentOperator instance. Entries are only ever
        /// added.
        /// </summary>
        private static Dictionary<Type, Func<object>> DefaultMethodDictionary = new Dictionary<Type, Func<object>>();
        /// <summary>
        /// Returns a delegate that produces default(type) boxed as object: null for a reference
        /// type, a zeroed value for a value type, for example 0 for int. The lock covers both the
        /// check and the Add, so two threads asking for the same new type cannot both add it and
        /// hit a duplicate-key exception.
        /// </summary>
        public Func<Object> GetTypedDefaultMethod(Type type)
        {
            lock (DefaultMethodDictionary)
            {
                if (!DefaultMethodDictionary.ContainsKey(type))
                {
                    DefaultExpression defaultExpression = Expression.Default(type);
                    // The Convert to object boxes value-type defaults. Without it,
                    // Lambda<Func<object>> would reject a body whose type is a value type.
                    UnaryExpression convertExpression = Expression.Convert(defaultExpression, typeof(object));
                    Expression<Func<Object>> lambda = Expression.Lambda<Func<Object>>(convertExpression);
                    DefaultMethodDictionary.Add(type, lambda.Compile());
                }
                return DefaultMethodDictionary[type];
            }
        }
    }
}
