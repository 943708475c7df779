/*
 * Lets a method or property name an IValueConverter type plus extra constructor arguments.
 * CreateValueConverter later instantiates that type for a given property type by trying
 * constructor shapes in order. ValueConverterBase stores the property type and routes the
 * interface's three-argument Convert to an abstract two-argument one, ignoring the type passed at
 * call time. ConvertibleTypeConverter builds on it: it converts values to enums or IConvertible
 * targets and reports success through done.
 */
using System;
using System.Collections.Generic;
using Extensions.Web.Contract;

namespace System.Web.UI
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public class ValueConverterAttribute : Attribute
    {
        private Type _converterType;
        private object[] _arguments;
        public ValueConverterAttribute(Type converterType, params object[] arguments)
        {
            // Throws for any type that does not implement IValueConverter, and also for null,
            // because IsAssignableFrom(null) returns false.
            if (!(typeof(IValueConverter)).IsAssignableFrom(converterType))
            {
                throw new Exception("ValueConverterAttribute converterType need IValueConverter.");
            }
            _converterType = converterType;
            _arguments = arguments;
        }
        /// <summary>
        /// Passing null to the params array makes _arguments itself null, which
        /// CreateValueConverter treats as "no arguments".
        /// </summary>
        public ValueConverterAttribute(Type converterType)
            : this(converterType, null)
        {
        }

        internal IValueConverter CreateValueConverter(Type propertyType)
        {
            // For ValueConverterBase subclasses, the property type is offered as the first
            // constructor argument. Any exception from the first attempt, including one thrown
            // inside a matching constructor, leads to the next attempt.
            if (_converterType.IsSubclassOf(typeof(ValueConverterBase)))
            {
                if (_arguments != null)
                {
                    var list = new List<object>(_arguments);
                    // With arguments (5, "x"), the constructor tried first is (propertyType, 5,
                    // "x"). If that fails, (5, "x") is tried.
                    list.Insert(0, propertyType);
                    try
                    {
                        return (IValueConverter)Activator.CreateInstance(_converterType, list.ToArray());
                    }
                    catch
                    {
                        return (IValueConverter)Activator.CreateInstance(_converterType, _arguments);
                    }
                }

                try
                {
                    return (IValueConverter)Activator.CreateInstance(_converterType, new object[] { propertyType });
                }
                catch
                {
                    return (IValueConverter)Activator.CreateInstance(_converterType);
                }
            }
            else
            {
                try
                {
                    // When _arguments is null, Activator.CreateInstance treats it as no arguments
                    // and calls the parameterless constructor.
                    return (IValueConverter)Activator.CreateInstance(_converterType, _arguments);
                }
                catch
                {
                    return (IValueConverter)Activator.CreateInstance(_converterType);
                }
            }
        }
    }

    public abstract class ValueConverterBase : IValueConverter
    {
        private Type _propertyType;

        protected Type PropertyType
        {
            get
            {
                return _propertyType;
            }
        }

        public ValueConverterBase(Type propertyType)
        {
            _propertyType = propertyType;
        }

        /// <summary>
        /// The propertyType argument is ignored. Convert always targets the type given at
        /// construction.
        /// </summary>
        public object Convert(object value, Type propertyType, out bool done)
        {
            return Convert(value, out done);
        }

        public abstract object Convert(object value, out bool done);

        public abstract object ConvertBack(object value, Type targetType, out bool done);
    }
     
    public class ConvertibleTypeConverter : ValueConverterBase
    {
        public ConvertibleTypeConverter(Type propertyType)
            : base(propertyType)
        {
        }

        public override object Convert(object value, out bool done)
        {
            return ConvertTo(value, PropertyType, out done);
        }

        public override object ConvertBack(object value, Type targetType, out bool done)
        {
            return ConvertTo(value, targetType, out done);
        }

        private object ConvertTo(object value, Type targetType, out bool done)
        {
            // Nullable targets are unwrapped first, so int? is handled as int.
            targetType = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (targetType.IsEnum)
            {
                try
                {
                    // Strings are parsed by enum name or numeric text; other values are converted
                    // by their numeric value. On failure, value is left unchanged and the
                    // IConvertible path is tried next.
                    if (value is string)
                    {
                        value = Enum.Parse(targetType, (string)value);
                    }
                    else
                    {
                        value = Enum.ToObject(targetType, value);
                    }
                    done = true;
                    return value;
                }
                catch
                {
                }
            }

            if (value is IConvertible)
            {
                if (targetType.IsGenericType && targetType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    targetType = targetType.GetGenericArguments()[0];
                }
                try
                {
                    // For example, "42" with target int gives 42 and done = true.
                    value = System.Convert.ChangeType(value, targetType);
                    done = true;
                    return value;
                }
                catch
                {
                }
            }
            // On failure, done is false and the original value is returned unchanged.
            done = false;
            return value;
        }
    }
}
