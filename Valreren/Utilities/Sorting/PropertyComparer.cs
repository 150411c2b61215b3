/*
 * Orders items of type T by the value of one property, in ascending or descending order, for use
 * as an IComparer<T>. Compare fetches each item's value through OnPropertyValueNeeded. That method
 * either reads the descriptor and passes the value to a supplied handler, which can replace it, or
 * falls back to reflection on the item's runtime type. The two values are then ordered by
 * CompareAscending, and descending order is its negation.
 */
namespace Valreren.Utilities.Sorting
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;

    public class PropertyComparer<T> : IComparer<T>
    {
        private PropertyDescriptor property_;
        private ListSortDirection direction_;
        private EventHandler<PropertyValueNeededEventArgs<T>> propertyValueNeededHandler_;

        private object OnPropertyValueNeeded(PropertyValueNeededEventArgs<T> e)
        {
            if (this.propertyValueNeededHandler_ != null)
            {
                // The descriptor's value is set first so the handler can keep it or overwrite
                // e.Value, and whatever the handler leaves there is returned.
                e.Value = e.Property.GetValue(e.Item);
                this.propertyValueNeededHandler_(this, e);
            }
            else
            {
                // With no handler, the value is read by reflection using only the property's name,
                // not through the descriptor.
                e.Value = this.GetPropertyValue(e.Item, e.Property.Name);
            }

            return e.Value;
        }

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction, EventHandler<PropertyValueNeededEventArgs<T>> propertyValueNeededHandler)
        {
            this.property_ = property;
            this.direction_ = direction;
            this.propertyValueNeededHandler_ = propertyValueNeededHandler;
        }

        public int Compare(T xWord, T yWord)
        {
            object xValue = this.OnPropertyValueNeeded(new PropertyValueNeededEventArgs<T>(xWord, this.property_));
            object yValue = this.OnPropertyValueNeeded(new PropertyValueNeededEventArgs<T>(yWord, this.property_));

            if (this.direction_ == ListSortDirection.Ascending)
            {
                return this.CompareAscending(xValue, yValue);
            }
            else
            {
                return this.CompareDescending(xValue, yValue);
            }
        }

        public bool Equals(T xWord, T yWord)
        {
            return xWord.Equals(yWord);
        }

        public int GetHashCode(T obj)
        {
            return obj.GetHashCode();
        }

        private int CompareAscending(object xValue, object yValue)
        {
            int result;

            // Nulls sort before any non-null value and two nulls compare equal, so null against 5
            // gives -1.
            if (xValue == null || yValue == null)
            {
                if (xValue != null && yValue == null)
                {
                    result = 1;
                }
                else if (xValue == null && yValue != null)
                {
                    result = -1;
                }
                else
                {
                    result = 0;
                }
            }
            else if (xValue is IComparable)
            {
                result = ((IComparable)xValue).CompareTo(yValue);
            }
            else if (xValue.Equals(yValue))
            {
                result = 0;
            }
            else
            {
                // Values that are neither comparable nor equal are ordered by their ToString text,
                // so two different objects with the same text compare as 0.
                result = xValue.ToString().CompareTo(yValue.ToString());
            }

            return result;
        }

        private int CompareDescending(object xValue, object yValue)
        {
            // Negating the whole result also moves nulls to the end, so null against 5 gives 1.
            return this.CompareAscending(xValue, yValue) * -1;
        }

        private PropertyInfo GetProperty(Type type, string propertyName)
        {
            // A runtime type whose name starts with "CProxy", in any case, is replaced by its base
            // type before the property is looked up.
            if (type.Name.StartsWith("CProxy", StringComparison.OrdinalIgnoreCase))
                type = type.BaseType;

            if (type == null)
                return null;

            return type.GetProperty(propertyName);
        }

        private object GetPropertyValue(T value, string propertyName)
        {
            PropertyInfo propertyInfo = this.GetProperty(value.GetType(), propertyName);
            return propertyInfo.GetValue(value, null);
        }
    }
}
