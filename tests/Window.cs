using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using HoneyCheckers.GUI;
using HoneyCheckers.LOGIC;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HoneyCheckers.Tests
{
    /// <summary>
    /// Opens the game window as Program does and drives it as a player does. Each test gets its
    /// own settings file, so none reads or writes the user's own.
    /// </summary>
    public class Window : IDisposable
    {
        internal GameForm form;

        public Window()
        {
            GameForm.settingsPath = Path.Combine(Path.GetTempPath(), "HoneyCheckers-" + Guid.NewGuid() + ".settings");
            form = open();
        }

        internal static GameForm open()
        {
            GameForm window = new GameForm();
            window.Show();
            Application.DoEvents();
            return window;
        }

        internal static void click(GameForm window, int row, int column, MouseButtons button = MouseButtons.Left)
        {
            var centre = GameForm.fieldCentre(row, column);
            window.GameForm_MouseDown(window, new MouseEventArgs(button, 1, (int)centre.X, (int)centre.Y, 0));
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks a path of fields given as row, column pairs.
        /// </summary>
        internal static void play(GameForm window, params int[] fields)
        {
            for (int i = 0; i < fields.Length; i += 2)
                click(window, fields[i], fields[i + 1]);
        }

        internal static void waitFor(Func<bool> condition, int seconds = 20)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Empties the board, puts the given pieces (row, column, type) on it and shows the
        /// position as a loaded game is shown.
        /// </summary>
        internal static void position(GameForm window, params int[] pieces)
        {
            Board board = window.manager.board;
            board.clear();
            for (int i = 0; i < pieces.Length; i += 3)
            {
                board.gameBoard[pieces[i], pieces[i + 1]].fieldType = (byte)pieces[i + 2];
                if (pieces[i + 2] % 2 == 1) board.blackFiguresCounter++;
                else board.whiteFiguresCounter++;
            }
            window.manager.updateData(false);
        }

        /// <summary>
        /// Four moves from the start after which White must capture with (5,3) -> (3,2).
        /// </summary>
        internal static void playToCapture(GameForm window)
        {
            play(window, 7, 3, 6, 3);
            play(window, 2, 3, 3, 3);
            play(window, 6, 3, 5, 3);
            play(window, 3, 3, 4, 3);
        }

        internal static byte field(GameForm window, int row, int column)
        {
            return window.hexagons[row, column].figureType;
        }

        internal static void close(GameForm window)
        {
            // The search thread hands its move to the window, so it must end first.
            if (window.manager.negamaxThread != null)
                window.manager.negamaxThread.Join();
            Application.DoEvents();
            window.Dispose();
        }

        public void Dispose()
        {
            close(form);
            File.Delete(GameForm.settingsPath);
        }
    }
}
