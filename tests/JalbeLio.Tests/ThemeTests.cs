/*
 * Checks the XML skin loader and a combo-box sizing helper on real WinForms controls. The first
 * test writes a skin to a temporary file, applies it to an AOAForm and compares the form's
 * colours, classic flag and title bar with the values in that XML, with and without title bar mix
 * colours. The second applies the shipped skin named in settings, and the third checks that
 * AutoSizeDropWidth widens a drop-down only when the displayed text needs more room.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AOAPresentationForm;
using Xunit;

namespace JalbeLio.Tests
{
    public class ThemeTests
    {
        // A classic skin carries no title bar colours; the forms then show their own header panel.
        [Theory]
        [InlineData(false, "<TitleBarMixColors><Color>#010203</Color><Color>#111213</Color><Color>#212223</Color><Color>#313233</Color></TitleBarMixColors>")]
        [InlineData(true, "")]
        public void ApplyTheme_gives_the_form_the_skin_colours_and_classic_flag(bool classic, string mixColors)
        {
            // The file is deleted in the finally block, even when an assertion fails.
            string path = Path.GetTempFileName();
            // The flag is lower-cased so the XML reads "true" or "false"; for the first row this
            // writes <Classic>false</Classic> followed by four mix colours.
            File.WriteAllText(path, "<Skin><Classic>" + classic.ToString().ToLowerInvariant() + "</Classic>" +
                "<BackColor>#102030</BackColor><ForeColor>White</ForeColor><HeaderLabelColor>#FEFEFE</HeaderLabelColor>" +
                "<SubHeaderLabelColor>#FF4747</SubHeaderLabelColor><ContentLabelColor>#C0C0C0</ContentLabelColor>" + mixColors + "</Skin>");
            try
            {
                using (AOAForm form = new AOAForm { ShowInTaskbar = false })
                {
                    XmlThemeLoader loader = new XmlThemeLoader { ThemeForm = form };
                    loader.ApplyTheme(path);
                    // The form is shown after the theme is applied, because a child control
                    // reports Visible as true only while its form is shown.
                    form.Show();

                    Assert.Equal(classic, loader.classic);
                    Assert.Equal(!classic, form.TitleBar.Visible);
                    // Colours are compared as ARGB integers, since a named Color such as White is
                    // not equal to the same value made with FromArgb.
                    Assert.Equal(Color.FromArgb(0x10, 0x20, 0x30).ToArgb(), form.BackColor.ToArgb());
                    Assert.Equal(Color.White.ToArgb(), form.ForeColor.ToArgb());
                    Assert.Equal(Color.FromArgb(0xFE, 0xFE, 0xFE).ToArgb(), form.headerlabel_color.ToArgb());
                    Assert.Equal(Color.FromArgb(0xFF, 0x47, 0x47).ToArgb(), form.subheaderlabel_color.ToArgb());
                    Assert.Equal(Color.FromArgb(0xC0, 0xC0, 0xC0).ToArgb(), form.contentlabel_color.ToArgb());
                    Assert.Equal(form.headerlabel_color, form.TitleBar.TitleBarCaptionColor);
                    if (!classic)
                    {
                        // The forms colour their buttons with entry [3].
                        Assert.Equal(4, form.TitleBar.TitleBarMixColors.Length);
                        // Entry [3] is the fourth colour in the XML, #313233.
                        Assert.Equal(Color.FromArgb(0x31, 0x32, 0x33).ToArgb(), form.TitleBar.TitleBarMixColors[3].ToArgb());
                    }
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        // The forms load the skin named by AOA_Theme from the Skins folder beside the program.
        [Fact]
        public void Shipped_default_skin_shows_the_title_bar_with_four_mix_colours()
        {
            using (AOAForm form = new AOAForm())
            {
                XmlThemeLoader loader = new XmlThemeLoader { ThemeForm = form };
                // Path is the program root, then the Skins folder, then the theme file name from
                // settings.
                loader.ApplyTheme(Path.Combine(Helper.FileRoot(), @"Skins\" + Properties.Settings.Default.AOA_Theme));

                Assert.False(loader.classic);
                // At least four entries, so the entry [3] the forms use exists.
                Assert.True(form.TitleBar.TitleBarMixColors.Length >= 4);
            }
        }

        [Theory]
        [InlineData("Default", false)]
        [InlineData("A screen cover folder with a very long name", true)]
        public void AutoSizeDropWidth_fits_the_widest_displayed_item(string longest, bool widened)
        {
            // A BindingContext is set because the combo box sits on no form, and without one the
            // DataSource does not fill the items.
            using (ComboBox comboBox = new ComboBox { Width = 104, BindingContext = new BindingContext() })
            {
                comboBox.DataSource = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("A", @"C:\covers\a"),
                    new KeyValuePair<string, string>(longest, @"C:\covers\b"),
                };
                // The displayed text is the key, so the width depends on the names and not on the
                // paths.
                comboBox.DisplayMember = "Key";

                AOAFormHelper.AutoSizeDropWidth(comboBox);

                int textWidth = TextRenderer.MeasureText(longest, comboBox.Font).Width;
                // "Default" fits in the 104-pixel box and leaves the width alone; the long name
                // makes the drop-down wider than the box.
                Assert.Equal(widened, comboBox.DropDownWidth > comboBox.Width);
                // The drop-down is at least as wide as the longest displayed text measured in the
                // box's font.
                Assert.True(comboBox.DropDownWidth >= textWidth);
            }
        }
    }
}
