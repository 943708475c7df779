using System;

namespace Extensions.Web.Contract
{
    /// <summary>Converts a value between a view model member and a control property.</summary>
    public interface IValueConverter
    {
        /// <summary>Converts a control value to the view model member type.</summary>
        object Convert(object value, Type propertyType, out bool done);

        /// <summary>Converts a view model value to the control property type.</summary>
        object ConvertBack(object value, Type targetType, out bool done);
    }
}
