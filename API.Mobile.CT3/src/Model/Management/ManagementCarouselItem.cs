/*
 * Holds one management carousel entry: a label fixed at construction, plus a settable position and
 * three tab image names.
 */
namespace API.Mobile.CT3.Model.Management
{
    internal class ManagementCarouselItem
    {
        public string LabelText { get; private set; }
        public int CarouselPosition { get; set; }
        public string TabImage1 { get; set; }
        public string TabImage2 { get; set; }
        public string TabImage3 { get; set; }

        public ManagementCarouselItem(string labelText)
        {
            LabelText = labelText;
        }
    }
}
