/*
 * Dialog that collects a target number of individuals and an export choice, then has the shared
 * GRB view model build the GRB automatically. The two-argument constructor keeps the calling
 * view/edit window and the view model. Load copies the prioritization text from that window.
 * Accept parses the count, stores it on the model, calls AutoGenerateGRB with a chosen file path
 * or null, raises buttonAccept_Clicked and closes the form.
 */
using System;
using System.Windows.Forms;
using Genetics;

namespace PMx
{
    public partial class frmGRBAuto : Form
    {
        private GRBviewModel GRBviewModel;
        private string nIndividuals;
        private frmGRBViewEdit grbForm;
        public frmGRBAuto()
        {
            InitializeComponent();
        }

        public frmGRBAuto(System.Windows.Forms.Form callingForm, GRBviewModel gRBviewModel)
        {
            // The cast gives null if the caller is not a frmGRBViewEdit, and Load reads grbForm,
            // so the dialog needs to be built this way from that window.
            this.grbForm = callingForm as frmGRBViewEdit;
            this.GRBviewModel = gRBviewModel;
            InitializeComponent();
        }

        private void frmGRBAuto_Load(object sender, EventArgs e)
        {
            labelGRBAutoMethod.Text = grbForm.PrioritizationMethod;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
        }

        private void buttonAccept_Click(object sender, EventArgs e)
        {
            int nIndAuto;
            bool success = int.TryParse(textBoxNumIndivid.Text, out nIndAuto);
            if (success)
            {
                // Any parsed integer, including 0 and negative values, is stored unchanged before
                // generation runs.
                GRBviewModel.NIndAuto = nIndAuto;
                if (checkBoxExport.Checked)
                {
                    SaveFileDialog dialog = new SaveFileDialog();
                    dialog.Title = "Save Ordered List to File";
                    dialog.Filter = "Text Files (*.txt)|*.txt";
                    // If the save dialog is cancelled, no generation runs, but the event below is
                    // still raised and the form still closes.
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        string filename = dialog.FileName;
                        GRBviewModel.AutoGenerateGRB(filename);
                    }
                }
                else
                {
                    GRBviewModel.AutoGenerateGRB(null);
                }
                // Raised only after AutoGenerateGRB has returned, or after the save dialog was
                // cancelled.
                OnbuttonAccept_Clicked(e);
                Close();
            }

            if (!success)
            {
                MessageBox.Show("Please enter an integer for number of individuals. Enter 0 to optimize.", "Invalid Text", MessageBoxButtons.OK);
            }
        }

        public event EventHandler buttonAccept_Clicked;

        protected virtual void OnbuttonAccept_Clicked(EventArgs e)
        {
            EventHandler handler = buttonAccept_Clicked;
            handler?.Invoke(this, e);
        }
    }
}
