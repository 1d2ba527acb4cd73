/*
 * Checks how the game starts. The Window base class opens a fresh window for each test, and the
 * test checks the opening position and labels. A second test starts the program with the /u switch
 * and expects it to exit with code 0 within 30 seconds.
 */
using System.Diagnostics;
using HoneyCheckers.LOGIC;
using Xunit;

namespace HoneyCheckers.Tests
{
    public class StartTests : Window
    {
        [Fact]
        public void WindowShowsNewGame()
        {
            // In each column rows 0 to 2 are black, rows 7 to 9 are white and rows 3 to 6 are
            // empty, which gives 24 pieces per side.
            for (int column = 0; column < 8; column++)
            {
                for (int row = 0; row < 3; row++)
                {
                    Assert.Equal(Common.BLACK, field(form, row, column));
                    Assert.Equal(Common.WHITE, field(form, row + 7, column));
                }
                for (int row = 3; row < 7; row++)
                    Assert.Equal(Common.EMPTY, field(form, row, column));
            }
            Assert.Equal("Black pieces: 24    White pieces: 24", form.countLabel.Text);
            Assert.Equal("White player to move", form.playerLabel.Text);
        }

        [Fact]
        public void UninstallSwitchEndsWithoutWindow()
        {
            // Quoting the assembly path keeps a path with spaces as one argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(GUI.GameForm).Assembly.Location + "\" /u");
            info.UseShellExecute = false;
            using (Process game = Process.Start(info))
            {
                bool ended = game.WaitForExit(30000);
                // A process still running after 30 seconds is killed so it does not outlive the
                // test.
                if (!ended)
                    game.Kill();
                Assert.True(ended, "the window opened");
                Assert.Equal(0, game.ExitCode);
            }
        }
    }
}
