/*
 * Drives a GameForm from the Window base class with computer players and waits for the search
 * results, which arrive on their own thread and are handed to the window afterwards. The tests
 * check that a reply is legal, that clicks are ignored on the computer's turn, that a
 * computer-against-computer game runs to its end and that level 1 chooses well in small positions.
 * Others read the hint back from the painted window and check that player settings reach the file
 * and a new window.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HoneyCheckers.GUI;
using HoneyCheckers.LOGIC;
using Xunit;

namespace HoneyCheckers.Tests
{
    public class ComputerTests : Window
    {
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void ComputerAnswersWithALegalMoveOfItsOwn(int level)
        {
            // player2 is Black, so the computer answers after White's clicked step.
            form.manager.players.player2.cpuPlays = true;
            form.manager.players.player2.intelligence = level;
            List<List<Moves>> raised = new List<List<Moves>>();
            // The first list raised after this subscription belongs to Black's position after
            // White's step, so the computer's entry in the history must be one of those moves,
            // formatted as the history formats it.
            form.manager.possibleMoves += (sender, e) => raised.Add(e.possibleMoves);

            play(form, 7, 3, 6, 3);
            // waitFor is needed because the reply comes from the search thread.
            waitFor(() => form.historyList.Items.Count == 2);

            Assert.Contains(form.historyList.Items[1], raised[0].Select(m => "Black player: " + m));
            Assert.Equal("White player to move", form.playerLabel.Text);
        }

        [Fact]
        public void ClicksAreIgnoredWhileTheComputerIsToMove()
        {
            // Black plays at the highest level, so the click on (2,3) falls on Black's turn.
            form.manager.players.player2.cpuPlays = true;
            form.manager.players.player2.intelligence = 3;

            play(form, 7, 3, 6, 3, 2, 3);

            // The black pawn on (2,3) must not be selected.
            Assert.Equal(0, form.hexagons[2, 3].selected);
            // Waiting for Black's reply lets the search finish before the test ends.
            waitFor(() => form.historyList.Items.Count == 2);
        }

        [Fact]
        public void ComputerAgainstComputerPlaysToTheEnd()
        {
            // Each side has one legal move, a capture: White takes (4,3), then Black takes White's last pawn.
            position(form, 5, 3, Common.WHITE, 4, 3, Common.BLACK, 2, 2, Common.BLACK, 1, 1, Common.BLACK);
            form.manager.players.player1.cpuPlays = true;
            form.manager.players.player1.intelligence = 0;
            form.manager.players.player2.cpuPlays = true;
            form.manager.players.player2.intelligence = 0;
            // Starts the search for the set-up position. With both sides at level 0 the game goes
            // on without any clicks.
            form.manager.startNegamaxThread();

            // The status label stays empty until the Manager names a winner.
            waitFor(() => form.statusLabel.Text != "");

            Assert.Equal("Black player wins!", form.statusLabel.Text);
            Assert.Equal(new object[] { "White player: D5 -> C3.", "Black player: C2 -> D4." }, form.historyList.Items.Cast<object>());
        }

        /// <summary>
        /// Sets up the given row, column and piece triples, lets White play at level 1 and waits
        /// for the single history entry.
        /// </summary>
        private void whiteComputerPlaysFrom(params int[] pieces)
        {
            position(form, pieces);
            form.manager.players.player1.cpuPlays = true;
            form.manager.players.player1.intelligence = 1;
            form.manager.startNegamaxThread();
            waitFor(() => form.historyList.Items.Count == 1);
        }

        [Fact]
        public void ComputerShutsInTheLastBlackPiece()
        {
            // Only (9,1) -> (8,1) leaves the black pawn on (8,0) no move.
            whiteComputerPlaysFrom(8, 0, Common.BLACK, 9, 0, Common.WHITE, 9, 1, Common.WHITE, 8, 2, Common.WHITE);

            Assert.Equal("White player: B9 -> B8.", form.historyList.Items[0]);
        }

        [Fact]
        public void ComputerDoesNotOfferItsLastPiece()
        {
            // Stepping up to (6,3) or (6,4) lets the black pawn on (5,3) take White's only pawn.
            whiteComputerPlaysFrom(7, 3, Common.WHITE, 5, 3, Common.BLACK, 0, 7, Common.BLACK);

            Assert.Equal(Common.EMPTY, field(form, 7, 3));
            // The pawn has moved sideways to (7,2) or (7,4) rather than up.
            Assert.Equal(Common.WHITE, field(form, 7, 2) | field(form, 7, 4));
        }

        /// <summary>
        /// The fields painted with the hint colour, read from the window as drawn.
        /// </summary>
        private static List<Point> hinted(GameForm window)
        {
            // DrawToBitmap draws the whole window, borders and title included, so the client
            // origin from PointToScreen minus the window's location gives the offset to add to
            // each field centre. Each field is tested at one point 20 pixels below its centre.
            List<Point> fields = new List<Point>();
            using (Bitmap shot = new Bitmap(window.Width, window.Height))
            {
                window.DrawToBitmap(shot, new Rectangle(0, 0, window.Width, window.Height));
                Point client = window.PointToScreen(Point.Empty);
                int left = client.X - window.Location.X, top = client.Y - window.Location.Y;
                for (int row = 0; row < 10; row++)
                {
                    for (int column = 0; column < 8; column++)
                    {
                        PointF centre = GameForm.fieldCentre(row, column);
                        if (shot.GetPixel(left + (int)centre.X, top + (int)centre.Y + 20).ToArgb() == Color.Tomato.ToArgb())
                            fields.Add(new Point(row, column));
                    }
                }
            }
            return fields;
        }

        [Fact]
        public void HintMarksALegalMove()
        {
            // Before the Hint menu is used, no field carries the hint colour.
            Assert.Empty(hinted(form));
            form.hintItem.PerformClick();
            // The hint appears only after the search has reported, so the test waits for it.
            waitFor(() => hinted(form).Count > 0);

            List<Point> fields = hinted(form);
            // One step marks two fields. The loops run by ascending row, so fields[0] is the
            // landing field on row 6 and fields[1] the start on row 7.
            Assert.Equal(2, fields.Count);
            // A white pawn on row 7 goes to row 6, in its own column or the next.
            Assert.Equal(6, fields[0].X);
            Assert.Equal(7, fields[1].X);
            Assert.InRange(fields[0].Y - fields[1].Y, 0, 1);
        }

        [Fact]
        public void SettingsAreSavedAndANewWindowStartsWithThem()
        {
            // A Forms timer ticks through the message loop that the modal dialog runs, so it can
            // find the open SettingsForm, fill it in and press OK while PerformClick below is
            // still waiting for ShowDialog.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                SettingsForm dialog = Application.OpenForms.OfType<SettingsForm>().FirstOrDefault();
                if (dialog == null)
                    return;
                timer.Stop();
                dialog.nameBoxes[0].Text = "Ann";
                dialog.levelBoxes[0].Value = 0;
                dialog.nameBoxes[1].Text = "Bob";
                dialog.cpuBoxes[1].Checked = true;
                dialog.levelBoxes[1].Value = 3;
                dialog.okButton.PerformClick();
            };
            timer.Start();
            form.settingsItem.PerformClick();
            timer.Dispose();

            // The settings are saved to GameForm.settingsPath, and the window shows the new name
            // at once.
            Assert.True(File.Exists(GameForm.settingsPath));
            Assert.Equal("Ann to move", form.playerLabel.Text);
            // The new window reads the settings file in its constructor.
            GameForm next = open();
            try
            {
                Player white = next.manager.players.player1;
                Player black = next.manager.players.player2;
                Assert.Equal(new object[] { "Ann", false, 0, "Bob", true, 3 },
                             new object[] { white.playerName, white.cpuPlays, white.intelligence, black.playerName, black.cpuPlays, black.intelligence });
                Assert.Equal("Ann to move", next.playerLabel.Text);
            }
            finally
            {
                close(next);
            }
        }
    }
}
