/*
 * A full-screen target shooting game played over a screenshot of the desktop. The constructor
 * refuses a second instance through a static flag, builds the controls, loads the last-played time
 * and high score from user settings, and fills a pool of targets. It then either runs a 3-2-1
 * image countdown or shows a short message and closes. The countdown starts a 30-second game timer
 * and four spawner timers. Each spawn draws a target from the pool and gives it its own life
 * timer, and clicks add points and show a fading points image. When time runs out, the game saves
 * its settings, shows a game-over image and closes the form four seconds later.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using DeskShot.Properties;

public class GameForm : Form
{
    private Button closeButton;
    private Label scoreLabel;
    private Label timerLabel;
    private Label highScoreLabel;
    private Label countdownLabel;
    private Timer gameTimer;
    /// <summary>
    /// Four spawner timers share one handler, and each gets its own random interval of 1000 to 2999
    /// ms when it is created, so their spawns overlap at uneven rates.
    /// </summary>
    private Timer[] spawnerTimers = new Timer[4];
    private Timer messageTimer;
    private Timer countdownTimer;
    private int score = 0;
    private int highScore = 0;
    /// <summary>
    /// Seconds left in the round, counted down by the one-second game timer.
    /// </summary>
    private int timeLeft = 30;
    /// <summary>
    /// The digit shown by the countdown, which also picks the file name of its image.
    /// </summary>
    private int countdown = 3;
    private Random random = new Random();
    /// <summary>
    /// Targets currently on screen. Whether a target is still in this list decides whether its
    /// expiry counts as a miss.
    /// </summary>
    private List<PictureBox> targets = new List<PictureBox>();
    /// <summary>
    /// The pool holds 60 + 50 + 30 + 10 + 5 = 155 entries, drawn without replacement, so one game
    /// can spawn at most 155 targets.
    /// </summary>
    private List<TargetInfo> targetPool = new List<TargetInfo>();
    private int hits = 0;
    private int misses = 0;
    private Label statsLabel;
    private DateTime lastPlayed;
    /// <summary>
    /// Side length of each target, and also the grid cell size used to place targets.
    /// </summary>
    private const int targetSize = 100;
    private const int maxTargets = 10;
    /// <summary>
    /// Static, so it is shared by every GameForm in the process. It is set by the constructor and
    /// cleared when the form closes or the end-game delay elapses.
    /// </summary>
    private static bool gameActive = false;

    public GameForm()
    {
        // This path returns before setting the flag, so the instance already running keeps it.
        if (gameActive)
        {
            MessageBox.Show("Another instance of the game is already running.", "Game Already Running", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            Close();
            return;
        }
        gameActive = true;
        InitializeComponent();
        // Loading the last-played time must come before CanPlayGame, which compares against it.
        LoadLastPlayed();
        LoadHighScore();
        InitializeTargetPool();
        if (CanPlayGame())
        {
            StartCountdown();
        }
        else
        {
            ShowTryAgainMessage();
        }
    }

    /// <summary>
    /// Builds every control before the form is first shown, so the screenshot is taken of the
    /// desktop without this form on it. Positions are computed from ClientSize at this point, and
    /// the anchors then carry the controls along when the form maximizes. The message timer removes
    /// its label by the key "tryAgainMessage", which must match the Name given to that label in
    /// ShowTryAgainMessage.
    /// </summary>
    private void InitializeComponent()
    {
        this.FormBorderStyle = FormBorderStyle.None;
        this.WindowState = FormWindowState.Maximized;
        this.TopMost = true;
        this.DoubleBuffered = true;
        this.BackgroundImage = CaptureScreen(); // Use the desktop screenshot as background
        this.BackgroundImageLayout = ImageLayout.Stretch;
        this.Cursor = CreateCustomCursor("gamecursor.png");

        // Initialize the close button
        closeButton = new Button
        {
            Size = new Size(32, 32),
            Location = new Point(ClientSize.Width - 32, 0),
            FlatStyle = FlatStyle.Flat,
            Image = System.Drawing.Image.FromFile(Path.Combine(Application.StartupPath, "Resources", "gameclose.png")), 
            BackColor = Color.Transparent,
            FlatAppearance = { BorderSize = 0 },
            Anchor = AnchorStyles.Top | AnchorStyles.Right
        };
        closeButton.Click += (s, e) => { Close();  };
        this.Controls.Add(closeButton);

        // Initialize the score label
        scoreLabel = new Label
        {
            AutoSize = true,
            ForeColor = Color.White,
            BackColor = Color.Transparent, // Make label background transparent
            Font = new Font("Arial", 24, FontStyle.Bold),
            Location = new Point(ClientSize.Width / 2 - 50, 10),
            Anchor = AnchorStyles.Top
        };
        this.Controls.Add(scoreLabel);

        // Initialize the timer label
        timerLabel = new Label
        {
            AutoSize = true,
            ForeColor = Color.White,
            BackColor = Color.Transparent, // Make label background transparent
            Font = new Font("Arial", 24, FontStyle.Bold),
            Location = new Point(ClientSize.Width / 2 - 50, 50),
            Anchor = AnchorStyles.Top
        };
        this.Controls.Add(timerLabel);

        // Initialize the high score label
        highScoreLabel = new Label
        {
            AutoSize = true,
            ForeColor = Color.White,
            BackColor = Color.Transparent, // Make label background transparent
            Font = new Font("Arial", 24, FontStyle.Bold),
            Location = new Point(10, ClientSize.Height - 50),
            Anchor = AnchorStyles.Bottom | AnchorStyles.Left
        };
        this.Controls.Add(highScoreLabel);

        // Initialize the statistics label
        statsLabel = new Label
        {
            AutoSize = true,
            ForeColor = Color.White,
            BackColor = Color.Transparent, // Make label background transparent
            Font = new Font("Arial", 18, FontStyle.Bold),
            Location = new Point(40, 10),
            Anchor = AnchorStyles.Top | AnchorStyles.Left,
            Text = "Hits: 0 | Misses: 0 | Accuracy: 0%"
        };
        this.Controls.Add(statsLabel);

        // Initialize the countdown label
        countdownLabel = new Label
        {
            Size = new Size(200, 200),
            ForeColor = Color.White,
            BackColor = Color.Transparent, // Make label background transparent
            Location = new Point((ClientSize.Width - 200) / 2, (ClientSize.Height - 200) / 2),
            Anchor = AnchorStyles.None,
            ImageAlign = ContentAlignment.MiddleCenter
        };
        this.Controls.Add(countdownLabel);

        // Initialize the game timer
        gameTimer = new Timer { Interval = 1000 };
        gameTimer.Tick += GameTimer_Tick;

        // Initialize the countdown timer
        countdownTimer = new Timer { Interval = 1000 };
        countdownTimer.Tick += CountdownTimer_Tick;

        // Initialize the spawner timers
        for (int i = 0; i < spawnerTimers.Length; i++)
        {
            spawnerTimers[i] = new Timer { Interval = random.Next(1000, 3000) }; // Random spawn time between 1-3 seconds
            spawnerTimers[i].Tick += SpawnerTimer_Tick;
        }

        // Initialize the message timer
        messageTimer = new Timer { Interval = 800 };
        messageTimer.Tick += (s, e) =>
        {
            this.Controls.RemoveByKey("tryAgainMessage");
            // Enabled again first, since Mono ignores a close sent to a disabled form.
            this.Enabled = true;
            Close();
        };
    }

    /// <summary>
    /// Resolves the name under the Resources folder and throws ArgumentException if the file is
    /// absent or cannot be read as a bitmap. Nothing here catches that exception, so it leaves the
    /// constructor.
    /// </summary>
    private Cursor CreateCustomCursor(string filePath)
    {
        string fullPath = Path.Combine(Application.StartupPath, "Resources", filePath);
        if (string.IsNullOrEmpty(fullPath) || !File.Exists(fullPath))
        {
            throw new ArgumentException("The file path is invalid or the file does not exist.", nameof(filePath));
        }

        Bitmap bitmap;
        try
        {
            bitmap = new Bitmap(fullPath);
        }
        catch (Exception ex)
        {
            throw new ArgumentException("Failed to create bitmap from the specified file.", ex);
        }

        // The cursor is built from an icon handle made from the bitmap. The handle is a separate
        // copy, so the bitmap is disposed once it is made.
        IntPtr cursorHandle = bitmap.GetHicon();
        bitmap.Dispose();
        return new Cursor(cursorHandle);
    }

    /// <summary>
    /// Shows 3.png, and the text is cleared so only the image appears on the label.
    /// </summary>
    private void StartCountdown()
    {
        countdown = 3;
        countdownLabel.ForeColor = Color.Red; // Set font color to red for countdown
        string filePath = Path.Combine(Application.StartupPath, "Resources", $"{countdown}.png");
        countdownLabel.Image = System.Drawing.Image.FromFile(filePath);
        countdownLabel.Text = string.Empty; // Clear the text
        countdownTimer.Start();
    }

    /// <summary>
    /// Tracing from 3: the first tick shows 2.png, the second shows 1.png, and the third reaches 0,
    /// stops this timer and starts the game, about three seconds after the countdown began.
    /// </summary>
    private void CountdownTimer_Tick(object sender, EventArgs e)
    {
        countdown--;
        if (countdown > 0)
        {
            string filePath = Path.Combine(Application.StartupPath, "Resources", $"{countdown}.png");
            Image previousImage = countdownLabel.Image;
            countdownLabel.Image = System.Drawing.Image.FromFile(filePath);
            // The old image is disposed only after the label holds the new one, so the label never
            // paints a disposed image.
            previousImage.Dispose();
            countdownLabel.Text = string.Empty; // Clear the text
        }
        else
        {
            countdownTimer.Stop();
            // The last image, 1.png, stays on the hidden label and is disposed in
            // DisposeResources.
            countdownLabel.Visible = false; // Hide the countdown label
            StartGame();
        }
    }

    private void StartGame()
    {
        // Counters are reset here and not only at their declarations, so a game always starts from
        // zero.
        timeLeft = 30;
        score = 0;
        hits = 0;
        misses = 0;
        UpdateLabels();
        gameTimer.Start();
        foreach (var timer in spawnerTimers)
        {
            timer.Start();
        }

        // Dim the background
        Image screenshot = this.BackgroundImage;
        // The dimmed copy is assigned before the original screenshot is disposed, so the form
        // never holds a disposed background.
        this.BackgroundImage = DimImage(this.BackgroundImage);
        screenshot.Dispose();
    }

    /// <summary>
    /// Scales red, green and blue by 0.3 and leaves alpha unchanged. For example, a pixel of (200,
    /// 100, 50) becomes (60, 30, 15). The caller owns the returned bitmap.
    /// </summary>
    private Bitmap DimImage(Image image)
    {
        Bitmap dimmedImage = new Bitmap(image.Width, image.Height);
        using (Graphics g = Graphics.FromImage(dimmedImage))
        {
            // Create a color matrix to reduce the brightness
            System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(new float[][]
            {
                new float[] {0.3f, 0, 0, 0, 0}, // Red
                new float[] {0, 0.3f, 0, 0, 0}, // Green
                new float[] {0, 0, 0.3f, 0, 0}, // Blue
                new float[] {0, 0, 0, 1, 0}, // Alpha
                new float[] {0, 0, 0, 0, 1}  // Y
            });

            System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
            attributes.SetColorMatrix(colorMatrix);

            // Draw the image with the color matrix applied
            g.DrawImage(image, new System.Drawing.Rectangle(0, 0, image.Width, image.Height),
                0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            attributes.Dispose();
        }
        return dimmedImage;
    }

    /// <summary>
    /// Thirty ticks of 1000 ms bring timeLeft from 30 to 0. The &lt;= test ends the game at that
    /// tick.
    /// </summary>
    private void GameTimer_Tick(object sender, EventArgs e)
    {
        timeLeft--;
        UpdateLabels();

        if (timeLeft <= 0)
        {
            EndGame();
        }
    }

    private void SpawnerTimer_Tick(object sender, EventArgs e)
    {
        // While ten targets are shown, spawner ticks are dropped, not queued.
        if (targets.Count < maxTargets) // Limit the number of targets
        {
            SpawnTarget();
        }
    }

    /// <summary>
    /// Rarer targets give more points and live shorter. Purple is 5 of 155 entries and lives 900 ms
    /// for 1000 points, while red is 60 of 155 and lives 3000 ms for 50 points.
    /// </summary>
    private void InitializeTargetPool()
    {
        AddTargetsToPool(60, "targetRed.png", 50, 3000, "pointsRed.png");
        AddTargetsToPool(50, "targetGreen.png", 100, 2500, "pointsGreen.png");
        AddTargetsToPool(30, "targetGold.png", 250, 2000, "pointsGold.png");
        AddTargetsToPool(10, "targetBlue.png", 500, 1500, "pointsBlue.png");
        AddTargetsToPool(5, "targetPurple.png", 1000, 900, "pointsPurple.png");
    }

    /// <summary>
    /// Paths are resolved once here, so each spawn only loads the image file.
    /// </summary>
    private void AddTargetsToPool(int quantity, string imagePath, int points, int expireTime, string pointsImagePath)
    {
        for (int i = 0; i < quantity; i++)
        {
            targetPool.Add(new TargetInfo
            {
                ImagePath = Path.Combine(Application.StartupPath, "Resources", imagePath),
                Points = points,
                ExpireTime = expireTime,
                PointsImagePath = Path.Combine(Application.StartupPath, "Resources", pointsImagePath)
            });
        }
    }

    /// <summary>
    /// Draws a random entry and removes it, so the pool shrinks with each spawn, and spawning stops
    /// once it is empty. The Tag carries the entry to Target_Click.
    /// </summary>
    private void SpawnTarget()
    {
        if (targetPool.Count == 0) return;

        int randomIndex = random.Next(targetPool.Count);
        var targetInfo = targetPool[randomIndex];
        targetPool.RemoveAt(randomIndex);

        var target = new PictureBox
        {
            Size = new Size(targetSize, targetSize),
            Location = GetRandomLocation(),
            BackColor = Color.Transparent,
            Image = System.Drawing.Image.FromFile(targetInfo.ImagePath),
            Tag = targetInfo // Store the target info in the Tag property
        };
        target.Click += Target_Click;
        this.Controls.Add(target);
        targets.Add(target);
        target.BringToFront(); // Ensure the target is on top

        // Timer to remove the target after its expire time
        var targetLifeTimer = new Timer { Interval = targetInfo.ExpireTime };
        // The life timer fires once after ExpireTime ms, whether or not the target was clicked.
        targetLifeTimer.Tick += (s, e) =>
        {
            this.Controls.Remove(target);
            // Remove returns false if Target_Click or ClearRemainingTargets already took the
            // target out of the list, so only targets that expire unclicked count as misses.
            if (targets.Remove(target))
            {
                misses++;
                UpdateLabels();
            }
            // The life timer is stopped after its first tick, so each target is removed at most
            // once. The target, clicked or not, is no longer shown, so it is disposed with its
            // image and timer.
            targetLifeTimer.Stop();
            targetLifeTimer.Dispose();
            target.Image?.Dispose();
            target.Dispose();
        };
        targetLifeTimer.Start();
    }

    /// <summary>
    /// Picks a grid cell. For example, a 1920x1080 client area gives 19 by 10 cells, so X is one of
    /// 0, 100 … 1800 and Y is one of 0 … 900. Since every target sits on this grid, equal top-left
    /// points mean the same cell, and the loop retries until it finds a free cell.
    /// </summary>
    private Point GetRandomLocation()
    {
        Point location;
        int maxX = ClientSize.Width / targetSize;
        int maxY = ClientSize.Height / targetSize;

        do
        {
            location = new Point(random.Next(maxX) * targetSize, random.Next(maxY) * targetSize);
        } while (targets.Any(t => t.Location == location));

        return location;
    }

    /// <summary>
    /// Removing the target from the list before its life timer fires keeps that timer from counting
    /// a miss. The control itself is disposed later by that timer.
    /// </summary>
    private void Target_Click(object sender, EventArgs e)
    {
        var target = sender as PictureBox;
        var targetInfo = (TargetInfo)target.Tag;
        score += targetInfo.Points;
        hits++;
        this.Controls.Remove(target);
        targets.Remove(target);
        ShowPointsImage(target.Location, targetInfo.PointsImagePath);
        UpdateLabels();
    }

    private void ShowPointsImage(Point location, string pointsImagePath)
    {
        var pointsImage = new PictureBox
        {
            Size = new Size(targetSize, targetSize),
            Location = location,
            BackColor = Color.Transparent,
            Image = System.Drawing.Image.FromFile(pointsImagePath)
        };

        // Adjust size and position for 1000 points target
        if (pointsImagePath.Contains("pointsPurple.png"))
        {
            // The purple points image is 150 pixels tall, and moving it up 25 keeps it centred on
            // the 100-pixel cell, extending 25 above and 25 below.
            pointsImage.Size = new Size(targetSize, 150); // Increase height
            pointsImage.Location = new Point(location.X, location.Y - 25); // Adjust position
        }

        this.Controls.Add(pointsImage);
        // SendToBack puts it behind all sibling controls, so it never covers live targets or
        // labels.
        pointsImage.SendToBack(); // Behind the target

        // Timer to remove the points image after one quarter of a second
        var displayTimer = new Timer { Interval = 250 }; // One quarter of a second
        displayTimer.Tick += (s, e) =>
        {
            displayTimer.Stop();
            displayTimer.Dispose();
            FadeOutPointsImage(pointsImage);
        };
        displayTimer.Start();
    }

    /// <summary>
    /// Ticks every 50 ms. Ticks one through nine draw copies at opacity 0.9 down to 0.1, and the
    /// tenth reaches 0 and removes the control, so the fade takes about 500 ms.
    /// </summary>
    private void FadeOutPointsImage(PictureBox pointsImage)
    {
        // Timer to create fade effect
        var fadeTimer = new Timer { Interval = 50 }; // Adjust interval for smoothness
        int opacity = 100; // Starting opacity
        Image originalImage = pointsImage.Image;
        fadeTimer.Tick += (s, e) =>
        {
            opacity -= 10; // Decrease opacity
            if (opacity <= 0)
            {
                fadeTimer.Stop();
                fadeTimer.Dispose();
                this.Controls.Remove(pointsImage);
                // At this point the control holds the last faded copy, so both that copy and the
                // original loaded image need disposing.
                pointsImage.Image?.Dispose();
                originalImage.Dispose();
                pointsImage.Dispose();
            }
            else
            {
                // Each tick fades the original image, so after two ticks it is at 0.8 of the
                // original's alpha. The faded copy it replaces is disposed.
                Image previousImage = pointsImage.Image;
                pointsImage.Image = SetImageOpacity(originalImage, opacity / 100f);
                // On the first tick the replaced image is the original. It is kept because every
                // later copy is drawn from it.
                if (previousImage != originalImage)
                {
                    previousImage?.Dispose();
                }
            }
        };
        fadeTimer.Start();
    }

    /// <summary>
    /// Uses an identity matrix with Matrix33 as the alpha scale, so an alpha of 255 at opacity 0.5
    /// draws at about 127 and colours are unchanged. The caller owns the new bitmap.
    /// </summary>
    private Image SetImageOpacity(Image image, float opacity)
    {
        Bitmap bmp = new Bitmap(image.Width, image.Height);
        using (Graphics g = Graphics.FromImage(bmp))
        {
            System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix();
            colorMatrix.Matrix33 = opacity;
            System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
            attributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
            g.DrawImage(image, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            attributes.Dispose();
        }
        return bmp;
    }

    private void EndGame()
    {
        // The timers are stopped first so no new target appears while the board is cleared.
        gameTimer.Stop();
        foreach (var timer in spawnerTimers)
        {
            timer.Stop();
        }
        // Saving the time here starts the one-hour wait that CanPlayGame enforces on the next
        // launch.
        SaveLastPlayed();

        // Remove remaining targets
        ClearRemainingTargets();

        // Display game over message
        PictureBox gameOverMessage = new PictureBox
        {
            Size = new Size(700, targetSize),
            Location = new Point((ClientSize.Width - 700) / 2, (ClientSize.Height - targetSize) / 2), // Center of the screen
            BackColor = Color.Transparent, // Make background transparent
            Image = System.Drawing.Image.FromFile(Path.Combine(Application.StartupPath, "Resources", "gameover.png")) // Load the PNG image
        };
        this.Controls.Add(gameOverMessage);
        gameOverMessage.BringToFront(); // Ensure the message is on top

        // Check for high score
        if (score > highScore)
        {
            highScore = score;
            SaveHighScore();
            PictureBox highScoreMessage = new PictureBox
            {
                Size = new Size(570, 50), // Adjust size based on the image
                Location = new Point((ClientSize.Width - 570) / 2, (ClientSize.Height - targetSize) / 2 + 120), // Center of the screen
                BackColor = Color.Transparent, // Make background transparent
                Image = System.Drawing.Image.FromFile(Path.Combine(Application.StartupPath, "Resources", "highscore.png")) // Load the PNG image
            };
            this.Controls.Add(highScoreMessage);
            highScoreMessage.BringToFront(); // Ensure the message is on top
        }

        // Close the game form after a delay
        var endGameTimer = new Timer { Interval = 4000 }; // Adjust the duration as needed
        endGameTimer.Tick += (s, e) =>
        {
            endGameTimer.Stop();
            // The flag is also cleared in OnFormClosed, and clearing it here sets it before Close
            // runs.
            gameActive = false;
            Close();
        };
        endGameTimer.Start();
    }

    /// <summary>
    /// Removes the controls but does not dispose them. Their life timers still fire later and
    /// dispose them, and since the targets are no longer in the list, no miss is counted.
    /// </summary>
    private void ClearRemainingTargets()
    {
        foreach (var target in targets)
        {
            this.Controls.Remove(target);
        }
        targets.Clear();
    }

    /// <summary>
    /// Accuracy is hits over hits plus misses. For example, 7 hits and 3 misses give 70.0%, and
    /// with no shots it shows 0.
    /// </summary>
    private void UpdateLabels()
    {
        timerLabel.Text = $"Time: {timeLeft}s";
        scoreLabel.Text = $"Score: {score}";
        highScoreLabel.Text = $"High Score: {highScore}";
        int total = hits + misses;
        double accuracy = total > 0 ? (double)hits / total * 100 : 0;
        statsLabel.Text = $"Hits: {hits} | Misses: {misses} | Accuracy: {accuracy:F1}%";
    }

    private void LoadLastPlayed()
    {
        // Read from the persisted user settings and compared in CanPlayGame.
        lastPlayed = Settings.Default.LastPlayed;
    }

    private void SaveLastPlayed()
    {
        lastPlayed = DateTime.Now;
        Settings.Default.LastPlayed = lastPlayed;
        Settings.Default.Save();
    }

    private void LoadHighScore()
    {
        highScore = Settings.Default.HighScore;
    }

    private void SaveHighScore()
    {
        Settings.Default.HighScore = highScore;
        Settings.Default.Save();
    }

    /// <summary>
    /// Play is allowed once at least one hour has passed. If the last game was 40 minutes ago, 0.67
    /// hours is less than 1, so the message is shown instead.
    /// </summary>
    private bool CanPlayGame()
    {
        return (DateTime.Now - lastPlayed).TotalHours >= 1;
    }

    /// <summary>
    /// Places the label at the mouse pointer converted to client coordinates, then disables the
    /// form. The message timer still ticks on a disabled form, and after 800 ms it removes the
    /// label and closes the form.
    /// </summary>
    private void ShowTryAgainMessage()
    {
        var message = new Label
        {
            Name = "tryAgainMessage",
            Text = "Try again tomorrow!",
            AutoSize = true,
            ForeColor = Color.White,
            BackColor = Color.Transparent, // Make label background transparent
            Font = new Font("Arial", 24, FontStyle.Bold),
            Location = this.PointToClient(Cursor.Position),
        };
        this.Controls.Add(message);

        // The message timer closes the form once the message is taken away.
        messageTimer.Start();
        this.Enabled = false; // Disable interaction with the form
    }

    private Bitmap CaptureScreen()
    {
        // Only the primary screen is copied, from screen origin (0, 0), and the form stretches the
        // bitmap over its client area.
        Bitmap screenshot = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
        using (Graphics g = Graphics.FromImage(screenshot))
        {
            g.CopyFromScreen(0, 0, 0, 0, screenshot.Size);
        }
        return screenshot;
    }

    /// <summary>
    /// Clearing the flag lets a later GameForm start a game.
    /// </summary>
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        gameActive = false;
        DisposeResources();
        base.OnFormClosed(e);
    }

    /// <summary>
    /// Images are disposed before their controls because disposing a PictureBox or Label does not
    /// dispose its Image. Only targets still in the list are covered here, since cleared or clicked
    /// targets are disposed by their own life timers.
    /// </summary>
    private void DisposeResources()
    {
        gameTimer?.Dispose();
        countdownTimer?.Dispose();
        messageTimer?.Dispose();
        foreach (var timer in spawnerTimers)
        {
            timer?.Dispose();
        }
        closeButton?.Image?.Dispose();
        countdownLabel?.Image?.Dispose();
        foreach (var target in targets)
        {
            target?.Image?.Dispose();
        }
        closeButton?.Dispose();
        scoreLabel?.Dispose();
        timerLabel?.Dispose();
        highScoreLabel?.Dispose();
        countdownLabel?.Dispose();
        foreach (var target in targets)
        {
            target?.Dispose();
        }
        targets.Clear();
        this.BackgroundImage?.Dispose();
    }

    /// <summary>
    /// Runs the same cleanup when the form is disposed, which can also follow OnFormClosed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            DisposeResources();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// One pool entry: ExpireTime is the life timer interval in milliseconds, Points is added to
    /// the score on a hit, and PointsImagePath is the image that is shown, then faded.
    /// </summary>
    private class TargetInfo
    {
        public string ImagePath { get; set; }
        public int Points { get; set; }
        public int ExpireTime { get; set; }
        public string PointsImagePath { get; set; }
    }
}
