/*
 * Plain data for one carousel tab: an id, two tab image names and the title resource text.
 */
using static Valroza.CT3.UI.Application.Model.Addresses;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.Clocks
{
	internal class FemaleWaterClocksCarouselViewItem
	{
		public uint Id { get; set; }

		public string TabImage1 { get; set; }

		public string TabImage2 { get; set; }

		public string TabTitleResourceText { get; set; }

	}
}
