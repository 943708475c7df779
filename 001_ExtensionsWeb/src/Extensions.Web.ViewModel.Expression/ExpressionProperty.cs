/*
 * Gives one read and write surface over three ways of reaching a member: a PropertyDescriptor, a
 * reflected PropertyInfo, or a pair of getter and setter delegates. Callers check CanRead or
 * CanWrite before calling GetValue or SetValue. They use PropertyType as the conversion target,
 * and call GetPropertyInfo when they need the reflected member. Only the reflection variant passes
 * the index argument on; the other two ignore it.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Extensions.Linq;

namespace Extensions.Web.ViewModel.Expression
{
    internal abstract class ExpressionProperty
    {
        #region Properties (3) 

        public abstract bool CanRead { get; }

        public abstract bool CanWrite { get; }

        public abstract System.Type PropertyType { get; }

        #endregion Properties 

        #region Methods (3) 

        /// <summary>
        /// This default is kept by the delegate variant, so callers must handle a null result.
        /// </summary>
        public virtual PropertyInfo GetPropertyInfo()
        {
            return null;
        }

        public abstract object GetValue(object obj, object[] index);

        public abstract void SetValue(object obj, object value, object[] index);

        #endregion Methods 
    }

    internal class DescriptorExpressionProperty : ExpressionProperty
    {
        private PropertyDescriptor _descriptor;

        public DescriptorExpressionProperty(PropertyDescriptor descriptor)
        {
            _descriptor = descriptor;
        }

        public override bool CanRead
        {
            get { return true; }
        }

        /// <summary>
        /// CanRead above is unconditional, while writability follows the descriptor's IsReadOnly
        /// flag.
        /// </summary>
        public override bool CanWrite
        {
            get { return !_descriptor.IsReadOnly; }
        }

        public override System.Type PropertyType
        {
            get { return _descriptor.PropertyType; }
        }

        /// <summary>
        /// The result is null when the component type has no public instance property with the
        /// descriptor's name.
        /// </summary>
        public override PropertyInfo GetPropertyInfo()
        {
            // the most derived declaration (a "new" property hides the base one)
            return _descriptor.ComponentType.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(a => a.Name == _descriptor.Name);
        }

        /// <summary>
        /// The index array is ignored because a descriptor reads the whole value with no index.
        /// </summary>
        public override object GetValue(object obj, object[] index)
        {
            return _descriptor.GetValue(obj);
        }

        public override void SetValue(object obj, object value, object[] index)
        {
            _descriptor.SetValue(obj, value);
        }
    }

    internal class ReflectionExpressionProperty : ExpressionProperty
    {
        private PropertyInfo _property;

        public ReflectionExpressionProperty(PropertyInfo property)
        {
            _property = property;
        }

        public override bool CanRead
        {
            get { return _property.CanRead; }
        }

        public override bool CanWrite
        {
            get { return _property.CanWrite; }
        }

        public override System.Type PropertyType
        {
            get { return _property.PropertyType; }
        }

        public override PropertyInfo GetPropertyInfo()
        {
            return _property;
        }

        public override object GetValue(object obj, object[] index)
        {
            // The index is handed to reflection as it is: null suits a plain property, and an
            // indexer needs one argument per index parameter.
            return _property.GetValue(obj, index);
        }

        public override void SetValue(object obj, object value, object[] index)
        {
            _property.SetValue(obj, value, index);
        }
    }

    internal class DynamicExpressionProperty : ExpressionProperty
    {
        /// <summary>
        /// Either delegate may be null; CanRead and CanWrite report which of them exists.
        /// </summary>
        private Getter<object, object> _getter;
        private Setter<object, object> _setter;

        public DynamicExpressionProperty(Getter<object, object> getter, Setter<object, object> setter)
        {
            _getter = getter;
            _setter = setter;
        }

        public override bool CanRead
        {
            get { return _getter != null; }
        }

        public override bool CanWrite
        {
            get { return _setter != null; }
        }

        /// <summary>
        /// The delegates carry no member type, so conversions aimed at this member target object.
        /// </summary>
        public override System.Type PropertyType
        {
            get { return typeof(object); }
        }

        public override object GetValue(object obj, object[] index)
        {
            // Precondition: CanRead is true. With a null getter this call throws
            // NullReferenceException, and SetValue below behaves the same way.
            return _getter(obj);
        }

        public override void SetValue(object obj, object value, object[] index)
        {
            _setter(obj, value);
        }
    }
}
