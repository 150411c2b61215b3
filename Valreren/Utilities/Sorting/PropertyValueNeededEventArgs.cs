namespace Valreren.Utilities.Sorting
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Asks for the value of Property on Item that PropertyComparer compares; a handler may set Value.
    /// </summary>
    public class PropertyValueNeededEventArgs<T> : EventArgs
    {
        public PropertyValueNeededEventArgs(T item, PropertyDescriptor property)
        {
            this.Item = item;
            this.Property = property;
        }

        public T Item { get; private set; }

        public PropertyDescriptor Property { get; private set; }

        public object Value { get; set; }
    }
}
