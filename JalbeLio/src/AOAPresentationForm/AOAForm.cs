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

        /// <summary>
        /// Windows keeps a form within its MinimumSize when its size is set in code; Mono does not,
        /// so the base does it (the login window sets a Width below its MinimumSize).
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, System.Math.Max(width, MinimumSize.Width), System.Math.Max(height, MinimumSize.Height), specified);
        }

        /// <summary>
        /// Windows scales MinimumSize and MaximumSize with the form when it scales to its font; Mono does not,
        /// so a width set in code (Settings and the login window set 127) would cut off the scaled controls.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            Size min = MinimumSize, max = MaximumSize;
            base.ScaleControl(factor, specified);
            MaximumSize = new Size((int)System.Math.Round(max.Width * factor.Width), (int)System.Math.Round(max.Height * factor.Height));
            MinimumSize = new Size((int)System.Math.Round(min.Width * factor.Width), (int)System.Math.Round(min.Height * factor.Height));
        }
    }
}
