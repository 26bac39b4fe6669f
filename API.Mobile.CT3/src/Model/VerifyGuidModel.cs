/*
 * Reply body that VerifyGuid deserializes; only Valid decides its result.
 */
namespace API.Mobile.CT3.Model
{
    public class VerifyGuidModel
    {
        public string message { get; set; }
        public bool Valid { get; set; }
        public string Status { get; set; }
    }
}
