/*
 * Gathers the data-element addresses for combined mortality management from the Total branch of
 * Application.Model.Addresses.House.MortalityManagement and passes them to
 * ManagementMortalityBase. As in the Females and Males classes, the base receives CurrentHoused
 * wrapped with 3 and a sixteen-entry address list, and the constructor then sets sixteen address
 * properties to the same addresses. Unlike those classes, the dead counts here are read from
 * Amount leaves.
 */
using LanriLin.Communication.Facp;
using Application = Valroza.CT3.UI.Application;

namespace API.Mobile.CT3.Model.Management.ManagementMortality
{
	/// <summary>
	/// Holds no state of its own; it only supplies the Total address set to the base class.
	/// </summary>
	class ManagementMortalityTotalData : ManagementMortalityBase
	{
		/// <summary>
		/// The base constructor runs before the body's assignments, so the properties are still
		/// unset by this constructor while it runs. The dead entries in the list use
		/// Dead.Today.Amount and Dead.Cumulative.Amount, whereas the culled entries keep the Culled
		/// leaf names.
		/// </summary>
		public ManagementMortalityTotalData() : base(new DataElementAddress(Application.Model.Addresses.House.MortalityManagement.Total.CurrentHoused, 3), new System.Collections.Generic.List<IDataElementAddress>
		{
			Application.Model.Addresses.House.MortalityManagement.Total.PickedUpDead,
			Application.Model.Addresses.House.MortalityManagement.Total.PickedUpCulled,
			Application.Model.Addresses.House.MortalityManagement.Total.PickedUpTotal,
			Application.Model.Addresses.House.MortalityManagement.Total.Dead.Today.Amount,
			Application.Model.Addresses.House.MortalityManagement.Total.Culled.Today.Culled,
			Application.Model.Addresses.House.MortalityManagement.Total.TodayTotal,
			Application.Model.Addresses.House.MortalityManagement.Total.Dead.Cumulative.Amount,
			Application.Model.Addresses.House.MortalityManagement.Total.Culled.Cumulative.Culled,
			Application.Model.Addresses.House.MortalityManagement.Total.CumulativeTotal,
			Application.Model.Addresses.House.MortalityManagement.Total.PercentageDead,
			Application.Model.Addresses.House.MortalityManagement.Total.PercentageCulled,
			Application.Model.Addresses.House.MortalityManagement.Total.PercentageTotal,
			Application.Model.Addresses.House.MortalityManagement.Total.InitialHoused,
			Application.Model.Addresses.House.MortalityManagement.Total.PartialTakenOut,
			Application.Model.Addresses.House.MortalityManagement.Total.CurrentHoused,
			Application.Model.Addresses.House.MortalityManagement.Total.Agreed
		})
		{
			// The sixteen assignments repeat the list in the same order, so any change to the list
			// needs the same change here to keep the two matching.
			PickedUpDeadAddress = Application.Model.Addresses.House.MortalityManagement.Total.PickedUpDead;
			PickedUpCulledAddress = Application.Model.Addresses.House.MortalityManagement.Total.PickedUpCulled;
			PickedUpTotalAddress = Application.Model.Addresses.House.MortalityManagement.Total.PickedUpTotal;
			// TodayDeadAddress points at Dead.Today.Amount, not at a leaf named Dead as in the
			// per-sex classes.
			TodayDeadAddress = Application.Model.Addresses.House.MortalityManagement.Total.Dead.Today.Amount;
			TodayCulledAddress = Application.Model.Addresses.House.MortalityManagement.Total.Culled.Today.Culled;
			TodayTotalAddress = Application.Model.Addresses.House.MortalityManagement.Total.TodayTotal;
			// CummulativeDeadAddress likewise takes Dead.Cumulative.Amount, while
			// CummulativeCulledAddress keeps Culled.Cumulative.Culled.
			CummulativeDeadAddress = Application.Model.Addresses.House.MortalityManagement.Total.Dead.Cumulative.Amount;
			CummulativeCulledAddress = Application.Model.Addresses.House.MortalityManagement.Total.Culled.Cumulative.Culled;
			CumulativeTotalAddress = Application.Model.Addresses.House.MortalityManagement.Total.CumulativeTotal;
			PercentageDeadAddress = Application.Model.Addresses.House.MortalityManagement.Total.PercentageDead;
			PercentageCulledAddress = Application.Model.Addresses.House.MortalityManagement.Total.PercentageCulled;
			PercentageTotalAddress = Application.Model.Addresses.House.MortalityManagement.Total.PercentageTotal;
			InitialHousedAddress = Application.Model.Addresses.House.MortalityManagement.Total.InitialHoused;
			PartialTakenOutAddress = Application.Model.Addresses.House.MortalityManagement.Total.PartialTakenOut;
			// Total.CurrentHoused is stored here unwrapped, alongside the copy wrapped with 3 that
			// was given to the base.
			CurrentHousedAddress = Application.Model.Addresses.House.MortalityManagement.Total.CurrentHoused;
			AgreedAddress = Application.Model.Addresses.House.MortalityManagement.Total.Agreed;
		}
	}
}
