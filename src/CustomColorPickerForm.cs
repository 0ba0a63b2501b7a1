/*
 * Shows a fixed dialog of named color swatches with tooltips; clicking one stores its color in
 * SelectedColor, sets DialogResult to OK and closes the form.
 */
using System.Drawing;
using System.Windows.Forms;
using DeskShot;
using DeskShot.Properties;

public class CustomColorPickerForm : Form
{
    private Color selectedColor;
    private ToolTip toolTip;

    public Color SelectedColor => selectedColor;

    public CustomColorPickerForm()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        this.Text = "Choose a Color";
        this.Size = new System.Drawing.Size(356, 447);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ControlBox = true;
        this.Icon = ResourceHelper.LoadIcon("deskshot.ico");

        // Setup ToolTip
        toolTip = new ToolTip();

        // Define colors with names
        var colorNames = new (Color color, string name)[]
        {
            (Color.FromArgb(0, 0, 0), "Black"),
            (Color.FromArgb(255, 255, 255), "White"),
            (Color.FromArgb(128, 128, 128), "Gray"),
            (Color.FromArgb(192, 192, 192), "Silver"),
            (Color.FromArgb(169, 169, 169), "DarkGray"),
            (Color.FromArgb(211, 211, 211), "LightGray"),
            (Color.FromArgb(105, 105, 105), "DimGray"),
            (Color.FromArgb(47, 79, 79), "DarkSlateGray"),
            (Color.FromArgb(112, 128, 144), "SlateGray"),
            (Color.FromArgb(119, 136, 153), "LightSlateGray"),
            (Color.FromArgb(25, 25, 112), "MidnightBlue"),
            (Color.FromArgb(0, 0, 128), "Navy"),
            (Color.FromArgb(0, 0, 205), "MediumBlue"),
            (Color.FromArgb(0, 0, 255), "Blue"),
            (Color.FromArgb(30, 144, 255), "DodgerBlue"),
            (Color.FromArgb(100, 149, 237), "CornflowerBlue"),
            (Color.FromArgb(65, 105, 225), "RoyalBlue"),
            (Color.FromArgb(70, 130, 180), "SteelBlue"),
            (Color.FromArgb(135, 206, 250), "LightSkyBlue"),
            (Color.FromArgb(135, 206, 235), "SkyBlue"),
            (Color.FromArgb(0, 191, 255), "DeepSkyBlue"),
            (Color.FromArgb(176, 224, 230), "PowderBlue"),
            (Color.FromArgb(173, 216, 230), "LightBlue"),
            (Color.FromArgb(240, 248, 255), "AliceBlue"),
            (Color.FromArgb(0, 255, 255), "Cyan"),
            (Color.FromArgb(0, 206, 209), "DarkTurquoise"),
            (Color.FromArgb(72, 209, 204), "MediumTurquoise"),
            (Color.FromArgb(175, 238, 238), "PaleTurquoise"),
            (Color.FromArgb(64, 224, 208), "Turquoise"),
            (Color.FromArgb(127, 255, 212), "Aquamarine"),
            (Color.FromArgb(95, 158, 160), "CadetBlue"),
            (Color.FromArgb(0, 128, 128), "Teal"),
            (Color.FromArgb(0, 255, 127), "SpringGreen"),
            (Color.FromArgb(60, 179, 113), "MediumSeaGreen"),
            (Color.FromArgb(32, 178, 170), "LightSeaGreen"),
            (Color.FromArgb(47, 79, 79), "DarkSlateGray"),
            (Color.FromArgb(46, 139, 87), "SeaGreen"),
            (Color.FromArgb(0, 100, 0), "DarkGreen"),
            (Color.FromArgb(0, 128, 0), "Green"),
            (Color.FromArgb(34, 139, 34), "ForestGreen"),
            (Color.FromArgb(50, 205, 50), "LimeGreen"),
            (Color.FromArgb(0, 255, 0), "Lime"),
            (Color.FromArgb(152, 251, 152), "PaleGreen"),
            (Color.FromArgb(144, 238, 144), "LightGreen"),
            (Color.FromArgb(173, 255, 47), "GreenYellow"),
            (Color.FromArgb(124, 252, 0), "LawnGreen"),
            (Color.FromArgb(255, 255, 0), "Yellow"),
            (Color.FromArgb(255, 215, 0), "Gold"),
            (Color.FromArgb(218, 165, 32), "GoldenRod"),
            (Color.FromArgb(184, 134, 11), "DarkGoldenRod"),
            (Color.FromArgb(238, 232, 170), "PaleGoldenRod"),
            (Color.FromArgb(189, 183, 107), "DarkKhaki"),
            (Color.FromArgb(240, 230, 140), "Khaki"),
            (Color.FromArgb(255, 165, 0), "Orange"),
            (Color.FromArgb(255, 140, 0), "DarkOrange"),
            (Color.FromArgb(255, 127, 80), "Coral"),
            (Color.FromArgb(255, 99, 71), "Tomato"),
            (Color.FromArgb(255, 69, 0), "RedOrange"),
            (Color.FromArgb(205, 92, 92), "IndianRed"),
            (Color.FromArgb(178, 34, 34), "FireBrick"),
            (Color.FromArgb(139, 0, 0), "DarkRed"),
            (Color.FromArgb(165, 42, 42), "Brown"),
            (Color.FromArgb(220, 20, 60), "Crimson"),
            (Color.FromArgb(255, 0, 0), "Red"),
            (Color.FromArgb(255, 20, 147), "DeepPink"),
            (Color.FromArgb(255, 105, 180), "HotPink"),
            (Color.FromArgb(255, 182, 193), "LightPink"),
            (Color.FromArgb(255, 192, 203), "Pink"),
            (Color.FromArgb(219, 112, 147), "PaleVioletRed"),
            (Color.FromArgb(199, 21, 133), "MediumVioletRed"),
            (Color.FromArgb(255, 0, 255), "Magenta"),
            (Color.FromArgb(238, 130, 238), "Violet"),
            (Color.FromArgb(221, 160, 221), "Plum"),
            (Color.FromArgb(218, 112, 214), "Orchid"),
            (Color.FromArgb(186, 85, 211), "MediumOrchid"),
            (Color.FromArgb(153, 50, 204), "DarkOrchid"),
            (Color.FromArgb(148, 0, 211), "DarkViolet"),
            (Color.FromArgb(138, 43, 226), "BlueViolet"),
            (Color.FromArgb(147, 112, 219), "MediumPurple"),
            (Color.FromArgb(123, 104, 238), "MediumSlateBlue"),
            (Color.FromArgb(106, 90, 205), "SlateBlue"),
            (Color.FromArgb(72, 61, 139), "DarkSlateBlue"),
            (Color.FromArgb(255, 248, 220), "Cornsilk"),
            (Color.FromArgb(255, 250, 205), "LemonChiffon"),
            (Color.FromArgb(250, 250, 210), "LightGoldenRodYellow"),
            (Color.FromArgb(255, 239, 213), "PapayaWhip"),
            (Color.FromArgb(255, 245, 238), "SeaShell"),
            (Color.FromArgb(245, 245, 220), "Beige"),
            (Color.FromArgb(255, 228, 196), "Bisque"),
            (Color.FromArgb(255, 222, 173), "NavajoWhite"),
            (Color.FromArgb(255, 218, 185), "PeachPuff"),
            (Color.FromArgb(255, 250, 240), "FloralWhite"),
            (Color.FromArgb(240, 255, 240), "Honeydew"),
            (Color.FromArgb(245, 255, 250), "MintCream"),
            (Color.FromArgb(240, 255, 255), "Azure"),
            (Color.FromArgb(240, 248, 255), "AliceBlue"),
            (Color.FromArgb(230, 230, 250), "Lavender"),
            (Color.FromArgb(255, 240, 245), "LavenderBlush"),
            (Color.FromArgb(255, 228, 225), "MistyRose"),
            (Color.FromArgb(210, 180, 140), "Tan"),
            (Color.FromArgb(139, 69, 19), "SaddleBrown"),
            (Color.FromArgb(160, 82, 45), "Sienna"),
            (Color.FromArgb(233, 150, 122), "DarkSalmon"),
            (Color.FromArgb(250, 128, 114), "Salmon"),
            (Color.FromArgb(244, 164, 96), "SandyBrown"),
            (Color.FromArgb(222, 184, 135), "BurlyWood"),
            (Color.FromArgb(210, 105, 30), "Chocolate"),
            (Color.FromArgb(188, 143, 143), "RosyBrown"),
            (Color.FromArgb(253, 245, 230), "OldLace"),
            (Color.FromArgb(255, 250, 250), "Snow"),
            (Color.FromArgb(220, 220, 220), "Gainsboro")
        };

        // Create FlowLayoutPanel for color buttons
        var flowPanel = new FlowLayoutPanel
        {
            Dock = DockStyle.Fill,
            AutoSize = true,
            FlowDirection = FlowDirection.LeftToRight,
            WrapContents = true
        };

        // Create buttons for each color with tooltips
        foreach (var (color, name) in colorNames)
        {
            var button = new Button
            {
                BackColor = color,
                Size = new System.Drawing.Size(32, 32),
                Margin = new System.Windows.Forms.Padding(1)
            };
            button.Click += (s, e) =>
            {
                selectedColor = color;
                this.DialogResult = DialogResult.OK;
                this.Close();
            };
            toolTip.SetToolTip(button, name); // Set tooltip
            flowPanel.Controls.Add(button);
        }

        // Add FlowLayoutPanel to form
        this.Controls.Add(flowPanel);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            toolTip?.Dispose();
        }
        base.Dispose(disposing);
    }
}
