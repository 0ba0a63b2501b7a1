/*
 * Builds a read-only help grid that lists toolbar buttons with icons, functions and shortcuts,
 * then ends with a product row showing the stored high score and a website link. Rows are filled
 * on Load, and the form is then resized so the grid fits without scrollbars. The click and hover
 * handlers depend on the logo row being added last.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DeskShot;
using DeskShot.Properties;

public class ToolbarHelpForm : Form
{
    private DataGridView helpGridView;
    private const string DESKSHOT_URL = "https://capture-app.example";
    /// <summary>
    /// These sizes apply only until AdjustFormSize replaces ClientSize with the measured grid size.
    /// </summary>
    private static int helpWidth = 698;
    private static int helpHeight = 490;

    public ToolbarHelpForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Builds the grid and the form; the image column's null NullValue makes the image-less Drag
    /// row show an empty cell.
    /// </summary>
    private void InitializeComponent()
    {
        this.Icon = ResourceHelper.LoadIcon("deskshot.ico");
        helpGridView = new DataGridView();
        ((System.ComponentModel.ISupportInitialize)helpGridView).BeginInit();
        this.SuspendLayout();

        // 
        // helpGridView
        // 
        this.helpGridView.AllowUserToAddRows = false;
        this.helpGridView.AllowUserToDeleteRows = false;
        this.helpGridView.AllowUserToResizeColumns = false;
        this.helpGridView.AllowUserToResizeRows = false;
        this.helpGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.helpGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            new System.Windows.Forms.DataGridViewImageColumn() { HeaderText = "Button", ReadOnly = true, Width = 70, DefaultCellStyle = new DataGridViewCellStyle { NullValue = null } },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { HeaderText = "Name", ReadOnly = true, Width = 140 },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { HeaderText = "Function", ReadOnly = true, Width = 220 },
            new System.Windows.Forms.DataGridViewTextBoxColumn() { HeaderText = "Shortcut", ReadOnly = true, Width = 180 }});
        this.helpGridView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.helpGridView.Location = new System.Drawing.Point(0, 0);
        this.helpGridView.Name = "helpGridView";
        this.helpGridView.ReadOnly = true;
        this.helpGridView.RowHeadersVisible = false;
        this.helpGridView.RowTemplate.Height = 34;
        this.helpGridView.Size = new System.Drawing.Size(helpWidth, helpHeight);
        this.helpGridView.TabIndex = 0;
        this.helpGridView.ScrollBars = System.Windows.Forms.ScrollBars.None;
        this.helpGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.HelpGridView_CellClick);
        this.helpGridView.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.HelpGridView_CellMouseEnter);
        this.helpGridView.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.HelpGridView_CellMouseLeave);

        // 
        // ToolbarHelpForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(helpWidth, helpHeight);
        this.Controls.Add(this.helpGridView);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ToolbarHelpForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Toolbar Help - Desk Shot v1.5.9 ";
        this.Load += new System.EventHandler(this.ToolbarHelpForm_Load);
        ((System.ComponentModel.ISupportInitialize)helpGridView).EndInit();
        this.ResumeLayout(false);
    }

    private void HelpGridView_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
    {
        // RowIndex is -1 for the header. Because AllowUserToAddRows is false there is no
        // placeholder row, so Rows.Count - 1 is the logo row, which is added last.
        if (e.RowIndex >= 0 && e.RowIndex == helpGridView.Rows.Count - 1) // Last row (Desk Shot logo)
        {
            // Column 0 is the logo image and column 3 holds the website text.
            if (e.ColumnIndex == 0 || e.ColumnIndex == 3) // Icon or Shortcut cell
            {
                // UseShellExecute must be true so the URL is handed to the shell and opens in the
                // default browser instead of being run as a program.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = DESKSHOT_URL,
                    UseShellExecute = true
                });
            }
        }
    }

    private void HelpGridView_CellMouseEnter(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
    {
        // Uses the same row and column test as the click handler, so the hand cursor appears only
        // on cells that open the site.
        if (e.RowIndex >= 0 && e.RowIndex == helpGridView.Rows.Count - 1)
        {
            if (e.ColumnIndex == 0 || e.ColumnIndex == 3)
            {
                helpGridView.Cursor = Cursors.Hand;
            }
        }
    }

    private void HelpGridView_CellMouseLeave(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
    {
        // Resets on leaving any cell, so the hand cursor never stays after moving off a link cell.
        helpGridView.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Row order matters: the click and hover handlers treat the final row as the link row, so new
    /// rows must go before the logo row.
    /// </summary>
    private void ToolbarHelpForm_Load(object sender, EventArgs e)
    {
        helpGridView.Rows.Add(ResourceHelper.LoadImage("draw.png"), "Draw", "Draw freehand shapes", "");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("rectangle.png"), "Rectangle", "Draw rectangles", "");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("circle.png"), "Circle", "Draw circles", "");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("arrow.png"), "Arrow", "Draw arrows", "");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("line.png"), "Line", "Draw lines", "");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("dotsBtn.png"), "Dots", "Draw dots", "");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("crop.png"), "Crop", "Crop the canvas", "");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("decreasetool.png"), "Decrease Tool Size", "Decrease the size of the tool", "Shift + Mouse Wheel-");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("increasetool.png"), "Increase Tool Size", "Increase the size of the tool", "Shift + Mouse Wheel+");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("color.png"), "Color Picker", "Choose a color", "Right Click (Eyedropper)");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("undo.png"), "Undo", "Undo the last action", "Ctrl+Z");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("redo.png"), "Redo", "Redo the last undone action", "Ctrl+Y");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("help.png"), "Help", "Open the help document", "");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("close.png"), "Close", "Close the application", "");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("decreasetext.png"), "Decrease Text Size", "Decrease the text size", "Ctrl + Mouse Wheel-");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("increasetext.png"), "Increase Text Size", "Increase the text size", "Ctrl + Mouse Wheel+");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("text.png"), "Add Text", "Add text to the canvas", "Enter");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("save.png"), "Save", "Save the current canvas", "Ctrl+S");
        helpGridView.Rows.Add(ResourceHelper.LoadImage("saveas.png"), "Save As", "Save the current canvas with a new name", "");

        // Dragging canvas instruction
        helpGridView.Rows.Add(null, "Drag", "Drag the canvas", "Middle Mouse Button");

        // Add Desk Shot logo, name, high score and website
        // Rows.Add returns the new row index, which is needed to style this row's cells
        // afterwards.
        int logoRow = helpGridView.Rows.Add(
            ResourceHelper.LoadImage("deskshot.png"),
            "Desk Shot",
            $"High Score: {Settings.Default.HighScore}",
            DESKSHOT_URL
        );

        // Style the Website cell as a hyperlink
        var websiteCell = helpGridView.Rows[logoRow].Cells[3];
        // Together with the underline font, this makes the cell look like a hyperlink.
        websiteCell.Style.ForeColor = Color.Blue;
        // The Font is created on each load and kept only by the cell style, so it is disposed with
        // the form.
        websiteCell.Style.Font = new Font(helpGridView.Font, FontStyle.Underline);
        // Disposes the underline font that only this cell style holds, once the form itself is
        // disposed.
        this.Disposed += (s, e) => websiteCell.Style.Font.Dispose();

        // Called only after every row exists, because it measures the rows that are actually
        // present.
        AdjustFormSize();
    }

    /// <summary>
    /// With scrollbars off, the client area must match the grid exactly. Example: the columns total
    /// 70 + 140 + 220 + 180 = 610 wide, and 21 rows at 34 give 714 high, plus the header height and
    /// the grid's margins.
    /// </summary>
    private void AdjustFormSize()
    {
        // Calculate the total height needed for all rows
        int totalRowHeight = helpGridView.Rows.GetRowsHeight(DataGridViewElementStates.Visible);

        // Add height for the column headers and some padding
        int totalHeight = helpGridView.ColumnHeadersHeight + totalRowHeight + helpGridView.Margin.Vertical;

        // Calculate total width based on columns
        int totalWidth = helpGridView.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) + helpGridView.Margin.Horizontal;

        // Set the form's client size to fit the grid perfectly
        this.ClientSize = new System.Drawing.Size(totalWidth, totalHeight);
    }
}
