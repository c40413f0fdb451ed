/*
 * Lets the user add, change and delete events shown in a single-column list view. On Load,
 * UpdateData fetches a fresh events object from the business manager and refills the list. New and
 * Edit open NewEventForm modally and refresh only when it returns OK. Delete asks for confirmation
 * and then deletes through the current events object. The FormClosing handler sets DialogResult to
 * OK on every close, whichever button or route ended the form.
 */
namespace Raltalin.UI
{
    public class ConfigEventsForm : Telerik.WinControls.UI.RadForm
    {
        #region Member variables and properties

        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.Themes.DesertTheme desertTheme1;
        private System.Windows.Forms.Panel panel16;
        private Telerik.WinControls.UI.RadButton btnDelete;
        private Telerik.WinControls.UI.RadButton btnEdit;
        private Telerik.WinControls.UI.RadButton btnNew;
        private System.Windows.Forms.ListView listViewEvents;
        private Telerik.WinControls.UI.RadButton btnClose;
        private System.Windows.Forms.ColumnHeader columnHeader11;

        /// <summary>
        /// Set once by the constructor; used for every events fetch and handed on to NewEventForm.
        /// </summary>
        private readonly Raltalin.Business.BusinessManager mBusinessManager;
        /// <summary>
        /// Replaced on each UpdateData call, so DeleteEvent always works on the object that last
        /// filled the list.
        /// </summary>
        private Raltalin.Business.EventsBusiness mEventsBusiness;

        #endregion

        #region Code for controls

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four buttons are left-docked in a bottom strip, from New at x 0 through Edit at 60
        /// and Delete at 120 to Close at 181. btnClose is also the form's CancelButton, so Escape
        /// closes the form. Double-clicking the list runs btnEdit_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigEventsForm));
            this.desertTheme1 = new Telerik.WinControls.Themes.DesertTheme();
            this.panel16 = new System.Windows.Forms.Panel();
            this.btnClose = new Telerik.WinControls.UI.RadButton();
            this.btnDelete = new Telerik.WinControls.UI.RadButton();
            this.btnEdit = new Telerik.WinControls.UI.RadButton();
            this.btnNew = new Telerik.WinControls.UI.RadButton();
            this.listViewEvents = new System.Windows.Forms.ListView();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.panel16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.btnClose);
            this.panel16.Controls.Add(this.btnDelete);
            this.panel16.Controls.Add(this.btnEdit);
            this.panel16.Controls.Add(this.btnNew);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel16.Location = new System.Drawing.Point(0, 357);
            this.panel16.Margin = new System.Windows.Forms.Padding(0);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(282, 39);
            this.panel16.TabIndex = 19;
            this.panel16.Tag = "";
            // 
            // btnClose
            // 
            this.btnClose.AutoSize = true;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnClose.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            this.btnClose.Location = new System.Drawing.Point(181, 0);
            this.btnClose.MinimumSize = new System.Drawing.Size(60, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.RootElement.MinSize = new System.Drawing.Size(60, 0);
            this.btnClose.Size = new System.Drawing.Size(60, 28);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Stäng";
            this.btnClose.ThemeName = "Desert";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.AutoSize = true;
            this.btnDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDelete.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            this.btnDelete.Location = new System.Drawing.Point(120, 0);
            this.btnDelete.MinimumSize = new System.Drawing.Size(60, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.RootElement.MinSize = new System.Drawing.Size(60, 0);
            this.btnDelete.Size = new System.Drawing.Size(61, 28);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Ta bort";
            this.btnDelete.ThemeName = "Desert";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.AutoSize = true;
            this.btnEdit.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnEdit.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            this.btnEdit.Location = new System.Drawing.Point(60, 0);
            this.btnEdit.MinimumSize = new System.Drawing.Size(60, 0);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.RootElement.MinSize = new System.Drawing.Size(60, 0);
            this.btnEdit.Size = new System.Drawing.Size(60, 28);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "Ändra";
            this.btnEdit.ThemeName = "Desert";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnNew
            // 
            this.btnNew.AutoSize = true;
            this.btnNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnNew.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            this.btnNew.Location = new System.Drawing.Point(0, 0);
            this.btnNew.MinimumSize = new System.Drawing.Size(60, 0);
            this.btnNew.Name = "btnNew";
            this.btnNew.RootElement.MinSize = new System.Drawing.Size(60, 0);
            this.btnNew.Size = new System.Drawing.Size(60, 28);
            this.btnNew.TabIndex = 0;
            this.btnNew.Text = "Ny";
            this.btnNew.ThemeName = "Desert";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // listViewEvents
            // 
            this.listViewEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader11});
            this.listViewEvents.Font = new System.Drawing.Font("Calibri", 12F);
            this.listViewEvents.FullRowSelect = true;
            this.listViewEvents.HideSelection = false;
            this.listViewEvents.Location = new System.Drawing.Point(3, 2);
            this.listViewEvents.MultiSelect = false;
            this.listViewEvents.Name = "listViewEvents";
            this.listViewEvents.Size = new System.Drawing.Size(279, 345);
            this.listViewEvents.TabIndex = 20;
            this.listViewEvents.Tag = "name";
            this.listViewEvents.UseCompatibleStateImageBehavior = false;
            this.listViewEvents.View = System.Windows.Forms.View.Details;
            this.listViewEvents.DoubleClick += new System.EventHandler(this.btnEdit_Click);
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Händelse";
            this.columnHeader11.Width = 271;
            // 
            // ConfigEventsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(282, 396);
            this.Controls.Add(this.listViewEvents);
            this.Controls.Add(this.panel16);
            this.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ConfigEventsForm";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Händelser";
            this.ThemeName = "Desert";
            this.Load += new System.EventHandler(this.ConfigEventsForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigEventsForm_FormClosing);
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public ConfigEventsForm(Raltalin.Business.BusinessManager pBusinessManager)
        {
            this.InitializeComponent();
            mBusinessManager = pBusinessManager;
        }

        private void UpdateData()
        {
            mEventsBusiness = mBusinessManager.GetEvents();
            Raltalin.Utilities.UserUtility.FillListView(this.listViewEvents, this.mEventsBusiness.Events);
        }

        private void DeleteEvent()
        {
            try
            {
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                // The prompt shows the text of the selected row's name column, matching the list's
                // Tag. Button2 (No) is the default, so pressing Enter keeps the event.
                System.Windows.Forms.DialogResult result = Telerik.WinControls.RadMessageBox.Show(this, "Är du säker på att du vill ta bort markerad händelse?\r\n\r\n" + "Markerat händelse: " + Raltalin.Utilities.UserUtility.GetSelectedRowText(listViewEvents, "name"), "Dagbok", System.Windows.Forms.MessageBoxButtons.YesNo, Telerik.WinControls.RadMessageIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // The selected id is read only after Yes. Any exception from reading it or
                    // from deleting skips the refresh and is reported by the catch.
                    int selectedId = Raltalin.Utilities.UserUtility.GetSelectedRow(this.listViewEvents);
                    mEventsBusiness.DeleteEvent(selectedId);
                    UpdateData();
                }
            }
            catch (System.Exception error)
            {
                Telerik.WinControls.RadMessageBox.SetThemeName("Desert");
                Telerik.WinControls.RadMessageBox.Show(this, "Kunde inte ta bort händelse: " + error.Message, Raltalin.Utilities.SettingsTool.GetApplicationNameAndVersion(), System.Windows.Forms.MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
            }
        }


        #region Events (Top)

        private void btnNew_Click(object sender, System.EventArgs e)
        {
            // Passes 0 as the id, whereas btnEdit_Click passes the selected row's id.
            NewEventForm dialog = new NewEventForm(mBusinessManager, 0);
            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                UpdateData();
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            dialog.Dispose();
        }

        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            NewEventForm dialog = new NewEventForm(mBusinessManager, Raltalin.Utilities.UserUtility.GetSelectedRow(this.listViewEvents));
            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                UpdateData();
            }
            dialog.Dispose();
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            DeleteEvent();
        }

        #endregion

        #region Events

        private void ConfigEventsForm_Load(object sender, System.EventArgs e)
        {
            UpdateData();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void ConfigEventsForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // This overrides the Cancel result set by btnClose. As a result,
            // DriveLogForm.btnNew_Click sees OK and rebuilds its combo box after every visit.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #endregion
    }
}
