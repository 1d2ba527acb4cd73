/*
 * Checks undo, redo, saving and loading through GameForm's menus and methods. Each step is
 * followed by checks on the board fields, the labels and the Undo and Redo menu items. Further
 * tests make sure a loaded game plays on and can undo the moves made before it was saved, and that
 * a file which is no saved game, or a path that cannot be written, leaves the running game as it
 * was.
 */
using System.IO;
using System.Linq;
using HoneyCheckers.GUI;
using HoneyCheckers.LOGIC;
using Xunit;

namespace HoneyCheckers.Tests
{
    public class HistoryTests : Window
    {
        [Fact]
        public void UndoAndRedoACapture()
        {
            // At the start there is nothing to undo.
            Assert.False(form.undoItem.Enabled);
            playToCapture(form);
            // playToCapture leaves White with the capture from (5,3) over the black pawn on (4,3)
            // to (3,2).
            play(form, 5, 3, 3, 2);
            Assert.True(form.undoItem.Enabled);
            Assert.False(form.redoItem.Enabled);

            // Undo restores the captured pawn, the counts of 24 each and White's turn, and enables
            // Redo.
            form.undoItem.PerformClick();
            Assert.Equal(Common.BLACK, field(form, 4, 3));
            Assert.Equal(Common.WHITE, field(form, 5, 3));
            Assert.Equal(Common.EMPTY, field(form, 3, 2));
            Assert.Equal("Black pieces: 24    White pieces: 24", form.countLabel.Text);
            Assert.Equal("White player to move", form.playerLabel.Text);
            Assert.True(form.redoItem.Enabled);

            // Redo plays the capture again and leaves nothing more to redo.
            form.redoItem.PerformClick();
            Assert.Equal(Common.EMPTY, field(form, 4, 3));
            Assert.Equal(Common.WHITE, field(form, 3, 2));
            Assert.Equal("Black pieces: 23    White pieces: 24", form.countLabel.Text);
            Assert.Equal("Black player to move", form.playerLabel.Text);
            Assert.False(form.redoItem.Enabled);
        }

        [Fact]
        public void UndoTurnsAPromotedQueenBackIntoAPawn()
        {
            // A single piece on each side ends in a draw, as PlayTests shows, so the extra white
            // pawn keeps the game going after the promotion.
            position(form, 1, 3, Common.WHITE, 9, 7, Common.WHITE, 6, 0, Common.BLACK);

            play(form, 1, 3, 0, 3);
            Assert.Equal(Common.WKING, field(form, 0, 3));
            form.undoItem.PerformClick();

            Assert.Equal(Common.WHITE, field(form, 1, 3));
            Assert.Equal(Common.EMPTY, field(form, 0, 3));
        }

        [Fact]
        public void SavedGameLoadsIntoANewWindowAndPlaysOn()
        {
            playToCapture(form);
            play(form, 5, 3, 3, 2);
            string path = Path.GetTempFileName();
            // The game is saved straight through GameSave rather than through the menu dialog.
            GameSave.Save(path, form.manager);
            GameForm loaded = open();
            try
            {
                loaded.loadGame(path);

                // All 80 fields of the loaded window must match the saved one.
                for (int row = 0; row < 10; row++)
                    for (int column = 0; column < 8; column++)
                        Assert.Equal(field(form, row, column), field(loaded, row, column));
                Assert.Equal(form.countLabel.Text, loaded.countLabel.Text);
                Assert.Equal("Black player to move", loaded.playerLabel.Text);
                Assert.Equal(form.historyList.Items.Cast<object>(), loaded.historyList.Items.Cast<object>());

                // Black's capture jumps over the white pawn on (3,2), which leaves 23 pieces on
                // each side. Undoing it brings that pawn back, which shows the loaded history
                // drives undo.
                play(loaded, 2, 2, 4, 3);
                Assert.Equal(Common.BLACK, field(loaded, 4, 3));
                Assert.Equal("Black pieces: 23    White pieces: 23", loaded.countLabel.Text);
                loaded.undoItem.PerformClick();
                Assert.Equal(Common.WHITE, field(loaded, 3, 2));
            }
            finally
            {
                close(loaded);
                File.Delete(path);
            }
        }

        [Fact]
        public void FileThatIsNoSaveKeepsTheGame()
        {
            play(form, 7, 3, 6, 3);
            string path = Path.GetTempFileName();
            // Overwriting the temporary file gives a file that exists but is no saved game.
            File.WriteAllText(path, "not a saved game");

            form.loadGame(path);
            File.Delete(path);

            // The error is reported, and the game goes on from where it was.
            Assert.StartsWith("Not a saved game", form.statusLabel.Text);
            Assert.Equal(Common.WHITE, field(form, 6, 3));
            Assert.Equal("Black player to move", form.playerLabel.Text);
            play(form, 2, 3, 3, 3);
            Assert.Equal(Common.BLACK, field(form, 3, 3));
        }

        [Fact]
        public void SaveThatCannotBeWrittenKeepsTheGame()
        {
            play(form, 7, 3, 6, 3);
            string path = Path.GetTempFileName();

            // Path.GetTempFileName creates a file, so a path inside it cannot be written and
            // saving throws.
            form.saveGame(Path.Combine(path, "x.hcg"));

            Assert.Equal("Could not save: x.hcg", form.statusLabel.Text);
            Assert.Equal(Common.WHITE, field(form, 6, 3));
            Assert.Equal("Black player to move", form.playerLabel.Text);
            // Saving to the file itself then works and leaves it non-empty.
            form.saveGame(path);
            Assert.NotEqual(0, new FileInfo(path).Length);
            File.Delete(path);
        }
    }
}
