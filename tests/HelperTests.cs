/*
 * Checks how ResourceHelper loads embedded images, icons and cursors, and checks the
 * DoubleBuffered extension that sets a protected Control property.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DeskShot;
using Xunit;

public class HelperTests
{
    [Fact]
    public void EmbeddedImagesLoadAtTheirSize()
    {
        Assert.Equal(32, ResourceHelper.LoadImage("draw.png").Width);
        Assert.Equal(32, ResourceHelper.LoadBitmap("deskshot.png").Height);
        Assert.Equal(32, ResourceHelper.LoadIcon("deskshot.ico").Width);
        // The message gives the full manifest name, with the namespace and the Resources folder
        // before the file name.
        var error = Assert.Throws<FileNotFoundException>(() => ResourceHelper.LoadImage("missing.png"));
        Assert.Contains("DeskShot.Resources.missing.png", error.Message);
        Assert.Throws<FileNotFoundException>(() => ResourceHelper.LoadIcon("missing.ico"));
        Assert.Throws<FileNotFoundException>(() => ResourceHelper.LoadBitmap("missing.png"));
    }

    [Fact]
    public void CursorsAreCachedByNameAndFallBackToTheResourcesFolder()
    {
        var cursor = ResourceHelper.LoadCursor("draw.png");
        // Lookups ignore case and return the same cached cursor instance.
        Assert.Same(cursor, ResourceHelper.LoadCursor("DRAW.PNG"));
        // gamecursor.png must still load, and an unknown name throws instead of returning null.
        Assert.NotNull(ResourceHelper.LoadCursor("gamecursor.png"));
        Assert.Throws<FileNotFoundException>(() => ResourceHelper.LoadCursor("missing.png"));
    }

    [Fact]
    public void DoubleBufferedSetsTheProtectedProperty()
    {
        var panel = new Panel();
        // DoubleBuffered is protected on Control, so its value is read back through reflection.
        var property = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
        panel.DoubleBuffered(true);
        Assert.True((bool)property.GetValue(panel));
        panel.DoubleBuffered(false);
        Assert.False((bool)property.GetValue(panel));
    }
}
