/*
 * Plays clicked moves on GameForm through the Window base class's helpers, with positions given as
 * row, column and piece triples. The tests cover move notation, compulsory capture, taking clicks
 * back with the right button, chain captures, kings, the end of the game, a draw, a new game and
 * the help marks.
 */
using System.Linq;
using HoneyCheckers.GUI;
using System.Windows.Forms;
using HoneyCheckers.LOGIC;
using Xunit;

namespace HoneyCheckers.Tests
{
    public class PlayTests : Window
    {
        [Fact]
        public void ClickedMoveIsPlayedAndShown()
        {
            play(form, 7, 3, 6, 3);

            Assert.Equal(Common.EMPTY, field(form, 7, 3));
            Assert.Equal(Common.WHITE, field(form, 6, 3));
            Assert.Equal("Black player to move", form.playerLabel.Text);
            Assert.Equal(new object[] { "White player: D7 -> D6." }, form.historyList.Items.Cast<object>());
            // After a move no field is left selected.
            Assert.All(form.hexagons.Cast<GUI.Hexagon>(), h => Assert.Equal(0, h.selected));
        }

        [Fact]
        public void CaptureIsCompulsoryAndRemovesThePiece()
        {
            playToCapture(form);
            // While a capture is possible, a plain step is no legal move, so the pawn stays where
            // it is.
            play(form, 7, 5, 6, 5);
            Assert.Equal(Common.WHITE, field(form, 7, 5));

            // Right clicks remove both pending clicks, so the capture path starts from a clean
            // list.
            click(form, 7, 5, MouseButtons.Right);
            click(form, 6, 5, MouseButtons.Right);
            play(form, 5, 3, 3, 2);

            Assert.Equal(Common.EMPTY, field(form, 4, 3));
            Assert.Equal(Common.WHITE, field(form, 3, 2));
            Assert.Equal("Black pieces: 23    White pieces: 24", form.countLabel.Text);
            Assert.Equal("Black player to move", form.playerLabel.Text);
        }

        [Fact]
        public void WrongPathPlaysNothingUntilRightClickTakesItBack()
        {
            // A two-row step without a capture is no legal move; nothing is played or recorded.
            play(form, 7, 3, 5, 3);
            Assert.Equal(Common.WHITE, field(form, 7, 3));
            Assert.Empty(form.historyList.Items);

            // Taking back (5,3) leaves only (7,3), so a click on (6,3) completes a legal step.
            click(form, 5, 3, MouseButtons.Right);
            Assert.Equal(0, form.hexagons[5, 3].selected);
            click(form, 6, 3);

            Assert.Equal(Common.WHITE, field(form, 6, 3));
            Assert.Equal("Black player to move", form.playerLabel.Text);
        }

        [Fact]
        public void ChainOfCapturesNeedsEveryLandingField()
        {
            position(form, 7, 3, Common.WHITE, 6, 3, Common.BLACK, 4, 2, Common.BLACK, 0, 7, Common.BLACK);

            // The same landing fields from another start are no legal move.
            play(form, 7, 2, 5, 2, 3, 1);
            Assert.Equal(Common.WHITE, field(form, 7, 3));
            // The three clicks are taken back newest first.
            click(form, 3, 1, MouseButtons.Right);
            click(form, 5, 2, MouseButtons.Right);
            click(form, 7, 2, MouseButtons.Right);

            // The first jump alone is not the whole legal move; it is played only once the click
            // on (3,1) completes the chain.
            play(form, 7, 3, 5, 2);
            Assert.Equal(Common.WHITE, field(form, 7, 3));
            click(form, 3, 1);

            Assert.Equal(Common.WHITE, field(form, 3, 1));
            Assert.Equal(Common.EMPTY, field(form, 6, 3));
            Assert.Equal(Common.EMPTY, field(form, 4, 2));
            // Only White's capturing pawn and the black pawn on (0,7) remain.
            Assert.Equal("Black pieces: 1    White pieces: 1", form.countLabel.Text);
        }

        [Fact]
        public void SecondKingKeepsItsCaptureAfterTheFirstKingsIsWorkedOut()
        {
            // The first king's capture goes up and right; the second's goes down and left.
            position(form, 5, 2, Common.WKING, 4, 3, Common.BLACK, 7, 5, Common.WKING, 8, 5, Common.BLACK);

            // Only the second king moves, and its capture must still be among the legal moves.
            play(form, 7, 5, 9, 4);

            Assert.Equal(Common.WKING, field(form, 9, 4));
            Assert.Equal(Common.EMPTY, field(form, 8, 5));
        }

        [Fact]
        public void CaptureUpAndRightDoesNotBarTheNextTurnsCaptureDownAndLeft()
        {
            // The black pawn on (0,7) gives Black a move between White's two captures.
            position(form, 5, 2, Common.WKING, 4, 3, Common.BLACK, 7, 5, Common.WKING, 8, 5, Common.BLACK, 0, 7, Common.BLACK);

            play(form, 5, 2, 3, 3);
            play(form, 0, 7, 0, 6);
            play(form, 7, 5, 9, 4);

            Assert.Equal(Common.WKING, field(form, 9, 4));
            Assert.Equal(Common.EMPTY, field(form, 8, 5));
        }

        [Fact]
        public void EndOfGameNamesTheWinnerAndTakesNoMore()
        {
            position(form, 5, 3, Common.WHITE, 8, 0, Common.WHITE, 4, 3, Common.BLACK);

            // Taking the only black piece ends the game, and the later click is ignored because
            // gameOver is set.
            play(form, 5, 3, 3, 2);
            Assert.Equal("White player wins!", form.statusLabel.Text);
            play(form, 8, 0, 7, 0);

            Assert.Equal(Common.WHITE, field(form, 8, 0));
            Assert.Single(form.historyList.Items);
        }

        [Fact]
        public void LonePiecesOnBothSidesDraw()
        {
            position(form, 8, 0, Common.WHITE, 1, 7, Common.BLACK);

            // With one piece on each side, the game is declared a draw after White's plain step.
            play(form, 8, 0, 7, 0);

            Assert.Equal("The game is a draw.", form.statusLabel.Text);
        }

        [Fact]
        public void NewGameResetsTheBoard()
        {
            play(form, 7, 3, 6, 3);

            // New game brings back the starting position, an empty history and White's turn.
            form.newGameItem.PerformClick();

            Assert.Equal(Common.WHITE, field(form, 7, 3));
            Assert.Equal(Common.EMPTY, field(form, 6, 3));
            Assert.Empty(form.historyList.Items);
            Assert.Equal("White player to move", form.playerLabel.Text);
        }

        [Fact]
        public void HelpMarksTheLegalMovesOfThePlayerToMove()
        {
            // In the starting position, White's legal moves start on row 7 and land on row 6, so
            // exactly those two rows are marked.
            form.helpItem.PerformClick();
            for (int row = 0; row < 10; row++)
                for (int column = 0; column < 8; column++)
                    Assert.Equal(row == 6 || row == 7, form.hexagons[row, column].help);

            play(form, 7, 3, 6, 3);
            // After White's step the marks show Black's moves instead.
            Assert.True(form.hexagons[2, 0].help);
            Assert.False(form.hexagons[7, 0].help);

            // Unchecking Help clears every mark.
            form.helpItem.PerformClick();
            Assert.All(form.hexagons.Cast<Hexagon>(), h => Assert.False(h.help));
        }
    }
}
