/*
 * User control that edits a single LogFilter. Each input's handler writes its value into that
 * filter and raises OnFilterChange, and owners read the result through GetFilter. The designer
 * wires the from-date, IP, group and details handlers at construction. InitControls sets the
 * starting values and loads the alert types, and only then attaches the severity, to-date and
 * check-list handlers, so its own setup raises just one change event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.Localization;

namespace Telvilor.SiteKeeper.Controls
{
    public partial class LogFilterControl : UserControl, ILocalazible
    {
        #region Fields

        private LogFilter filter;
        
        #endregion

        #region Events

        public delegate void FilterChangedDelegate();
        public event FilterChangedDelegate OnFilterChange;
        #endregion

        #region Constructor

        public LogFilterControl()
        {
            InitializeComponent();
            filter = new LogFilter();
            
            Localize();
        }

        #endregion

        #region Eventlhandlers

        private void dtpFilterFromDate_ValueChanged(object sender, EventArgs e)
        {
            filter.StartTime = dtpFilterFromDate.Value;

            // OnFilterChange is invoked without a null check, so a subscriber must be attached
            // before any input changes or InitControls runs.
            OnFilterChange();
        }

        private void dtpFilterToDate_ValueChanged(object sender, EventArgs e)
        {
            filter.EndTime = dtpFilterToDate.Value;

            OnFilterChange();
        }

        private void cmbSeverity_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index follows the designer's item list, so 0 is Any, 1 Normal and 2 High.
            filter.Severity = cmbSeverity.SelectedIndex;

            OnFilterChange();
        }

        private void tbxIPLogFilter_IPChanged()
        {
            filter.SetIP(tbxIPLogFilter.IPOctets);

            OnFilterChange();
        }

        private void tbxLogGroupFilter_TextChanged(object sender, EventArgs e)
        {
            // The text is trimmed, so whitespace-only input gives an empty string.
            filter.EventGroup = tbxLogGroupFilter.Text.Trim();

            OnFilterChange();
        }

        private void tbxLogDetails_TextChanged(object sender, EventArgs e)
        {
            filter.Details = tbxLogDetails.Text.Trim();
            
            OnFilterChange();
        }

        /// <summary>
        /// Raised before the check changes, for a click and for the space key alike, so the
        /// checked items are read once it has.
        /// </summary>
        private void clbxAlertTypes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // BeginInvoke queues the reread on the message loop, so it runs after this handler
            // returns and CheckedItems already holds the new state.
            BeginInvoke(new EventHandler(clbxAlertTypes_SelectedIndexChanged), sender, e);
        }

        private void clbxAlertTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The type list is rebuilt from the checked items each time; with nothing checked it
            // stays empty.
            filter.EventType.Clear();

            foreach(string alertType in clbxAlertTypes.CheckedItems)
                filter.EventType.Add(alertType);

            OnFilterChange();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Call once, after subscribing: each call appends the types again and attaches the three
        /// handlers again.
        /// </summary>
        public void InitControls(List<string> alertTypes)
        {
            // Init control values
            dtpFilterToDate.Value = DateTime.Now.AddDays(1);
            cmbSeverity.SelectedIndex = 0;

            foreach (string alertType in alertTypes)
            {
                // Every type starts checked and is mirrored into the filter, so the list and the
                // filter agree before the check handler is attached.
                clbxAlertTypes.Items.Add(alertType, true);
                filter.EventType.Add(alertType);
            }

            // Show Data
            OnFilterChange();

            // Attach events
            cmbSeverity.SelectedIndexChanged += new EventHandler(cmbSeverity_SelectedIndexChanged);
            dtpFilterToDate.ValueChanged += new EventHandler(dtpFilterToDate_ValueChanged);
            clbxAlertTypes.ItemCheck += new ItemCheckEventHandler(clbxAlertTypes_ItemCheck);

        }

        public LogFilter GetFilter()
        {
            return this.filter;
        }

        public void Localize()
        {
            // Without a resource manager the labels keep their designer texts.
            if (Program.m_ResourceManager == null) return;
            lblDateFrom.Text = LocalizationSiteKeeper.date_from;
            lblDateTo.Text = LocalizationSiteKeeper.date_to;
            lblGroup.Text = LocalizationSiteKeeper.group;
            lblSeverity.Text = LocalizationSiteKeeper.severity;
            lblDetails.Text = LocalizationSiteKeeper.details;
            lblEventType.Text = LocalizationSiteKeeper.type;
        }

        #endregion

    }
}
