using System;

namespace ConHist
{
    using System.ComponentModel;

    /// <summary>
    /// Makes RowProperties.Cells expand in a property grid into one line per cell, each line a
    /// CellCollectionPropertyDescriptor named by the column's header text.
    /// </summary>
    public class CellCollectionConverter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            CellCollection collection = (CellCollection)value;
            PropertyDescriptorCollection descriptors = new PropertyDescriptorCollection(null);
            for (int i = 0; i < collection.Count; i++)
            {
                descriptors.Add(new CellCollectionPropertyDescriptor(collection, i));
            }
            return descriptors;
        }
    }
}
