using System;
using System.Windows.Forms;
using System.Drawing.Text;

namespace zControls
{
    /// <summary>
    /// Each entry starts unchecked with no attached object; the parameterless constructor leaves
    /// Text null and ItemData 0.
    /// </summary>
    public class zListboxItem
    {
        /// <summary>
        /// These fields back the properties below one-to-one, so writing a field or its property
        /// changes the same value.
        /// </summary>
        public string text;
        public int itemData;
        public Boolean isChecked;
        public object itemObj;
       
        /// <summary>
        /// Text for listbox
        /// </summary>
        public string Text
        {
            set { text = value; }
            get { return text; }
        }

        /// <summary>
        /// Item data 
        /// </summary>
        public int ItemData
        {
            set { itemData = value; }
            get { return itemData; }
        }

        /// <summary>
        /// Item object
        /// </summary>
        public object ItemObj
        {
            set { itemObj = value; }
            get { return itemObj; }
        }

        /// <summary>
        /// Checked state
        /// </summary>
        public Boolean Checked
        {
            set { isChecked = value; }
            get { return isChecked; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public zListboxItem()
            : this(null, 0)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="itemText">Text of item</param>
        public zListboxItem(string itemText)
            : this(itemText, 0)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="itemText">Text of item</param>
        /// <param name="itemData">Item data</param>
        public zListboxItem(string itemText, int itemData)
        {
            Text = itemText;
            ItemData = itemData;
            // These match the field defaults, so every constructor yields an unchecked entry with
            // no attached object.
            Checked = false;
            ItemObj = null;
        }
    }
}
