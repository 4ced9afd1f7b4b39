using System.Drawing;
using System.Windows.Forms;

namespace AOAPresentationForm
{
    /// <summary>
    /// Base of the program's themed windows. A TitleBar is docked across the top of the form, over
    /// the 21 pixels where the forms keep their own header panel for classic skins. XmlThemeLoader
    /// fills the colours below and hides the TitleBar for a classic skin.
    /// </summary>
    public class AOAForm
        : Form
    {
        public Color headerlabel_color { get; set; } = Color.White;
        public Color subheaderlabel_color { get; set; } = Color.White;
        public Color contentlabel_color { get; set; } = Color.White;

        public AOAForm()
        {
            TitleBar = new TitleBar();
            // Added first, so it stays above the controls the derived forms add.
            Controls.Add(TitleBar);
        }

        public TitleBar TitleBar { get; private set; }
    }
}
