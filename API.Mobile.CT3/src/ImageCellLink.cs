/*
 * Xamarin.Forms ImageCell that also carries a Type in TargetType.
 */
using System;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
    public class ImageCellLink : ImageCell
    {
        public Type TargetType { get; set; }

        public ImageCellLink()
        {
        }
    }
}
