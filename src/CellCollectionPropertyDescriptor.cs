/*
 * Exposes each cell of a CellCollection to the ComponentModel property system as its own property,
 * one descriptor per position. Every member reads through the collection reference and index
 * captured at construction, and the component argument passed in is ignored.
 */
using System;

namespace ConHist
{
    using System.Windows.Forms;
    using System.ComponentModel;

    public class CellCollectionPropertyDescriptor : PropertyDescriptor
    {
        CellCollection collection = null;
        int index = -1;

        /// <summary>
        /// The base name, e.g. "#3" for index 3, matches Name, while DisplayName comes from the
        /// cell's column header instead.
        /// </summary>
        public CellCollectionPropertyDescriptor(CellCollection coll, int idx) :
            base("#" + idx.ToString(), null)
        {
            this.collection = coll;
            this.index = idx;
        }

        public override AttributeCollection Attributes
        {
            get
            {
                return new AttributeCollection(null);
            }
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override Type ComponentType
        {
            get
            {
                return this.collection.GetType();
            }
        }

        public override string DisplayName
        {
            get
            {
                // The cell is looked up on every access, so if the same collection is cleared and
                // refilled, as RowProperties does when its Row changes, this shows whatever cell
                // now sits at the index.
                Cell c = this.collection[index];
                return c.ColumnName;
            }
        }

        public override string Description
        {
            get
            {
                Cell c = this.collection[index];
                // A null value, like DBNull, reads as an empty string.
                return Convert.ToString(c.ColumnValue);
            }
        }

        public override object GetValue(object component)
        {
            Cell c = this.collection[index];
            return c.ColumnValue;
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override string Name
        {
            get { return "#" + index.ToString(); }
        }

        public override Type PropertyType
        {
            get { return this.collection[index].GetType(); }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        public override void SetValue(object component, object value)
        {
        }
    }
}
