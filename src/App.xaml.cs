/*
 * Builds a bindable list of name and value pairs from an enum type by reflection, so each enum
 * member can be shown under its DisplayAttribute name when it has one, or under its own member
 * name otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace MsFirmwareUpdater
{
    public partial class App
    {
    }

    public static class Extensions
    {
        public static ObservableCollection<KeyValuePair<string, System.Enum>> GetNamesValues(
            System.Type type)
        {
            if (!type.IsEnum) throw new InvalidOperationException();
            var dictionary = new ObservableCollection<KeyValuePair<string, System.Enum>>();
            // For an enum, the public fields are the static literal member fields plus the
            // instance field that holds the underlying value; the IsLiteral check below keeps only
            // the members.
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo field in fields)
            {
                DisplayAttribute attr = Attribute.GetCustomAttribute(
                                                field, typeof(DisplayAttribute)) as DisplayAttribute;
                if (field.IsLiteral)
                {
                    object value = field.GetValue(null);
                    // A member carrying a DisplayAttribute shows that Name; otherwise ToString on
                    // the boxed enum value yields the member name.
                    string name = attr != null ? attr.Name : value.ToString();
                    dictionary.Add(new KeyValuePair<string, System.Enum>(name, ((System.Enum)value)));
                }
            }
            return dictionary;
        }
    }
}
