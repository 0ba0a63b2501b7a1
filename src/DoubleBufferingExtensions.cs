/*
 * Enables double buffering either by subclassing FlowLayoutPanel or, for any control, by setting
 * the non-public DoubleBuffered property through reflection, skipped silently if not found.
 */
using System.Windows.Forms;

public class DoubleBufferedFlowLayoutPanel : FlowLayoutPanel
{
    public DoubleBufferedFlowLayoutPanel()
    {
        this.DoubleBuffered = true;
        this.ResizeRedraw = true;
    }
}

public static class ControlExtensions
{
    public static void DoubleBuffered(this Control control, bool enable)
    {
        typeof(Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            ?.SetValue(control, enable, null);
    }
}
