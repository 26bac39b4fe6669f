/*
 * Gathers the data-element addresses for female mortality management, all from the Females branch
 * of Application.Model.Addresses.House.MortalityManagement, and hands them to
 * ManagementMortalityBase. The constructor passes the base a new DataElementAddress built from
 * CurrentHoused with the argument 3, plus a list of sixteen addresses. It then sets sixteen
 * address properties to those same addresses. The Males and Total classes repeat this pattern,
 * each with its own branch.
 */
using LanriLin.Communication.Facp;
using Application = Valroza.CT3.UI.Application;

namespace API.Mobile.CT3.Model.Management.ManagementMortality
{
	/// <summary>
	/// Adds no fields or methods; all it contributes is the set of addresses given to, or assigned
	/// on, the base class.
	/// </summary>
	class ManagementMortalityFemalesData : ManagementMortalityBase
	{
		/// <summary>
		/// The base call runs before the assignments in the body, so while the base constructor
		/// executes, none of the address properties has been set by this constructor yet.
		/// CurrentHoused appears twice in what the base receives: once wrapped with 3 as the first
		/// argument, and once as a plain entry near the end of the list.
		/// </summary>
		public ManagementMortalityFemalesData() : base(new DataElementAddress(Application.Model.Addresses.House.MortalityManagement.Females.CurrentHoused, 3), new System.Collections.Generic.List<IDataElementAddress>
		{
			Application.Model.Addresses.House.MortalityManagement.Females.PickedUpDead,
			Application.Model.Addresses.House.MortalityManagement.Females.PickedUpCulled,
			Application.Model.Addresses.House.MortalityManagement.Females.PickedUpTotal,
			Application.Model.Addresses.House.MortalityManagement.Females.Dead.Today.Dead,
			Application.Model.Addresses.House.MortalityManagement.Females.Culled.Today.Culled,
			Application.Model.Addresses.House.MortalityManagement.Females.TodayTotal,
			Application.Model.Addresses.House.MortalityManagement.Females.Dead.Cumulative.Dead,
			Application.Model.Addresses.House.MortalityManagement.Females.Culled.Cumulative.Culled,
			Application.Model.Addresses.House.MortalityManagement.Females.CumulativeTotal,
			Application.Model.Addresses.House.MortalityManagement.Females.PercentageDead,
			Application.Model.Addresses.House.MortalityManagement.Females.PercentageCulled,
			Application.Model.Addresses.House.MortalityManagement.Females.PercentageTotal,
			Application.Model.Addresses.House.MortalityManagement.Females.InitialHoused,
			Application.Model.Addresses.House.MortalityManagement.Females.PartialTakenOut,
			Application.Model.Addresses.House.MortalityManagement.Females.CurrentHoused,
			Application.Model.Addresses.House.MortalityManagement.Females.Agreed
		})
		{
			// These sixteen assignments follow the list above in the same order, from PickedUpDead
			// to Agreed. Adding, removing or swapping an address in only one of the two places
			// leaves the list and the properties naming different addresses.
			PickedUpDeadAddress = Application.Model.Addresses.House.MortalityManagement.Females.PickedUpDead;
			PickedUpCulledAddress = Application.Model.Addresses.House.MortalityManagement.Females.PickedUpCulled;
			PickedUpTotalAddress = Application.Model.Addresses.House.MortalityManagement.Females.PickedUpTotal;
			TodayDeadAddress = Application.Model.Addresses.House.MortalityManagement.Females.Dead.Today.Dead;
			TodayCulledAddress = Application.Model.Addresses.House.MortalityManagement.Females.Culled.Today.Culled;
			TodayTotalAddress = Application.Model.Addresses.House.MortalityManagement.Females.TodayTotal;
			// The dead and culled cumulative values come from the Dead.Cumulative and
			// Culled.Cumulative sub-branches, while CumulativeTotal sits directly on Females. The
			// property names themselves use both spellings, Cummulative and Cumulative.
			CummulativeDeadAddress = Application.Model.Addresses.House.MortalityManagement.Females.Dead.Cumulative.Dead;
			CummulativeCulledAddress = Application.Model.Addresses.House.MortalityManagement.Females.Culled.Cumulative.Culled;
			CumulativeTotalAddress = Application.Model.Addresses.House.MortalityManagement.Females.CumulativeTotal;
			PercentageDeadAddress = Application.Model.Addresses.House.MortalityManagement.Females.PercentageDead;
			PercentageCulledAddress = Application.Model.Addresses.House.MortalityManagement.Females.PercentageCulled;
			PercentageTotalAddress = Application.Model.Addresses.House.MortalityManagement.Females.PercentageTotal;
			InitialHousedAddress = Application.Model.Addresses.House.MortalityManagement.Females.InitialHoused;
			PartialTakenOutAddress = Application.Model.Addresses.House.MortalityManagement.Females.PartialTakenOut;
			// The same CurrentHoused address that was wrapped with 3 for the base is stored here
			// unwrapped.
			CurrentHousedAddress = Application.Model.Addresses.House.MortalityManagement.Females.CurrentHoused;
			AgreedAddress = Application.Model.Addresses.House.MortalityManagement.Females.Agreed;
		}
	}
}
