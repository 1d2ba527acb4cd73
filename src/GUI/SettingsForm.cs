/*
 * Shows one row of controls for each player, filled from the current Player objects. OK writes the
 * values back into those same objects, and Cancel leaves them untouched. Saving and applying the
 * settings is left to the caller.
 */
using System.Drawing;
using System.Windows.Forms;
using HoneyCheckers.LOGIC;

namespace HoneyCheckers.GUI
{
    /// <summary>
    /// Dialog that sets each player's name, whether the computer plays it and its level, which is
    /// the depth of the negamax search (0 plays at random).
    /// </summary>
    class SettingsForm : Form
    {
        /// <summary>
        /// The upper bound of the level boxes. NumericUpDown's default minimum of 0 makes the range
        /// 0 to 3.
        /// </summary>
        public const int maxIntelligence = 3;

        private Player[] players;
        internal TextBox[] nameBoxes = new TextBox[2];
        internal CheckBox[] cpuBoxes = new CheckBox[2];
        internal NumericUpDown[] levelBoxes = new NumericUpDown[2];
        internal Button okButton = new Button();
        private Button cancelButton = new Button();

        public SettingsForm(Players p)
        {
            // Index 0 is player1 and index 1 is player2, both here and in the three control
            // arrays.
            players = new Player[] { p.player1, p.player2 };
            Text = "Players";
            ClientSize = new Size(330, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            Label levelLabel = new Label();
            levelLabel.Text = "Level";
            levelLabel.SetBounds(260, 8, 60, 20);
            Controls.Add(levelLabel);
            for (int i = 0; i < 2; i++)
            {
                nameBoxes[i] = new TextBox();
                nameBoxes[i].Text = players[i].playerName;
                // The two rows are 30 pixels apart, at y = 30 and y = 60.
                nameBoxes[i].SetBounds(10, 30 + 30 * i, 150, 20);
                cpuBoxes[i] = new CheckBox();
                cpuBoxes[i].Text = "Computer";
                cpuBoxes[i].Checked = players[i].cpuPlays;
                cpuBoxes[i].SetBounds(170, 30 + 30 * i, 85, 20);
                levelBoxes[i] = new NumericUpDown();
                levelBoxes[i].Maximum = maxIntelligence;
                // Maximum is set before Value, because NumericUpDown throws when Value falls
                // outside its range. A stored level above 3 would therefore throw here.
                levelBoxes[i].Value = players[i].intelligence;
                levelBoxes[i].SetBounds(260, 30 + 30 * i, 60, 20);
                Controls.AddRange(new Control[] { nameBoxes[i], cpuBoxes[i], levelBoxes[i] });
            }

            okButton.Text = "OK";
            // With a DialogResult set, the button closes the dialog, and ShowDialog returns OK
            // only after okButton_Click has copied the values.
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(160, 98, 75, 24);
            okButton.Click += okButton_Click;
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(245, 98, 75, 24);
            Controls.AddRange(new Control[] { okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            // The values are copied into the caller's Player objects; the decimal level is cast to
            // int.
            for (int i = 0; i < 2; i++)
            {
                players[i].playerName = nameBoxes[i].Text;
                players[i].cpuPlays = cpuBoxes[i].Checked;
                players[i].intelligence = (int)levelBoxes[i].Value;
            }
        }
    }
}
