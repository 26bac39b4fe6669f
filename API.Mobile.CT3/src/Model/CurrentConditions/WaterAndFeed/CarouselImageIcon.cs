/*
 * Pairs a tab image string with a flag telling whether its icon is shown.
 */
using LanriLin.Communication;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;

namespace API.Mobile.CT3.Model.CurrentConditions.WaterAndFeed
{
    public struct CarouselImageIcon
    {
        public String TabImage { get; set; }
        public Boolean IconVisible { get; set; }
    }
}
