/*
 * Enums for license kinds and licensed features; the license kind values are set explicitly and
 * jump from one to ten.
 */
namespace com.softwarekey.Client.RVW
{
    using System.Xml.Serialization;

    public enum LicenseTypes
    {
        Unlicensed = 0,
        FullNonExpiring = 1,
        TimeLimited = 10
    }

    public enum LicenseFeatures
    {
        /// <summary>
        /// Feature values start at one, so zero matches no feature.
        /// </summary>
        HadesHollow = 1,
        WisdomRoom = 2,
        GreatChamber = 3,
        Ruins = 4,
        BonusQuestions = 5
    }
}
