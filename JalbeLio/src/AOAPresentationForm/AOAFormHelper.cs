using System;
using System.Windows.Forms;

namespace AOAPresentationForm
{
    public static class AOAFormHelper
    {
        /// <summary>
        /// Widens the drop-down list of a combo box to its widest item (as displayed, so a
        /// DisplayMember is honoured); it is never narrower than the combo box itself.
        /// </summary>
        public static void AutoSizeDropWidth(ComboBox comboBox)
        {
            int widest = 0;
            foreach (object item in comboBox.Items)
            {
                widest = Math.Max(widest, TextRenderer.MeasureText(comboBox.GetItemText(item), comboBox.Font).Width);
            }
            if (comboBox.Items.Count > comboBox.MaxDropDownItems)
            {
                widest += SystemInformation.VerticalScrollBarWidth;
            }
            comboBox.DropDownWidth = Math.Max(comboBox.Width, widest);
        }
    }
}
