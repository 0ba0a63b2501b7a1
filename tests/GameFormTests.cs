/*
 * Drives GameForm through reflection, calling its private timer handlers and reading its private
 * fields, so that a round can be played step by step without waiting on real timers. Each test
 * resets the saved settings it depends on. The tests run one at a time because they share
 * Settings.Default and the static game state. PumpUntil runs the message loop for whatever still
 * depends on real timers, such as a missed target disappearing or a fade step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DeskShot.Properties;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameFormTests
{
    /// <summary>
    /// Static is included so that a null target can read the static gameActive field.
    /// </summary>
    private const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

    private static readonly Dictionary<string, int> pointsByTarget = new Dictionary<string, int>
    {
        { "targetRed.png", 50 }, { "targetGreen.png", 100 }, { "targetGold.png", 250 },
        { "targetBlue.png", 500 }, { "targetPurple.png", 1000 }
    };

    /// <summary>
    /// GetField returns null for an unknown name, so a renamed field fails here with a
    /// NullReferenceException.
    /// </summary>
    private static T Field<T>(GameForm form, string name) => (T)typeof(GameForm).GetField(name, Private).GetValue(form);

    /// <summary>
    /// Event handlers are called with a null sender and EventArgs.Empty as their two arguments.
    /// </summary>
    private static void Call(object target, Type type, string method, params object[] args) => type.GetMethod(method, Private).Invoke(target, args);

    /// <summary>
    /// Runs the message loop until the condition holds, failing after ten seconds.
    /// </summary>
    private static void PumpUntil(Func<bool> condition)
    {
        var watch = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "timed out");
            // DoEvents lets WinForms timers fire, and the short sleep keeps the loop from
            // spinning.
            Application.DoEvents();
            Thread.Sleep(5);
        }
    }

    /// <summary>
    /// Opens a playable game as Program does, on a client large enough for ten targets.
    /// </summary>
    private static GameForm OpenPlayableGame()
    {
        // A day ago is outside the refusal window, and a zero high score makes this round's score
        // the new best.
        Settings.Default.LastPlayed = DateTime.Now.AddDays(-1);
        Settings.Default.HighScore = 0;
        var form = new GameForm();
        form.Size = new Size(1000, 800);
        form.Show();
        return form;
    }

    [Fact]
    public void RoundCountsHitsAndMissesThenSavesTheHighScoreAndCloses()
    {
        var form = OpenPlayableGame();
        try
        {
            // Three countdown ticks start the round.
            for (int i = 0; i < 3; i++)
            {
                Call(form, typeof(GameForm), "CountdownTimer_Tick", null, EventArgs.Empty);
            }
            var gameTimer = Field<Timer>(form, "gameTimer");
            Assert.True(gameTimer.Enabled);
            // From here the test drives the game and spawner timers itself.
            gameTimer.Stop();
            foreach (var timer in Field<Timer[]>(form, "spawnerTimers"))
            {
                timer.Stop();
            }
            var targets = Field<List<PictureBox>>(form, "targets");

            // One spawner tick should add exactly one target, both to the list and to the form.
            Call(form, typeof(GameForm), "SpawnerTimer_Tick", null, EventArgs.Empty);
            var target = Assert.Single(targets);
            Assert.Contains(target, form.Controls.Cast<Control>());
            // The target's Tag carries an ImagePath, and its file name selects the expected
            // points, such as 500 for targetBlue.png.
            int points = pointsByTarget[Path.GetFileName(target.Tag.GetType().GetProperty("ImagePath").GetValue(target.Tag).ToString())];
            // OnClick is protected, so the hit is made by invoking it on the target.
            Call(target, typeof(Control), "OnClick", EventArgs.Empty);
            Assert.Equal($"Score: {points}", Field<Label>(form, "scoreLabel").Text);
            Assert.Empty(targets);

            Call(form, typeof(GameForm), "SpawnerTimer_Tick", null, EventArgs.Empty);
            var statsLabel = Field<Label>(form, "statsLabel");
            // The second target is left alone, and waiting for it to vanish counts it as a miss,
            // which gives one hit in two shots, or 50.0%.
            PumpUntil(() => targets.Count == 0);
            Assert.Equal("Hits: 1 | Misses: 1 | Accuracy: 50.0%", statsLabel.Text);

            // Thirty game ticks end the round, which saves the score and the time and then
            // disposes the form.
            for (int i = 0; i < 30; i++)
            {
                Call(form, typeof(GameForm), "GameTimer_Tick", null, EventArgs.Empty);
            }
            Assert.Equal(points, Settings.Default.HighScore);
            Assert.True(DateTime.Now - Settings.Default.LastPlayed < TimeSpan.FromMinutes(1));
            PumpUntil(() => form.IsDisposed);
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void PointsImageFadesFromTheOriginalImage()
    {
        var form = OpenPlayableGame();
        try
        {
            // Stopping the countdown keeps any target from spawning, so the points image is the
            // only PictureBox.
            Field<Timer>(form, "countdownTimer").Stop();
            string path = Path.Combine(Application.StartupPath, "Resources", "pointsRed.png");
            Call(form, typeof(GameForm), "ShowPointsImage", new Point(0, 0), path);
            var pointsImage = form.Controls.OfType<PictureBox>().Single();
            var seen = new List<Image> { pointsImage.Image };
            // Each fade tick sets a new image; the first comes after the 250 ms display timer.
            PumpUntil(() =>
            {
                if (pointsImage.Image != seen.Last())
                {
                    seen.Add(pointsImage.Image);
                }
                // The three images are the original and two fade steps.
                return seen.Count == 3;
            });
            Assert.Equal(255, ((Bitmap)seen[0]).GetPixel(50, 50).A);
            // The range 203 to 205 brackets 204, which is 80% of 255, and leaves room for
            // rounding.
            Assert.InRange(((Bitmap)seen[2]).GetPixel(50, 50).A, 203, 205);
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void RefusedWithinTheHourShowsTheMessageThenCloses()
    {
        // Ten minutes ago falls inside the refusal window.
        Settings.Default.LastPlayed = DateTime.Now.AddMinutes(-10);
        var form = new GameForm();
        try
        {
            form.Show();
            Assert.False(form.Enabled);
            Assert.Equal("Try again tomorrow!", form.Controls["tryAgainMessage"].Text);
            Assert.False(Field<Timer>(form, "countdownTimer").Enabled);
            Assert.Null(Field<Label>(form, "countdownLabel").Image);

            // Firing the timer's protected OnTick stands in for waiting on the message timer.
            Call(Field<Timer>(form, "messageTimer"), typeof(Timer), "OnTick", EventArgs.Empty);
            Assert.True(form.IsDisposed);
            Assert.False(Field<bool>(null, "gameActive"));
        }
        finally
        {
            // A form left disabled would not close under Mono and would block the next game.
            form.Enabled = true;
            form.Close();
        }
    }
}
