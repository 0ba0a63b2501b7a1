using System;
using System.Windows.Forms;

/// <summary>
/// Does the part of the toolbar window that opens the two dialogs: the help table, then the
/// colour picker, printing the colour chosen.
/// </summary>
static class Program
{
    [STAThread]
    static void Main()
    {
        using (var helpForm = new ToolbarHelpForm())
        {
            helpForm.ShowDialog();
        }
        using (var colorPicker = new CustomColorPickerForm())
        {
            if (colorPicker.ShowDialog() == DialogResult.OK)
            {
                Console.WriteLine(colorPicker.SelectedColor);
            }
        }
    }
}
