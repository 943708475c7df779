/*
 * A design-time expression editor for binding expressions. EvaluateExpression parses the text with
 * ExpressionArgs and shows a "{Binding:...}" placeholder in the designer. GetExpressionEditorSheet
 * builds a nested sheet that splits the text into editable parts: one binding source (control ID,
 * control type name, service type or message argument), a mode, a lifecycle event, an argument and
 * the target member name. GetExpression joins those parts back into text. Setting any source
 * property to a non-empty value clears the other three. Three string converters fill the
 * drop-downs with sibling control IDs, control type names and the member names of the view model
 * type resolved from the chosen source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web.Compilation;
using System.Web.UI;
using System.Web.UI.Design;
using Extensions.Web.UI;

namespace Extensions.Web.ViewModel.Design
{
    public class BindingExpressionEditor : ExpressionEditor
    {
        #region Methods (2) 

        // Public Methods (2) 

        public override object EvaluateExpression(string expression, object parseTimeData, Type propertyType,
                                                   IServiceProvider serviceProvider)
        {
            // Text that is empty or only whitespace is not parsed and is returned unchanged.
            if (!string.IsNullOrEmpty(expression.Trim()))
            {
                var bindingExpression = new ExpressionArgs(expression);
                // The design-time value is the literal "{Binding:" plus the parsed Expression
                // part. The designer therefore shows a placeholder string, not an evaluated value.
                return "{Binding:" + bindingExpression.Expression + "}";
            }

            return expression;
        }

        public override ExpressionEditorSheet GetExpressionEditorSheet(string expression, IServiceProvider serviceProvider)
        {
            // Each call builds a new sheet seeded from the current expression text. The editor
            // instance is passed in, but the sheet constructor does not keep it.
            return new BindingExpressionEditorSheet(expression, this, serviceProvider);
        }

        #endregion Methods 

        #region Nested Classes (1) 

        /// <summary>
        /// The property-grid model behind the expression dialog. The constructor splits the text
        /// into fields, the public properties let the user edit them, and GetExpression rebuilds
        /// the text from them.
        /// </summary>
        private class BindingExpressionEditorSheet : ExpressionEditorSheet
        {
            #region Fields (7) 

            /// <summary>
            /// Holds the target member name, exposed as PropertyName. The four fields after it name
            /// alternative binding sources; their setters clear the others, but the constructor
            /// fills them straight from the parse.
            /// </summary>
            private string _propertyExpression;
            private string _propertyControlID;
            private string _propertyControlType;
            private string _propertyServiceType;
            private string _propertyMessageArgument;
            private string _propertyArgument;
            private System.Web.UI.ViewModel.BindingType _bindingType;
            private System.Web.UI.ViewModel.BindingEvent _bindingEvent;

            #endregion Fields 

            #region Constructors (1) 

            public BindingExpressionEditorSheet(string expression, BindingExpressionEditor expressionEditor,
                                                IServiceProvider serviceProvider)
                : base(serviceProvider)
            {
                // Blank text gets defaults: empty strings, BindingType.Default and
                // BindingEvent.PreRender. These are exactly the values GetExpression leaves out of
                // the rebuilt text, so a blank sheet rebuilds to just the property name.
                if (!string.IsNullOrEmpty(expression.Trim()))
                {
                    // All parsing is left to ExpressionArgs. The values are copied into the fields
                    // directly, which bypasses the property setters and their clearing of the
                    // other source fields.
                    var evaluateExpression = new ExpressionArgs(expression);

                    _propertyExpression = evaluateExpression.Expression;
                    _propertyControlID = evaluateExpression.PropertyControlID;
                    _propertyControlType = evaluateExpression.PropertyControlType;
                    _propertyServiceType = evaluateExpression.PropertyServiceType;
                    _propertyMessageArgument = evaluateExpression.PropertyMessageArgument;
                    _bindingType = evaluateExpression.BindingType;
                    _bindingEvent = evaluateExpression.BindingEvent;
                    _propertyArgument = evaluateExpression.Argument;
                }
                else
                {
                    _propertyExpression = "";
                    _propertyControlID = "";
                    _propertyControlType = "";
                    _propertyServiceType = "";
                    _propertyMessageArgument = "";

                    _bindingType = System.Web.UI.ViewModel.BindingType.Default;
                    _bindingEvent = System.Web.UI.ViewModel.BindingEvent.PreRender;

                    _propertyArgument = "";
                }
            }

            #endregion Constructors 

            #region Properties (8) 

            /// <summary>
            /// Validity is checked by a round trip: the rebuilt text must parse and give a
            /// non-empty Expression. Any exception from parsing counts as invalid instead of
            /// reaching the designer.
            /// </summary>
            public override bool IsValid
            {
                get
                {
                    try
                    {
                        var evaluateExpression = new ExpressionArgs(GetExpression());
                        return !string.IsNullOrEmpty(evaluateExpression.Expression);
                    }
                    catch
                    {
                        return false;
                    }
                }
            }

            /// <summary>
            /// The drop-down lists the public property and method names of the view model type
            /// found from the source chosen at that moment. Changing the source changes the
            /// suggestions.
            /// </summary>
            [TypeConverter(typeof(BindingExpressionTypePropertyNameConverter))]
            public string PropertyName
            {
                get { return _propertyExpression; }
                set { _propertyExpression = value; }
            }

            /// <summary>
            /// Setting a non-empty ID clears type, service and message. GetExpression checks ID
            /// first, so it then emits exactly the source just chosen. Setting an empty value
            /// clears nothing else.
            /// </summary>
            [TypeConverter(typeof(BindingExpressionTypePropertyControlIDConverter))]
            public string PropertyControlID
            {
                get { return _propertyControlID; }
                set
                {
                    _propertyControlID = value;

                    if (!string.IsNullOrEmpty(_propertyControlID))
                    {
                        _propertyControlType = "";
                        _propertyServiceType = "";
                        _propertyMessageArgument = "";
                    }
                }
            }

            /// <summary>
            /// Follows the same exclusivity rule as PropertyControlID. Its drop-down lists the type
            /// names added by UserControl.DataBoundControlHelperFindTemplateContainer.
            /// </summary>
            [TypeConverter(typeof(BindingExpressionTypePropertyControlTypeConverter))]
            public string PropertyControlType
            {
                get { return _propertyControlType; }
                set
                {
                    _propertyControlType = value;

                    if (!string.IsNullOrEmpty(_propertyControlType))
                    {
                        _propertyControlID = "";
                        _propertyServiceType = "";
                        _propertyMessageArgument = "";
                    }
                }
            }

            /// <summary>
            /// Has no converter, so the service type is typed by hand. FindContainerViewModelType
            /// later resolves the text with BuildManager.GetType to list member names.
            /// </summary>
            public string PropertyServiceType
            {
                get { return _propertyServiceType; }
                set
                {
                    _propertyServiceType = value;

                    if (!string.IsNullOrEmpty(_propertyServiceType))
                    {
                        _propertyControlID = "";
                        _propertyControlType = "";
                        _propertyMessageArgument = "";
                    }
                }
            }

            /// <summary>
            /// Follows the same exclusivity rule. It is the last of the four sources that
            /// GetExpression checks.
            /// </summary>
            public string PropertyMessageArgument
            {
                get { return _propertyMessageArgument; }
                set
                {
                    _propertyMessageArgument = value;

                    if (!string.IsNullOrEmpty(_propertyMessageArgument))
                    {
                        _propertyControlID = "";
                        _propertyControlType = "";
                        _propertyServiceType = "";
                    }
                }
            }

            /// <summary>
            /// Free text, written as "Argument = ..." after the Mode and Life parts when it is
            /// non-empty.
            /// </summary>
            public string Argument
            {
                get { return _propertyArgument; }
                set { _propertyArgument = value; }
            }

            /// <summary>
            /// The value Default is left out of the rebuilt expression. Only other values add a
            /// "Mode = ..." part.
            /// </summary>
            public System.Web.UI.ViewModel.BindingType BindingType
            {
                get { return _bindingType; }
                set { _bindingType = value; }
            }

            /// <summary>
            /// PreRender is left out of the rebuilt expression. It is also the value a blank sheet
            /// starts with.
            /// </summary>
            public System.Web.UI.ViewModel.BindingEvent BindingEvent
            {
                get { return _bindingEvent; }
                set { _bindingEvent = value; }
            }

            #endregion Properties 

            #region Methods (4) 

            // Public Methods (1) 

            public override string GetExpression()
            {
                // Builds a comma-separated list of optional parts in a fixed order: source, Mode,
                // Life, Argument, then the property name last. Example: ID "grid", TwoWay, Load,
                // no argument and name "Items" give " ID = grid, Mode = TwoWay, Life = Load,
                // Items".
                var argument = "";

                #region ID, Type, Service, Message

                // Only the first non-empty source is written, in the order ID, Type, Service,
                // Message. This holds even when the constructor left several of them filled.
                if (!string.IsNullOrEmpty(PropertyControlID))
                    argument += "ID = " + PropertyControlID;
                else if (!string.IsNullOrEmpty(PropertyControlType))
                    argument += "Type = " + PropertyControlType;
                else if (!string.IsNullOrEmpty(PropertyServiceType))
                    argument += "Service = " + PropertyServiceType;
                else if (!string.IsNullOrEmpty(PropertyMessageArgument))
                    argument += "Message = " + PropertyMessageArgument;

                #endregion 

                #region Mode

                // The check against Default comes before the switch. The switch's default branch
                // is therefore reached only by values other than Default, OneWay and TwoWay, and
                // those are written as "Mode = Default".
                if (BindingType != System.Web.UI.ViewModel.BindingType.Default)
                {
                    // The separator is added only after an earlier part, so the list never starts
                    // with a comma.
                    if (!string.IsNullOrEmpty(argument))
                        argument += ", ";

                    switch (BindingType)
                    {
                        case System.Web.UI.ViewModel.BindingType.OneWay:
                            argument += "Mode = OneWay";
                            break;
                        case System.Web.UI.ViewModel.BindingType.TwoWay:
                            argument += "Mode = TwoWay";
                            break;
                        default:
                            argument += "Mode = Default";
                            break;
                    }
                }

                #endregion 

                #region Life

                // Any event other than PreRender and Load falls to the default branch and is
                // written as "Life = PreRender".
                if (BindingEvent != System.Web.UI.ViewModel.BindingEvent.PreRender)
                {
                    if (!string.IsNullOrEmpty(argument))
                        argument += ", ";

                    switch (BindingEvent)
                    {
                        case System.Web.UI.ViewModel.BindingEvent.Load:
                            argument += "Life = Load";
                            break;
                        default:
                            argument += "Life = PreRender";
                            break;
                    }
                }

                #endregion 

                #region Argument

                if (!string.IsNullOrEmpty(Argument))
                {
                    if (!string.IsNullOrEmpty(argument))
                        argument += ", ";

                    argument += "Argument = " + Argument;
                }

                #endregion 

                // Both forms start with a space. With no optional parts and name "Items", the
                // result is " Items"; with parts, a comma separates them from the name.
                if (!string.IsNullOrEmpty(argument))
                    return " " + argument + ", " + PropertyName;
                else
                    return " " + PropertyName;
            }

            /// <summary>
            /// Walks every component in the owner's design-time site container. It yields only
            /// Control instances other than the owner that have a non-empty ID. The owner must be
            /// sited, since Site.Container is read directly. As an iterator, it reads nothing until
            /// its result is enumerated.
            /// </summary>
            private static IEnumerable<Control> GetControls(Control owner)
            {
                foreach (IComponent component in owner.Site.Container.Components)
                {
                    var control = component as Control;
                    if (control != null && control != owner && control.ID != null && control.ID.Length > 0)
                    {
                        yield return control;
                    }
                }
            }

            #endregion Methods 

            #region Nested Classes (3) 

            /// <summary>
            /// Suggests control IDs for PropertyControlID. The list is not exclusive, so the user
            /// may still type an ID that is not listed.
            /// </summary>
            private class BindingExpressionTypePropertyControlIDConverter : StringConverter
            {
                #region Methods (3) 

                // Public Methods (3) 

                public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
                {
                    return false;
                }

                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                    return true;
                }

                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    // When there is no context, or when no IDs are found, the base StringConverter
                    // result is returned instead of an empty collection.
                    if (context != null)
                    {
                        var controlIDList = GetControlIDList(context);
                        if (controlIDList.Count > 0)
                        {
                            return new StandardValuesCollection(controlIDList);
                        }
                    }
                    return base.GetStandardValues(context);
                }

                private List<string> GetControlIDList(ITypeDescriptorContext context)
                {
                    var value = new List<string>();
                    // The context instance is the sheet itself. Its service provider supplies the
                    // INestedContainer whose Owner is the control being edited.
                    var sheet = (BindingExpressionEditorSheet) context.Instance;
                    var component =
                        (INestedContainer)
                        sheet.ServiceProvider.GetService(typeof (INestedContainer));

                    // An owner that is not a Control leaves the list empty, so GetStandardValues
                    // falls back to the base result.
                    if (component.Owner is Control)
                    {
                        var userControl = (Control) component.Owner;
                        // Lists the controls sited alongside the edited control's naming
                        // container. It leaves out the edited control itself and any component
                        // with the ID "__Page".
                        value.AddRange(
                            GetControls(userControl.NamingContainer)
                                .Where(a => a.ID != userControl.ID && a.ID != "__Page")
                                .Select(a => a.ID));
                    }
                    return value;
                }

                #endregion Methods 
            }

            /// <summary>
            /// Suggests control type names for PropertyControlType. The helper fills the list
            /// through its ref parameter.
            /// </summary>
            private class BindingExpressionTypePropertyControlTypeConverter : StringConverter
            {
                #region Methods (3) 

                // Public Methods (3) 

                public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
                {
                    return false;
                }

                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                    return true;
                }

                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    if (context != null)
                    {
                        var controlTypeList = GetControlTypeList(context);
                        if (controlTypeList.Count > 0)
                        {
                            return new StandardValuesCollection(controlTypeList);
                        }
                    }
                    return base.GetStandardValues(context);
                }

                private List<string> GetControlTypeList(ITypeDescriptorContext context)
                {
                    var value = new List<string>();
                    var sheet = (BindingExpressionEditorSheet)context.Instance;
                    var component =
                        (INestedContainer)
                        sheet.ServiceProvider.GetService(typeof(INestedContainer));

                    if (component.Owner is Control)
                    {
                        var userControl = (Control)component.Owner;

                        // The helper's return value is ignored here. Only the names it adds to the
                        // ref list are used.
                        Extensions.Web.UI.UserControl.DataBoundControlHelperFindTemplateContainer(userControl, ref value);
                    }
                    return value;
                }

                #endregion Methods 
            }

            /// <summary>
            /// Suggests the member names of the resolved view model type, so the user can pick the
            /// property or method to bind.
            /// </summary>
            private class BindingExpressionTypePropertyNameConverter : StringConverter
            {
                #region Methods (5) 

                // Public Methods (3) 

                public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
                {
                    return false;
                }

                public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
                {
                    return true;
                }

                public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
                {
                    if (context != null)
                    {
                        var viewModelType = FindContainerViewModelType(context);
                        if (viewModelType != null)
                        {
                            var nameList = new List<string>();
                            // Public property names and public method names are merged and
                            // deduplicated. Methods starting with get_, set_, add_ or remove_ are
                            // dropped, which removes the accessors the compiler generates for
                            // properties and events. Example: a property Name with accessors
                            // get_Name and set_Name, plus a method Save, gives Name and Save.
                            nameList.AddRange(
                                viewModelType.GetProperties().Select(a => a.Name).Union(
                                    viewModelType.GetMethods().Where(
                                        a => !a.Name.StartsWith("get_") && !a.Name.StartsWith("set_") && !a.Name.StartsWith("add_") &&
                                             !a.Name.StartsWith("remove_")).Select(a => a.Name)).
                                                           Distinct());
                            return new StandardValuesCollection(nameList);
                        }
                    }
                    return base.GetStandardValues(context);
                }

                /// <summary>
                /// Resolves an object from the sheet's chosen source and returns its runtime type.
                /// It checks ID, then type name, then service type, then message argument. When all
                /// four are empty, it searches for a view model. It returns null when nothing is
                /// found or the owner is not a Control.
                /// </summary>
                private Type FindContainerViewModelType(ITypeDescriptorContext context)
                {
                    var sheet = (BindingExpressionEditorSheet)context.Instance;
                    var conatiner =
                        (INestedContainer)
                        sheet.ServiceProvider.GetService(typeof(INestedContainer));

                    if (conatiner.Owner is Control)
                    {
                        var userControl = (Control)conatiner.Owner;

                        object control;
                        // For an ID, the UserControl helper is tried first. A control sited
                        // alongside the naming container with that ID is the fallback.
                        if (!string.IsNullOrEmpty(sheet.PropertyControlID))
                        {
                            control = Extensions.Web.UI.UserControl.DataBoundControlHelperFindControl(userControl,
                                                                                    sheet.PropertyControlID);
                            if (control == null)
                                control = FindControl(userControl.NamingContainer, sheet.PropertyControlID);
                        }
                        else if (!string.IsNullOrEmpty(sheet.PropertyControlType))
                        {
                            control = Extensions.Web.UI.UserControl.DataBoundControlHelperFindControlByTypeName(userControl,
                                                                                              sheet.PropertyControlType);
                        }
                        else if (!string.IsNullOrEmpty(sheet.PropertyServiceType))
                        {
                            // BuildManager.GetType with throwOnError false returns null for an
                            // unknown type name, and that null is passed on to the helper.
                            control = Extensions.Web.UI.UserControl.DataBoundControlHelperGetService(userControl,
                                                                                   BuildManager.GetType(
                                                                                       sheet.PropertyServiceType,
                                                                                       false));
                        }
                        else if (!string.IsNullOrEmpty(sheet.PropertyMessageArgument))
                        {
                            control = Extensions.Web.UI.UserControl.DataBoundControlHelperGetMessageArgument(userControl,
                                                                                           sheet.PropertyMessageArgument);
                        }
                        else
                        {
                            // nameList starts as null. The helper is called here for the container
                            // it returns, not for the names.
                            List<string> nameList = null;
                            var container = Extensions.Web.UI.UserControl.DataBoundControlHelperFindTemplateContainer(userControl, ref nameList);

                            // A container that implements IView supplies its ViewModel directly,
                            // and no search is made.
                            if (container is IView)
                                control = ((IView)container).ViewModel;
                            else
                            {
                                // Otherwise a control with ID "ViewModel" is searched for next to
                                // the naming container, then next to the template container, then
                                // next to a ContentPlaceHolder found from that container.
                                if (userControl.NamingContainer != null)
                                {
                                    var dataControl = userControl.NamingContainer;
                                    control = FindViewModel(dataControl);
                                    if (control == null)
                                    {
                                        dataControl = container;
                                        control = FindViewModel(dataControl);
                                        if (control == null)
                                        {
                                            dataControl = Extensions.Web.UI.UserControl.DataBoundControlHelperFindControl(dataControl, typeof(global::System.Web.UI.WebControls.ContentPlaceHolder));
                                            if (dataControl != null)
                                            {
                                                control = FindViewModel(dataControl);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    control = FindViewModel(container);
                                }
                            }

                            // If no view model is found, the container itself is used, so its own
                            // members are listed.
                            if (control == null)
                                control = container;
                        }

                        // GetType gives the runtime type of the resolved object, so the members of
                        // a derived class are listed.
                        if (control != null)
                            return control.GetType();
                    }
                    return null;
                }

                /// <summary>
                /// Looks for a control with ID "ViewModel" among the components in the given
                /// control's design-time site container.
                /// </summary>
                private object FindViewModel(Control conatiner)
                {
                    return FindControl(conatiner, "ViewModel");
                }

                /// <summary>
                /// Returns the first control with a matching ID, or null. It uses the same site
                /// container walk as GetControls, so the given control must be sited.
                /// </summary>
                private object FindControl(Control conatiner, string controlID)
                {
                    return
                        GetControls(conatiner).Where(a => a.ID == controlID).FirstOrDefault();
                }

                #endregion Methods 
            }

            #endregion Nested Classes 
        }

        #endregion Nested Classes 
    }
}
