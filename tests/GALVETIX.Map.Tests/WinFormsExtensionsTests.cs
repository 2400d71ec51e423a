using System.Linq;
using System.Windows.Forms;
using GALVETIX.Map.Properties;
using Xunit;

namespace GALVETIX.Map.Tests
{
    public class WinFormsExtensionsTests
    {
        [Fact]
        public void AllUserControls_ReturnsOnlyDirectUserControlChildren()
        {
            var form = new Form();
            var direct = new UserControl();
            var panel = new Panel();
            panel.Controls.Add(new UserControl()); // nested: not returned
            form.Controls.Add(new Button());
            form.Controls.Add(direct);
            form.Controls.Add(panel);

            Assert.Equal(new Control[] { direct }, form.AllUserControls().ToArray());
        }

        [Fact]
        public void AllItems_FlattensDropDownsChildrenFirstAtAnyDepth()
        {
            var strip = new ToolStrip();
            var file = new ToolStripDropDownButton("File");
            var recent = new ToolStripMenuItem("Recent");
            var a = new ToolStripMenuItem("a");
            recent.DropDownItems.Add(a);
            var open = new ToolStripMenuItem("Open");
            file.DropDownItems.Add(open);
            file.DropDownItems.Add(recent);
            var help = new ToolStripButton("Help");
            strip.Items.Add(file);
            strip.Items.Add(help);

            Assert.Equal(new ToolStripItem[] { open, a, recent, file, help }, strip.AllItems().ToArray());
        }
    }
}
