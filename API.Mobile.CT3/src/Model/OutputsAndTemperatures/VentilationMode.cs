namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    /// <summary>
    /// The ventilation modes an output is allowed in: P(ower), N(atural) and T(unnel). It lives
    /// here, not higher up, because the VentilationSettings models name Addresses.House.VentilationMode
    /// by its simple name.
    /// </summary>
    public enum VentilationMode
    {
        P,
        PN,
        PNT,
        PT,
        T
    }
}
