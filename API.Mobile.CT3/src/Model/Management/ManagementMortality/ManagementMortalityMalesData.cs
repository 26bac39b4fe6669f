/*
 * Gathers the data-element addresses for male mortality management, all from the Males branch of
 * Application.Model.Addresses.House.MortalityManagement, and hands them to
 * ManagementMortalityBase. The constructor passes the base a DataElementAddress wrapping
 * CurrentHoused with 3, together with a list of sixteen addresses. It then assigns the same
 * sixteen addresses to the matching base properties. Only the branch name differs from the Females
 * class.
 */
using LanriLin.Communication.Facp;
using Application = Valroza.CT3.UI.Application;

namespace API.Mobile.CT3.Model.Management.ManagementMortality
{
	/// <summary>
	/// Contributes nothing beyond the Males address set; all behaviour lives in the base class.
	/// </summary>
	class ManagementMortalityMalesData : ManagementMortalityBase
	{
		/// <summary>
		/// Base arguments are evaluated and the base constructor runs before any property below is
		/// assigned. The first argument is a fresh DataElementAddress around Males.CurrentHoused
		/// with 3, and the unwrapped CurrentHoused also appears in the list.
		/// </summary>
		public ManagementMortalityMalesData() : base(new DataElementAddress(Application.Model.Addresses.House.MortalityManagement.Males.CurrentHoused, 3), new System.Collections.Generic.List<IDataElementAddress>
		{
			Application.Model.Addresses.House.MortalityManagement.Males.PickedUpDead,
			Application.Model.Addresses.House.MortalityManagement.Males.PickedUpCulled,
			Application.Model.Addresses.House.MortalityManagement.Males.PickedUpTotal,
			Application.Model.Addresses.House.MortalityManagement.Males.Dead.Today.Dead,
			Application.Model.Addresses.House.MortalityManagement.Males.Culled.Today.Culled,
			Application.Model.Addresses.House.MortalityManagement.Males.TodayTotal,
			Application.Model.Addresses.House.MortalityManagement.Males.Dead.Cumulative.Dead,
			Application.Model.Addresses.House.MortalityManagement.Males.Culled.Cumulative.Culled,
			Application.Model.Addresses.House.MortalityManagement.Males.CumulativeTotal,
			Application.Model.Addresses.House.MortalityManagement.Males.PercentageDead,
			Application.Model.Addresses.House.MortalityManagement.Males.PercentageCulled,
			Application.Model.Addresses.House.MortalityManagement.Males.PercentageTotal,
			Application.Model.Addresses.House.MortalityManagement.Males.InitialHoused,
			Application.Model.Addresses.House.MortalityManagement.Males.PartialTakenOut,
			Application.Model.Addresses.House.MortalityManagement.Males.CurrentHoused,
			Application.Model.Addresses.House.MortalityManagement.Males.Agreed
		})
		{
			// The assignments mirror the base list entry for entry and in the same order, so a
			// change to one place needs the same change in the other to keep them matching.
			PickedUpDeadAddress = Application.Model.Addresses.House.MortalityManagement.Males.PickedUpDead;
			PickedUpCulledAddress = Application.Model.Addresses.House.MortalityManagement.Males.PickedUpCulled;
			PickedUpTotalAddress = Application.Model.Addresses.House.MortalityManagement.Males.PickedUpTotal;
			TodayDeadAddress = Application.Model.Addresses.House.MortalityManagement.Males.Dead.Today.Dead;
			TodayCulledAddress = Application.Model.Addresses.House.MortalityManagement.Males.Culled.Today.Culled;
			TodayTotalAddress = Application.Model.Addresses.House.MortalityManagement.Males.TodayTotal;
			// Today and cumulative dead and culled counts come from the nested Dead and Culled
			// sub-branches, and the totals come from the Males level itself. For example,
			// TodayTotal and CumulativeTotal are read directly from Males.
			CummulativeDeadAddress = Application.Model.Addresses.House.MortalityManagement.Males.Dead.Cumulative.Dead;
			CummulativeCulledAddress = Application.Model.Addresses.House.MortalityManagement.Males.Culled.Cumulative.Culled;
			CumulativeTotalAddress = Application.Model.Addresses.House.MortalityManagement.Males.CumulativeTotal;
			PercentageDeadAddress = Application.Model.Addresses.House.MortalityManagement.Males.PercentageDead;
			PercentageCulledAddress = Application.Model.Addresses.House.MortalityManagement.Males.PercentageCulled;
			PercentageTotalAddress = Application.Model.Addresses.House.MortalityManagement.Males.PercentageTotal;
			InitialHousedAddress = Application.Model.Addresses.House.MortalityManagement.Males.InitialHoused;
			PartialTakenOutAddress = Application.Model.Addresses.House.MortalityManagement.Males.PartialTakenOut;
			// CurrentHoused is set again as a plain address, alongside the wrapped copy given to
			// the base.
			CurrentHousedAddress = Application.Model.Addresses.House.MortalityManagement.Males.CurrentHoused;
			AgreedAddress = Application.Model.Addresses.House.MortalityManagement.Males.Agreed;
		}
	}
}
