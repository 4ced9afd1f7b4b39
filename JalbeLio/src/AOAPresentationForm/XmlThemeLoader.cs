using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace AOAPresentationForm
{
    /// <summary>
    /// Applies a skin file to an AOAForm. A skin looks like this (colours as #RRGGBB or names):
    /// <code>
    /// &lt;Skin&gt;
    ///   &lt;Classic&gt;false&lt;/Classic&gt;
    ///   &lt;BackColor&gt;Black&lt;/BackColor&gt;
    ///   &lt;ForeColor&gt;White&lt;/ForeColor&gt;
    ///   &lt;HeaderLabelColor&gt;White&lt;/HeaderLabelColor&gt;
    ///   &lt;SubHeaderLabelColor&gt;Silver&lt;/SubHeaderLabelColor&gt;
    ///   &lt;ContentLabelColor&gt;White&lt;/ContentLabelColor&gt;
    ///   &lt;TitleBarMixColors&gt;&lt;Color&gt;#6E6E6E&lt;/Color&gt;...&lt;/TitleBarMixColors&gt;
    /// &lt;/Skin&gt;
    /// </code>
    /// The title bar's caption takes the header label colour. A classic skin hides the title bar
    /// (the forms then show their own header panel) and may leave out TitleBarMixColors.
    /// </summary>
    public class XmlThemeLoader
    {
        public AOAForm ThemeForm;
        public bool classic;

        public void ApplyTheme(string path)
        {
            XElement skin = XElement.Load(path);
            classic = (bool)skin.Element("Classic");
            ThemeForm.BackColor = ReadColor(skin, "BackColor");
            ThemeForm.ForeColor = ReadColor(skin, "ForeColor");
            ThemeForm.headerlabel_color = ReadColor(skin, "HeaderLabelColor");
            ThemeForm.subheaderlabel_color = ReadColor(skin, "SubHeaderLabelColor");
            ThemeForm.contentlabel_color = ReadColor(skin, "ContentLabelColor");
            ThemeForm.TitleBar.TitleBarCaptionColor = ThemeForm.headerlabel_color;
            ThemeForm.TitleBar.TitleBarMixColors = skin.Elements("TitleBarMixColors").Elements("Color")
                .Select(c => ColorTranslator.FromHtml(c.Value.Trim())).ToArray();
            ThemeForm.TitleBar.Visible = !classic;
        }

        private static Color ReadColor(XElement skin, string name)
        {
            return ColorTranslator.FromHtml(skin.Element(name).Value.Trim());
        }
    }
}
