/*
 * Opens the help table and the colour picker without a message loop and checks what they show:
 * help rows that end with the saved high score, and the colour that a swatch click returns.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DeskShot.Properties;
using Xunit;

public class DialogTests
{
    [Fact]
    public void ToolbarHelpListsTheToolsThenTheHighScoreAndWebsite()
    {
        // Set before the form is made, so that the last row can be checked for this exact number.
        Settings.Default.HighScore = 4321;
        using (var form = new ToolbarHelpForm())
        {
            form.Show();
            var grid = (DataGridView)form.Controls["helpGridView"];
            // Nineteen tool rows with icons, one text-only Drag row, then the row with the high
            // score and the website.
            Assert.Equal(21, grid.Rows.Count);
            Assert.All(grid.Rows.Cast<DataGridViewRow>().Take(19), row => Assert.IsAssignableFrom<Image>(row.Cells[0].Value));
            Assert.Null(grid.Rows[19].Cells[0].Value);
            Assert.Equal("Drag", grid.Rows[19].Cells[1].Value);
            var last = grid.Rows[20];
            Assert.Equal("High Score: 4321", last.Cells[2].Value);
            Assert.Equal("https://capture-app.example", last.Cells[3].Value);
            Assert.Equal(Color.Blue, last.Cells[3].Style.ForeColor);
            Assert.True(last.Cells[3].Style.Font.Underline);
            // Each row is expected to be 34 px high, so the client height is the header, plus 21 ×
            // 34 = 714 px, plus the grid's vertical margin.
            Assert.Equal(grid.ColumnHeadersHeight + 21 * 34 + grid.Margin.Vertical, form.ClientSize.Height);
        }
    }

    [Fact]
    public void ColorPickerTakesTheClickedSwatch()
    {
        using (var form = new CustomColorPickerForm())
        {
            form.Show();
            // Index 13 is the fourteenth swatch in the panel's order, and it is expected to be
            // pure blue.
            var swatch = form.Controls.OfType<FlowLayoutPanel>().Single().Controls[13];
            ((Button)swatch).PerformClick();
            Assert.Equal(Color.FromArgb(0, 0, 255), form.SelectedColor);
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }
        using (var form = new CustomColorPickerForm())
        {
            form.Show();
            // Closing without a click leaves no colour chosen.
            form.Close();
            Assert.Equal(Color.Empty, form.SelectedColor);
        }
    }
}
