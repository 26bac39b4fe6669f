using API.Mobile.CT3.Resx;
using System.Collections.ObjectModel;

namespace API.Mobile.CT3.Model.Management
{
    // Contains all Data for the Main Flock menu and the Individual Item Names in the flocks cell menu.
    public class ManagementFlockMainData
    {
        public ObservableCollection<ManagementCellItem> ManagementFlockMenuItems { get; private set; }

        public string HeadingText { get; internal set; }
        public string InfoCellText { private get; set; } = "Info";
        public string StandardCellText { private get; set; } = "Standard";
        public string CalibrationCellText { private get; set; } = "Calibration";

        /// <summary>
        /// Contains all the items for the flock menus.
        /// If the project requirements change for an item on that menu or want to change the data that is presented, you can change it here.
        /// </summary>
        #region ManagementFlockMainData Constructor
        public ManagementFlockMainData()
        {
            // Each item carries its index, title and the page type it opens; the titles are read
            // when this runs, so later changes to the cell texts do not reach these items.
            ManagementFlockMenuItems = new ObservableCollection<ManagementCellItem>
            {
                new ManagementCellItem(0, InfoCellText, "", typeof(ManagementFlockInfo)),
                new ManagementCellItem(1, StandardCellText, "", typeof(ManagementFlockStandard)),
                new ManagementCellItem(2, CalibrationCellText, "", typeof(ManagementFlockCalibration))
            };
        }
        #endregion
    }
}
