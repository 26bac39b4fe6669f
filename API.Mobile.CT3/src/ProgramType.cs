/*
 * Maps the current house's program name to one of two shared ProgramType instances, standard or
 * breeder. Each instance carries its code as Name and the matching boolean flag.
 */
namespace API.Mobile.CT3
{
    public class ProgramType
    {
        public const string StandardType = "STD";
        public const string BreederType = "BRD";

        public static readonly ProgramType Standard = new ProgramType(StandardType);
        public static readonly ProgramType Breeder = new ProgramType(BreederType);

        public static ProgramType CurrentHouse
        {
            get
            {
                // The match is exact and case-sensitive against the two codes. Any other name
                // returns null, so callers must check for null before reading the flags.
                switch (App.HouseData.ProgramName)
                {
                    case StandardType:
                        return Standard;
                    case BreederType:
                        return Breeder;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Private, so only the two static instances are ever created. CurrentHouse returns those
        /// same objects, so they can be compared by reference.
        /// </summary>
        private ProgramType(string houseType)
        {
            Name = houseType;
            IsStandard = (houseType == StandardType);
            IsBreeder = (houseType == BreederType);
        }

        public bool IsBreeder { get; }

        public bool IsStandard { get; }

        public string Name { get; }
    }
}
