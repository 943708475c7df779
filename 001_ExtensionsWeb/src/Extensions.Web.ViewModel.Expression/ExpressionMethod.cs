/*
 * Puts a callable member behind one interface, so callers can get its return type, get a delegate,
 * or invoke it on an object with arguments. The reflection variant invokes a stored MethodInfo.
 * The dynamic variant reads a value through a getter and invokes it only when that value is a
 * delegate. ReturnType falls back to object when GetMethodInfo gives null, which happens whenever
 * a subclass does not override it, such as the dynamic variant.
 */
using System.Linq.Expressions;
using System.Reflection;
using Extensions.Linq;

namespace Extensions.Web.ViewModel.Expression
{
    internal abstract class ExpressionMethod
    {
        #region Properties (1) 

        public virtual System.Type ReturnType
        {
            get
            {
                var methodInfo = GetMethodInfo();
                return methodInfo != null ? methodInfo.ReturnType : typeof(object);
            }
        }

        #endregion Properties 

        #region Methods (2) 

        // Public Methods (3) 

        public virtual MethodInfo GetMethodInfo()
        {
            return null;
        }

        public virtual System.Delegate GetDelegate(object obj)
        {
            return null;
        }

        public abstract object Invoke(object obj, object[] parameters);

        #endregion Methods 
    }

    internal class ReflectionExpressionMethod : ExpressionMethod
    {
        #region Fields (1) 

        private MethodInfo _method;

        #endregion Fields 

        #region Constructors (1) 

        public ReflectionExpressionMethod(MethodInfo method)
        {
            _method = method;
        }

        #endregion Constructors 

        #region Methods (2) 

        // Public Methods (2) 

        public override MethodInfo GetMethodInfo()
        {
            return _method;
        }

        public override object Invoke(object obj, object[] parameters)
        {
            // Runs the stored MethodInfo on obj with the given parameters through standard
            // reflection invocation.
            return _method.Invoke(obj, parameters);
        }

        #endregion Methods 
    }

    internal class DynamicExpressionMethod : ExpressionMethod
    {
        #region Fields (1) 

        private Getter<object, object> _getter;

        #endregion Fields 

        #region Constructors (1) 

        public DynamicExpressionMethod(Getter<object, object> getter)
        {
            _getter = getter;
        }

        #endregion Constructors 

        #region Methods (2) 

        // Public Methods (2) 

        public override System.Delegate GetDelegate(object obj)
        {
            // The getter runs on every call, so the result reflects the object's current value. A
            // value that is not a delegate gives null.
            var value = _getter(obj);
            if (value is System.Delegate)
            {
                return value as System.Delegate;
            }
            return null;
        }

        public override object Invoke(object obj, object[] parameters)
        {
            // If the value read is not a delegate, it is returned as is and the parameters are
            // ignored. Otherwise DynamicInvoke runs it with them.
            var value = _getter(obj);
            if (value is System.Delegate)
            {
                return (value as System.Delegate).DynamicInvoke(parameters);
            }
            return value;
        }

        #endregion Methods 
    }
}
