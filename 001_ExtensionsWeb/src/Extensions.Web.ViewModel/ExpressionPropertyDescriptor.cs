/*
 * Wraps an existing PropertyDescriptor. When the matching member is a public, non-indexed instance
 * property of a reference type, it compiles getter and setter delegates so reads and writes bypass
 * the descriptor. Every other member passes straight to the wrapped descriptor. GetValue and
 * SetValue fall back to the descriptor when a delegate is missing or the component is not an
 * instance of ComponentType.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Extensions.Linq;
using LinqExpression = System.Linq.Expressions.Expression;

namespace Extensions.Web.ViewModel
{
    /// <summary>A <see cref="PropertyDescriptor"/> that reads and writes a CLR property through compiled expressions.</summary>
    class ExpressionPropertyDescriptor : PropertyDescriptor
    {
        private PropertyDescriptor _descriptor;
        private Getter<object, object> _getter;
        private Setter<object, object> _setter;

        public ExpressionPropertyDescriptor(PropertyDescriptor descriptor)
            : base(descriptor)
        {
            _descriptor = descriptor;
            // Indexers are excluded because the compiled access below passes no index arguments.
            PropertyInfo property = descriptor.ComponentType.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(a => a.Name == descriptor.Name && a.GetIndexParameters().Length == 0);
            // For a struct, the Convert below would give an unboxed copy, so writes could not
            // reach the boxed object; such properties keep the descriptor path.
            if (property == null || property.DeclaringType.IsValueType)
                return;

            var instance = LinqExpression.Parameter(typeof(object));
            var value = LinqExpression.Parameter(typeof(object));
            // Both lambdas share this member expression: it casts the object argument to the
            // declaring type, then accesses the property.
            var member = LinqExpression.Property(LinqExpression.Convert(instance, property.DeclaringType), property);
            if (property.GetGetMethod() != null)
                _getter = LinqExpression.Lambda<Getter<object, object>>(LinqExpression.Convert(member, typeof(object)), instance).Compile();
            if (property.GetSetMethod() != null && !descriptor.IsReadOnly)
                _setter = LinqExpression.Lambda<Setter<object, object>>(LinqExpression.Assign(member, LinqExpression.Convert(value, property.PropertyType)), instance, value).Compile();
        }

        public override Type ComponentType
        {
            get { return _descriptor.ComponentType; }
        }

        public override bool IsReadOnly
        {
            get { return _descriptor.IsReadOnly; }
        }

        public override Type PropertyType
        {
            get { return _descriptor.PropertyType; }
        }

        public override bool CanResetValue(object component)
        {
            return _descriptor.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            // The type test sends components of any other type through the wrapped descriptor
            // instead of into the compiled cast.
            return (_getter != null && ComponentType.IsInstanceOfType(component)) ? _getter(component) : _descriptor.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            _descriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            if (_setter != null && ComponentType.IsInstanceOfType(component))
                _setter(component, value);
            else
                _descriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return _descriptor.ShouldSerializeValue(component);
        }
    }
}
