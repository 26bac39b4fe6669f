/*
 * Plain data holder pairing one label text with three image strings.
 */
namespace API.Mobile.CT3.Model
{
    class CarouselTest
    {
        public string LabelText { get; set; }

        public string Image1 { get; set; }

        public string Image2 { get; set; }

        public string Image3 { get; set; }
    }
}
