/*
 * Shows the board as a 10 by 8 grid of Hexagon fields, subscribes to the Manager's board, player,
 * history and move events, and mirrors them in the labels, the history list and the painted
 * fields. A human move is built from clicks: a left click appends a field, a right click takes
 * back the latest click on that field, and the move is played as soon as the consecutive fields
 * equal one of the legal moves the Manager last raised. Computer moves come from the search thread
 * and are handed to the window's thread by BeginInvoke. There they are matched against the same
 * legal list and played only when the player to move is computer-controlled; otherwise they are
 * kept as the hint. Loading a game swaps in a new Manager and subscribes to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HoneyCheckers.EVENTARGS;
using HoneyCheckers.LOGIC;

namespace HoneyCheckers.GUI
{
    /// <summary>
    /// The main window: the board of hexagons, both piece counts, the player to move and the move
    /// history. Clicked paths and the computer's best moves are played through the Manager.
    /// </summary>
    class GameForm : Form
    {
        /// <summary>
        /// Player settings file in the user's own folder, read at start and written by the
        /// Players dialog.
        /// </summary>
        internal static string settingsPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HoneyCheckers.settings");

        /// <summary>
        /// Replaced by loadGame. The menu delegates read this field when they run, so after a load
        /// they reach the new Manager.
        /// </summary>
        internal Manager manager = new Manager();
        /// <summary>
        /// Indexed [row, column], the same order as the loops in the constructor and OnPaint and as
        /// hitEventArgs' x and y.
        /// </summary>
        internal Hexagon[,] hexagons = new Hexagon[10, 8];
        /// <summary>
        /// The legal moves of the position on the board, replaced on every possibleMoves event.
        /// Both clicked paths and search results must match one of these to be played.
        /// </summary>
        private List<Moves> possibleMoves = new List<Moves>();
        // Fields clicked in order: the piece's field, then each landing field.
        private List<int[]> clickedFields = new List<int[]>();
        /// <summary>
        /// The search result matched to the legal list. It stays null until the search for this
        /// position reports and is reset by every new position.
        /// </summary>
        private Moves bestMove;
        /// <summary>
        /// Set by the Hint menu and cleared by newPosition, so a hint covers only the position it
        /// was asked in.
        /// </summary>
        private bool showHint = false;
        /// <summary>
        /// Set when the Manager names a winner and cleared by the next possibleMoves event, for
        /// example after New game or Undo. While set, mouse input and search results are ignored.
        /// </summary>
        private bool gameOver = false;

        internal Label playerLabel = new Label();
        internal Label countLabel = new Label();
        internal Label statusLabel = new Label();
        internal ListBox historyList = new ListBox();
        internal ToolStripMenuItem newGameItem = new ToolStripMenuItem("New game");
        internal ToolStripMenuItem saveGameItem = new ToolStripMenuItem("Save game...");
        internal ToolStripMenuItem loadGameItem = new ToolStripMenuItem("Load game...");
        internal ToolStripMenuItem settingsItem = new ToolStripMenuItem("Players...");
        internal ToolStripMenuItem undoItem = new ToolStripMenuItem("Undo");
        internal ToolStripMenuItem redoItem = new ToolStripMenuItem("Redo");
        internal ToolStripMenuItem helpItem = new ToolStripMenuItem("Help");
        internal ToolStripMenuItem hintItem = new ToolStripMenuItem("Hint");

        /// <summary>
        /// Only the hexagon backgrounds use these; pieces, selections and help marks are painted by
        /// each Hexagon.
        /// </summary>
        private Brush fieldBrush = new SolidBrush(Color.FromArgb(240, 190, 70));
        private Pen fieldPen = new Pen(Color.FromArgb(150, 100, 20), 2);

        public GameForm()
        {
            Text = "HoneyCheckers";
            ClientSize = new Size(600, 490);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            BackColor = Color.FromArgb(90, 60, 20);
            // Double buffering keeps the repaints smooth, since board_boardChange calls Refresh
            // for every changed field.
            DoubleBuffered = true;

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem gameMenu = new ToolStripMenuItem("Game");
            gameMenu.DropDownItems.AddRange(new ToolStripItem[] { newGameItem, saveGameItem, loadGameItem, settingsItem });
            ToolStripMenuItem editMenu = new ToolStripMenuItem("Edit");
            editMenu.DropDownItems.AddRange(new ToolStripItem[] { undoItem, redoItem });
            ToolStripMenuItem helpMenu = new ToolStripMenuItem("Help");
            helpMenu.DropDownItems.AddRange(new ToolStripItem[] { helpItem, hintItem });
            menu.Items.AddRange(new ToolStripItem[] { gameMenu, editMenu, helpMenu });
            MainMenuStrip = menu;
            // The menu handlers only call the Manager; the window changes through the events wired
            // up in listen.
            newGameItem.Click += delegate { manager.newGame(); };
            saveGameItem.Click += saveGameItem_Click;
            loadGameItem.Click += loadGameItem_Click;
            settingsItem.Click += settingsItem_Click;
            undoItem.Click += delegate { manager.undoMove(); };
            redoItem.Click += delegate { manager.redoMove(); };
            // CheckOnClick turns Help into a toggle, and CheckedChanged runs showHelp both when it
            // is switched on and when it is switched off.
            helpItem.CheckOnClick = true;
            helpItem.CheckedChanged += delegate { showHelp(); };
            // If the search has not reported yet, bestMove is null and nothing shows until
            // manager_bestMove calls Invalidate.
            hintItem.Click += delegate { showHint = true; Invalidate(); };

            playerLabel.SetBounds(10, 30, 200, 20);
            countLabel.SetBounds(10, 52, 200, 20);
            statusLabel.SetBounds(210, 30, 185, 42);
            statusLabel.ForeColor = Color.Gold;
            playerLabel.ForeColor = countLabel.ForeColor = Color.White;
            playerLabel.Font = statusLabel.Font = new Font(Font, FontStyle.Bold);
            historyList.SetBounds(400, 30, 190, 450);
            Controls.AddRange(new Control[] { menu, playerLabel, countLabel, statusLabel, historyList });

            // All 80 fields share one click handler; each field carries its own row and column,
            // which come back in hitEventArgs.
            for (int row = 0; row < 10; row++)
            {
                for (int column = 0; column < 8; column++)
                {
                    PointF centre = fieldCentre(row, column);
                    hexagons[row, column] = new Hexagon(centre.X, centre.Y);
                    hexagons[row, column].position = new int[] { row, column };
                    hexagons[row, column].hexagonClicked += hexagon_Clicked;
                }
            }
            // Mouse presses reach the form, and GameForm_MouseDown passes them on to every
            // hexagon.
            MouseDown += GameForm_MouseDown;

            // The stored values are copied into the Manager's own Player objects rather than
            // replacing them, so the playerChange subscription made on manager.players in listen
            // stays valid.
            if (File.Exists(settingsPath))
            {
                Players settings = GameLoad.LoadSetting(settingsPath);
                copyPlayer(settings.player1, manager.players.player1);
                copyPlayer(settings.player2, manager.players.player2);
            }
            // Subscribing before OnLoad starts the first game means the first position's events
            // already reach the window.
            listen(manager);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The game starts here and not in the constructor, because the handlers repaint and
            // use BeginInvoke, which needs the window handle that exists by OnLoad.
            manager.newGame();
        }

        /// <summary>
        /// Centre of the field in the given row and column; odd rows sit half a field to the right.
        /// </summary>
        internal static PointF fieldCentre(int row, int column)
        {
            // Columns are two widths apart, and odd rows move right by one width. For example, row
            // 3, column 2 gives x = offsetX + 4 * width + width = offsetX + 5 * width and y =
            // offsetY + 3 * rowhei.
            return new PointF(Hexagon.offsetX + column * 2 * Hexagon.width + (row % 2) * Hexagon.width,
                              Hexagon.offsetY + row * Hexagon.rowhei);
        }

        /// <summary>
        /// Copies only the name, the computer flag and the level.
        /// </summary>
        private static void copyPlayer(Player from, Player to)
        {
            to.playerName = from.playerName;
            to.cpuPlays = from.cpuPlays;
            to.intelligence = from.intelligence;
        }

        /// <summary>
        /// Called from the constructor and again for each loaded Manager. The event sources are the
        /// Manager's board, players and history objects and the Manager itself.
        /// </summary>
        private void listen(Manager m)
        {
            m.board.boardChange += board_boardChange;
            m.board.countChange += board_countChange;
            m.players.playerChange += players_playerChange;
            m.history.historyChange += history_historyChange;
            m.possibleMoves += manager_possibleMoves;
            m.winner += manager_winner;
            m.bestMove += manager_bestMove;
        }

        /// <summary>
        /// A figure type equal to player1's gives player1's name; any other value gives player2's
        /// name.
        /// </summary>
        private string playerName(byte figureType)
        {
            Players players = manager.players;
            return players.player1.figureType == figureType ? players.player1.playerName : players.player2.playerName;
        }

        private void board_boardChange(object sender, boardEventArgs e)
        {
            // axis holds the row and then the column of the changed field.
            hexagons[e.field.axis[0], e.field.axis[1]].figureType = e.field.fieldType;
            // Painted at once, so each step of a move shows during the board's animation pause.
            Refresh();
        }

        private void board_countChange(object sender, countEventArgs e)
        {
            countLabel.Text = string.Format("Black pieces: {0}    White pieces: {1}", e.black, e.white);
        }

        private void players_playerChange(object sender, playerEventArgs e)
        {
            playerLabel.Text = e.currentPlayer.playerName + " to move";
        }

        private void history_historyChange(object sender, EventArgs e)
        {
            historyList.BeginUpdate();
            historyList.Items.Clear();
            // Reversing the undo stack lists the moves oldest first, which is the order the tests
            // expect.
            foreach (History.historyData data in manager.history.undoStack.Reverse())
                historyList.Items.Add(playerName(data.plays) + ": " + data.moves);
            historyList.EndUpdate();
            historyList.TopIndex = historyList.Items.Count - 1;
            // Undo and Redo are enabled only while their stacks hold entries.
            undoItem.Enabled = manager.history.undoStack.Count > 0;
            redoItem.Enabled = manager.history.redoStack.Count > 0;
        }

        /// <summary>
        /// Raised for every new position of a game that goes on.
        /// </summary>
        private void manager_possibleMoves(object sender, movesEventArgs e)
        {
            // Clearing gameOver here lets play go on after an undo out of a finished game.
            possibleMoves = e.possibleMoves;
            gameOver = false;
            statusLabel.Text = "";
            newPosition();
        }

        private void manager_winner(object sender, endEventArgs e)
        {
            gameOver = true;
            // Common.DRAW gets its own text; any other winner value is turned into a name by
            // playerName.
            statusLabel.Text = e.winner == Common.DRAW ? "The game is a draw." : playerName(e.winner) + " wins!";
            newPosition();
        }

        /// <summary>
        /// Drops everything that belonged to the previous position: the search result, the hint
        /// request, the half-clicked path and the selection marks. showHelp then rebuilds the help
        /// marks from the new legal list.
        /// </summary>
        private void newPosition()
        {
            bestMove = null;
            showHint = false;
            clickedFields.Clear();
            foreach (Hexagon hexagon in hexagons)
                hexagon.selected = 0;
            showHelp();
        }

        /// <summary>
        /// Raised on the "Negamax Thread"; the move is handled on the window's thread.
        /// </summary>
        private void manager_bestMove(object sender, bestMoveEventArgs e)
        {
            // The search thread is read here, before BeginInvoke, because inside the delegate
            // CurrentThread would be the window's thread.
            Thread search = Thread.CurrentThread;
            BeginInvoke(new MethodInvoker(delegate
            {
                // Every new position starts a new search thread, so a move from any other thread
                // was found for an earlier position.
                if (gameOver || search != manager.negamaxThread)
                    return;
                // findLegal returns the legal list's own Moves object, or null if the search
                // result matches none of them.
                bestMove = findLegal(e.bestMove);
                // When a human is to move, the result is only repainted, which shows it if a hint
                // was asked for.
                if (bestMove != null && manager.players.actualPlayer.cpuPlays)
                    manager.playRound(bestMove);
                else
                    Invalidate();
            }));
        }

        /// <summary>
        /// The legal move that takes the same steps as the given path, or null.
        /// </summary>
        private Moves findLegal(Moves path)
        {
            // Moves are compared with Moves.equals, step by step. An empty list, for example after
            // a win, gives null.
            return possibleMoves.Find(m => m.equals(path));
        }

        internal void GameForm_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks are ignored after a win and while the computer is to move, as
            // ClicksAreIgnoredWhileTheComputerIsToMove checks.
            if (gameOver || manager.players.actualPlayer.cpuPlays)
                return;
            // Each hexagon receives the point and decides for itself whether it was hit.
            foreach (Hexagon hexagon in hexagons)
                hexagon.hexagonClick(e.Location, e.Button);
        }

        private void hexagon_Clicked(object sender, hitEventArgs e)
        {
            // A right click removes the most recent click on that field, so a field clicked twice
            // keeps its earlier entry.
            if (e.rightClick)
                clickedFields.RemoveAt(clickedFields.FindLastIndex(f => f[0] == e.x && f[1] == e.y));
            else
                clickedFields.Add(new int[] { e.x, e.y });
            // The path is built from consecutive clicked fields: clicks on (7,3), (5,2) and (3,1)
            // give the steps (7,3)->(5,2) and (5,2)->(3,1). A single click gives an empty path.
            Moves path = new Moves();
            for (int i = 1; i < clickedFields.Count; i++)
                path.addMove(new Move(clickedFields[i - 1][0], clickedFields[i - 1][1], clickedFields[i][0], clickedFields[i][1]));
            // Without an exact match the clicks stay, so more landing fields can be added. After a
            // move, newPosition clears them when the Manager reports the next position.
            Moves legalMove = findLegal(path);
            if (legalMove != null)
                manager.playRound(legalMove);
            Invalidate();
        }

        /// <summary>
        /// Marks where the current player's legal moves start and go while Help is checked.
        /// </summary>
        private void showHelp()
        {
            // Every mark is cleared first, so marks from the previous position or from Help being
            // switched off disappear.
            foreach (Hexagon hexagon in hexagons)
                hexagon.help = false;
            if (helpItem.Checked && !gameOver)
            {
                // Every step's start and end is marked, so the intermediate landings of a chain
                // capture are marked as well.
                foreach (Moves moves in possibleMoves)
                {
                    foreach (Move move in moves.movesList)
                    {
                        hexagons[move.from[0], move.from[1]].help = true;
                        hexagons[move.to[0], move.to[1]].help = true;
                    }
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Painted in three layers: the hexagon backgrounds, then the hint marks, then each
        /// Hexagon's own drawing on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            for (int row = 0; row < 10; row++)
            {
                for (int column = 0; column < 8; column++)
                {
                    PointF centre = fieldCentre(row, column);
                    PointF[] corners = new PointF[6];
                    // Corner i lies at i * 60 degrees, with sin for x and cos for y. Corner 0 is
                    // straight below the centre at (cx, cy + r) and corner 1 is at (cx + 0.87r, cy
                    // + 0.5r), so the hexagons have points at the top and bottom.
                    for (int i = 0; i < 6; i++)
                        corners[i] = new PointF(centre.X + Hexagon.rHexa * (float)Math.Sin(i * Math.PI / 3),
                                                centre.Y + Hexagon.rHexa * (float)Math.Cos(i * Math.PI / 3));
                    g.FillPolygon(fieldBrush, corners);
                    g.DrawPolygon(fieldPen, corners);
                }
            }
            // Both conditions must hold: a hint must have been asked for and the search must have
            // reported for this position.
            if (showHint && bestMove != null)
            {
                foreach (Move move in bestMove.movesList)
                {
                    hexagons[move.from[0], move.from[1]].PaintHelp(g);
                    hexagons[move.to[0], move.to[1]].PaintHelp(g);
                }
            }
            foreach (Hexagon hexagon in hexagons)
                hexagon.Paint(g);
        }

        private void saveGameItem_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Saved games (*.hcg)|*.hcg|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    saveGame(dialog.FileName);
            }
        }

        /// <summary>
        /// A file that cannot be written is reported and the game goes on.
        /// </summary>
        internal void saveGame(string path)
        {
            // Any exception from saving is shown in the status label, and the board and turn stay
            // as they were.
            try
            {
                GameSave.Save(path, manager);
            }
            catch (Exception)
            {
                statusLabel.Text = "Could not save: " + Path.GetFileName(path);
            }
        }

        private void loadGameItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Saved games (*.hcg)|*.hcg|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    loadGame(dialog.FileName);
            }
        }

        /// <summary>
        /// Plays on with the saved game; a file that is not one is reported and the game stays.
        /// </summary>
        internal void loadGame(string path)
        {
            // The Manager is replaced only after a successful load, so a bad file leaves the
            // running game and its subscriptions untouched.
            Manager loaded;
            try
            {
                loaded = GameLoad.Load(path);
            }
            catch (Exception)
            {
                statusLabel.Text = "Not a saved game: " + Path.GetFileName(path);
                return;
            }
            // The old Manager's search results are refused, since they come from another thread.
            manager = loaded;
            // The new Manager is subscribed before updateData, which the window relies on to raise
            // the events that refill the board, labels and history; the load test checks this.
            listen(manager);
            manager.updateData(false);
        }

        private void settingsItem_Click(object sender, EventArgs e)
        {
            // The dialog writes straight into manager.players on OK, so after ShowDialog returns
            // the Manager already holds the new values that are saved next.
            using (SettingsForm dialog = new SettingsForm(manager.players))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    GameSave.Save(settingsPath, manager.players);
                    // Shows the new names and searches again at the new levels.
                    manager.updateData(false);
                }
            }
        }
    }
}
