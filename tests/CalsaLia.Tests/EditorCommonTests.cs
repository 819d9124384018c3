using System.Collections.Generic;
using Xunit;
using ZenreVex.Common;

namespace CalsaLia.Tests
{
    public class EditorCommonTests
    {
        [Fact]
        public void ColourDialogReportsOnlyRealColourChanges()
        {
            var dialog = new ColorDialogViewModel("#FF0000");
            var reported = new List<string>();
            dialog.SelectedColorChanged += (s, e) => reported.Add(e.Value);

            // Setting the colour it already holds raises no change event, so only the second
            // assignment is reported and kept.
            dialog.SelectedColor = "#FF0000";
            dialog.SelectedColor = "#00FF00";

            Assert.Equal(new[] { "#00FF00" }, reported);
            Assert.Equal("#00FF00", dialog.GetModel(null));
        }
    }
}
