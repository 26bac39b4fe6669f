namespace API.Mobile.CT3.Model.Clocks
{
    /// <summary>
    /// Data class for carousel view display
    /// </summary>
    class MaleWaterClocksCarouselViewItem
    {
        /// <summary>
        /// Plain holder for one carousel tab. It has no behavior.
        /// </summary>
        public uint Id { get; set; }

        public string TabImage1 { get; set; }

        public string TabImage2 { get; set; }

        public string TabTitleResourceText { get; set; }
    }
}
