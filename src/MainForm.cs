/*
 * Builds the logging window in code and wires its events to DupeCheck and WatchList. Typing in the
 * call box refreshes the partial matches and the contact list on every keystroke. Leaving the box
 * runs the full dupe check, lists exact earlier contacts and looks the call up in the watch list.
 * The band and mode boxes write straight into the shared static Variables fields. The remove
 * button hands its progress bar to DupeCheck, which rewrites the log.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public class MainForm : Form
    {
        private TextBox txtCall = new TextBox();
        private TextBox txtBand = new TextBox();
        private TextBox txtMode = new TextBox();
        private TextBox txtCountyR = new TextBox();
        private TextBox txtCountyS = new TextBox();
        private CheckBox chkAnyPortion = new CheckBox();
        private Label lblPartial = new Label();
        private Label lblDupe = new Label();
        private Label lblWatchList = new Label();
        private ListView lvContacts = new ListView();
        private ProgressBar pbRemove = new ProgressBar();
        private Button btnRemove = new Button();

        public MainForm()
        {
            Text = "PA QSO Party - Out of State";
            ClientSize = new Size(640, 400);

            AddBox("Call", txtCall, 10);
            AddBox("Band", txtBand, 130);
            AddBox("Mode", txtMode, 250);
            AddBox("County Rcvd", txtCountyR, 370);
            AddBox("County Sent", txtCountyS, 490);
            // The call and county boxes turn input into capitals as it is typed, so lookups see
            // upper-case text.
            txtCall.CharacterCasing = CharacterCasing.Upper;
            txtCountyR.CharacterCasing = CharacterCasing.Upper;
            txtCountyS.CharacterCasing = CharacterCasing.Upper;

            chkAnyPortion.Text = "Any portion of call";
            chkAnyPortion.SetBounds(10, 60, 200, 20);
            lblPartial.SetBounds(10, 85, 620, 20);
            lblDupe.SetBounds(10, 110, 620, 20);
            lblWatchList.SetBounds(10, 135, 620, 20);

            lvContacts.View = View.Details;
            lvContacts.SetBounds(10, 160, 620, 170);
            // The column order matches the subitems built for each contact, with the record key
            // last as Rec#.
            foreach (string c in new string[] { "Call", "Date", "Time", "Band", "Mode", "County R", "County S", "Rec#" })
            {
                lvContacts.Columns.Add(c, 75);
            }

            pbRemove.SetBounds(10, 340, 400, 20);
            pbRemove.Visible = false;
            btnRemove.Text = "Remove All Duplicates";
            btnRemove.SetBounds(430, 340, 200, 25);

            Controls.AddRange(new Control[] { chkAnyPortion, lblPartial, lblDupe, lblWatchList, lvContacts, pbRemove, btnRemove });

            txtBand.TextChanged += (s, e) => Variables.currentBand = txtBand.Text;
            txtMode.TextChanged += (s, e) => Variables.currentMode = txtMode.Text;
            // Runs on every keystroke, including when the box is cleared. The Any portion box
            // chooses between matching the start of a call and matching text anywhere in it.
            txtCall.TextChanged += (s, e) =>
            {
                lblPartial.Text = DupeCheck.PossibleDupesFromList(txtCall.Text, chkAnyPortion.Checked, txtCountyS.Text);
                DupeCheck.ListPrevousContactsIncludingPartials(txtCall.Text, lvContacts);
            };
            txtCall.Leave += (s, e) =>
            {
                lblDupe.Text = DupeCheck.DupeCheckFromList(txtCall.Text, txtCountyR.Text, txtCountyS.Text);
                DupeCheck.ListPrevousContacts(txtCall.Text, lvContacts);
                lblWatchList.Text = WatchList.SearchWatchList(txtCall.Text);
            };
            btnRemove.Click += (s, e) => DupeCheck.RemoveAllDuplicatesFromFile(pbRemove);
        }

        private void AddBox(string Caption, TextBox Box, int Left)
        {
            Label l = new Label();
            l.Text = Caption;
            l.SetBounds(Left, 10, 110, 18);
            Box.SetBounds(Left, 30, 110, 20);
            // TabIndex takes the control count before the two new controls are added. The first
            // AddBox runs on an empty form, so the boxes get 0, 2, 4, 6 and 8 and tabbing follows
            // the order of the calls.
            Box.TabIndex = Controls.Count;
            Controls.Add(l);
            Controls.Add(Box);
        }
    }
}
