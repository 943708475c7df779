/*
 * Connects Web Forms controls to view-model members while the page runs. The PropertyBinding,
 * EventBinding and AttributeBinding extension methods each wrap their arguments in a BindingArgs
 * and pass it to Binding, which hooks closures onto the control's Init, Load and PreRender events
 * and records the binding. When those events fire, ViewArgs finds the view model and model for the
 * control. ViewModelArgs then resolves the binding expression against the view model, the model or
 * the view, and reads and writes through value converters. Per-binding closure variables carry
 * state from Load to PreRender so that posted control values and view-model values do not
 * overwrite each other.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.Compilation;
using System.Web.UI.WebControls;
using System.Reflection;
using System.ComponentModel.Design;
using System.Linq.Expressions;
using System.Collections.Specialized;
using System.Collections;
using System.Security;
using Extensions.Linq;
using Extensions.Web.ViewModel;
using Extensions.Web.UI;
using Extensions.Web.ViewModel.Expression;
using Extensions.Web.Contract;

namespace System.Web.UI
{
    public static class ViewModel
    {
        /// <summary>
        /// Getter for Page's non-public request collection field, built once for the type through
        /// ComponentOperator; ProcessPostData reads posted values through it.
        /// </summary>
        private static Getter<Page, NameValueCollection> GetRequestValueCollection = new ComponentOperator().GetFieldGetter<Page, NameValueCollection>("_requestValueCollection");
        /// <summary>
        /// Probes Page with reflection and builds the getter for whichever of the two non-public
        /// fields exists; ProcessPostData treats each item of the returned list as a control
        /// UniqueID string.
        /// </summary>
        private static Getter<Page, IList> GetControlsRequiringPostBack = new ComponentOperator().GetFieldGetter<Page, IList>(typeof(Page).GetField("_controlsRequiringPostBack", BindingFlags.Instance | BindingFlags.NonPublic) != null ? "_controlsRequiringPostBack" : "_requiresPostBackCopy"); // Mono: List<string> _requiresPostBackCopy, restored from view state

        /// <summary>
        /// BindingArgs.BindingType turns Default into TwoWay or OneWay; only TwoWay lets
        /// ViewModelArgs.CanWrite be true, so only TwoWay copies posted values back into the view
        /// model.
        /// </summary>
        public enum BindingType
        {
            Default,
            OneWay,
            TwoWay,
        }

        /// <summary>
        /// Selects when the view model value is pushed into the control; Binding's switch attaches
        /// the push to Load for Load and to PreRender for every other value.
        /// </summary>
        public enum BindingEvent
        {
            Load,
            PreRender
        }

        #region Properties

        /// <summary>
        /// Kind of control member a binding targets; it decides how BindingArgs reads, writes and
        /// types the member.
        /// </summary>
        private enum DescriptorType
        {
            Property,
            Event,
            Attribute
        }
        /// <summary>
        /// Per-binding state captured by the closures in Binding: view, target control, member
        /// descriptor and kind, plus the expression settings inherited from ExpressionArgs.
        /// </summary>
        private class BindingArgs
            : ExpressionArgs
        {
            private Control _view;
            private MemberDescriptor _memberDescriptor;
            private Control _control;
            private Type _controlType;
            private string _propertyName;
            private DescriptorType _descriptorType;
            /// <summary>
            /// Filled lazily by IsUpdatePanelAutoBinding; null means the attribute lookup has not
            /// run yet.
            /// </summary>
            private bool? _isUpdatePanelAutoBinding;

            public Control View
            {
                get { return _view; }
            }

            public Control Control
            {
                get { return _control; }
            }

            public Type ControlType
            {
                get { return _controlType; }
            }

            public string Name
            {
                get { return _propertyName; }
            }

            public DescriptorType DescriptorType
            {
                get { return _descriptorType; }
            }

            /// <summary>
            /// Resolves Default to TwoWay when IsBuildViewModelBase is true and to OneWay
            /// otherwise; explicit OneWay or TwoWay passes through unchanged.
            /// </summary>
            public override BindingType BindingType
            {
                get
                {
                    if (base.BindingType == ViewModel.BindingType.Default)
                    {
                        if (IsBuildViewModelBase)
                        {
                            return ViewModel.BindingType.TwoWay;
                        }
                        else
                        {
                            return ViewModel.BindingType.OneWay;
                        }
                    }
                    else
                    {
                        return base.BindingType;
                    }
                }
            }

            /// <summary>
            /// True only for a property binding whose member is named Visible; on postback the Load
            /// handler then makes a hidden control visible again.
            /// </summary>
            public bool IsBindingVisible
            {
                get
                {
                    if (_descriptorType == DescriptorType.Property)
                    {
                        PropertyDescriptor propertyDescriptor = (PropertyDescriptor)_memberDescriptor;
                        return propertyDescriptor.Name == "Visible";
                    }
                    return false;
                }
            }

            /// <summary>
            /// Looks up the view's UpdatePanelAutoBindingAttribute setting on first access and
            /// reuses it for this binding.
            /// </summary>
            public bool IsUpdatePanelAutoBinding
            {
                get
                {
                    if (_isUpdatePanelAutoBinding == null)
                    {
                        _isUpdatePanelAutoBinding = UpdatePanelAutoBindingAttribute.GetUpdatePanelIsAutoBinding(_view);
                    }
                    return _isUpdatePanelAutoBinding.Value;
                }
            }

            /// <summary>
            /// Target type for converting view-model values: the property type, the event's
            /// delegate type, or string for attribute bindings.
            /// </summary>
            public Type PropertyType
            {
                get
                {
                    switch (_descriptorType)
                    {
                        case DescriptorType.Property:
                            PropertyDescriptor propertyDescriptor = (PropertyDescriptor)_memberDescriptor;
                            return propertyDescriptor.PropertyType;
                        case DescriptorType.Event:
                            EventDescriptor eventDescriptor = (EventDescriptor)_memberDescriptor;
                            return eventDescriptor.EventType;
                    }
                    return typeof(string);
                }
            }

            /// <summary>
            /// Null for event and attribute bindings; ViewModelArgs uses it as a second place to
            /// look for a ValueConverterAttribute.
            /// </summary>
            public PropertyDescriptor PropertyDescriptor
            {
                get
                {
                    if (_descriptorType == DescriptorType.Property)
                    {
                        return (PropertyDescriptor)_memberDescriptor;
                    }
                    return null;
                }
            }

            #endregion

            #region Constructor Methods

            /// <summary>
            /// Used for attribute bindings, which have no member descriptor, so _memberDescriptor
            /// stays null and only the attribute branches of this class may run for them.
            /// </summary>
            public BindingArgs(Control view, Control control, Type controlType, string propertyName, string propertyExpression, DescriptorType descriptorType)
                : base(propertyExpression)
            {
                _view = view;
                _control = control;
                _controlType = controlType;
                _propertyName = propertyName;
                _descriptorType = descriptorType;
            }

            /// <summary>
            /// Used for property and event bindings; chains to the other constructor, then stores
            /// the descriptor.
            /// </summary>
            public BindingArgs(Control view, MemberDescriptor memberDescriptor, Control control, Type controlType, string propertyName, string propertyExpression, DescriptorType descriptorType)
                : this(view, control, controlType, propertyName, propertyExpression, descriptorType)
            {
                _memberDescriptor = memberDescriptor;
            }
            #endregion

            /// <summary>
            /// Property bindings read through the descriptor; every other kind is read as an
            /// attribute, so the control must implement IAttributeAccessor or the cast throws.
            /// </summary>
            public object GetControlPropertyValue()
            {
                if (_descriptorType == DescriptorType.Property)
                {
                    PropertyDescriptor propertyDescriptor = (PropertyDescriptor)_memberDescriptor;
                    return propertyDescriptor.GetValue(_control);
                }
                else
                {
                    return ((IAttributeAccessor)_control).GetAttribute(_propertyName);
                }
            }

            /// <summary>
            /// For attribute bindings the value is cast to string, so it must be a string or null.
            /// </summary>
            public void SetControlPropertyValue(object value)
            {
                if (_descriptorType == DescriptorType.Property)
                {
                    PropertyDescriptor propertyDescriptor = (PropertyDescriptor)_memberDescriptor;
                    propertyDescriptor.SetValue(_control, value);
                }
                else
                {
                    ((IAttributeAccessor)_control).SetAttribute(_propertyName, (string)value);
                }
            }

            /// <summary>
            /// Subscribes a view-model method to the control event. A delegate from
            /// ExpressionMethod is rebuilt as the event's delegate type on the same target; without
            /// one, a delegate is made from the MethodInfo. If CreateDelegate rejects the
            /// signature, TryCreateEventLambdaDelegate adapts it, and if that also fails the
            /// original exception is rethrown. eventName is set only when the final handler has the
            /// (sender, EventArgs) shape, which tells Binding to add an UpdatePanel trigger.
            /// </summary>
            public void AddControlEventHandler(object viewModel, ExpressionMethod method, ref string eventName)
            {
                EventDescriptor memberDescriptor = (EventDescriptor)_memberDescriptor;
                Delegate handler = method.GetDelegate(viewModel);
                if (handler == null)
                {
                    MethodInfo methodInfo = method.GetMethodInfo();
                    if (methodInfo != null)
                    {
                        try
                        {
                            handler = Delegate.CreateDelegate(memberDescriptor.EventType, viewModel, methodInfo);
                        }
                        catch
                        {
                            // The bare throw rethrows the CreateDelegate exception with its
                            // original stack.
                            if (!TryCreateEventLambdaDelegate(memberDescriptor.EventType, viewModel, methodInfo, ref handler))
                            {
                                throw;
                            }
                        }
                    }
                }
                else
                {
                    MethodInfo methodInfo = handler.Method;
                    try
                    {
                        handler = Delegate.CreateDelegate(memberDescriptor.EventType, handler.Target, methodInfo);
                    }
                    catch
                    {
                        if (!TryCreateEventLambdaDelegate(memberDescriptor.EventType, handler.Target, methodInfo, ref handler))
                        {
                            throw;
                        }
                    }
                }
                if (handler != null)
                {
                    if (CheckIsEventHandler(handler.Method))
                    {
                        eventName = memberDescriptor.Name;
                    }
                    memberDescriptor.AddEventHandler(_control, handler);
                }
            }

            /// <summary>
            /// Builds a lambda of the event's delegate type. Its parameters copy the delegate's
            /// Invoke signature, and its body calls methodInfo, giving each method parameter the
            /// event parameter with the same name and exact type. Example: for EventHandler(sender,
            /// e), a method Save(EventArgs e) is called with e, and sender is dropped. Returns
            /// false, leaving handler unchanged, as soon as one method parameter has no match.
            /// </summary>
            private static bool TryCreateEventLambdaDelegate(Type eventType, object viewModel, MethodInfo methodInfo, ref Delegate handler)
            {
                var invoke = eventType.GetMethod("Invoke");

                var ps = invoke.GetParameters();
                var eventParameters = new ParameterExpression[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    eventParameters[i] = System.Linq.Expressions.Expression.Parameter(ps[i].ParameterType, ps[i].Name);
                }

                var methodParameters = methodInfo.GetParameters();

                var arguments = new ParameterExpression[methodParameters.Length];
                for (int i = 0; i < methodParameters.Length; i++)
                {
                    var pe = eventParameters.Where(a => a.Name == methodParameters[i].Name && a.Type == methodParameters[i].ParameterType).FirstOrDefault();
                    if (pe != null)
                    {
                        arguments[i] = pe;
                    }
                    else
                    {
                        return false;
                    }
                }

                MethodCallExpression call;
                // With a null target the call is built as a static call, which Expression.Call
                // accepts only for a static method.
                if (viewModel == null)
                {
                    call = System.Linq.Expressions.Expression.Call(methodInfo, arguments);
                }
                else
                {
                    var target = System.Linq.Expressions.Expression.Constant(viewModel);
                    call = System.Linq.Expressions.Expression.Call(target, methodInfo, arguments);
                }

                BlockExpression block;
                // Typing the block with the method's return type makes the call's result the
                // lambda's value for delegates that return something.
                if (methodInfo.ReturnType == typeof(void))
                {
                    block = System.Linq.Expressions.Expression.Block(call);
                }
                else
                {
                    block = System.Linq.Expressions.Expression.Block(methodInfo.ReturnType, call);
                }

                var lambda = System.Linq.Expressions.Expression.Lambda(eventType, block, eventParameters);

                handler = lambda.Compile();
                return true;
            }

            /// <summary>
            /// Accepts void methods with exactly two parameters whose second is EventArgs or a
            /// subclass; the first parameter's type is not checked.
            /// </summary>
            private static bool CheckIsEventHandler(MethodInfo method)
            {
                if (method.ReturnType != typeof(void))
                {
                    return false;
                }
                var ps = method.GetParameters();
                if (ps.Length != 2)
                {
                    return false;
                }
                if (!typeof(EventArgs).IsAssignableFrom(ps[1].ParameterType))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Finds the view model and model for one binding when an event fires. The inherited
        /// settings are tried in order: PropertyControlID, PropertyControlType,
        /// PropertyServiceType, PropertyMessageArgument, and the first non-empty one decides. With
        /// none set, the view's own ViewModel is used if it is IView. Otherwise a control with ID
        /// ViewModel is searched in the naming container, then in the view, then in a
        /// ContentPlaceHolder found from the view. If all of these fail, the view itself is used.
        /// </summary>
        private class ViewArgs
        {
            private object viewModel;
            private object model;
            private Control view;

            public object ViewModel
            {
                get { return viewModel; }
            }

            public object Model
            {
                get { return model; }
            }

            public Control View
            {
                get { return view; }
            }

            public ViewArgs(BindingArgs bindingArgs)
            {
                view = bindingArgs.View;

                if (!string.IsNullOrEmpty(bindingArgs.PropertyControlID))
                {
                    viewModel = Extensions.Web.UI.UserControl.DataBoundControlHelperFindControl(bindingArgs.Control, bindingArgs.PropertyControlID);
                }
                else if (!string.IsNullOrEmpty(bindingArgs.PropertyControlType))
                {
                    viewModel = Extensions.Web.UI.UserControl.DataBoundControlHelperFindControlByTypeName(bindingArgs.Control, bindingArgs.PropertyControlType);
                }
                else if (!string.IsNullOrEmpty(bindingArgs.PropertyServiceType))
                {
                    // BuildManager.GetType with false returns null rather than throwing for an
                    // unknown type name.
                    viewModel = Extensions.Web.UI.UserControl.DataBoundControlHelperGetService(bindingArgs.Control, BuildManager.GetType(bindingArgs.PropertyServiceType, false));
                }
                else if (!string.IsNullOrEmpty(bindingArgs.PropertyMessageArgument))
                {
                    viewModel = Extensions.Web.UI.UserControl.DataBoundControlHelperGetMessageArgument(bindingArgs.Control, bindingArgs.PropertyMessageArgument);
                }
                else
                {
                    // An IView's ViewModel is taken even when null; the check below then
                    // substitutes the view.
                    if (view is IView)
                    {
                        viewModel = (view as IView).ViewModel;
                    }
                    else if (bindingArgs.Control.NamingContainer != null)
                    {
                        var dataControl = bindingArgs.Control.NamingContainer;
                        viewModel = dataControl.FindControl("ViewModel");
                        if (viewModel == null)
                        {
                            dataControl = view;
                            viewModel = dataControl.FindControl("ViewModel");
                            if (viewModel == null)
                            {
                                dataControl = Extensions.Web.UI.UserControl.DataBoundControlHelperFindControl(dataControl, typeof(ContentPlaceHolder));
                                if (dataControl != null)
                                {
                                    viewModel = dataControl.FindControl("ViewModel");
                                }
                            }
                        }
                    }
                    else
                    {
                        viewModel = view.FindControl("ViewModel");
                    }

                    // Only this default path falls back to the view. The explicit lookups above
                    // can leave viewModel null, and the binding handlers then do nothing.
                    if (viewModel == null)
                    {
                        viewModel = view;
                    }
                }

                // The model is the IViewModel's Model, or else a child control with ID Model when
                // the view model is a control; any other view model has no model.
                if (viewModel != null)
                {
                    if (viewModel is IViewModel)
                    {
                        model = ((IViewModel)viewModel).Model;
                    }
                    else if (viewModel is Control)
                    {
                        model = (viewModel as Control).FindControl("Model");
                    }
                    else
                    {
                        model = null;
                    }
                }
                else
                {
                    model = null;
                }
            }
        }

        /// <summary>
        /// Resolves the binding expression to a member. The constructor tries the view model, then
        /// the model, then the view, skipping the model or view when it is the same object as the
        /// view model. It keeps the first candidate that yields a property or a parameterless
        /// method. If none does, Component stays null and CanRead and CanWrite are false.
        /// </summary>
        private class ViewModelArgs
        {
            private ExpressionProperty property;
            private ExpressionMethod method;
            private object component;

            private BindingType _bindingType;
            private object bindComponent;
            private object[] bindIndex;
            private PropertyDescriptor _propertyDescriptor;

            public object Component
            {
                get { return component; }
            }

            public bool CanRead
            {
                get
                {
                    return (property != null && property.CanRead) || method != null;
                }
            }

            public bool CanWrite
            {
                // Write-back needs a TwoWay binding and a writable property; method bindings are
                // read-only.
                get { return _bindingType == BindingType.TwoWay && property != null && property.CanWrite; }
            }

            /// <summary>
            /// For method or OneWay bindings on postback, the Load handler stores the control's
            /// value in notifyValue without writing it to the view model, so viewControlEvent can
            /// later tell whether the view model changed it.
            /// </summary>
            public bool IsNotify
            {
                get { return method != null || _bindingType == BindingType.OneWay; }
            }

            public ViewModelArgs(ViewArgs args, string expression, BindingType bindingType, PropertyDescriptor propertyDescriptor)
            {
                _bindingType = bindingType;
                _propertyDescriptor = propertyDescriptor;

                if (IntoBinding(args.ViewModel, expression))
                {
                    component = args.ViewModel;
                }
                else if (args.Model != args.ViewModel && IntoBinding(args.Model, expression))
                {
                    component = args.Model;
                }
                else if (args.View != args.ViewModel && IntoBinding(args.View, expression))
                {
                    component = args.View;
                }
            }

            /// <summary>
            /// Resolves the expression path starting at component. The ref bindComponent moves to
            /// the object that owns the final member, and bindIndex receives the index arguments
            /// that GetValue and SetValue later pass along.
            /// </summary>
            private bool IntoBinding(object component, string expression)
            {
                if (component == null) return false;

                bindComponent = component;
                property = TypeExpressionMember.GetProperty(component.GetType(), expression, ref bindComponent, out bindIndex);
                if (property == null)
                {
                    bindComponent = component; // the property lookup may have walked part of the path
                    // Only methods without parameters are accepted as read bindings.
                    method = TypeExpressionMember.GetMethod(component.GetType(), expression, Type.EmptyTypes, ref bindComponent);
                    if (method == null)
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Reads the property, or invokes the method, on the object found by IntoBinding. When
            /// the result's runtime type differs from targetType it is converted with the
            /// converter's ConvertBack. Example: an int bound to TextBox.Text goes through
            /// ConvertBack with target type string. A null result skips conversion, and a failed
            /// conversion returns GetTypedNull(targetType) instead of throwing.
            /// </summary>
            public object GetValue(Type targetType)
            {
                object retVal;
                if (property != null)
                {
                    retVal = property.GetValue(bindComponent, bindIndex);
                }
                else if (method != null)
                {
                    retVal = method.Invoke(bindComponent, null);
                }
                else
                {
                    retVal = null;
                }

                bool isValid = true;
                if (retVal != null)
                {
                    if (retVal.GetType() != targetType)
                    {
                        IValueConverter propertyValueConverter = GetPropertyValueConverter();
                        retVal = propertyValueConverter.ConvertBack(retVal, targetType, out isValid);
                    }
                }

                if (isValid)
                {
                    return retVal;
                }
                else
                {
                    return GetTypedNull(targetType);
                }
            }

            /// <summary>
            /// Writes a control value into the bound property. Convert runs when the runtime type
            /// differs from the property type, and an unconvertible value becomes GetTypedNull of
            /// the property type. property is dereferenced unconditionally, so this needs a
            /// property binding.
            /// </summary>
            public void SetValue(object value)
            {
                bool isValid = true;

                if (value != null)
                {
                    if (value.GetType() != property.PropertyType)
                    {
                        IValueConverter propertyValueConverter = GetPropertyValueConverter();
                        value = propertyValueConverter.Convert(value, property.PropertyType, out isValid);
                    }
                }

                if (!isValid)
                {
                    value = GetTypedNull(property.PropertyType);
                }

                property.SetValue(bindComponent, value, bindIndex);
            }

            /// <summary>
            /// ComponentOperator builds a getter that produces the typed default value for type;
            /// this method returns that getter's result.
            /// </summary>
            private object GetTypedNull(Type type)
            {
                var getter = new ComponentOperator().GetTypedDefaultMethod(type);
                return getter();
            }

            /// <summary>
            /// Converter lookup order: a ValueConverterAttribute on the bound view-model member,
            /// then one on the control property, then a ConvertibleTypeConverter for the member
            /// type; with no member bound it uses a string converter.
            /// </summary>
            private IValueConverter GetPropertyValueConverter()
            {
                if (property != null)
                {
                    return GetPropertyValueConverter(property.GetPropertyInfo(), property.PropertyType, _propertyDescriptor);
                }
                else if (method != null)
                {
                    return GetPropertyValueConverter(method.GetMethodInfo(), method.ReturnType, _propertyDescriptor);
                }
                return new ConvertibleTypeConverter(typeof(string));
            }

            /// <summary>
            /// The recursive call passes a null descriptor, so the control property is inspected at
            /// most once. If GetProperty finds nothing, the call falls through to a
            /// ConvertibleTypeConverter. The converter is always created for the view-model member
            /// type.
            /// </summary>
            private IValueConverter GetPropertyValueConverter(MemberInfo member, Type propertyType, PropertyDescriptor propertyDescriptor)
            {
                if (member != null)
                {
                    object[] attribute = member.GetCustomAttributes(typeof(ValueConverterAttribute), true);
                    if (attribute.Length > 0)
                    {
                        return ((ValueConverterAttribute)attribute[0]).CreateValueConverter(propertyType);
                    }
                }
                if (propertyDescriptor != null)
                {
                    MemberInfo memberInfo = propertyDescriptor.ComponentType.GetProperty(propertyDescriptor.Name);
                    return GetPropertyValueConverter(memberInfo, propertyType, null);
                }
                return new ConvertibleTypeConverter(propertyType);
            }
        }

        #region Binding

        /// <summary>
        /// Extension entry point called with the view as this; the view must be a Control, because
        /// BindingArgs casts it. It only registers handlers and returns a default value, since the
        /// bound value is applied later in the page lifecycle.
        /// </summary>
        public static object PropertyBinding(this IDataBindingsAccessor view, Control control, Type controlType, string propertyName, string propertyExpression)
        {
            return PropertyBinding<object>(view, control, controlType, propertyName, propertyExpression);
        }

        /// <summary>
        /// MemberUtility supplies the descriptor of propertyName on controlType; the result is
        /// always default(T).
        /// </summary>
        public static T PropertyBinding<T>(this IDataBindingsAccessor view, Control control, Type controlType, string propertyName, string propertyExpression)
        {
            PropertyDescriptor propertyDescriptor = Extensions.Web.ViewModel.MemberUtility.GetEntryPropertyDescriptor(controlType, propertyName);

            Binding(new BindingArgs((Control)view, propertyDescriptor, control, controlType, propertyName, propertyExpression, DescriptorType.Property));
            return default(T);
        }

        public static object EventBinding(this IDataBindingsAccessor view, Control control, Type controlType, string eventName, string eventExpression)
        {
            return EventBinding<object>(view, control, controlType, eventName, eventExpression);
        }
        /// <summary>
        /// Same pattern as PropertyBinding, with an event descriptor; the handler is attached at
        /// the control's Init.
        /// </summary>
        public static T EventBinding<T>(this IDataBindingsAccessor view, Control control, Type controlType, string eventName, string eventExpression)
        {
            EventDescriptor eventDescriptor = Extensions.Web.ViewModel.MemberUtility.GetEntryEventDescriptor(controlType, eventName);

            Binding(new BindingArgs((Control)view, eventDescriptor, control, controlType, eventName, eventExpression, DescriptorType.Event));
            return default(T);
        }

        public static object AttributeBinding(this IDataBindingsAccessor view, Control control, Type controlType, string attributeName, string attributeExpression)
        {
            return AttributeBinding<object>(view, control, controlType, attributeName, attributeExpression);
        }
        /// <summary>
        /// Attribute bindings pass no descriptor; values are read and written through
        /// IAttributeAccessor.
        /// </summary>
        public static T AttributeBinding<T>(this IDataBindingsAccessor view, Control control, Type controlType, string attributeName, string attributeExpression)
        {
            Binding(new BindingArgs((Control)view, control, controlType, attributeName, attributeExpression, DescriptorType.Attribute));
            return default(T);
        }

        /// <summary>
        /// Registers all runtime work for one binding as closures on the control's events; no
        /// values move here. The property and attribute closures share these variables. notifyValue
        /// holds the control value captured at Load, and isPostBack records whether the view model
        /// is in a postback. viewModelCheck marks that checkChangeEvent is hooked to the view
        /// model's PreRender. isChecked marks that the write-back check has run. controlEventChange
        /// marks that a control value was written into the view model, which stops the push back
        /// into the control.
        /// </summary>
        private static void Binding(BindingArgs bindingArgs)
        {
            // At Init, removes the attribute named after the bound property, or On plus the event
            // name; attribute bindings are excluded because that attribute is their target.
            if (bindingArgs.Control is WebControl && bindingArgs.DescriptorType != DescriptorType.Attribute)
            {
                // Mono renders the attribute the binding expression leaves (OnClick="", Checked="False")
                bindingArgs.Control.Init += (s, e) => ((WebControl)bindingArgs.Control).Attributes.Remove((bindingArgs.DescriptorType == DescriptorType.Event ? "On" : "") + bindingArgs.Name);
            }
            switch (bindingArgs.DescriptorType)
            {
                case DescriptorType.Event:
                    // The method is resolved when the control's Init fires, against the view model
                    // from ViewArgs; the ref argument receives the object that owns the method.
                    bindingArgs.Control.Init += (s, e) =>
                    {
                        ViewArgs viewArgs = new ViewArgs(bindingArgs);
                        if (viewArgs.ViewModel != null)
                        {
                            object viewModel = viewArgs.ViewModel;
                            var method = TypeExpressionMember.GetMethod(viewArgs.ViewModel.GetType(), bindingArgs.Expression, ref viewModel);
                            if (method != null)
                            {
                                string eventName = "";
                                bindingArgs.AddControlEventHandler(viewModel, method, ref eventName);
                                // For a conditional UpdatePanel found from the control, adds an
                                // AsyncPostBackTrigger for this control's UniqueID and event,
                                // unless a trigger with the same ID and event name is already
                                // there.
                                if (bindingArgs.IsUpdatePanelAutoBinding && eventName != "")
                                {
                                    UpdatePanel updatePanel = (UpdatePanel)Extensions.Web.UI.UserControl.DataBoundControlHelperFindControl(bindingArgs.Control, typeof(UpdatePanel));
                                    if (updatePanel != null && updatePanel.UpdateMode == UpdatePanelUpdateMode.Conditional)
                                    {
                                        bool triggered = false;
                                        foreach (var trigger in updatePanel.Triggers)
                                        {
                                            if (trigger is AsyncPostBackTrigger)
                                            {
                                                AsyncPostBackTrigger asyncPostBackTrigger = (AsyncPostBackTrigger)trigger;
                                                if (asyncPostBackTrigger.ControlID == bindingArgs.Control.UniqueID && asyncPostBackTrigger.EventName == eventName)
                                                {
                                                    triggered = true;
                                                    break;
                                                }
                                            }
                                        }
                                        if (triggered == false)
                                        {
                                            AsyncPostBackTrigger asyncPostBackTrigger = new AsyncPostBackTrigger();
                                            asyncPostBackTrigger.ControlID = bindingArgs.Control.UniqueID;
                                            asyncPostBackTrigger.EventName = eventName;
                                            updatePanel.Triggers.Add(asyncPostBackTrigger);
                                        }
                                    }
                                }
                            }
                        }
                    };
                    break;
                case DescriptorType.Property:
                case DescriptorType.Attribute:
                    EqualsObject<object> notifyValue = null;
                    bool isPostBack = false;
                    bool viewModelCheck = false;
                    bool controlEventChange = false;

                    bool isChecked = false;
                    // Hooked to the view model control's PreRender by the Load handler, and does
                    // its work at most once. If the view model still holds the value captured at
                    // Load, the control is read again, and a value that differs is written into
                    // the view model with controlEventChange set. This picks up control changes
                    // made after Load.
                    EventHandler checkChangeEvent = (s, e) =>
                    {
                        if (isChecked == false)
                        {
                            ViewArgs viewArgs = new ViewArgs(bindingArgs);
                            if (viewArgs.ViewModel != null)
                            {
                                ViewModelArgs viewModelArgs = new ViewModelArgs(viewArgs, bindingArgs.Expression, bindingArgs.BindingType, bindingArgs.PropertyDescriptor);
                                if (viewModelArgs.CanRead)
                                {
                                    object viewModelValue = viewModelArgs.GetValue(bindingArgs.PropertyType);
                                    // If the view model value moved since Load, the view model
                                    // wins and the control is not read.
                                    if (notifyValue == viewModelValue)
                                    {
                                        object value = bindingArgs.GetControlPropertyValue();
                                        if (notifyValue != value)
                                        {
                                            controlEventChange = true;
                                            viewModelArgs.SetValue(value);
                                        }
                                    }
                                }
                            }
                            isChecked = true;
                        }
                    };

                    // On postback only, and only when the view model reports a postback. For
                    // writable bindings it replays posted data, stores the control value in
                    // notifyValue and writes it into the view model. This handler is attached
                    // before viewControlEvent, so at Load it runs first.
                    bindingArgs.Control.Load += (s, e) =>
                    {
                        if (bindingArgs.View.Page.IsPostBack)
                        {
                            ViewArgs viewArgs = new ViewArgs(bindingArgs);
                            if (viewArgs.ViewModel != null)
                            {
                                isPostBack = true;
                                // A user-control view model's own IsPostBack decides instead of
                                // the page's.
                                if (viewArgs.ViewModel is Extensions.Web.UI.UserControl)
                                {
                                    var userControl = (Extensions.Web.UI.UserControl)viewArgs.ViewModel;
                                    isPostBack = userControl.IsPostBack;
                                }
                                else if (viewArgs.ViewModel is System.Web.UI.UserControl)
                                {
                                    var userControl = (System.Web.UI.UserControl)viewArgs.ViewModel;
                                    isPostBack = userControl.IsPostBack;
                                }
                                if (isPostBack)
                                {
                                    var viewModelArgs = new ViewModelArgs(viewArgs, bindingArgs.Expression, bindingArgs.BindingType, bindingArgs.PropertyDescriptor);
                                    if (viewModelArgs.CanWrite)
                                    {
                                        if (bindingArgs.Control.NamingContainer != null)
                                        {
                                            // Replays posted data into this control and into
                                            // controls whose UniqueID starts with its own, so that
                                            // the value read next reflects the post.
                                            bindingArgs.ProcessPostData();
                                        }

                                        notifyValue = bindingArgs.GetControlPropertyValue();

                                        viewModelArgs.SetValue(notifyValue.Value);

                                        // For Load bindings the later write-back check is moved to
                                        // the view model control's PreRender through
                                        // checkChangeEvent; PreRender bindings do the check inside
                                        // viewControlEvent.
                                        if (bindingArgs.BindingEvent != BindingEvent.PreRender && viewArgs.ViewModel is Control)
                                        {
                                            viewModelCheck = true;
                                            ((Control)viewArgs.ViewModel).PreRender += checkChangeEvent;
                                        }
                                    }
                                    else
                                    {
                                        if (viewModelArgs.IsNotify)
                                        {
                                            notifyValue = bindingArgs.GetControlPropertyValue();
                                        }
                                    }

                                    // A Visible binding makes a hidden control visible again here;
                                    // the view model value pushed later decides the final
                                    // visibility.
                                    if (bindingArgs.IsBindingVisible)
                                    {
                                        if (!bindingArgs.Control.Visible)
                                        {
                                            bindingArgs.Control.Visible = true;
                                        }
                                    }
                                }
                            }
                        }
                    };

                    // Pushes the view model value into the control at Load or at PreRender. Before
                    // that, a two-way postback bound at PreRender copies into the view model any
                    // control value that changed since Load. After a write-back the push is
                    // skipped. Otherwise the control is set, and if auto-binding is on and the
                    // value differs from the one captured at Load, a conditional UpdatePanel found
                    // from the control is updated.
                    EventHandler viewControlEvent =
                    (s, e) =>
                    {
                        ViewArgs viewArgs = new ViewArgs(bindingArgs);
                        if (viewArgs.ViewModel != null)
                        {
                            var viewModelArgs = new ViewModelArgs(viewArgs, bindingArgs.Expression, bindingArgs.BindingType, bindingArgs.PropertyDescriptor);
                            if (viewModelArgs.CanRead)
                            {
                                object viewModelValue = viewModelArgs.GetValue(bindingArgs.PropertyType);
                                // Runs the check here only when checkChangeEvent was not hooked or
                                // has not yet run; isChecked then marks it done.
                                if (!viewModelCheck || !isChecked)
                                {
                                    // A Load binding is excluded because notifyValue was captured
                                    // in the same Load and nothing can have changed it yet.
                                    if (isPostBack && viewModelArgs.CanWrite && bindingArgs.BindingEvent != BindingEvent.Load && notifyValue == viewModelValue)
                                    {
                                        object value = bindingArgs.GetControlPropertyValue();
                                        if (notifyValue != value)
                                        {
                                            controlEventChange = true;
                                            viewModelArgs.SetValue(value);
                                        }
                                    }
                                    isChecked = true;
                                }

                                // After a write-back by either check, the push is skipped so that
                                // the control keeps the value just copied into the view model.
                                if (controlEventChange == false)
                                {
                                    bindingArgs.SetControlPropertyValue(viewModelValue);
                                    if (notifyValue != null)
                                    {
                                        if (bindingArgs.IsUpdatePanelAutoBinding)
                                        {
                                            if (notifyValue != viewModelValue)
                                            {
                                                UpdatePanel updatePanel = (UpdatePanel)Extensions.Web.UI.UserControl.DataBoundControlHelperFindControl(bindingArgs.Control, typeof(UpdatePanel));
                                                if (updatePanel != null && updatePanel.UpdateMode == UpdatePanelUpdateMode.Conditional)
                                                {
                                                    updatePanel.Update();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    };

                    // Load pushes during the control's Load; Default and every other value push at
                    // PreRender.
                    switch (bindingArgs.BindingEvent)
                    {
                        case BindingEvent.Load:
                            bindingArgs.Control.Load += viewControlEvent;
                            break;
                        default:
                            bindingArgs.Control.PreRender += viewControlEvent;
                            break;
                    }
                    break;
            }
            // When the view exposes a non-null ViewBindings collection, the binding is also
            // recorded there with its control, name, target type and arguments.
            if (bindingArgs.View is IViewBindingsAccessor)
            {
                IViewBindingsAccessor viewBindingsAccessor = (IViewBindingsAccessor)bindingArgs.View;
                if (viewBindingsAccessor.ViewBindings != null)
                {
                    ViewBinding viewBinding = new ViewBinding(bindingArgs.Control, bindingArgs.Name, bindingArgs.PropertyType, bindingArgs);
                    viewBindingsAccessor.ViewBindings.Add(viewBinding);
                }
            }
        }

        /// <summary>
        /// Forces post-data loading for the binding's control subtree. Page's private request
        /// collection is read, and LoadPostData is called for every posted key that starts with the
        /// control's UniqueID, then for every such ID in Page's list of controls that require post
        /// data. LoadPostData's return value is ignored, so no change events are raised here.
        /// </summary>
        private static void ProcessPostData(this BindingArgs bindingArgs)
        {
            NameValueCollection requestValueCollection = GetRequestValueCollection(bindingArgs.View.Page);
            if (requestValueCollection != null)
            {
                foreach (var key in requestValueCollection.AllKeys)
                {
                    if (!string.IsNullOrEmpty(key) && key.StartsWith(bindingArgs.Control.UniqueID))
                    {
                        // Keys are resolved with Page.FindControl; keys that name no control, and
                        // controls that do not handle post data, are skipped.
                        Control dataControl = bindingArgs.View.Page.FindControl(key);
                        if (dataControl is IPostBackDataHandler)
                        {
                            ((IPostBackDataHandler)dataControl).LoadPostData(dataControl.UniqueID, requestValueCollection);
                        }
                    }
                }
                // The second pass also reaches controls registered for post data whose field may
                // be absent from the form, such as an unchecked check box.
                IList arrayList = GetControlsRequiringPostBack(bindingArgs.View.Page);
                if (arrayList != null)
                {
                    foreach (object item in arrayList)
                    {
                        // Each item is cast to string, so the list must hold only UniqueID
                        // strings.
                        string value = (string)item;
                        if (!string.IsNullOrEmpty(value) && value.StartsWith(bindingArgs.Control.UniqueID))
                        {
                            Control dataControl = bindingArgs.View.Page.FindControl(value);
                            if (dataControl is IPostBackDataHandler)
                            {
                                ((IPostBackDataHandler)dataControl).LoadPostData(dataControl.UniqueID, requestValueCollection);
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
